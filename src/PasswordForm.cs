/*
 * Drives the on-screen password entry. OpenForm shows it, switches PlayerInput to the "Panel"
 * action map, focuses the input field and shows the cursor. SubmitForm hands the typed text to the
 * focused Panel's Verify and then closes the form. CloseForm restores the "Player" map, hides the
 * cursor and clears the field. A Panel sets and clears focusPanel as the player looks at it or
 * away from it, and the static isOpen flag exposes the form's state to other code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class PasswordForm : MonoBehaviour
{
    public static bool isOpen = false;

    public GameObject focusPanel;

    public InputField passwordInput;
    public GameObject form;

    public bool IsHaveFocusPanel(){
        return focusPanel != null;
    }

    public void OpenForm(){
        isOpen = true;
        form.SetActive(true);
        var playerInput = GameObject.FindObjectOfType<PlayerInput>();
        // The field is both selected and activated so typing goes straight into it without a
        // click.
        passwordInput.Select();
        passwordInput.ActivateInputField();
        playerInput.SwitchCurrentActionMap("Panel");
        HideMouse hideMouse = GameObject.FindObjectOfType<HideMouse>();
        if(hideMouse)hideMouse.ShowCursor();
    }
    
    public void CloseForm(){
        isOpen = false;
        form.SetActive(false);
        GameObject.FindObjectOfType<PlayerInput>().SwitchCurrentActionMap("Player");
        HideMouse hideMouse = GameObject.FindObjectOfType<HideMouse>();
        if(hideMouse)hideMouse.HideCursor();
        ClearForm();
    }

    public void CloseFormOnce(InputAction.CallbackContext context){
        // Input callbacks fire in the started, performed and canceled phases, so filtering to
        // started makes one key press act once.
        if (!context.started) return;
        CloseForm();
    }

    public void SubmitFormOnce(InputAction.CallbackContext context){
        if (!context.started) return;
        SubmitForm();
    }

    public void SubmitForm(){
        // With no focused panel, submit does nothing and the form stays open.
        if(!IsHaveFocusPanel()) return;
        var password = passwordInput.text;
        // Verify runs before CloseForm, so OnCorrect and OnWrong listeners run while the form is
        // still open.
        focusPanel.GetComponent<Panel>().Verify(password);
        CloseForm();
    }

    public void ClearForm(){
        passwordInput.text = "";
    }
}
