using UnityEngine;

public class SettingSaver : MonoBehaviour
{

    private MouseSpeedSettingSaver mouseSpeedSaver;

    private SoundSettingSaver soundSetterSaver;

    private ISaveable[] soundSaver;


    [SerializeField]
    private string saveFile = "settings";

    [SerializeField]
    private bool isLoadOnInit = true;


    // Start is called before the first frame update
    void Start()
    {
        mouseSpeedSaver = FindObjectOfType<MouseSpeedSettingSaver>();
        soundSetterSaver = FindObjectOfType<SoundSettingSaver>();


        soundSaver = new ISaveable[] {
            mouseSpeedSaver,
            soundSetterSaver
        };


        if (isLoadOnInit) {
            Load();
        }
    }

    public void Save()
    {
        SaveManager.Instance.Save(this.saveFile, soundSaver);
    }

    public void Load()
    {
        SaveManager.Instance.Load(this.saveFile, soundSaver);
    }

}
