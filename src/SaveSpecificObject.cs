/*
 * Saves and loads only the ISaveable components on one target object, under a fixed save name.
 */
using UnityEngine;

public class SaveSpecificObject : MonoBehaviour
{
    [SerializeField]
    private GameObject saveTarget;
    [SerializeField]
    private string saveName;

    ISaveable[] savables;
    private void Start()
    {
        // Collected once at Start, so components added later are not included.
        savables = saveTarget.GetComponents<ISaveable>();
    }

    public void Save()
    {
        SaveManager.Instance.Save(saveName, savables);
    }

    public void Load()
    {
        SaveManager.Instance.Load(saveName, savables);
    }
}
