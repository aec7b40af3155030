/*
 * Interactable panel that starts hosting a game through HostMenu and shows its prompt in the
 * PlayerMessageUI text while the player looks at it. When isLoadSave is set, it flags the scene's
 * DoorSaveManager before hosting.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class HostPanel : Interactable
{
    public string message;
    protected TMP_Text messageText;
    [SerializeField]
    private HostMenu _hostMenu;

    [SerializeField]
    private bool isLoadSave;

    private void SetMessage(string message)
    {
        GameObject gameObject = GameObject.FindWithTag("PlayerMessageUI");
        messageText = gameObject.GetComponent<TMP_Text>();
        if (messageText == null)
        {
            return;
        }
        messageText.text = message;
    }

    public override void Interact()
    {
        if (isLoadSave)
        {
            // The flag is set before Host, so it is already in place when hosting starts.
            DoorSaveManager doorSaver = FindObjectOfType<DoorSaveManager>();
            doorSaver.isLoadSave = true;
        }
        _hostMenu.Host();
    }

    public override void PreInteract()
    {
        SetMessage(message);
    }

    public override void StopInteract()
    {
        SetMessage("");
    }
}
