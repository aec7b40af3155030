/*
 * At Start, asks the scene's DoorSaveManager whether a save exists and fires haveSaveEvent or
 * notHaveSaveEvent accordingly.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UISaveLoader : MonoBehaviour
{
    [SerializeField]UnityEvent haveSaveEvent;
    [SerializeField]UnityEvent notHaveSaveEvent;
    void Start()
    {
        // Requires a DoorSaveManager in the scene, because the result is used without a null
        // check.
        var doorSaveManager = GameObject.FindObjectOfType<DoorSaveManager>();
        if(doorSaveManager.IsHaveSave())
            haveSaveEvent?.Invoke();
        else
            notHaveSaveEvent?.Invoke();
    }
}
