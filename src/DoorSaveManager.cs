/*
 * Holds a list of door open flags and converts it to and from PersistData through SaveManager
 * under the file name "doorState". SaveDoors replaces the list and writes it. LoadDoors reads it
 * back when a save exists and isLoadSave is set, and otherwise returns an empty list. The
 * component listens for active scene changes and destroys itself when the new scene's name matches
 * destroyWhenOnScene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorSaveManager : MonoBehaviourSingleton<DoorSaveManager>, ISaveable, ISaveSettings
{
    public bool isLoadSave;

    private List<bool> doorStates = new List<bool>();

    [SerializeField]
    private string destroyWhenOnScene;

    private const string saveFile = "doorState";

    public SaveFormat Format
    {
        get
        {
            return SaveFormat.Binary;
        }
    }

    public string SaveId
    {
        get
        {
            return "DoorSaveManager";
        }
    }


    private void Start()
    {
        SceneManager.activeSceneChanged += DestroyOnMenuScreen;
    }

    private void DestroyOnMenuScreen(Scene oldScene, Scene newScene)
    {
        if (newScene.name != this.destroyWhenOnScene) {
            return;
        }

        // Only this component is destroyed, not its GameObject, and OnDestroy then removes the
        // scene handler.
        Destroy(this);
    }

    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= DestroyOnMenuScreen;
    }

    public PersistData Save()
    {
        var persistData = new PersistData();

        // The count is stored so that Load knows how many keys to read. Door i is stored under its
        // index as text, so the keys are "0", "1" and so on.
        persistData.SetInt("number_of_doors", this.doorStates.Count);

        for (int i = 0; i < this.doorStates.Count; i++) {
            bool isOpen = this.doorStates[i];
            persistData.SetBool(i.ToString(), isOpen);
        }

        return persistData;
    }

    public void Load(PersistData data)
    {
        if (!data.IsIntHasKey("number_of_doors")) {
            return;
        }

        int numberOfDoors = data.GetInt("number_of_doors");
        this.doorStates.Clear();

        for (int i = 0; i < numberOfDoors; i++) {

            // An index whose key is missing is skipped, so the loaded list can be shorter than the
            // stored count, and the later entries shift down by one.
            if (data.IsBoolHasKey(i.ToString())) {
                this.doorStates.Add(data.GetBool(i.ToString()));
            }
        }

    }


    /// <summary>
    /// Check if there is save data
    /// </summary>
    /// <returns></returns>
    public bool IsHaveSave()
    {
        return SaveManager.Instance.IsHaveSave(DoorSaveManager.saveFile);
    }

    /// <summary>
    /// Start to save the states
    /// </summary>
    /// <param name="infos"></param>
    public void SaveDoors(List<bool> infos)
    {
        // The caller's list is kept by reference, not copied, and is the list that Save writes.
        this.doorStates = infos;
        SaveManager.Instance.Save(DoorSaveManager.saveFile, new ISaveable[] { this });
    }

    public List<bool> LoadDoors()
    {
        if (!this.IsHaveSave() || !isLoadSave) {
            return new List<bool>();
        }

        SaveManager.Instance.Load(DoorSaveManager.saveFile, new ISaveable[] { this });
        // This returns the internal list itself, so changes made by the caller also change the
        // held states.
        return this.doorStates;
    }
}
