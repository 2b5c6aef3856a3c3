/*
 * Drives the menu scenes with typed commands and checks the music fade, scene switches, quitting,
 * audio and display settings, and language. Results are read from components, the audio mixer,
 * Screen, QualitySettings and PlayerPrefs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuMusicFadesInAndTheButtonsLeadOnAfterIt()
    {
        Start("Menu");
        AudioSource music = Find("Music").GetComponent<AudioSource>();
        // The music is expected to be silent at 0.4 s, playing quietly by 1.4 s and at 0.8 about
        // 11.4 s in.
        Do("wait 0.4");
        Assert.False(music.isPlaying);
        Do("wait 1");
        Assert.True(music.isPlaying);
        Assert.InRange(music.volume, 0.01f, 0.4f);
        Do("wait 10");
        Assert.Equal(0.8f, music.volume, 3);

        // The open action is checked through the line it writes to the console; the finally block
        // restores the real writer even if the click throws.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Do("click URLOpen Open"); }
        finally { Console.SetOut(console); }
        Assert.Contains("OpenURL https://example.com/", output.ToString());

        // The switch lands between 2.9 and 3.1 s after the click, with the music already at 0 at
        // 2.9 s.
        Do("click SwitchScene ChoiceCharacter", "wait 2.9");
        Assert.Equal("Menu", Scene);
        Assert.Equal(0f, music.volume);
        Do("wait 0.2");
        Assert.Equal("Chest", Scene);

        Do("load Menu", "click SwitchScene GoCredits", "wait 1.6");
        Assert.Equal("Credits", Scene);
        Do("click SwitchScene Menu", "wait 1.6");
        Assert.Equal("Menu", Scene);
        // Quitting is bracketed the same way: not requested at 2.9 s, requested by 3.1 s.
        Do("click SwitchScene Quit", "wait 2.9");
        Assert.False(Engine.QuitRequested);
        Do("wait 0.2");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SettingsAreSavedAppliedAndRestoredOnTheNextLoad()
    {
        Start("Menu");
        Do("wait 0.1");
        // The expected mixer values are 20·log10 of the slider value: 0.8 gives -1.94, 0.1 gives
        // -20 and 1 gives 0; -6.02 matches 0.5.
        Assert.Equal(-6.02f, Mixer("SoundVolume"), 2);
        Assert.True(Screen.fullScreen);

        Do("click VolumeWidget set_value 0.8", "click MusicVolumeWidget set_value 0.1", "click FXVolumeWidget set_value 1");
        Assert.Equal(-1.94f, Mixer("SoundVolume"), 2);
        Assert.Equal(-20f, Mixer("SoundMusiqueVolume"), 2);
        Assert.Equal(0f, Mixer("SoundFx"), 2);
        Do("click QualityWidget set_value 0", "click ResolutionWidget set_value 1", "wait 0.1");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal("80", Text("VolumeValue"));

        // The screen is changed before the reload, so the checks show that the saved choices are
        // applied on load.
        Screen.SetResolution(1920, 1080, true);
        Do("load Menu", "wait 0.1");
        DropDown settings = Get<DropDown>();
        Assert.Equal((0, 1, false), (settings.QualitySetting.value, settings.ResolutionSetting.value, settings.FullScreenToggle.isOn));
        Assert.False(Screen.fullScreen);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(("80", "10", "100"), (Text("VolumeValue"), Text("MusicVolumeValue"), Text("FXVolumeValue")));
        Assert.Equal(-20f, Mixer("SoundMusiqueVolume"), 2);
    }

    [Fact]
    public void FullScreenOnForcesTheLargestResolution()
    {
        Start("Menu");
        // Index 0 is expected to give 720 × 405 windowed; turning full screen on should move the
        // dropdown to index 2 and save 2.
        Do("click ResolutionWidget set_value 0");
        Assert.Equal((720, 405, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.False(Get<DropDown>().FullScreenToggle.isOn);
        Do("click FullScreenWidget set_isOn true");
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal(2, Get<DropDown>().ResolutionSetting.value);
        Assert.Equal(2, PlayerPrefs.GetInt("Resolution"));
    }

    [Fact]
    public void TextsAndKeyImagesFollowTheLanguageAtOnce()
    {
        Start("Menu");
        Do("wait 0.1");
        Assert.Equal(("Play", "Keys EN"), (Text("PlayButton"), Find("KeysImage").GetComponent<Image>().sprite.name));
        // Language 1 changes the texts and the keys image without a reload.
        Do("click DropDown LanguageData 1", "wait 0.1");
        Assert.Equal(("Jouer", "Keys FR"), (Text("PlayButton"), Find("KeysImage").GetComponent<Image>().sprite.name));

        Do("load Chest", "wait 0.1");
        Assert.Equal("Keyboard FR p1", Find("ControlP1").GetComponent<SpriteRenderer>().sprite.name);
        PlayerPrefs.SetInt("Num Of Visite InLv1", 1);
        // With both visit counts at 1, the counter is expected to read level 2, first in French
        // and then in English after Langage is set to 0 and the scene reloads.
        PlayerPrefs.SetInt("Num Of Visite InLv2", 1);
        Do("load Cinematique3", "wait 0.1");
        Assert.Equal("Niveau 2", Text("LevelCounter"));
        PlayerPrefs.SetInt("Langage", 0);
        Do("load Cinematique3", "wait 0.1");
        Assert.Equal("Level 2", Text("LevelCounter"));
    }
}
