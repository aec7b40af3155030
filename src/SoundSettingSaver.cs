/*
 * Keeps one slider-range volume per named item and persists them through the save system, which it
 * tells to use PlayerPrefs under keyPrefix plus the object name. Load copies stored values back
 * and pushes each one to the AudioMixer. SetVolume updates one item and then the mixer. Values are
 * converted from the minVolSound..maxVolSound range to the -80..20 range before the mixer receives
 * them.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundSettingSaver : MonoBehaviourSingleton<SoundSettingSaver>, ISaveable, ISaveSettings{
    [SerializeField]
    private AudioMixer _audioMixer;
    [SerializeField]
    private string keyPrefix = "SoundSettings_";
    /// <summary>
    /// An object named "Audio" gives the key "SoundSettings_Audio", so renaming the object changes
    /// where settings are stored and read.
    /// </summary>
    public string SaveId => keyPrefix + name;
    public SaveFormat Format => SaveFormat.PlayerPrefs;

    [SerializeField]
    private SoundSettingItem[] soundSettingItems;

    public float minVolSound;
    public float maxVolSound = 100;

    public PersistData Save(){
        var data = new PersistData();

        foreach(var soundSettingItem in soundSettingItems){
            data.SetFloat(soundSettingItem.volumeName, soundSettingItem.volume);
        }

        return data;
    }

    public void Load(PersistData data){
        for(int i = 0; i < soundSettingItems.Length; i++){
            var soundSettingItem = soundSettingItems[i];
            
            // Keys missing from the data are skipped, which keeps the item's current value and
            // leaves the mixer untouched.
            if(data.IsFloatHasKey(soundSettingItem.volumeName)) {
                var volume = data.GetFloat(soundSettingItem.volumeName);
                soundSettingItems[i].volume = volume;
                // Load sets the parameter directly, without the group check that UpdateAudioMixer
                // makes.
                _audioMixer.SetFloat(soundSettingItem.volumeName, ParseValueToVolume(volume, minVolSound, maxVolSound));
            }
        }
    }

    /// <summary>
    /// Linear map: ratio = (value - min) / (max - min), and the result is 100 * ratio - 80. With
    /// min 0 and max 100, 0 maps to -80, 50 to -30 and 100 to 20. When min equals max, the float
    /// division yields infinity or NaN.
    /// </summary>
    public float ParseValueToVolume(float value, float min, float max){
        var range = max - min;
        var ratio = (value - min)/range;
        return 100*ratio - 80;
    }

    public void UpdateAudioMixer(string key, float value){
        // The parameter is set only when the mixer has a group matching the key.
        if(_audioMixer.FindMatchingGroups(key).Length > 0)
            _audioMixer.SetFloat(key, ParseValueToVolume(value, minVolSound, maxVolSound));
    }

    public float GetVolume(string volName){
        foreach(var soundSettingItem in soundSettingItems){
            if(soundSettingItem.volumeName == volName) return soundSettingItem.volume;
        }
        // An unknown name returns 0; with duplicate names the first entry wins.
        return 0;
    }

    public void SetVolume(string volName, float volume){
        foreach(var soundSettingItem in soundSettingItems){
            if(soundSettingItem.volumeName == volName){
                // SoundSettingItem is a class, so assigning through the loop variable updates the
                // array entry itself.
                soundSettingItem.volume = volume;
                UpdateAudioMixer(soundSettingItem.volumeName, soundSettingItem.volume);
                return;
            }
        }
    }
}
