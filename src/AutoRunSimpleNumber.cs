/*
 * Replaces the base tick so the drawn number is stored in the synced field and then pushed by
 * client RPCs to the text display and, as the password, to every listed form.
 */
using UnityEngine;
using Mirror;
using TMPro;

public class AutoRunSimpleNumber : AutoRunNumber
{


    [SerializeField]
    protected TMP_Text displayText;

    [SerializeField]
    protected WebSocketForm[] forms;


    protected override void RunNumber()
    {
        int number = this.GetNumber();

        this.number = number;

        this.SetNumber(number.ToString());
        this.SetPassword(number.ToString());
    }


    [ClientRpc]
    protected void SetNumber(string number)
    {
        displayText.text = number;
    }

    [ClientRpc]
    protected void SetPassword(string password)
    {
        foreach (var form in forms) {
            form.SetPassword(password);
        }
    }
}
