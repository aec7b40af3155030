/*
 * Storage backend that lists, checks, saves and loads named files of saveable objects.
 */
using UnityEngine;

public interface ISaveStorage
{
    public string[] GetLoadFiles();
    public void Save(string fileName, ISaveable[] savable);
    public void Load(string fileName, ISaveable[] savable);
    public bool IsHaveSave(string fileName);
}
