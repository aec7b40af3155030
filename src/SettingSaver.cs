/*
 * Finds the mouse-speed and sound setting savers in the scene at start. It saves or loads both
 * together through SaveManager under one file name, and it loads once at start when isLoadOnInit
 * is set.
 */
using UnityEngine;

public class SettingSaver : MonoBehaviour
{

    private MouseSpeedSettingSaver mouseSpeedSaver;

    private SoundSettingSaver soundSettingSaver;

    private ISaveable[] settingSavers;


    [SerializeField]
    private string saveFile = "settings";

    [SerializeField]
    private bool isLoadOnInit = true;


    // Start is called before the first frame update
    void Start()
    {
        mouseSpeedSaver = FindObjectOfType<MouseSpeedSettingSaver>();
        soundSettingSaver = FindObjectOfType<SoundSettingSaver>();


        settingSavers = new ISaveable[] {
            mouseSpeedSaver,
            soundSettingSaver
        };


        if (isLoadOnInit) {
            Load();
        }
    }

    public void Save()
    {
        SaveManager.Instance.Save(this.saveFile, settingSavers);
    }

    public void Load()
    {
        SaveManager.Instance.Load(this.saveFile, settingSavers);
    }

}
