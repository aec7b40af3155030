/*
 * Tests maze generation and drawing, a clock-driven trigger, tag-filtered trigger helpers, a
 * teleport that returns a target that strays too far, and a page router with a history. Each test
 * builds its components through the SceneTest helpers, drives them with Enter and Exit messages,
 * ticks or direct calls, and asserts on the state that results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void MazeIsPerfect_AndTheRendererDrawsIt()
    {
        const int width = 6, height = 4;
        var maze = MazeGenerator.Generate(width, height);
        var walls = Direction.LEFT | Direction.RIGHT | Direction.UP | Direction.DOWN;
        int openings = 0;
        for (int x = 0; x < width; x++) {
            for (int y = 0; y < height; y++) {
                // Every cell must have been reached by the generator.
                Assert.True(maze[x, y].HasFlag(Direction.VISITED));
                // ~cell & walls leaves the sides with no wall, and the count of '1' digits in its
                // binary form is the number of openings.
                openings += Convert.ToString((int)(~maze[x, y] & walls), 2).Count(bit => bit == '1');
                if (x + 1 < width) {
                    Assert.Equal(maze[x, y].HasFlag(Direction.RIGHT), maze[x + 1, y].HasFlag(Direction.LEFT));
                }
                if (y + 1 < height) {
                    Assert.Equal(maze[x, y].HasFlag(Direction.UP), maze[x, y + 1].HasFlag(Direction.DOWN));
                }
            }
        }
        // Each passage is counted from both of its cells, as the symmetry checks above show, so
        // halving gives the passage count; a maze with no loops and no unreachable cells has 6×4−1
        // = 23.
        Assert.Equal(width * height - 1, openings / 2);

        var renderer = Build<MazeRenderer>("Maze", "width", width, "height", height, "size", 2f,
            "wallPrefab", new GameObject("Wall").transform, "floorPrefab", new GameObject("Floor").transform);
        Engine.Tick(0.02f);
        var drawn = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == renderer.transform).ToList();
        var drawnWalls = drawn.Where(t => t.name == "Wall(Clone)").ToList();

        // Floor scale is width×size = 12 by height×size = 8, with a y scale of 1.
        Assert.Equal(new Vector3(width * 2f, 1f, height * 2f), drawn.Single(t => t.name == "Floor(Clone)").localScale);
        // The grid has (6+1)×4 + (4+1)×6 = 58 wall places, and 23 are opened as passages, leaving
        // 35 = width×height + 1 + width + height, so each remaining wall is drawn exactly once.
        Assert.Equal(width * height + 1 + width + height, drawnWalls.Count);
        // The outer walls stand on the edges of the floor, which is centred on the renderer
        Assert.Equal((-6f, 6f, -4f, 4f), (drawnWalls.Min(t => t.position.x), drawnWalls.Max(t => t.position.x),
            drawnWalls.Min(t => t.position.z), drawnWalls.Max(t => t.position.z)));
    }

    [Fact]
    public void ClockTrigger()
    {
        // Waiting out second 59 keeps the minute from changing between reading the time here and
        // the first tick.
        while (DateTime.Now.Second == 59) {
            Thread.Sleep(100);
        }
        // Twelve-hour time with AM/PM, used for both the start and the end, so both events are due
        // at once.
        string now = DateTime.Now.ToString("hh:mm tt");
        var trigger = Build<TimeTrigger>("Clock", "specificTime", now, "endTime", now);
        var fired = new List<string>();
        trigger.onTrigger.AddListener(() => fired.Add("trigger"));
        trigger.onEndEvent.AddListener(() => fired.Add("end"));

        Engine.Tick(0.02f);
        Assert.Equal(new[] { "trigger", "end" }, fired);
        Run(0.9f);
        // Within the first second no event fires again.
        Assert.Equal(2, fired.Count);
        Run(0.2f);
        // Once more than a second of ticks has passed, both events fire once more.
        Assert.Equal(4, fired.Count);
    }

    private static GameObject Tagged(string tag)
    {
        var gameObject = new GameObject(tag) { tag = tag };
        gameObject.AddComponent<Collider>();
        return gameObject;
    }

    [Fact]
    public void TriggerHelpers()
    {
        var player = Tagged("Player").transform;
        var box = Tagged("Box").transform;
        var sender = Build<TriggerEventSender>("Sender", "tagName", new[] { "Player" });
        int events = 0;
        sender.events.AddListener(() => events++);
        // The box's tag is not in the list, so only the player counts.
        Enter(sender, box);
        Enter(sender, player);
        Assert.Equal(1, events);

        var wind = Sounds("Wind").GetComponent<AudioSource>();
        var area = Build<SoundArea>("Area", "sound", "Wind");
        Enter(area, box);
        Assert.False(wind.isPlaying);
        Enter(area, player);
        Assert.True(wind.isPlaying);
        // Only the player's exit stops the sound; other tags are ignored on exit as on entry.
        Exit(area, box);
        Assert.True(wind.isPlaying);
        Exit(area, player);
        Assert.False(wind.isPlaying);

        var home = new GameObject("Home");
        home.transform.position = new Vector3(10f, 0f, 0f);
        // The asserts show the distance is measured from teleportPosition: 1 away stays, 3 away is
        // moved back, although both are more than 2 from the zone itself at the origin.
        var teleport = Build<NotInZoneTeleportScript>("Zone", "distanceZone", 2f, "teleportPosition", home, "target", player.gameObject);
        player.position = new Vector3(11f, 0f, 0f);
        teleport.CheckAndTeleport();
        Assert.Equal(new Vector3(11f, 0f, 0f), player.position);
        player.position = new Vector3(13f, 0f, 0f);
        teleport.CheckAndTeleport();
        Assert.Equal(home.transform.position, player.position);
    }

    [Fact]
    public void PageRouter()
    {
        var pages = new[] { new GameObject("Board"), new GameObject("Host"), new GameObject("Join") }.ToList();
        var router = Build<SimpleUIRouter>("Router", "pages", pages, "defaultPage", "Board");
        Engine.Tick(0.02f);
        string Shown() => string.Join(",", pages.Where(p => p.activeSelf).Select(p => p.name));

        // With no history yet, Back changes nothing and all three pages stay active.
        router.Back();
        Assert.Equal("Board,Host,Join", Shown());
        router.Goto("Host");
        Assert.Equal("Host", Shown());
        router.Goto("Join");
        router.Back();
        Assert.Equal("Host", Shown());
        router.Back();
        Assert.Equal("Board", Shown());
        // Back on the default page with no history left keeps it shown.
        router.Back();
        Assert.Equal("Board", Shown());

        router.Close();
        Assert.Equal("", Shown());
        // Reopening and going back shows only the default page again.
        router.Open();
        router.Back();
        Assert.Equal("Board", Shown());
    }
}
