/*
 * Persistent singleton that passes every save and load on to two storage sources, binary files and
 * PlayerPrefs. Each source writes or reads only the savables in its own format, so one save name
 * produces a .sav file for Binary savables and a PlayerPrefs key for PlayerPrefs savables. The
 * overloads that take only a file name gather every active MonoBehaviour implementing ISaveable;
 * the others take an explicit list.
 */
using System.Linq;
using UnityEngine;

public class SaveManager : MonoBehaviourSingleton<SaveManager>
{
    [Header("Binary Source")]
    [SerializeField]
    private string saveFolder = "saves";

    [Header("PlayerPref Source")]
    [SerializeField]
    private char separateCharacter = ',';

    private ISaveStorage[] saveSources;
    private ISaveStorage currentSaveSource;

    public override void Awake()
    {
        // Runs the singleton check first; the sources are then built from the serialized folder
        // and separator values.
        base.Awake();
        saveSources = new ISaveStorage[]
        {
            new BinarySaveSource(saveFolder),
            new PlayerPrefsSaveSource(separateCharacter),
        };
        // The binary source is the fallback that GetSaveSource returns.
        currentSaveSource = saveSources[0];
    }

    public ISaveStorage GetSaveSource(SaveFormat type)
    {
        foreach (var source in saveSources)
        {
            if (source is ISaveSettings persistSource)
            {
                if (persistSource.Format.Equals(type))
                {
                    return source;
                }
            }
        }
        // Reached only when no source has the requested format.
        return currentSaveSource;
    }

    public virtual string[] GetLoadFiles(SaveFormat type)
    {
        return GetSaveSource(type).GetLoadFiles();
    }

    public void Save(string fileName)
    {
        // FindObjectsOfType skips inactive objects by default, so disabled savables are neither
        // saved nor loaded.
        ISaveable[] savables = FindObjectsOfType<MonoBehaviour>()
                                      .OfType<ISaveable>()
                                      .ToArray();
        Save(fileName, savables);
    }

    public void Save(string fileName, ISaveable[] savables)
    {
        foreach (var source in saveSources)
        {
            source.Save(fileName, savables);
        }
    }

    public void Load(string fileName)
    {
        ISaveable[] savables = FindObjectsOfType<MonoBehaviour>()
                                      .OfType<ISaveable>()
                                      .ToArray();
        Load(fileName, savables);

    }

    public void Load(string fileName, ISaveable[] savables)
    {
        foreach (var source in saveSources)
        {
            // A source that lacks this save logs and returns, so the other source still loads.
            source.Load(fileName, savables);
        }
    }

    public bool IsHaveSave(string fileName)
    {
        foreach (var source in saveSources)
        {
            // True if either source has the name, even when the other lacks it.
            if (source.IsHaveSave(fileName))
            {
                return true;
            }
        }
        return false;
    }

}
