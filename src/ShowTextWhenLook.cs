/*
 * Shows a fixed message on the label tagged targetTag while the player looks at this object, and
 * clears it on looking away; interacting does nothing.
 */
using UnityEngine;
using TMPro;

public class ShowTextWhenLook : Interactable
{
    public string targetTag = "PlayerMessageUI";

    public string message;
    TMP_Text textMeshProUGUI;

    private void Start() {
        var player = GameObject.FindWithTag(targetTag);
        // The label is found once at Start. If the tagged object has no TMP_Text, the field stays
        // null and SetMessage then does nothing.
        textMeshProUGUI = player.GetComponent<TMP_Text>();
    }

    void SetMessage(string message){
        if(textMeshProUGUI == null) return;

        textMeshProUGUI.text = message;
    }

    public override void Interact(){

    }

    public override void PreInteract(){
        SetMessage(message);
    }

    public override void StopInteract()
    {
        SetMessage("");
    }
}
