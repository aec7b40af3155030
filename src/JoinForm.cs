/*
 * Drives the join dialog. Opening it shows the panel, focuses the address field, switches input to
 * the "Panel" action map and shows the cursor. Closing hides the panel, returns input to the
 * "Player" map and hides the cursor. Joining reads the field text and splits it at the first colon
 * into host and port. It passes the host to HostMenu and the port to NetworkManagerExt, then asks
 * HostMenu to join.
 */
using System;

using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class JoinForm : MonoBehaviour
{
    [SerializeField]
    private InputField ipTextInput;

    [SerializeField]
    private HostMenu hostMenu;

    [SerializeField]
    private GameObject form;

    public void SetIp(string ip)
    {
        NetworkManagerExt manager = FindObjectOfType<NetworkManagerExt>();
        ipTextInput.text = ip;

        string stringIp = SplitIp(ip);
        ushort port = SplitPort(ip);

        hostMenu.SetIP(stringIp);
        manager.SetPort(port);
    }

    private int GetIndexOfPort(string ip)
    {
        int index = ip.IndexOf(':');

        if (index < 0) {
            // Without a colon the whole string counts as the host, so "localhost" gives index 9
            // and SplitIp returns all of it.
            index = ip.Length;
        }

        return index;
    }

    private string SplitIp(string ip)
    {
        int index = GetIndexOfPort(ip);
        return ip.Substring(0, index);
    }

    private ushort SplitPort(string ip)
    {
        // The port defaults to 7777 when nothing follows the colon or when the text is not a valid
        // ushort. For example, "host:8080" yields 8080, while "host:", "host:abc" and "host:70000"
        // yield 7777.
        ushort port = 7777;
        int index = GetIndexOfPort(ip);

        if (ip.Length > index + 1) {
            string strPort = ip.Substring(index + 1);
            try {
                port = ushort.Parse(strPort);
            } catch (Exception) {
                // error pass
            }

        }

        return port;
    }

    public void Join()
    {
        // Applying the typed text again here makes sure the latest host and port are set before
        // connecting.
        this.SetIp(ipTextInput.text);
        hostMenu.Join();
    }

    /// <summary>
    /// When on join input, this method will be run
    /// if context state is start.
    /// </summary>
    /// <param name="context"></param>
    public void JoinInput(InputAction.CallbackContext context)
    {
        if (!context.started) {
            return;
        }

        this.Join();
    }

    public void Open()
    {
        this.form.SetActive(true);

        ipTextInput.Select();
        ipTextInput.ActivateInputField();


        FindObjectOfType<PlayerInput>().SwitchCurrentActionMap("Panel");

        HideMouse hideMouse = FindObjectOfType<HideMouse>();

        if (hideMouse) {
            hideMouse.ShowCursor();
        }

    }



    public void Close()
    {
        this.form.SetActive(false);
        FindObjectOfType<PlayerInput>().SwitchCurrentActionMap("Player");


        HideMouse hideMouse = FindObjectOfType<HideMouse>();

        if (hideMouse) {

            hideMouse.HideCursor();
        }

    }

}
