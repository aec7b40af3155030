/*
 * Drives the resolution, quality and fullscreen controls of a settings menu and keeps the chosen
 * quality and resolution indexes in PlayerPrefs. Start fills the resolution dropdown, mirrors the
 * current fullscreen and quality state, then applies any saved values. The dropdown must be filled
 * first because SetResolution indexes the same resolutions array. The index fields hold the last
 * applied choices so that SaveSetting can write them.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DisplaySetting : MonoBehaviour
{
    Resolution[] resolutions;
    public TMP_Dropdown resolutionDropdown;
    public TMP_Dropdown qualityDropdown;
    public Toggle fullScreenToggle;

    int qualityIndex;
    int resolutionIndex;
    bool isFullscreen;

    void Start()
    {
        AddResolutionToDropDown();

        fullScreenToggle.isOn = Screen.fullScreen;
        SetQuality(QualitySettings.GetQualityLevel());

        LoadSetting();
    }

    private void LoadSetting()
    {
        // SaveSetting writes "Resolution" and "GraphicQuality" together, so the presence of one
        // stands for a saved setting.
        if (!PlayerPrefs.HasKey("Resolution"))
        {
            return;
        }

        int quality = PlayerPrefs.GetInt("GraphicQuality");
        int resolution = PlayerPrefs.GetInt("Resolution");
        SetQuality(quality);
        SetResolution(resolution);
    }

    public void SaveSetting()
    {
        PlayerPrefs.SetInt("GraphicQuality", qualityIndex);
        PlayerPrefs.SetInt("Resolution", resolutionIndex);
    }

    private Resolution[] GetDistinctResolution()
    {
        // Only width and height are copied, so modes that differ only in refresh rate become equal
        // and Distinct keeps one of each.
        return Screen.resolutions.Select(
            resolution => new Resolution
            {
                width = resolution.width,
                height = resolution.height,
            }).Distinct().ToArray();
    }

    private void AddResolutionToDropDown()
    {
        resolutions = GetDistinctResolution();

        resolutionDropdown.ClearOptions();
        // Stays 0, the first option, when the current screen size is not in the list.
        int currentResolutionID = 0;
        List<string> resolutionsText = new List<string>();
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + " x " + resolutions[i].height;
            resolutionsText.Add(option);
            if (resolutions[i].width == Screen.currentResolution.width && resolutions[i].height == Screen.currentResolution.height)
            {
                currentResolutionID = i;
            }
        }
        resolutionDropdown.AddOptions(resolutionsText);
        resolutionDropdown.value = currentResolutionID;

        resolutionDropdown.RefreshShownValue();
    }

    public void SetQuality(int qualityIndex)
    {
        this.qualityIndex = qualityIndex;
        qualityDropdown.value = qualityIndex;
        QualitySettings.SetQualityLevel(qualityIndex);
    }

    public int GetQuality()
    {
        return qualityIndex;
    }

    public void SetFullscreen(bool isFullscreen)
    {
        this.isFullscreen = isFullscreen;
        Screen.fullScreen = isFullscreen;
    }

    public bool GetFullscreen()
    {
        return isFullscreen;
    }

    public void SetResolution(int resolutionIndex)
    {
        // An index past the end of the list is ignored, leaving both the screen and the stored
        // index unchanged.
        if (resolutions.Length <= resolutionIndex)
        {
            return;
        }
        Resolution resolution = resolutions[resolutionIndex];
        this.resolutionIndex = resolutionIndex;
        resolutionDropdown.value = resolutionIndex;
        // Passes the screen's current fullscreen state rather than the isFullscreen field.
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    public int GetResolutionIndex()
    {
        return resolutionIndex;
    }
}
