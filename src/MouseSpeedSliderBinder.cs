/*
 * Keeps a UI slider and the shared mouse-speed setting in step. Start loads the stored speed into
 * the slider, and each later slider change is written back through the setting saver.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseSpeedSliderBinder : MonoBehaviour
{
    [SerializeField]
    public Slider slider;
    MouseSpeedSettingSaver mouseSpeedSettingSaver;

    void Start()
    {
        mouseSpeedSettingSaver = MouseSpeedSettingSaver.Instance;
        slider.value = mouseSpeedSettingSaver.Speed;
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
        // Setting slider.value in Start also fires this listener, because OnEnable registered it
        // before Start ran. The saver is assigned by then, so the loaded speed is simply written
        // back.
        mouseSpeedSettingSaver.SetSpeed(slider.value);
    }
}
