/// <summary>
/// Loads the settings file through SaveManager once at Start, and Save writes the same file name.
/// Every exception from loading is discarded, so Start continues regardless.
/// </summary>
public class SettingSingleton : MonoBehaviourSingleton<SettingSingleton> {
    public SoundSettingSaver soundSettingSaver;
    public string SettingSaveFile = "settings";

    void Start()
    {
        Load();
    }

    public void Save()
    {
        SaveManager.Instance.Save(SettingSaveFile);
    }

    public void Load()
    {
        try
        {
            SaveManager.Instance.Load(SettingSaveFile);
        }catch{}
    }
}
