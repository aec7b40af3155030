/*
 * Holds the mouse speed as a persistent singleton and saves it in the PlayerPrefs format under the
 * id "mouseSpeedSetting", so only the PlayerPrefs source stores it.
 */
using UnityEngine;

public class MouseSpeedSettingSaver : MonoBehaviourSingleton<MouseSpeedSettingSaver>, ISaveable, ISaveSettings
{

    [SerializeField]
    private float speed = 50f;
    public float Speed => speed;

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

    public string SaveId => "mouseSpeedSetting";

    public SaveFormat Format => SaveFormat.PlayerPrefs;

    public PersistData Save()
    {
        PersistData data = new PersistData();
        data.SetFloat("mouseSpeed", speed);
        return data;
    }

    public void Load(PersistData data)
    {
        // With no stored speed, the current value (50 by default) stays.
        if (!data.IsFloatHasKey("mouseSpeed"))
        {
            return;
        }

        speed = data.GetFloat("mouseSpeed");
    }
}
