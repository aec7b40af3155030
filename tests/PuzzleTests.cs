/*
 * Covers puzzle pieces built on WebSocketForm while hosting. These are a group of forms that must
 * all be answered within a timeout, numbers that change on a timer and feed a text and bypass
 * forms, and rooms that must be entered in a set order. The last test checks that a number draws
 * nothing without a host.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class PuzzleTests : SceneTest
{
    [Fact]
    public void SeveralFormsPassOnlyWhenAnsweredWithinTimeout()
    {
        Sounds("Correct");
        Host();
        var first = Build<WebSocketForm>("First", "passwordHash", "one");
        var second = Build<WebSocketForm>("Second", "passwordHash", "two");
        var multiple = Build<WebsocketMultipleForm>("Multiple", "forms", new[] { first, second }, "timeout", 1f);
        int passes = 0;
        multiple.OnPass.AddListener(() => passes++);
        Engine.Tick(0.02f);

        // The first form is answered at 0 s and the second at 1.5 s, which is past the 1 s
        // timeout, so there is no pass.
        first.Verify("one");
        Run(1.5f);
        second.Verify("two");
        Assert.Equal(0, passes);

        Run(0.5f);
        // At 2.0 s the second answer is 0.5 s old, so answering the first again passes.
        first.Verify("one");
        Assert.Equal(1, passes);

        Run(1.5f);
        // At 3.5 s a wrong answer does not count, and the last right answer to the first form is
        // 1.5 s old, so there is no new pass.
        first.Verify("wrong");
        second.Verify("two");
        Assert.Equal(1, passes);
    }

    private static (AutoRunSimpleNumber, TMP_Text, WebSocketForm) Number<T>() where T : AutoRunSimpleNumber, new()
    {
        var text = Build<TMP_Text>("Display");
        var form = Build<WebSocketForm>("Form", "isBypass", true);
        // Here the number is always 4. Each form has isBypass set, and the text is redrawn every
        // 1.5 s.
        var number = Build<T>("Number", "minNumber", 4, "maxNumber", 5, "duration", 1.5f, "displayText", text, "forms", new[] { form });
        return (number, text, form);
    }

    [Fact]
    public void ChangingNumberReachesTextAndBypassForms()
    {
        Sounds("Correct");
        Host();
        var (simple, simpleText, simpleForm) = Number<AutoRunSimpleNumber>();
        var (_, factorialText, factorialForm) = Number<AutoRunFactorialNumber>();
        var results = new List<string>();
        simpleForm.OnCorrect.AddListener(() => results.Add("simple"));
        factorialForm.OnCorrect.AddListener(() => results.Add("factorial"));
        Engine.Tick(0.02f);

        // The factorial number shows as 4! and its form accepts 24, the value of 4!.
        Assert.Equal(("4", "4!"), (simpleText.text, factorialText.text));
        Assert.Equal(4, simple.CurrentNumber);
        simpleForm.Verify("4");
        factorialForm.Verify("24");
        Assert.Equal(new[] { "simple", "factorial" }, results);

        simpleText.text = "";
        // The cleared text is redrawn only once the 1.5 s duration has passed.
        Run(1.4f);
        Assert.Equal("", simpleText.text);
        Run(0.2f);
        Assert.Equal("4", simpleText.text);
    }

    [Fact]
    public void AutoRunNumber_DrawsNothingWhenNotHosting()
    {
        var (_, text, _) = Number<AutoRunSimpleNumber>();
        Run(2f);
        Assert.Equal("", text.text);
    }

    private static RoomState Room(string name)
    {
        var parent = new GameObject("Room_" + name);
        var banner = Build<TMP_Text>("Banner " + name);
        // The banner shows the parent's name with Room_ removed, so Room_A gives A.
        var room = Build<RoomState>("Floor " + name, "parentForGetName", parent, "ignoringName", "Room_", "roomNameBanner", banner);
        room.gameObject.AddComponent<Collider>();
        return room;
    }

    [Fact]
    public void RoomsVisitedInOrder()
    {
        var order = Build<VisitRoomOrder>("Order", "hashOrder", "ABC", "maxSequence", 3);
        int successes = 0;
        order.OnSuccess.AddListener(() => successes++);
        var rooms = new Dictionary<char, RoomState> { { 'A', Room("A") }, { 'B', Room("B") }, { 'C', Room("C") } };
        var player = new GameObject("Player");
        player.AddComponent<Collider>();

        Assert.Equal("A", rooms['A'].roomNameBanner.text);
        // None of the visits A C B A ends in the order A B C.
        foreach (char room in "ACBA") {
            Enter(rooms[room], player.transform);
        }
        Assert.Equal(0, successes);
        // After B and C the visits read ACBABC, and the last three match ABC, so success fires
        // once.
        foreach (char room in "BC") {
            Enter(rooms[room], player.transform);
        }
        Assert.Equal(1, successes);
    }
}
