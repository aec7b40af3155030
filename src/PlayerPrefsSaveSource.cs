/*
 * Stores saves in PlayerPrefs. Each save name is a key whose value is a JSON object mapping each
 * SaveId to that savable's PersistData JSON. A second key keeps the list of save names joined by
 * the separator. The constructor reads this list into loadFiles, and every Save appends the name
 * and writes the list back. Only savables in the PlayerPrefs format are written or loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class PlayerPrefsSaveSource : ISaveStorage, ISaveSettings
{
    protected char separator;
    public PlayerPrefsSaveSource(char separator = ',')
    {
        this.separator = separator;
        // Seeds the in-memory list from PlayerPrefs, so new names are appended to those from
        // earlier sessions.
        loadFiles = new List<string>(GetLoadFiles());
    }

    public SaveFormat Format => SaveFormat.PlayerPrefs;

    const string saveLoadFileKey = "_PlayerPrefSaveSourceLoadFile";
    List<string> loadFiles;

    private bool IsHaveLoadFile(string fileName)
    {
        return loadFiles.Contains(fileName);
    }

    private void SaveLoadFile(string fileName)
    {
        // Duplicates are not added, so saving "game" twice keeps one entry.
        if (!IsHaveLoadFile(fileName))
        {
            loadFiles.Add(fileName);
        }
        PlayerPrefs.SetString(saveLoadFileKey, string.Join(separator.ToString(), loadFiles));
    }

    public string[] GetLoadFiles()
    {
        if (!PlayerPrefs.HasKey(saveLoadFileKey))
        {
            return new string[] { };
        }
        // Example with ',': the stored "game,slot2" returns ["game", "slot2"]. A name that itself
        // contains the separator comes back split into parts.
        return PlayerPrefs.GetString(saveLoadFileKey).Split(separator);
    }

    public void Save(string fileName, ISaveable[] savables)
    {
        Dictionary<string, PersistData> savableData = PersistDataUtility.CreatePersistData(savables, Format);

        Dictionary<string, string> persistToJson = new Dictionary<string, string>();

        foreach (var s in savableData)
        {
            // Each value becomes the nested JSON text from PersistData.ToJson before the whole map
            // is serialized once more.
            persistToJson.Add(s.Key, s.Value.ToJson());
        }

        PlayerPrefs.SetString(fileName, JsonConvert.SerializeObject(persistToJson));
        SaveLoadFile(fileName);
    }

    public void Load(string fileName, ISaveable[] savables)
    {
        if (!IsHaveSave(fileName))
        {
            Debug.Log("PlayerPrefSaveSource: Key '" + fileName + "' not found");
            return;
        }

        Dictionary<string, PersistData> response = new Dictionary<string, PersistData>();
        Dictionary<string, string> loadedData = JsonConvert.DeserializeObject<Dictionary<string, string>>(PlayerPrefs.GetString(fileName));
        // A stored JSON null deserializes to null and loads nothing.
        if (loadedData == null)
        {
            return;
        }

        foreach (var item in loadedData)
        {
            PersistData data = new PersistData();
            // Rebuilds each savable's data from the nested JSON written by ToJson.
            data.FromJson(item.Value);

            response.Add(item.Key, data);
        }

        PersistDataUtility.LoadPersistData(savables, response, Format);
    }

    public bool IsHaveSave(string fileName)
    {
        if (!PlayerPrefs.HasKey(fileName))
        {
            return false;
        }
        return true;
    }
}
