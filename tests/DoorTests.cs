/*
 * Checks the door components in a simulated scene. It covers the sliding door's timed motion, the
 * ping door's instant moves and its fallback, and saving door states while playing and restoring
 * them later. Each save test runs two or three scenes separated by Engine.Reset. The managers,
 * doors and saving client are built again after every reset, so a later scene can get door states
 * only by reading them back from the save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class DoorTests : SceneTest
{
    [Fact]
    public void SlideDoorMovesAtItsSpeed_SnapsOpen_AndCloses()
    {
        var door = Door("Door");

        door.Open();
        // Half a second in, the door has risen to about 0.5, so it moves at roughly one unit per
        // second toward its open height of 2.
        Run(0.5f);
        Assert.InRange(door.transform.position.y, 0.5f, 0.6f);
        // Two seconds in all cover the 2 units, and the exact equality checks that the door ends
        // on its target and not just near it.
        Run(1.5f);
        Assert.Equal(2f, door.transform.position.y);
        Assert.True(door.currectStateIsOpen);

        // Closing runs at the same rate: one second brings the door to about 1 and a second one to
        // exactly 0.
        door.Close();
        Run(1f);
        Assert.InRange(door.transform.position.y, 0.9f, 1.1f);
        Run(1f);
        Assert.Equal(0f, door.transform.position.y);

        // Asking an already closed door to close leaves it where it is.
        door.SetOpen(false);
        Run(0.5f);
        Assert.Equal(0f, door.transform.position.y);
    }

    [Fact]
    public void PingDoor_FallsBackClosedUnlessHeldOpen()
    {
        var open = new GameObject("open").transform;
        open.position = new Vector3(0f, 2f, 0f);
        var door = Build<PingDoor>("Ping", "openPosition", open, "closePosition", new GameObject("closed").transform,
            "openSpeed", 10f, "closeSpeed", 1f, "wrongSpeed", 5f, "minMoveDistance", 0.05f);

        // Ten Open calls with no time run are enough to bring the door to its full height of 2.
        for (int i = 0; i < 10; i++) {
            door.Open();
        }
        Assert.Equal(2f, door.transform.position.y);
        // Left alone for half a second it sinks back toward closed at closeSpeed 1, to about 1.5.
        Run(0.5f);
        Assert.InRange(door.transform.position.y, 1.4f, 1.6f);
        // PingClose moves it a little further down at once, without any time being run.
        door.PingClose();
        Assert.InRange(door.transform.position.y, 1.3f, 1.5f);
        door.ImmediatelyClose();
        Assert.Equal(0f, door.transform.position.y);
    }

    private static DoorSavingClient SavingClient(params SimpleSlideDoor[] doors)
    {
        // Builds the client over the given doors, with diffSaveTime set to one second.
        return Build<DoorSavingClient>("DoorSavingClient", "targetSavingDoors", doors, "diffSaveTime", 1f);
    }

    private static void Managers()
    {
        // These are built again after every reset, before any door or saving client is built.
        Build<SaveManager>("SaveManager");
        Build<DoorSaveManager>("DoorSaveManager");
        Sounds("Correct");
    }

    private static UnityEvent[] SaveLoader()
    {
        // Index 0 is raised when a save exists and index 1 when none does.
        var events = new[] { new UnityEvent(), new UnityEvent() };
        Build<UISaveLoader>("Continue", "haveSaveEvent", events[0], "notHaveSaveEvent", events[1]);
        return events;
    }

    [Fact]
    public void DoorStatesComeBackWhenHostingTheSavedGame()
    {
        Managers();
        var noSave = new List<string>();
        // In this first run no save exists yet, so only the no-save event should fire.
        SaveLoader()[1].AddListener(() => noSave.Add("none"));
        var form = Build<WebSocketForm>("Form", "passwordHash", "right");
        var first = Door("First");
        var second = Door("Second");
        SavingClient(first, second);
        Engine.Tick(0.02f);

        // Each door is opened before a correct Verify. After the reload only the first door comes
        // back open, although both were opened here.
        first.Open();
        form.Verify("right");
        second.Open();
        form.Verify("right");
        Assert.Equal(new[] { "none" }, noSave);

        Engine.Reset();
        Managers();
        var haveSave = new List<string>();
        SaveLoader()[0].AddListener(() => haveSave.Add("saved"));
        var hostMenu = Build<HostMenu>("HostMenu");
        NetworkManager();
        // isLoadSave makes hosting from this panel load the saved game; the doors are rebuilt only
        // after Interact.
        var hostPanel = Build<HostPanel>("HostPanel", "_hostMenu", hostMenu, "isLoadSave", true);
        Engine.Tick(0.02f);
        hostPanel.Interact();
        first = Door("First");
        second = Door("Second");
        SavingClient(first, second);
        // Three seconds leave the saving client time to apply the loaded states.
        Run(3f);

        Assert.Equal(new[] { "saved" }, haveSave);
        Assert.Equal(2f, first.transform.position.y);
        Assert.Equal(0f, second.transform.position.y);
    }

    [Fact]
    public void DoorSavingClient_KeepsDoorsWhenTheCountDiffers_OrWhenNotLoadingTheSave()
    {
        Managers();
        var doors = new[] { Door("A"), Door("B") };
        var client = SavingClient(doors);
        Engine.Tick(0.02f);
        doors[0].Open();
        client.SaveDoors();

        Engine.Reset();
        Managers();
        // Loading is asked for, but the save holds two doors and this scene has three.
        DoorSaveManager.Instance.isLoadSave = true;
        var three = new[] { Door("A"), Door("B"), Door("C") };
        SavingClient(three);
        Run(3f);
        Assert.Contains("Error Not Equal Door: save door have: 2 ,But In Game have: 3", log.ToString());
        // On that count mismatch the error is logged and none of the three doors is opened.
        Assert.All(three, door => Assert.False(door.isOpen));

        Engine.Reset();
        Managers();
        // Without isLoadSave the saved open state of door A is not applied.
        doors = new[] { Door("A"), Door("B") };
        SavingClient(doors);
        Run(3f);
        Assert.False(doors[0].isOpen);
    }
}
