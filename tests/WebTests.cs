/*
 * Tests that the websocket door, connect panel, answer forms and the HTTP requester react to real
 * servers on free loopback ports. Each test starts a server, builds the scene with the SceneTest
 * helpers, sends trigger messages, then ticks with RunUntil until the expected callbacks or log
 * lines appear. Results reach plain lists, written by listeners or by the server's own thread. The
 * server is stopped in a finally block even when an assertion fails.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using WebSocketSharp.Server;
using Xunit;

public class WebTests : SceneTest
{
    /// <summary>
    /// Adds no handlers of its own; the test reaches its sessions only through Broadcast.
    /// </summary>
    private class Answers : WebSocketBehavior
    {
    }

    private static int FreePort()
    {
        // Port 0 makes the system choose a free port, and stopping the listener releases it so a
        // server can bind it next.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void AnswersOverAWebSocket()
    {
        string uri = "ws://127.0.0.1:" + FreePort();
        var server = new WebSocketServer(uri);
        server.AddWebSocketService<Answers>("/");
        server.Start();
        try {
            Sounds("Correct");
            var player = Host();
            Build<WebsocketManager>("Websocket", "uri", uri + "/");
            var door = Door("Door");
            var trigger = Build<WebsocketTriggerDoor>("Entrance", "door", door);
            var secondDoor = Door("Second door");
            var panel = Build<ConnectPanel>("Connect", "door", secondDoor);
            var inZone = Build<WebSocketForm>("InZone", "passwordHash", "right");
            var away = Build<WebSocketForm>("Away", "passwordHash", "right");
            var results = new List<string>();
            inZone.OnCorrect.AddListener(() => results.Add("correct"));
            inZone.OnCorrectWithRef += form => results.Add("ref " + form.name);
            inZone.OnWrong.AddListener(() => results.Add("wrong"));
            away.OnCorrect.AddListener(() => results.Add("away"));
            // One tick lets the new components run once before any trigger message arrives.
            Engine.Tick(0.02f);

            Enter(trigger, player);
            Enter(inZone, player);
            // RunUntil gives up after 500 ticks of 10 ms real sleep each, about five seconds.
            RunUntil(() => door.isOpen);
            // Entering again while connected opens the door at once
            door.Close();
            Enter(trigger, player);
            Assert.True(door.isOpen);
            panel.Interact();
            // "right" matches both forms' passwordHash, yet only the form the player entered may
            // answer, so "away" must never appear.
            server.WebSocketServices["/"].Sessions.Broadcast("right");
            RunUntil(() => results.Count >= 2);
            server.WebSocketServices["/"].Sessions.Broadcast("wrong");
            RunUntil(() => results.Count >= 3);

            Assert.True(door.isOpen);
            Assert.True(secondDoor.isOpen);
            // The order shows OnCorrect firing before OnCorrectWithRef, which passes the form
            // itself.
            Assert.Equal(new[] { "correct", "ref InZone", "wrong" }, results);

            // The scene change destroys the forms: a later answer reaches the new scene's form only
            SceneManager.LoadScene(1);
            // The loaded scene needs its own host and player before a form there can see the
            // player enter.
            player = Host();
            var next = Build<WebSocketForm>("Next", "passwordHash", "right");
            next.OnCorrect.AddListener(() => results.Add("next"));
            Engine.Tick(0.02f);
            Enter(next, player);
            server.WebSocketServices["/"].Sessions.Broadcast("right");
            // If a form from the old scene still answered, "correct" would join the list and the
            // exact comparison below would fail.
            RunUntil(() => results.Count >= 4);
            Assert.Equal(new[] { "correct", "ref InZone", "wrong", "next" }, results);
        } finally {
            server.Stop();
        }
    }

    /// <summary>Answers GET /door with "welcome" and anything else with 404, keeping the password header it got.</summary>
    private static HttpListener Server(string prefix, List<string> headers)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        // GetContext blocks, so the loop runs on a pool thread and handles one request at a time
        // until the listener stops.
        Task.Run(() => {
            while (listener.IsListening) {
                var context = listener.GetContext();
                // A request without the header is recorded as the method and a trailing space.
                headers.Add(context.Request.HttpMethod + " " + context.Request.Headers["password"]);
                // Only /door gets 200, but "welcome" is written for every status, so a 404 still
                // carries a body.
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/door" ? 200 : 404;
                var body = Encoding.UTF8.GetBytes("welcome");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        return listener;
    }

    private static GameObject Visitor(string tag)
    {
        // The tag decides whether the requester reacts; the collider is what Enter passes along.
        var visitor = new GameObject("Visitor") { tag = tag };
        visitor.AddComponent<Collider>();
        return visitor;
    }

    [Fact]
    public void WebRequestSendsThePasswordHeader_AndLogsTheBody()
    {
        string prefix = "http://127.0.0.1:" + FreePort() + "/";
        var headers = new List<string>();
        var server = Server(prefix, headers);
        try {
            var requester = Build<WebRequester>("Requester", "url", prefix + "door");

            Enter(requester, Visitor("Player").transform);
            RunUntil(() => log.ToString().Contains("Received"));

            Assert.Single(headers);
            Assert.StartsWith("GET this is password", headers[0]);
            // The log line names the last path segment, then the body after a line break.
            Assert.Contains("door:\nReceived: welcome", log.ToString());
        } finally {
            server.Stop();
        }
    }

    [Fact]
    public void WebRequester_IgnoresOthers_AndLogsHttpAndConnectionErrors()
    {
        string prefix = "http://127.0.0.1:" + FreePort() + "/";
        var headers = new List<string>();
        var server = Server(prefix, headers);
        try {
            var requester = Build<WebRequester>("Requester", "url", prefix + "missing");
            // Ten ticks with an untagged visitor must reach the server with no request at all.
            Enter(requester, Visitor("Untagged").transform);
            Run(0.2f);
            Assert.Empty(headers);

            Enter(requester, Visitor("Player").transform);
            RunUntil(() => log.ToString().Contains("HTTP Error"));
            // The server answers 404 for any path but /door.
            Assert.Contains("missing: HTTP Error: HTTP/1.1 404 Not Found", log.ToString());
        } finally {
            server.Stop();
        }

        // The server is stopped and a fresh port has nothing listening, so the direct call must
        // log a connection error rather than an HTTP one.
        Build<WebRequester>("Closed").SendRequest("http://127.0.0.1:" + FreePort() + "/closed", new Dictionary<string, string>());
        RunUntil(() => log.ToString().Contains("closed: Error: "));
        Assert.Contains("closed: Error: ", log.ToString());
    }
}
