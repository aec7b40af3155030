/*
 * Splits a networked player's objects by ownership. On the local player it hides the objects meant
 * only for others to see. On other players' copies it removes PlayerInput, so they do not respond
 * to this machine's input, and it hides the local-only objects.
 */
using Mirror;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerUI : NetworkBehaviour
{
    [SerializeField]
    private PlayerInput _playerInput;
    [SerializeField]
    private GameObject[] localPlayerObjects;
    [SerializeField]
    private GameObject[] unseenPlayerObjects;


    public void Start()
    {
        if (isLocalPlayer)
        {
            foreach (var go in unseenPlayerObjects)
            {
                go.SetActive(false);
            }
            return;
        }

        Destroy(_playerInput);
        foreach (var go in localPlayerObjects)
        {
            go.SetActive(false);
        }
    }
}
