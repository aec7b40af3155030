/*
 * Stores save files as BinaryFormatter output under the app's persistent data folder, one ".sav"
 * file per save name. Save collects the data of every savable whose format is Binary into a
 * dictionary keyed by SaveId and writes that dictionary to the file. Load reads the dictionary
 * back through a binder that admits only the dictionary, PersistData and their parts, then hands
 * it to PersistDataUtility, which routes each entry back to its savable by SaveId. The folder is
 * created on demand before listing or writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class BinarySaveSource : ISaveStorage, ISaveSettings
{
    protected string saveFolder;

    public SaveFormat Format => SaveFormat.Binary;
    /// <summary>
    /// Example: with folder "saves" this is persistentDataPath + "/saves/", and the save "game"
    /// lives at ".../saves/game.sav".
    /// </summary>
    protected string saveFolderPath => Application.persistentDataPath + "/" + saveFolder + "/";

    public BinarySaveSource(string folder = "saves")
    {
        saveFolder = folder;
    }

    public string[] GetLoadFiles()
    {
        CreateSaveFolderIfNotExist();
        // Returns full paths that still carry the ".sav" extension, whereas Load and IsHaveSave
        // take the bare name.
        return Directory.GetFiles(saveFolderPath);
    }

    protected void CreateSaveFolderIfNotExist()
    {
        if (!Directory.Exists(saveFolderPath))
        {
            Directory.CreateDirectory(saveFolderPath);
        }
    }

    public void Save(string fileName, ISaveable[] savables)
    {
        CreateSaveFolderIfNotExist();
        BinaryFormatter formatter = new BinaryFormatter();
        // FileMode.Create overwrites an existing save of the same name.
        FileStream fileStream = new FileStream(saveFolderPath + fileName + ".sav", FileMode.Create);

        Dictionary<string, PersistData> savableData = PersistDataUtility.CreatePersistData(savables, Format);

        formatter.Serialize(fileStream, savableData);
        fileStream.Close();
    }

    public void Load(string fileName, ISaveable[] savables)
    {
        string saveFile = saveFolderPath + fileName + ".sav";
        if (!IsHaveSave(fileName))
        {
            Debug.Log("SaveManager: Save '" + saveFolderPath + "' not found,");
            Debug.Log("SaveManager: File '" + saveFile + "' not found");
            return;
        }

        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = new SavedTypesBinder();
        using FileStream fileStream = new FileStream(saveFile, FileMode.Open);

        // The as cast yields null for any other root object, and LoadPersistData then loads
        // nothing.
        Dictionary<string, PersistData> loadedData =
            formatter.Deserialize(fileStream) as Dictionary<string, PersistData>;
        fileStream.Close();

        PersistDataUtility.LoadPersistData(savables, loadedData, Format);
    }

    public bool IsHaveSave(string fileName)
    {
        if (!File.Exists(saveFolderPath + fileName + ".sav") || !Directory.Exists(saveFolderPath))
        {
            return false;
        }
        return true;
    }

    // A save file is read back only as the types that Save writes: PersistData and its dictionaries
    private class SavedTypesBinder : SerializationBinder
    {
        private static readonly Type[] valueTypes = { typeof(PersistData), typeof(string), typeof(int), typeof(float), typeof(bool) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a type it cannot resolve, which matches none of the
            // tests below, so an unknown type ends in the exception. The string comparer and
            // KeyValuePair types are admitted because a Dictionary carries them in its serialized
            // form.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (typeof(PersistData).IsAssignableFrom(type) || type == EqualityComparer<string>.Default.GetType()
                || valueTypes.Any(value => type == typeof(Dictionary<,>).MakeGenericType(typeof(string), value)
                    || type == typeof(KeyValuePair<,>).MakeGenericType(typeof(string), value)))
            {
                return type;
            }
            throw new SerializationException("SaveManager: '" + typeName + "' is not a saved type");
        }
    }
}
