/*
 * NetworkManager that lets callers change the port of its assigned KCP transport.
 */
using kcp2k;
using Mirror;
using UnityEngine;

public class NetworkManagerExt : NetworkManager
{
    [SerializeField]
    private KcpTransport _transport;

    public void SetPort(ushort port)
    {
        _transport.Port = port;
    }
}
