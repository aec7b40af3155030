/*
 * Keeps one instance alive across scene loads and offers scene navigation by build index and an
 * exit action for UI and other scripts.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    public static GameManager instance;


    private void Awake()
    {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void LoadNextScene()
    {
        // This loads the scene after the active one in build order, so build index 1 leads to
        // index 2.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Open the home scene
    /// </summary>
    public void GoToHome()
    {
        // home scene always should be the first index
        SceneManager.LoadScene(0);
    }

    public void ChangeToScene(int index)
    {
        // If a HideMouse exists, its cursor is made visible before the new scene loads.
        HideMouse hideMouse = FindObjectOfType<HideMouse>();

        if (hideMouse) {
            hideMouse.ShowCursor();

        }


        SceneManager.LoadScene(index);
    }

    public void Exit()
    {
        Application.Quit();
    }
}
