/*
 * Handles pausing and the mouse-speed option. The toggle input opens or closes the pause UI, swaps
 * PlayerInput between the "Player" and "PauseMenu" action maps and shows or hides the cursor.
 * Settings are saved on resume and on quit. SetMouseSpeed pushes one value to the slider, the look
 * controller and the speed saver together. isPaused is static, so every instance and other scripts
 * share it, and it flips only after the UI and input map have changed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class PauseMenu : MonoBehaviour
{
    public static bool isPaused = false;
    public GameObject pauseMenuUI;
    public GameObject optionMenuUI;
    public GameObject saveMenuUI;
    public Slider mouseSliderUI;
    [HideInInspector]public MouseLook lookController; 
    MouseSpeedSettingSaver mouseSpeedSettingSaver;
    [SerializeField]SettingSaver _settingSaver;

    // Start is called before the first frame update
    void Start()
    {
        // Start needs a MouseSpeedSettingSaver and a MouseLook in the scene, because both are
        // dereferenced below.
        mouseSpeedSettingSaver = GameObject.FindObjectOfType<MouseSpeedSettingSaver>();
        lookController = GameObject.FindObjectOfType<MouseLook>();
        // The slider first shows the controller's current sensitivity, then SetMouseSpeed
        // overwrites slider, controller and saver with the stored speed, so the stored value wins.
        mouseSliderUI.value = lookController.mouseSensitivity;
        // The game starts with the cursor hidden and locked, matching the unpaused state.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        SetMouseSpeed(mouseSpeedSettingSaver.Speed);
    }
    
    public void SetMouseSpeed(float speed){
        mouseSliderUI.value = speed;
        lookController.mouseSensitivity = speed;
        mouseSpeedSettingSaver.SetSpeed(speed);
    }

    public void TogglePauseResume(InputAction.CallbackContext context)
    {
        if (!context.started) return;
        if (isPaused) Resume(); else Pause();
    }

    public void Resume(){
        // Settings are saved on every resume, including the one GoToHome triggers.
        _settingSaver.Save();
        CloseMenu();
        GameObject.FindObjectOfType<PlayerInput>().SwitchCurrentActionMap("Player");
        isPaused = false;
        HideMouse hideMouse = GameObject.FindObjectOfType<HideMouse>();
        if(hideMouse)hideMouse.HideCursor();
    }

    public void Pause(){
        GoToPauseMenu();
        GameObject.FindObjectOfType<PlayerInput>().SwitchCurrentActionMap("PauseMenu");
        isPaused = true;
        HideMouse hideMouse = GameObject.FindObjectOfType<HideMouse>();
        if(hideMouse)hideMouse.ShowCursor();
    }

    public void GoToOption(){
        pauseMenuUI.SetActive(false);
        optionMenuUI.SetActive(true);
    }

    public void GoToSave(){
        pauseMenuUI.SetActive(false);
        saveMenuUI.SetActive(true);
    }

    public void GoToPauseMenu(){
        pauseMenuUI.SetActive(true);
        optionMenuUI.SetActive(false);
        saveMenuUI.SetActive(false);
    }

    public void CloseMenu(){
        pauseMenuUI.SetActive(false);
        optionMenuUI.SetActive(false);
        saveMenuUI.SetActive(false);
    }

    public void GoToHome(){
        var gameManager = GameObject.FindObjectOfType<GameManager>();
        // Without a GameManager, the method returns before changing anything, so the game stays
        // paused.
        if(gameManager == null) return;
        Resume();
        HideMouse hideMouse = GameObject.FindObjectOfType<HideMouse>();
        // Resume hid the cursor, so it is shown again before leaving for home.
        if(hideMouse)hideMouse.ShowCursor();
        gameManager.GoToHome();
    }

    public void Quit(){
        // Saving comes first because Application.Quit ends the player; in the editor Quit is
        // ignored.
        _settingSaver.Save();
        Application.Quit();
    }
}
