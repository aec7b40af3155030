/*
 * Thin front for Mirror's NetworkManager that hosts, joins the address set by SetIP, or stops
 * hosting.
 */
using Mirror;
using UnityEngine;

public class HostMenu : MonoBehaviour
{
    NetworkManager networkManager;

    private void Start()
    {
        networkManager = NetworkManager.singleton;
    }

    private NetworkManager GetNetworkManager()
    {
        // Falls back to the singleton when Start has not run yet or the cached manager has been
        // destroyed.
        if (networkManager != null)
        {
            return networkManager;
        }
        return NetworkManager.singleton;
    }

    public void Host()
    {
        GetNetworkManager().StartHost();
    }

    public void SetIP(string ip)
    {
        // StartClient reads this address, so set it before calling Join.
        GetNetworkManager().networkAddress = ip;
    }

    public void Join()
    {
        GetNetworkManager().StartClient();
    }

    public void StopHosting()
    {
        GetNetworkManager().StopHost();
    }
}
