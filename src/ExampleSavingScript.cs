/*
 * Saves and restores this object's position in the Binary format. SaveId is built from the
 * GameObject name, so objects with the same name share an id. Load's cast relies on binary storage
 * keeping the derived ExampleTransformPersistData type.
 */
using UnityEngine;

public class ExampleSavingScript : MonoBehaviour, ISaveable, ISaveSettings
{
    public string SaveId => name + "example";
    public SaveFormat Format => SaveFormat.Binary;

    public void Load(PersistData data)
    {
        var persistData = (ExampleTransformPersistData)data;

        transform.position = persistData.GetVector3("position");
    }

    public PersistData Save()
    {
        ExampleTransformPersistData persistData = new ExampleTransformPersistData();
        persistData.SetVector3("position", transform.position);

        return persistData;
    }
}
