/*
 * Holds saved values in four typed key-value tables (string, int, float and bool) and converts
 * them to and from JSON for sources that store text. Keys are separate per type, so the same key
 * can hold both an int and a float. The class is Serializable so that BinaryFormatter can write
 * its private tables directly.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

// PersistData is a basic data contatiner meant to use with saving feautures.
// It is completely abtracted and not tied to any save source, it just contatin a key and a value of data.
[Serializable]
public class PersistData
{
    private Dictionary<string, string> stringMetadata = new Dictionary<string, string>();
    private Dictionary<string, int> intMetadata = new Dictionary<string, int>();
    private Dictionary<string, float> floatMetadata = new Dictionary<string, float>();
    private Dictionary<string, bool> boolMetadata = new Dictionary<string, bool>();


    /// <summary>
    /// Each setter uses Dictionary.Add, which throws ArgumentException when the key already exists,
    /// so a key can be written once per instance.
    /// </summary>
    public void SetString(string key, string value)
    {
        stringMetadata.Add(key, value);
    }
    public void SetInt(string key, int value)
    {
        intMetadata.Add(key, value);
    }
    public void SetFloat(string key, float value)
    {
        floatMetadata.Add(key, value);
    }
    public void SetBool(string key, bool value)
    {
        boolMetadata.Add(key, value);
    }

    /// <summary>
    /// Each getter throws KeyNotFoundException for a missing key, so check it first with the
    /// matching Is...HasKey method.
    /// </summary>
    public string GetString(string key)
    {
        return stringMetadata[key];
    }
    public int GetInt(string key)
    {
        return intMetadata[key];
    }
    public float GetFloat(string key)
    {
        return floatMetadata[key];
    }
    public bool GetBool(string key)
    {
        return boolMetadata[key];
    }

    public bool IsStringHasKey(string key)
    {
        return stringMetadata.ContainsKey(key);
    }
    public bool IsIntHasKey(string key)
    {
        return intMetadata.ContainsKey(key);
    }
    public bool IsFloatHasKey(string key)
    {
        return floatMetadata.ContainsKey(key);
    }
    public bool IsBoolHasKey(string key)
    {
        return boolMetadata.ContainsKey(key);
    }

    public string ToJson()
    {
        // Each table becomes a JSON string stored under its type name, and that outer dictionary
        // is serialized again, so the result is JSON whose values are themselves JSON text.
        Dictionary<string, string> result = new Dictionary<string, string>();

        result.Add("string", JsonConvert.SerializeObject(stringMetadata));
        result.Add("int", JsonConvert.SerializeObject(intMetadata));
        result.Add("float", JsonConvert.SerializeObject(floatMetadata));
        result.Add("bool", JsonConvert.SerializeObject(boolMetadata));

        return JsonConvert.SerializeObject(result);
    }

    public void FromJson(string stringJson)
    {
        var dictContainer = JsonConvert.DeserializeObject<Dictionary<string, string>>(stringJson);
        // Null input or a JSON null leaves the tables unchanged.
        if (dictContainer == null)
        {
            return;
        }

        // Only "string" is checked. Once it is present, "int", "float" and "bool" must also exist,
        // or the indexer throws KeyNotFoundException.
        if (!dictContainer.ContainsKey("string"))
        {
            return;
        }

        stringMetadata = JsonConvert.DeserializeObject<Dictionary<string, string>>(dictContainer["string"]);
        intMetadata = JsonConvert.DeserializeObject<Dictionary<string, int>>(dictContainer["int"]);
        floatMetadata = JsonConvert.DeserializeObject<Dictionary<string, float>>(dictContainer["float"]);
        boolMetadata = JsonConvert.DeserializeObject<Dictionary<string, bool>>(dictContainer["bool"]);
    }
}
