/*
 * Menu hooks that save and load every ISaveable in the scene under one file name through the
 * SaveManager singleton.
 */
using UnityEngine;

public class ExampleMenuScript : MonoBehaviour
{
    public string fileName = "game";

    public void Save()
    {
        SaveManager.Instance.Save(fileName);
    }

    public void Load()
    {
        SaveManager.Instance.Load(fileName);
    }
}
