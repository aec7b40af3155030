/*
 * A password-protected interactable. Looking at it finds the scene's PasswordForm, shows a prompt
 * and registers this object as the form's focus panel. Interacting opens the form, and the form
 * later passes the typed text to Verify, which fires OnWrong or OnCorrect. PreInteract must run
 * before Interact or StopInteract, since it is what assigns form.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class Panel : Interactable
{
    public string passwordHash;
    public string message;

    protected PasswordForm form;
    protected TMP_Text messageText;
    public UnityEvent OnCorrect;
    public UnityEvent OnWrong;

    void SetMessage(string message){
        // The message label is looked up by tag on every call, not cached.
        var player = GameObject.FindWithTag("PlayerMessageUI");
        messageText = player.GetComponent<TMP_Text>();
        if(messageText == null) return;

        messageText.text = message;
    }

    public override void Interact(){
        form.OpenForm();
    }

    public override void PreInteract(){
        form = GameObject.FindObjectOfType<PasswordForm>();
        SetMessage("Press E to Interact");
        form.focusPanel = gameObject;
    }

    public override void StopInteract()
    {
        SetMessage("");
        form.focusPanel = null;
    }

    public virtual void Verify(string password)
    {
        // Only an exact match counts as correct.
        if(!PasswordVerifier.verify(passwordHash, password)){
            OnWrong?.Invoke();
        }else{
            // The "Correct" sound is started before OnCorrect listeners run.
            AudioManager.instance.Play("Correct");
            OnCorrect?.Invoke();
        }
    }
}
