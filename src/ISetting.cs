/*
 * Settings contract that exposes a save format, either Binary or PlayerPrefs.
 */
using UnityEngine;

public interface ISaveSettings
{
    SaveFormat Format { get; }
}

public enum SaveFormat
{
    Binary,
    PlayerPrefs
}
