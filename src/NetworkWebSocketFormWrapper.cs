/*
 * Shares a correct form entry made on a client with every client. The client sends a command to
 * the server, which replays the form's correct events on all clients through an RPC.
 */
using UnityEngine;
using Mirror;

public class NetworkWebSocketFormWrapper : NetworkBehaviour
{
    [SerializeField]
    private WebSocketForm form;

    void Start()
    {
        this.form.OnCorrectWithRef += OnCorrect;
    }

    private void OnCorrect(WebSocketForm form)
    {
        if (isServer) {
            return;
        }

        this.CmdOpen();
    }

    [Command(requiresAuthority = false)]
    private void CmdOpen()
    {
        this.RPCOpen();
    }

    [ClientRpc]
    private void RPCOpen()
    {
        this.form.OnCorrect?.Invoke();
        // Unsubscribing during the replay stops this handler from sending the command again, which
        // would otherwise repeat endlessly.
        this.form.OnCorrectWithRef -= OnCorrect;
        this.form.OnCorrectWithRef?.Invoke(this.form);
        this.form.OnCorrectWithRef += OnCorrect;
    }

}
