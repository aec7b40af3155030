/*
 * Binds a slider to one named volume in SoundSettingSaver. Start loads the stored volume into the
 * slider, and each later change is written back under the same key, which also updates the audio
 * mixer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderWithValue : MonoBehaviour
{
    [SerializeField]
    public Slider slider;
    [SerializeField]
    string key;
    SoundSettingSaver soundSettingSaver;
    void Start()
    {
        soundSettingSaver = SoundSettingSaver.Instance;
        // An unknown key loads 0. Setting the value here also fires the listener registered in
        // OnEnable, which writes the loaded volume back.
        slider.value = soundSettingSaver.GetVolume(key);
    }

    private void OnEnable()
    {
        slider.onValueChanged.AddListener(OnUIUpdated);
    }

    private void OnDisable()
    {
        slider.onValueChanged.RemoveListener(OnUIUpdated);
    }

    void OnUIUpdated(float value){
        soundSettingSaver.SetVolume(key, value);
    }
}
