/*
 * Runs Mirror networking in the simulated scene. It covers hosting and joining through the lobby
 * panels, the networked player's local-only objects, movement and look, the relay of a form's
 * result between client and server, and a serialization round trip for Mirror's built-in messages.
 * Hosting and joining use the same HostMenu. StopHosting must therefore shut down both server and
 * client before the join half starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using kcp2k;
using Mirror;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class NetworkTests : SceneTest
{
    [Fact]
    public void HostAndJoin()
    {
        var manager = NetworkManager();
        var hostMenu = Build<HostMenu>("HostMenu");
        var formUI = new GameObject("JoinFormUI");
        formUI.SetActive(false);
        var input = Build<InputField>("Address");
        var join = Build<JoinForm>("JoinForm", "ipTextInput", input, "hostMenu", hostMenu, "form", formUI);
        var hostPanel = Build<HostPanel>("HostPanel", "_hostMenu", hostMenu);
        var joinPanel = Build<JoinPanel>("JoinPanel", "form", join);
        Build<PlayerInput>("Input");
        Engine.Tick(0.02f);

        // Interacting with the host panel starts server and client together and spawns a local
        // player.
        hostPanel.Interact();
        Assert.True(NetworkServer.active && NetworkClient.active);
        Assert.True(UnityEngine.Object.FindObjectOfType<PlayerUI>().isLocalPlayer);
        // Stopping the host ends both sides and removes the spawned player.
        hostMenu.StopHosting();
        Assert.False(NetworkServer.active || NetworkClient.active);
        Assert.Null(UnityEngine.Object.FindObjectOfType<PlayerUI>());

        joinPanel.Interact();
        Assert.True(formUI.activeSelf);
        input.text = "localhost:9000";
        // An input that has not started does not connect; a started one splits the address into
        // host and KCP port.
        join.JoinInput(new InputAction.CallbackContext(false));
        Assert.False(NetworkClient.active);
        join.JoinInput(new InputAction.CallbackContext(true));
        Assert.Equal(("localhost", (ushort)9000), (manager.networkAddress, manager.GetComponent<KcpTransport>().Port));
        Assert.True(NetworkClient.active && !NetworkServer.active);

        // Without a port, or with one that does not parse, the port falls back to 7777.
        foreach (var address in new[] { "127.0.0.1", "127.0.0.1:port", "127.0.0.1:" }) {
            join.SetIp(address);
            Assert.Equal(("127.0.0.1", (ushort)7777), (manager.networkAddress, manager.GetComponent<KcpTransport>().Port));
        }
    }

    [Fact]
    public void Player()
    {
        var camera = new GameObject("Camera");
        var model = new GameObject("Model");
        var prefab = new GameObject("Player");
        // The prefab stays inactive so its components are fully set up before any copy runs.
        prefab.SetActive(false);
        prefab.AddComponent<NetworkIdentity>();
        var body = prefab.AddComponent<Rigidbody>();
        Add<MultiplayerMovement>(prefab, "body", body, "_animator", prefab.AddComponent<Animator>());
        Add<PlayerUI>(prefab, "_playerInput", prefab.AddComponent<PlayerInput>(), "localPlayerObjects", new[] { camera }, "unseenPlayerObjects", new[] { model });
        NetworkManager(prefab).StartHost();
        var local = UnityEngine.Object.FindObjectOfType<PlayerUI>().gameObject;
        // This copy is instantiated directly and not spawned, so it behaves as a remote player.
        var remote = UnityEngine.Object.Instantiate(prefab);
        var remoteCamera = new GameObject("Remote camera");
        Engine.SetField(remote.GetComponent<PlayerUI>(), "localPlayerObjects", new[] { remoteCamera });
        remote.SetActive(true);
        var look = Build<MouseLook>("Look", "playerBody", local.transform);
        Engine.Tick(0.02f);

        // The local player's camera is active and its model hidden, while the remote player's
        // camera stays off.
        Assert.Equal((true, false, false), (camera.activeSelf, model.activeSelf, remoteCamera.activeSelf));
        Assert.NotNull(local.GetComponent<PlayerInput>());
        // Only the local player keeps its PlayerInput.
        Assert.Null(remote.GetComponent<PlayerInput>());

        var forward = new InputAction.CallbackContext(true, new Vector2(0f, 1f));
        local.GetComponent<MultiplayerMovement>().OnMove(forward);
        remote.GetComponent<MultiplayerMovement>().OnMove(forward);
        Engine.Tick(0.02f);
        // Forward input (0, 1) gives the local body a velocity of 12 along z. The remote body does
        // not move.
        Assert.Equal(new Vector3(0f, 0f, 12f), local.GetComponent<Rigidbody>().velocity);
        Assert.Equal(new Vector3(), remote.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1f, local.GetComponent<Animator>().GetFloat("Y"));

        // With input (1, 2), half a second turns the body 25° and pitches the camera 50° down to
        // 310°, which is 50° per input unit per second.
        look.OnMouseChange(new InputAction.CallbackContext(true, new Vector2(1f, 2f)));
        Run(0.5f);
        Assert.Equal(25f, local.transform.eulerAngles.y, 2);
        Assert.Equal(310f, look.transform.localRotation.eulerAngles.x, 2);
        Run(1f);
        // Another second would reach -150°, but the pitch stops at 270°, which is -90°.
        Assert.Equal(270f, look.transform.localRotation.eulerAngles.x, 1);
    }

    [Fact]
    public void FormRelay()
    {
        Sounds("Correct");
        var manager = NetworkManager();
        manager.StartHost();
        var form = Build<WebSocketForm>("Form", "passwordHash", "right");
        Build<NetworkWebSocketFormWrapper>("Relay", "form", form);
        var events = new List<string>();
        form.OnCorrect.AddListener(() => events.Add("correct"));
        form.OnCorrectWithRef += f => events.Add("ref");
        Engine.Tick(0.02f);

        // On the host, one correct Verify raises OnCorrect and then OnCorrectWithRef.
        form.Verify("right");
        Assert.Equal(new[] { "correct", "ref" }, events);

        // As a client only, the answer goes out as CmdOpen and comes back once through RPCOpen
        manager.StopHost();
        manager.StartClient();
        // Clearing first means all four entries below come from this one Verify.
        events.Clear();
        form.Verify("right");
        Assert.Equal(new[] { "correct", "ref", "correct", "ref" }, events);
    }

    /// <summary>
    /// Writes the value with NetworkWriter and reads it back as the same type.
    /// </summary>
    private static T RoundTrip<T>(T value)
    {
        var writer = new NetworkWriter();
        writer.Write(value);
        return new NetworkReader(writer.ToArray()).Read<T>();
    }

    [Fact]
    public void NetworkMessagesRoundTrip()
    {
        Engine.Tick(0.02f);
        // The segment covers only the bytes 8 and 7, so a round trip must keep exactly those two.
        var payload = new ArraySegment<byte>(new byte[] { 9, 8, 7, 6 }, 1, 2);

        Assert.Equal(new ReadyMessage(), RoundTrip(new ReadyMessage()));
        Assert.Equal(new NotReadyMessage(), RoundTrip(new NotReadyMessage()));
        Assert.Equal(new AddPlayerMessage(), RoundTrip(new AddPlayerMessage()));
        Assert.Equal(new ObjectSpawnStartedMessage(), RoundTrip(new ObjectSpawnStartedMessage()));
        Assert.Equal(new ObjectSpawnFinishedMessage(), RoundTrip(new ObjectSpawnFinishedMessage()));
        var scene = new SceneMessage { sceneName = "Puzzle", sceneOperation = SceneOperation.UnloadAdditive, customHandling = true };
        Assert.Equal(scene, RoundTrip(scene));
        Assert.Equal(SceneOperation.LoadAdditive, RoundTrip(SceneOperation.LoadAdditive));
        var command = RoundTrip(new CommandMessage { netId = 3, componentIndex = 2, functionHash = -5, payload = payload });
        Assert.Equal((3u, (byte)2, -5, "8,7"), (command.netId, command.componentIndex, command.functionHash, string.Join(",", command.payload)));
        var rpc = RoundTrip(new RpcMessage { netId = 4, componentIndex = 1, functionHash = 77, payload = payload });
        Assert.Equal((4u, (byte)1, 77, "8,7"), (rpc.netId, rpc.componentIndex, rpc.functionHash, string.Join(",", rpc.payload)));
        var spawn = new SpawnMessage {
            netId = 5, isLocalPlayer = true, sceneId = ulong.MaxValue, assetId = Guid.NewGuid(), position = new Vector3(1f, 2f, 3f),
            rotation = Quaternion.Euler(10f, 20f, 30f), scale = new Vector3(2f, 2f, 2f), payload = payload
        };
        var spawned = RoundTrip(spawn);
        Assert.Equal(new byte[] { 8, 7 }, spawned.payload.ToArray());
        // ArraySegment equality compares the array, offset and count, not the bytes. The original
        // segment is therefore put back before comparing the whole message.
        spawned.payload = payload;
        Assert.Equal(spawn, spawned);
        var owner = new ChangeOwnerMessage { netId = 6, isOwner = true, isLocalPlayer = false };
        Assert.Equal(owner, RoundTrip(owner));
        Assert.Equal(new ObjectDestroyMessage { netId = 7 }, RoundTrip(new ObjectDestroyMessage { netId = 7 }));
        Assert.Equal(new ObjectHideMessage { netId = 8 }, RoundTrip(new ObjectHideMessage { netId = 8 }));
        var state = RoundTrip(new EntityStateMessage { netId = 9, payload = payload });
        Assert.Equal((9u, "8,7"), (state.netId, string.Join(",", state.payload)));
        Assert.Equal(new NetworkPingMessage { localTime = 1.25 }, RoundTrip(new NetworkPingMessage { localTime = 1.25 }));
        var pong = new NetworkPongMessage { localTime = 2.5, predictionErrorUnadjusted = -0.125 };
        Assert.Equal(pong, RoundTrip(pong));
    }
}
