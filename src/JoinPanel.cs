/*
 * Interactable panel that opens a join form on interaction and shows its prompt in the text tagged
 * PlayerMessageUI. Stopping interaction clears the prompt and also closes the form, so the form
 * stays open only while the player remains on the panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class JoinPanel : Interactable
{
    public string message;
    protected TMP_Text messageText;
    [SerializeField]
    protected JoinForm form;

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
        form.Open();
    }

    public override void PreInteract()
    {
        SetMessage(message);
    }

    public override void StopInteract()
    {
        SetMessage("");
        form.Close();
    }
}
