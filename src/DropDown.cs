/*
 * Drives an options menu: Awake copies saved PlayerPrefs into the UI controls, the Data and Bool
 * callbacks write each choice back to PlayerPrefs and apply it at once, and Update re-applies
 * quality and mixer volumes from PlayerPrefs every frame. Each setting has a companion "...Touch"
 * key that is set to 1 the first time the player changes it. While that key is missing, GetInt
 * returns 0 and the code falls back to defaults: quality level 2, full screen, and half volume.
 * The names passed to Mixer.SetFloat must be exposed parameters on Mixer for the volumes to take
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class DropDown : MonoBehaviour
{
    [Header("Générale")]
    public Dropdown LanguageSetting;

    [Header("Vidéo")]
    public Dropdown QualitySetting;
    public Dropdown ResolutionSetting;
    public Toggle FullScreenToggle;

    [Header("Audio")]
    public Slider VolumeSetting;
    public Slider VolumeMusiqueSetting;
    public Slider VolumeFXSetting;

    public AudioMixer Mixer;

    /// <summary>
    /// Objects whose child Text shows the matching slider as a whole percentage.
    /// </summary>
    public GameObject SliderValueVolumeValue;
    public GameObject SliderValueMusicVolume;
    public GameObject SliderValueFXVolume;

    void Awake()
    {
        LanguageSetting.value = PlayerPrefs.GetInt("Langage");

        if(PlayerPrefs.GetInt("QualitySettingTouch") == 1)
        {
            QualitySetting.value = PlayerPrefs.GetInt("Quality");
        }
        else
        {
            // Only the pref is seeded here; the dropdown keeps its inspector value, and Update
            // applies level 2 from this pref.
            PlayerPrefs.SetInt("Quality", 2);
        }

        if(PlayerPrefs.GetInt("ResolutionSettingTouch") == 1)
        {
            ResolutionSetting.value = PlayerPrefs.GetInt("Resolution");
        }

        if(PlayerPrefs.GetInt("FullScreenSetingTouch") == 1)
        {
            if(PlayerPrefs.GetInt("FullScreen") == 0)
            {
                FullScreenToggle.isOn = false;
            } else
            {
                FullScreenToggle.isOn = true;
                // The off branch only unchecks the toggle and leaves Screen.fullScreen as it is.
                Screen.fullScreen = true;
            }
        }
        else
        {
            Screen.fullScreen = true;
        }

        if(PlayerPrefs.GetInt("VollumeSettingTouch") == 1)
        {
            VolumeSetting.value = PlayerPrefs.GetFloat("SoundVolume");
        }

        if(PlayerPrefs.GetInt("VolumeMusiqueSettingTouch") == 1)
        {
            VolumeMusiqueSetting.value = PlayerPrefs.GetFloat("SoundMusicVolume");
        }

        if(PlayerPrefs.GetInt("VolumeFXSettingTouch") == 1)
        {
            VolumeFXSetting.value = PlayerPrefs.GetFloat("SoundFx");        
        }
    }

    void Update()
    {
        // Runs every frame, so the active quality level always follows the stored pref rather than
        // the dropdown itself.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Quality"));

        if(PlayerPrefs.GetInt("VollumeSettingTouch") == 1)
        {
            // A slider value of 0.75 shows "75"; the cast truncates, so 0.999 shows "99".
            SliderValueVolumeValue.GetComponentInChildren<Text>().text = "" + (int)(VolumeSetting.value * 100);
            // Converts the linear value to decibels with 20·log10(v): 1 gives 0 dB, 0.5 about -6
            // dB, and 0.1 gives -20 dB.
            Mixer.SetFloat("SoundVolume", Mathf.Log10(PlayerPrefs.GetFloat("SoundVolume")) * 20);
        } else
        {
            SliderValueVolumeValue.GetComponentInChildren<Text>().text = "" + (int)(VolumeSetting.value * 100);
            // An untouched volume is held at half, about -6 dB, whatever position the slider
            // shows.
            Mixer.SetFloat("SoundVolume", Mathf.Log10(0.5f) * 20);
        }

        if(PlayerPrefs.GetInt("VolumeMusiqueSettingTouch") == 1)
        {
            SliderValueMusicVolume.GetComponentInChildren<Text>().text = "" + (int)(VolumeMusiqueSetting.value * 100);
            Mixer.SetFloat("SoundMusiqueVolume", Mathf.Log10(PlayerPrefs.GetFloat("SoundMusicVolume")) * 20);
        }
        else
        {
            SliderValueMusicVolume.GetComponentInChildren<Text>().text = "" + (int)(VolumeMusiqueSetting.value * 100);
            Mixer.SetFloat("SoundMusiqueVolume", Mathf.Log10(0.5f) * 20);
        }

        if(PlayerPrefs.GetInt("VolumeFXSettingTouch") == 1)
        {
            SliderValueFXVolume.GetComponentInChildren<Text>().text = "" + (int)(VolumeFXSetting.value * 100);
            Mixer.SetFloat("SoundFx", Mathf.Log10(PlayerPrefs.GetFloat("SoundFx")) * 20);
        }
        else
        {
            SliderValueFXVolume.GetComponentInChildren<Text>().text = "" + (int)(VolumeFXSetting.value * 100);
            Mixer.SetFloat("SoundFx", Mathf.Log10(0.5f) * 20);
        }
    }

    public void LanguageData(int val)
    {
        // Only indexes 0 and 1 are stored; any other index leaves the saved language unchanged.
        if(val == 0)
        {
            PlayerPrefs.SetInt("Langage", 0);
        }
        if (val == 1)
        {
            PlayerPrefs.SetInt("Langage", 1);
        }
    }

    public void QualityData(int val)
    {
        // Every valid branch marks quality as touched; indexes outside 0–2 are ignored.
        if(val == 0)
        {
            PlayerPrefs.SetInt("QualitySettingTouch", 1);
            PlayerPrefs.SetInt("Quality", 0);
        }
        if(val == 1)
        {
            PlayerPrefs.SetInt("QualitySettingTouch", 1);
            PlayerPrefs.SetInt("Quality", 1);
        }
        if(val == 2)
        {
            PlayerPrefs.SetInt("QualitySettingTouch", 1);
            PlayerPrefs.SetInt("Quality", 2);
        }
    }

    public void ResolutionData(int val)
    {
        if (val == 0)
        {
            PlayerPrefs.SetInt("ResolutionSettingTouch", 1);
            PlayerPrefs.SetInt("Resolution", 0);
            // The two small presets are always windowed, so the toggle is unchecked and the saved
            // full-screen flag is cleared to match.
            Screen.SetResolution(720, 405, false);   
            this.FullScreenToggle.GetComponent<Toggle>().isOn = false;
            PlayerPrefs.SetInt("FullScreen", 0);
        }
        if (val == 1)
        {
            PlayerPrefs.SetInt("ResolutionSettingTouch", 1);
            PlayerPrefs.SetInt("Resolution", 1);
            Screen.SetResolution(1280, 720, false);
            this.FullScreenToggle.GetComponent<Toggle>().isOn = false;
            PlayerPrefs.SetInt("FullScreen", 0);
        }
        if (val == 2)
        {
            PlayerPrefs.SetInt("ResolutionSettingTouch", 1);
            PlayerPrefs.SetInt("Resolution", 2);
            // The 1920x1080 preset keeps the current full-screen mode instead of forcing one.
            Screen.SetResolution(1920, 1080, Screen.fullScreen);
        }
    }

    public void FullScreenBool(bool val)
    {
        if(val == false)
        {
            PlayerPrefs.SetInt("FullScreenSetingTouch", 1);
            PlayerPrefs.SetInt("FullScreen", 0);
            Screen.fullScreen = false;
        }

        if (val == true)
        {
            PlayerPrefs.SetInt("FullScreenSetingTouch", 1);
            PlayerPrefs.SetInt("FullScreen", 1);
            Screen.fullScreen = true;
            // Turning full screen on forces the 1920x1080 preset and keeps the resolution dropdown
            // and its pref in step.
            this.ResolutionSetting.GetComponent<Dropdown>().value = 2;
            PlayerPrefs.SetInt("Resolution",2);
            Screen.SetResolution(1920, 1080, true);
        }
    }

    public void VolumeData(float val)
    {
        PlayerPrefs.SetFloat("SoundVolume", val); 
        PlayerPrefs.SetInt("VollumeSettingTouch", 1);
        // The change applies at once, and Update keeps re-applying the same value from the pref on
        // every frame.
        Mixer.SetFloat("SoundVolume", Mathf.Log10(val) * 20);
    }

    public void MusicVolumeData(float val)
    {
        PlayerPrefs.SetFloat("SoundMusicVolume", val);
        PlayerPrefs.SetInt("VolumeMusiqueSettingTouch", 1);
        Mixer.SetFloat("SoundMusiqueVolume", Mathf.Log10(val) * 20);
    }

    public void SFXVolumeData(float val)
    {
        PlayerPrefs.SetFloat("SoundFx", val);
        PlayerPrefs.SetInt("VolumeFXSettingTouch", 1);
        Mixer.SetFloat("SoundFx", Mathf.Log10(val) * 20);
    }
}
