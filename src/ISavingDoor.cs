/*
 * A get and set pair for a single boolean of door info.
 */
using UnityEngine;

public interface ISavingDoor
{
    bool GetSavingDoorInfo();
    void SetSavingDoorInfo(bool info);
}
