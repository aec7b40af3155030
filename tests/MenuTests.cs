/*
 * Checks the menus and settings. It covers the pause menu's pages and input modes, scene changes
 * through GameManager, and mouse speed, sound and display settings that are saved, reset and read
 * back. It ends with AudioManager playing and stopping sounds by name. Each settings test saves in
 * one run, calls Engine.Reset, builds the same objects again and expects the saved values to be
 * applied when they start.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    private class PauseScene
    {
        /// <summary>
        /// Pause fills these in so the tests can reach the objects it builds.
        /// </summary>
        public PauseMenu menu;
        public MouseLook look;
        public Slider slider;
        public PlayerInput input;
        /// <summary>
        /// The pages are in the order pause, options, save.
        /// </summary>
        public GameObject[] pages;
    }

    /// <summary>The player's look and input, the mouse speed slider and the pause menu's pages, with the setting savers.</summary>
    private static PauseScene Pause()
    {
        Build<MouseSpeedSettingSaver>("MouseSpeed");
        var scene = new PauseScene { pages = new[] { new GameObject("Pause"), new GameObject("Options"), new GameObject("Save") } };
        var player = new GameObject("Player");
        scene.input = player.AddComponent<PlayerInput>();
        player.AddComponent<HideMouse>();
        scene.look = Build<MouseLook>("Camera", "playerBody", player.transform);
        scene.slider = Build<Slider>("MouseSlider");
        // The binder ties the slider to the mouse speed saver, so slider changes reach the saved
        // speed.
        Build<MouseSpeedSliderBinder>("Binder", "slider", scene.slider);
        var saver = Build<SettingSaver>("SettingSaver");
        // Started after the setting saver, which loads at its own start
        Build<SaveManager>("SaveManager");
        scene.menu = Build<PauseMenu>("PauseMenu", "pauseMenuUI", scene.pages[0], "optionMenuUI", scene.pages[1],
            "saveMenuUI", scene.pages[2], "mouseSliderUI", scene.slider, "_settingSaver", saver);
        Engine.Tick(0.02f);
        return scene;
    }

    [Fact]
    public void MouseSpeedFollowsTheSlider_AndComesBackInANewRun()
    {
        var scene = Pause();

        // One call updates the slider, the look sensitivity and the saved speed together.
        scene.menu.SetMouseSpeed(70f);
        Assert.Equal((70f, 70f, 70f), (scene.slider.value, scene.look.mouseSensitivity, MouseSpeedSettingSaver.Instance.Speed));
        // Setting the slider directly also reaches the saver through the binder.
        scene.slider.value = 30f;
        Assert.Equal(30f, MouseSpeedSettingSaver.Instance.Speed);
        // The value saved here is 30. After the reset the rebuilt scene loads it into both the
        // saver and the look.
        Object.FindObjectOfType<SettingSaver>().Save();

        Engine.Reset();
        scene = Pause();
        Assert.Equal((30f, 30f), (MouseSpeedSettingSaver.Instance.Speed, scene.look.mouseSensitivity));
    }

    [Fact]
    public void PauseMenuAndScenes()
    {
        Engine.sceneNames = new[] { "Home", "Lobby", "Puzzle" };
        // Index 2 is Puzzle, so the later GoToHome is a real scene change.
        SceneManager.LoadScene(2);
        var scene = Pause();
        Build<GameManager>("GameManager");
        Build<LimitFrameRate>("FrameRate");
        var started = new InputAction.CallbackContext(true);
        Engine.Tick(0.02f);
        // Once LimitFrameRate has run a tick, the target frame rate is 60.
        Assert.Equal(60, Application.targetFrameRate);

        // Pausing shows only the pause page, switches to the PauseMenu map and shows the cursor.
        scene.menu.TogglePauseResume(started);
        Assert.True(PauseMenu.isPaused);
        Assert.Equal((true, false, false), (scene.pages[0].activeSelf, scene.pages[1].activeSelf, scene.pages[2].activeSelf));
        Assert.Equal("PauseMenu", scene.input.currentActionMap.name);
        Assert.True(Cursor.visible);
        scene.menu.GoToOption();
        Assert.Equal((false, true), (scene.pages[0].activeSelf, scene.pages[1].activeSelf));
        scene.menu.GoToSave();
        Assert.True(scene.pages[2].activeSelf);

        // An input that has not started does not toggle, so the game stays paused.
        scene.menu.TogglePauseResume(new InputAction.CallbackContext(false));
        Assert.True(PauseMenu.isPaused);
        // Resuming hides all pages, returns to the Player map and hides the cursor. By then a
        // settings entry exists in PlayerPrefs.
        scene.menu.TogglePauseResume(started);
        Assert.False(PauseMenu.isPaused);
        Assert.Equal((false, false, false), (scene.pages[0].activeSelf, scene.pages[1].activeSelf, scene.pages[2].activeSelf));
        Assert.Equal("Player", scene.input.currentActionMap.name);
        Assert.False(Cursor.visible);
        Assert.True(PlayerPrefs.HasKey("settings"));

        scene.menu.SetMouseSpeed(40f);
        int quits = 0;
        System.Action quit = () => quits++;
        Application.quitting += quit;
        // Quit raises Application.quitting exactly once. Afterwards the settings string holds the
        // speed of 40 set just before.
        scene.menu.Quit();
        Application.quitting -= quit;
        Assert.Equal(1, quits);
        Assert.Contains(":40.0", PlayerPrefs.GetString("settings"));

        // The pause menu goes with the old scene and compares as destroyed, while a GameManager
        // still exists.
        scene.menu.GoToHome();
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.False(scene.menu);
        Assert.True(Object.FindObjectOfType<GameManager>());
    }

    [Fact]
    public void GameManager_StaysOneAcrossScenes_AndDoorSaveManagerLeavesOnItsMenuScene()
    {
        Engine.sceneNames = new[] { "Home", "Lobby", "Puzzle" };
        var manager = Build<GameManager>("GameManager");
        var doors = Build<DoorSaveManager>("DoorSaveManager", "destroyWhenOnScene", "Home");
        Engine.Tick(0.02f);
        Cursor.visible = false;

        // LoadNextScene moves from Home, index 0, to Lobby, index 1.
        manager.LoadNextScene();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // A second GameManager built in the new scene is removed, leaving only one.
        Build<GameManager>("Second GameManager");
        Build<HideMouse>("HideMouse");
        manager.ChangeToScene(2);
        Assert.Equal("Puzzle", SceneManager.GetActiveScene().name);
        // The cursor is visible after the change, although it was hidden before.
        Assert.True(Cursor.visible);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.True(doors);
        // The door save manager survives every scene change until Home, its destroyWhenOnScene
        // scene.
        manager.GoToHome();
        Assert.False(doors);
        Assert.Same(manager, GameManager.instance);
    }

    [Fact]
    public void SoundSettingsReachTheMixer_AndComeBack()
    {
        // Only Master and Music are exposed on this mixer, so Voice can be stored but never
        // reaches it.
        var mixer = new AudioMixer("Master", "Music");
        Build<SaveManager>("SaveManager");
        // Called again after the reset to rebuild the same saver and settings objects.
        SoundSettingSaver SoundScene()
        {
            var saver = Build<SoundSettingSaver>("Sound", "_audioMixer", mixer, "soundSettingItems", new[] {
                new SoundSettingItem { volumeName = "Music", volume = 50f }, new SoundSettingItem { volumeName = "Voice", volume = 50f } });
            Build<SettingSingleton>("Settings");
            return saver;
        }
        var sound = SoundScene();
        var slider = Build<Slider>("MusicSlider");
        Build<SliderWithValue>("MusicSliderValue", "slider", slider, "key", "Music");
        Engine.Tick(0.02f);

        // The slider starts at the Music item's volume of 50.
        Assert.Equal(50f, slider.value);
        slider.value = 70f;
        sound.SetVolume("Voice", 20f);
        Assert.True(mixer.GetFloat("Music", out float music));
        // The mixer value comes from ParseValueToVolume: 70 on the 0 to 100 range ends up as -10
        // in the mixer, as checked after the reset.
        Assert.Equal(sound.ParseValueToVolume(70f, 0f, 100f), music);
        // Voice has no exposed parameter, so reading it fails even though its volume was set to
        // 20.
        Assert.False(mixer.GetFloat("Voice", out _));
        SettingSingleton.Instance.Save();

        Engine.Reset();
        mixer = new AudioMixer("Master", "Music");
        Build<SaveManager>("SaveManager");
        sound = SoundScene();
        Engine.Tick(0.02f);
        // Both volumes come back, and Music is applied to the mixer at start.
        Assert.Equal((70f, 20f), (sound.GetVolume("Music"), sound.GetVolume("Voice")));
        Assert.True(mixer.GetFloat("Music", out music));
        Assert.Equal(-10f, music, 3);
    }

    [Fact]
    public void DisplaySettings()
    {
        Screen.SetResolution(1920, 1080, true);
        QualitySettings.SetQualityLevel(2);
        DisplaySetting Display()
        {
            return Build<DisplaySetting>("Display", "resolutionDropdown", Build<TMP_Dropdown>("Resolution"),
                "qualityDropdown", Build<TMP_Dropdown>("Quality"), "fullScreenToggle", Build<Toggle>("FullScreen"));
        }
        var display = Display();
        Engine.Tick(0.02f);

        // Of the three resolutions, 1920 x 1080 is current and so selected at index 1.
        Assert.Equal(new[] { "1280 x 720", "1920 x 1080", "2560 x 1440" }, display.resolutionDropdown.options.ConvertAll(o => o.text));
        Assert.Equal(1, display.resolutionDropdown.value);
        Assert.True(display.fullScreenToggle.isOn);
        display.SetQuality(4);
        display.SetResolution(2);
        // Index 3 lies past the three options, so the resolution stays at 2560.
        display.SetResolution(3);
        display.SetFullscreen(false);
        Assert.Equal((4, 2560, false), (QualitySettings.GetQualityLevel(), Screen.currentResolution.width, Screen.fullScreen));
        display.SaveSetting();

        Engine.Reset();
        // The quality and resolution are changed before the rebuild, so the values asserted next
        // must come from the saved settings.
        QualitySettings.SetQualityLevel(0);
        Screen.SetResolution(1280, 720, false);
        display = Display();
        Engine.Tick(0.02f);
        Assert.Equal((4, 2, 2560), (QualitySettings.GetQualityLevel(), display.resolutionDropdown.value, Screen.currentResolution.width));
    }

    [Fact]
    public void SoundsByName()
    {
        var audio = Sounds("Correct", "Wind");
        var sources = audio.GetComponents<AudioSource>();

        // Unknown names are neither played nor stopped, and no other source is affected.
        AudioManager.instance.Play("Wind");
        AudioManager.instance.Play("Unknown");
        AudioManager.instance.Stop("Unknown");
        Assert.Equal((false, true), (sources[0].isPlaying, sources[1].isPlaying));
        AudioManager.instance.Stop("Wind");
        Assert.False(sources[1].isPlaying);
    }
}
