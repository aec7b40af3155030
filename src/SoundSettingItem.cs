/*
 * One serializable volume entry: the name used as the mixer parameter and the stored slider value.
 */
using System;
[Serializable]
public class SoundSettingItem {
    public string volumeName;
    public float volume;
}
