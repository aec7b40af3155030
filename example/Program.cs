// The start: plays the engine's part for the game's first online scene. It builds what the scene and
// the player prefab would hold, hosts, walks the player to the password panel, types the password
// given as the first argument and prints what came of it.
using System;
using System.IO;
using kcp2k;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class Program
{
    // The panel's stored password, as the scene sets it
    private const string PanelPassword = "4321";

    public static void Main(string[] args)
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH"))) {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "puzzle-example"));
        }

        Build<GameManager>(new GameObject("GameManager"));
        Build<SaveManager>(new GameObject("SaveManager"));
        Build<AudioManager>(new GameObject("AudioManager"), "sounds", new[] { new AudioManager.Sound { name = "Correct" } });
        TMP_Text message = Build<TMP_Text>(new GameObject("MessageUI") { tag = "PlayerMessageUI" });

        var formUI = new GameObject("PasswordFormUI");
        formUI.SetActive(false);
        InputField input = Build<InputField>(new GameObject("PasswordInput"));
        PasswordForm form = Build<PasswordForm>(new GameObject("PasswordForm"), "passwordInput", input, "form", formUI);

        var openPosition = new GameObject("DoorOpenPosition").transform;
        openPosition.position = new Vector3(0f, 2f, 0f);
        SimpleSlideDoor door = Build<SimpleSlideDoor>(new GameObject("Door"),
            "openPosition", openPosition, "closePosition", new GameObject("DoorClosePosition").transform, "speed", 1f, "minMoveDistance", 0.05f);

        var panelObject = new GameObject("Panel");
        panelObject.AddComponent<Collider>();
        Panel panel = Build<Panel>(panelObject, "passwordHash", PanelPassword);
        panel.OnCorrect.AddListener(door.Open);

        var player = new GameObject("Player") { tag = "Player" };
        player.SetActive(false);
        player.AddComponent<NetworkIdentity>();
        player.AddComponent<Collider>();
        player.AddComponent<Interactor>();
        Build<PlayerUI>(player, "_playerInput", player.AddComponent<PlayerInput>());

        var network = new GameObject("NetworkManager");
        Build<NetworkManagerExt>(network, "_transport", network.AddComponent<KcpTransport>(), "playerPrefab", player);
        HostMenu hostMenu = Build<HostMenu>(new GameObject("HostMenu"));

        Engine.Tick(0.02f);
        hostMenu.Host();
        Engine.Tick(0.02f);

        Interactor interactor = UnityEngine.Object.FindObjectOfType<Interactor>();
        interactor.gameObject.SendMessage("OnTriggerEnter", panelObject.GetComponent<Collider>());
        interactor.OnInteract(new InputAction.CallbackContext(true));
        input.text = args.Length > 0 ? args[0] : "";
        form.SubmitForm();

        for (int i = 0; i < 150; i++) {
            Engine.Tick(0.02f);
        }

        Console.WriteLine("Message shown: " + message.text);
        Console.WriteLine("Door opened: " + door.isOpen);
        Console.WriteLine("Door stands at: " + door.transform.position);

        hostMenu.StopHosting();
    }

    /// <summary>
    /// Adds a component with its serialized fields set before it wakes, as a scene loads it
    /// </summary>
    private static T Build<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        bool active = gameObject.activeSelf;
        gameObject.SetActive(false);

        T component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) {
            Engine.SetField(component, (string)fields[i], fields[i + 1]);
        }

        gameObject.SetActive(active);
        return component;
    }
}
