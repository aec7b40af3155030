/*
 * Extends PersistData with Vector3 values stored as three float entries. Example: the key
 * "position" writes "position.x", "position.y" and "position.z", and GetVector3 reads the same
 * three back.
 */
using UnityEngine;

[System.Serializable]
public class ExampleTransformPersistData : PersistData
{
    public void SetVector3(string key, Vector3 vector)
    {
        SetFloat(key + ".x", vector.x);
        SetFloat(key + ".y", vector.y);
        SetFloat(key + ".z", vector.z);
    }

    public Vector3 GetVector3(string key)
    {
        return new Vector3(
            GetFloat(key + ".x"),
            GetFloat(key + ".y"),
            GetFloat(key + ".z")
        );
    }
}
