/*
 * Collects the configured slide doors that implement ISavingDoor and restores their states from
 * DoorSaveManager at start. It saves them again whenever any WebSocketForm in the scene reports a
 * correct entry. Each save sets a cooldown of diffSaveTime seconds that Update counts down, and
 * auto-saves that arrive while the cooldown is positive are dropped. The order of
 * targetSavingDoors decides which saved flag goes to which door.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DoorSavingClient : MonoBehaviour
{
    // Reference to the saving manager 
    private DoorSaveManager saveManager;

    private List<ISavingDoor> savingDoors;

    [SerializeField]
    private float diffSaveTime = 1f;

    [SerializeField]
    private SimpleSlideDoor[] targetSavingDoors;

    private float saveCoolDown;

    // Start is called before the first frame update
    void Start()
    {
        this.saveManager = DoorSaveManager.Instance;
        // Doors that do not implement ISavingDoor are dropped here, so saved indices follow only
        // the doors that remain.
        savingDoors = targetSavingDoors.OfType<ISavingDoor>().ToList();

        BindAutoSave();
        LoadDoors();
    }

    // Update is called once per frame
    void Update()
    {

        if (this.saveCoolDown <= 0f) {
            return;
        }

        this.saveCoolDown -= Time.deltaTime;
    }


    private void BindAutoSave()
    {

        // Only forms that exist when Start runs are bound, so forms created later do not trigger
        // saves.
        var sockets = FindObjectsOfType<WebSocketForm>();

        foreach (var socket in sockets) {
            socket.OnCorrectWithRef += AutoSave;
        }
    }

    private void AutoSave(WebSocketForm obj)
    {
        if (this.saveCoolDown > 0f) {
            return;
        }

        SaveDoors();
    }

    /// <summary>
    /// Save the door states 
    /// </summary>
    public void SaveDoors()
    {
        this.saveCoolDown = this.diffSaveTime;

        var states = new List<bool>();

        foreach (var door in savingDoors) {
            states.Add(door.GetSavingDoorInfo());
        }

        saveManager.SaveDoors(states);

    }

    /// <summary>
    /// Load the states of the door
    /// </summary>
    public void LoadDoors()
    {
        if (saveManager == null) {
            return;
        }

        if (!saveManager.IsHaveSave()) {
            return;
        }

        var states = saveManager.LoadDoors();

        if (states.Count < 1) {
            return;
        }

        // If the counts differ, the saved flags no longer line up with the doors by index, so
        // nothing is applied.
        if (states.Count != savingDoors.Count) {
            Debug.LogError($"Error Not Equal Door: save door have: {states.Count} ,But In Game have: {savingDoors.Count}");
            return;
        }

        for (int i = 0; i < states.Count; i++) {
            this.savingDoors[i].SetSavingDoorInfo(states[i]);
        }
    }
}
