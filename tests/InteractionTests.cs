/*
 * Drives interactable objects through the player's Interactor. Entering and leaving a trigger
 * picks the focused object, which writes its prompt or message to the text tagged PlayerMessageUI.
 * An interact input on the focused password panel opens its form. The password test walks one full
 * cycle of opening, a wrong answer, reopening and a right answer, and checks the action map and
 * cursor after each step.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class InteractionTests : SceneTest
{
    protected static TMP_Text MessageUI()
    {
        // The tests read every prompt and message from this text.
        var ui = new GameObject("MessageUI") { tag = "PlayerMessageUI" };
        return ui.AddComponent<TMP_Text>();
    }

    protected static T Interactable<T>(string name, params object[] fields) where T : Interactable, new()
    {
        var interactable = Build<T>(name, fields);
        // The tests pass these objects to Enter and Exit, so each one gets a Collider.
        interactable.gameObject.AddComponent<Collider>();
        return interactable;
    }

    [Fact]
    public void PasswordPanel_RightAndWrongPassword()
    {
        var text = MessageUI();
        var sound = Sounds("Correct").GetComponent<AudioSource>();
        var formUI = new GameObject("FormUI");
        formUI.SetActive(false);
        var input = Build<InputField>("Input");
        var form = Build<PasswordForm>("PasswordForm", "passwordInput", input, "form", formUI);
        var panel = Interactable<Panel>("Panel", "passwordHash", "1234");
        var results = new List<string>();
        panel.OnCorrect.AddListener(() => results.Add("correct"));
        panel.OnWrong.AddListener(() => results.Add("wrong"));
        var player = new GameObject("Player");
        var playerInput = player.AddComponent<PlayerInput>();
        player.AddComponent<HideMouse>();
        var interactor = player.AddComponent<Interactor>();
        Engine.Tick(0.02f);

        // Entering the panel shows the generic prompt and hands the panel to the form as its
        // focus.
        Enter(interactor, panel);
        Assert.Equal("Press E to Interact", text.text);
        Assert.Same(panel.gameObject, form.focusPanel);
        // An input that has not started is ignored. Only a started one opens the form, switches to
        // the Panel action map and shows the cursor.
        interactor.OnInteract(new InputAction.CallbackContext(false));
        Assert.False(formUI.activeSelf);
        interactor.OnInteract(new InputAction.CallbackContext(true));
        Assert.True(formUI.activeSelf);
        Assert.Equal("Panel", playerInput.currentActionMap.name);
        Assert.True(Cursor.visible);

        // A wrong answer raises OnWrong and plays no sound. It also clears the input, closes the
        // form and returns to the Player map with the cursor hidden.
        input.text = "0000";
        form.SubmitForm();
        Assert.Equal(new[] { "wrong" }, results);
        Assert.False(sound.isPlaying);
        Assert.Equal("", input.text);
        Assert.False(formUI.activeSelf);
        Assert.Equal("Player", playerInput.currentActionMap.name);
        Assert.False(Cursor.visible);

        // After reopening, the right answer raises OnCorrect and starts the Correct sound.
        interactor.OnInteract(new InputAction.CallbackContext(true));
        input.text = "1234";
        form.SubmitForm();
        Assert.Equal(new[] { "wrong", "correct" }, results);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void ShowTextWhenLook_ThroughTheInteractor()
    {
        var text = MessageUI();
        var look = Interactable<ShowTextWhenLook>("Sign", "message", "A clue");
        var player = Build<Interactor>("Player");
        Engine.Tick(0.02f);

        Enter(player, look);
        Assert.Equal("A clue", text.text);
        Exit(player, look);
        Assert.Equal("", text.text);
    }

    [Fact]
    public void Interactor_FocusesTheLatest_AndIgnoresOthersLeaving()
    {
        var text = MessageUI();
        var first = Interactable<ShowTextWhenLook>("First", "message", "first");
        var second = Interactable<ShowTextWhenLook>("Second", "message", "second");
        var player = Build<Interactor>("Player");
        player.gameObject.AddComponent<Collider>();
        Engine.Tick(0.02f);

        // The latest object entered takes focus. Leaving one that is not focused changes nothing,
        // and leaving the focused one clears the text instead of returning to the first object.
        Enter(player, player);
        Enter(player, first);
        Enter(player, second);
        Assert.Equal("second", text.text);
        Exit(player, first);
        Assert.Equal("second", text.text);
        Exit(player, second);
        Assert.Equal("", text.text);
    }
}
