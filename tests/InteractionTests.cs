using TMPro;
using UnityEngine;
using Xunit;

public class InteractionTests : SceneTest
{
    protected static TMP_Text MessageUI()
    {
        var ui = new GameObject("MessageUI") { tag = "PlayerMessageUI" };
        return ui.AddComponent<TMP_Text>();
    }

    protected static T Interactable<T>(string name, params object[] fields) where T : Interactable, new()
    {
        var interactable = Build<T>(name, fields);
        interactable.gameObject.AddComponent<Collider>();
        return interactable;
    }

    [Fact]
    public void J17_ShowTextWhenLook_ThroughTheInteractor()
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
