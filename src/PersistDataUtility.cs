/*
 * Links savables to save sources by format. CreatePersistData gathers the data of every savable
 * whose format matches into a dictionary keyed by SaveId. LoadPersistData hands each stored entry
 * back to the savable with the same id.
 */
using System.Collections.Generic;
using UnityEngine;

public class PersistDataUtility
{
    public static bool CheckSavableIdentity(ISaveable savable, SaveFormat type)
    {
        // A savable without ISaveSettings matches no format and is skipped by every source.
        if (savable is ISaveSettings persist)
        {
            return persist.Format.Equals(type);
        }
        return false;
    }
    public static Dictionary<string, PersistData> CreatePersistData(ISaveable[] savables, SaveFormat type)
    {
        Dictionary<string, PersistData> result = new Dictionary<string, PersistData>();
        foreach (ISaveable savable in savables)
        {

            if (CheckSavableIdentity(savable, type))
            {
                // Two matching savables with the same SaveId make Add throw ArgumentException.
                result.Add(savable.SaveId, savable.Save());
            }
        }
        return result;
    }

    public static void LoadPersistData(ISaveable[] savables, Dictionary<string, PersistData> data, SaveFormat type)
    {
        foreach (ISaveable savable in savables)
        {
            if (CheckSavableIdentity(savable, type))
            {
                // A null dictionary or an id absent from it leaves that savable untouched.
                if (data != null && data.ContainsKey(savable.SaveId))
                {
                    savable.Load(data[savable.SaveId]);
                }
            }
        }
    }
}
