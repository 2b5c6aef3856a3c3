// The start: builds in code what the scene files hold (objects, components, Inspector values) for
// every scene SwitchScene names. Art and sound are blank placeholders: named Sprites, AudioSources
// and RuntimeAnimatorControllers.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The project's audio mixer asset, exposing the three volumes.</summary>
    public static readonly AudioMixer Mixer = new AudioMixer("Master", "SoundVolume", "SoundMusiqueVolume", "SoundFx");

    /// <summary>Adds the scenes to the build and sets the input axes (project settings).</summary>
    public static void Register()
    {
        // Each cinematic takes the level it leads to, and each level takes the scene after it, so
        // the chain runs Cinematique1, Lv1, Cinematique2, Lv2, Cinematique3, Lv3, Winner.
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Chest", Chest);
        Engine.AddScene("Cinematique1", () => Cinematic("Lv1"));
        Engine.AddScene("Cinematique2", () => Cinematic("Lv2"));
        Engine.AddScene("Cinematique3", () => Cinematic("Lv3"));
        Engine.AddScene("Lv1", () => Level("Lv1", "Cinematique2"));
        Engine.AddScene("Lv2", () => Level("Lv2", "Cinematique3"));
        Engine.AddScene("Lv3", () => Level("Lv3", "Winner"));
        // Each lambda captures its own ending, since a foreach variable is new on each pass, so
        // the three scenes get three different names.
        foreach (string ending in new[] { "Winner", "GameOver", "Credits" }) Engine.AddScene(ending, () => Ending(ending));

        // Keyboard: P1 on the left of the keyboard (English and French layouts), P2 on the arrows.
        Input.SetAxis("Horizontal P1", KeyCode.A, KeyCode.D);
        Input.SetAxis("Fire P1", KeyCode.None, KeyCode.W);
        Input.SetAxis("Horizontal FR P1", KeyCode.Q, KeyCode.D);
        Input.SetAxis("Fire FR P1", KeyCode.None, KeyCode.Z);
        Input.SetAxis("Drag P1", KeyCode.S, KeyCode.None);
        Input.SetAxis("Horizontal P2", KeyCode.LeftArrow, KeyCode.RightArrow);
        Input.SetAxis("Fire P2", KeyCode.None, KeyCode.UpArrow);
        Input.SetAxis("Drag P2", KeyCode.None, KeyCode.DownArrow);
        // Controllers, played here from keys: P1's pad on J K L I, P2's (and the universal one) on the keypad.
        Input.SetAxis("Horizontal Pad P1", KeyCode.J, KeyCode.L);
        Input.SetAxis("Fire Pad P1", KeyCode.None, KeyCode.I);
        Input.SetAxis("Drag Pad P1", KeyCode.K, KeyCode.None);
        // "Pad P2" and the universal "Pad" read the same keypad keys.
        foreach (string pad in new[] { "Pad P2", "Pad" })
        {
            Input.SetAxis("Horizontal " + pad, KeyCode.Keypad4, KeyCode.Keypad6);
            Input.SetAxis("Fire " + pad, KeyCode.None, KeyCode.Keypad8);
            Input.SetAxis("Drag " + pad, KeyCode.None, KeyCode.Keypad5);
        }
    }

    /// <summary>
    /// SetParent with false keeps the given x and y as local coordinates under the parent, and z is
    /// always 0 here. Activity is set last, after parenting and placement.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The RectTransform is added when the object is created.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, float x = 0f, float y = 0f, bool active = true) =>
        Obj(name, parent, x, y, active, typeof(RectTransform));

    static Text Label(string name, GameObject parent, string text, float x = 0f, float y = 0f, bool active = true)
    {
        Text label = Ui(name, parent, x, y, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The Text starts with the English words, and Langage holds both versions.
    /// </summary>
    static Text Translated(string name, GameObject parent, string english, string french, float x = 0f, float y = 0f, bool active = true)
    {
        Text label = Label(name, parent, english, x, y, active);
        Langage langage = label.gameObject.AddComponent<Langage>();
        langage.TextEN = english;
        langage.TextFR = french;
        return label;
    }

    /// <summary>
    /// A null sprite name leaves the Image without a sprite, as in Flash and the HUD avatar slots.
    /// </summary>
    static Image Picture(string name, GameObject parent, string sprite, float x = 0f, float y = 0f, bool active = true)
    {
        Image image = Ui(name, parent, x, y, active).AddComponent<Image>();
        image.sprite = sprite == null ? null : Art(sprite);
        return image;
    }

    /// <summary>A blank placeholder for a piece of art.</summary>
    static Sprite Art(string name, float width = 1f, float height = 1f) => new Sprite(name, width, height);

    static SpriteRenderer Drawn(GameObject go, string sprite, float width = 1f, float height = 1f)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite, width, height);
        return renderer;
    }

    /// <summary>
    /// The volume defaults to 1; most callers in Level drop the returned source.
    /// </summary>
    static AudioSource Sound(GameObject go, float volume = 1f)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.volume = volume;
        return source;
    }

    /// <summary>
    /// The AudioSource is always at 0.8; wait becomes TimeWaitForLunch, and TimeToPush is fixed at
    /// 1.
    /// </summary>
    static SoundVolume Music(GameObject go, float wait)
    {
        Sound(go, 0.8f);
        SoundVolume music = go.AddComponent<SoundVolume>();
        music.TimeWaitForLunch = wait;
        music.TimeToPush = 1f;
        return music;
    }

    static GameObject MainCamera(GameObject parent, float size)
    {
        GameObject camera = Obj("Main Camera", parent);
        camera.tag = "MainCamera";
        // Obj put the camera at z 0, so the local position is set again with z -10.
        camera.transform.localPosition = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>().orthographicSize = size;
        return camera;
    }

    /// <summary>The white flash each scene opens with, used again for the fades that leave it.</summary>
    static GameObject Flash(GameObject canvas)
    {
        Image image = Picture("Fade", canvas, null);
        FadeMenu fade = image.gameObject.AddComponent<FadeMenu>();
        fade.ColorStart = Color.white;
        // The alpha steps down 1, 0.75, 0.5 and 0 across the four colours.
        fade.ColorMiddle = new Color(1f, 1f, 1f, 0.75f);
        fade.ColorMiddle2 = new Color(1f, 1f, 1f, 0.5f);
        fade.ColorEnd = new Color(1f, 1f, 1f, 0f);
        fade.GoWhite = Color.white;
        fade.GoBlack = Color.black;
        return image.gameObject;
    }

    /// <summary>
    /// Every scene name is fixed except next. The same fade object, which may be null, goes into
    /// both FadeImmersion and FadeMenu.
    /// </summary>
    static SwitchScene Switcher(string next, SoundVolume music, GameObject fade)
    {
        SwitchScene switcher = Obj("SceneSwitcher").AddComponent<SwitchScene>();
        switcher.Chest = "Chest";
        switcher.FirstLevel = "Cinematique1";
        switcher.nextLevel = next;
        switcher.gameOver = "GameOver";
        switcher.winner = "Winner";
        switcher.Credits = "Credits";
        switcher.menu = "Menu";
        switcher.FondSonore = music;
        switcher.FadeImmersion = fade;
        switcher.FadeMenu = fade;
        return switcher;
    }

    /// <summary>
    /// Builds the title screen: camera, music, a canvas with a fading panel and its labels and
    /// buttons, the settings panel, and a switcher to the Chest that uses the white flash.
    /// </summary>
    static void Menu()
    {
        MainCamera(null, 5f);
        SoundVolume music = Music(Obj("Music"), 0.5f);
        GameObject canvas = Ui("Canvas", null);
        GameObject panel = Picture("MenuPanel", canvas, "Menu Background").gameObject;
        panel.AddComponent<FadeScript>().GrayUnity = Color.gray;
        Picture("Title", panel, "Title", 0f, 350f);
        Translated("PlayButton", panel, "Play", "Jouer", 0f, 150f);
        Translated("CreditsButton", panel, "Credits", "Crédits", 0f, 50f);
        Translated("QuitButton", panel, "Quit", "Quitter", 0f, -50f);
        Translated("WebButton", panel, "Our website", "Notre site", 0f, -150f).gameObject.AddComponent<URLOpen>().Url = "https://example.com/";
        // The keys image starts on the English sprite, and LangageSprite holds both.
        Image keys = Picture("KeysImage", panel, "Keys EN", 500f, -300f);
        LangageSprite keyImages = keys.gameObject.AddComponent<LangageSprite>();
        keyImages.ToucheEN = Art("Keys EN");
        keyImages.ToucheFR = Art("Keys FR");
        Settings(canvas);
        // The switcher is not kept; nothing here needs it after creation.
        Switcher("Chest", music, Flash(canvas));
    }

    /// <summary>
    /// Builds the settings panel at x -600 and links each widget's onValueChanged to its DropDown
    /// handler.
    /// </summary>
    static void Settings(GameObject canvas)
    {
        GameObject panel = Ui("Settings", canvas, -600f, 0f);
        DropDown settings = panel.AddComponent<DropDown>();
        settings.Mixer = Mixer;
        settings.LanguageSetting = Setting<Dropdown>(panel, "Language", "Language", "Langue", 300f);
        settings.QualitySetting = Setting<Dropdown>(panel, "Quality", "Quality", "Qualité", 200f);
        // The defaults (quality 2, resolution 2, full screen on, volumes 0.5) are set before the
        // listeners are added further down, so these assignments reach no handler.
        settings.QualitySetting.value = 2;
        settings.ResolutionSetting = Setting<Dropdown>(panel, "Resolution", "Resolution", "Résolution", 100f);
        settings.ResolutionSetting.value = 2;
        settings.FullScreenToggle = Setting<Toggle>(panel, "FullScreen", "Full screen", "Plein écran", 0f);
        settings.FullScreenToggle.isOn = true;
        settings.VolumeSetting = Setting<Slider>(panel, "Volume", "Volume", "Volume", -100f);
        settings.VolumeMusiqueSetting = Setting<Slider>(panel, "MusicVolume", "Music", "Musique", -200f);
        settings.VolumeFXSetting = Setting<Slider>(panel, "FXVolume", "Effects", "Effets", -300f);
        foreach (Slider slider in new[] { settings.VolumeSetting, settings.VolumeMusiqueSetting, settings.VolumeFXSetting }) slider.value = 0.5f;
        settings.SliderValueVolumeValue = Label("VolumeValue", panel, "", 200f, -100f).gameObject;
        settings.SliderValueMusicVolume = Label("MusicVolumeValue", panel, "", 200f, -200f).gameObject;
        settings.SliderValueFXVolume = Label("FXVolumeValue", panel, "", 200f, -300f).gameObject;
        settings.LanguageSetting.onValueChanged.AddListener(settings.LanguageData);
        settings.QualitySetting.onValueChanged.AddListener(settings.QualityData);
        settings.ResolutionSetting.onValueChanged.AddListener(settings.ResolutionData);
        settings.FullScreenToggle.onValueChanged.AddListener(settings.FullScreenBool);
        settings.VolumeSetting.onValueChanged.AddListener(settings.VolumeData);
        settings.VolumeMusiqueSetting.onValueChanged.AddListener(settings.MusicVolumeData);
        settings.VolumeFXSetting.onValueChanged.AddListener(settings.SFXVolumeData);
    }

    /// <summary>
    /// The label sits at x -150 and the widget at x 0 on the same row, named name + "Label" and
    /// name + "Widget".
    /// </summary>
    static T Setting<T>(GameObject panel, string name, string english, string french, float y) where T : Component
    {
        Translated(name + "Label", panel, english, french, -150f, y);
        return Ui(name + "Widget", panel, 0f, y).AddComponent<T>();
    }

    /// <summary>
    /// Builds the selection screen: both players' pickers, control choices, highlight frames and
    /// ready marks, the countdown, the return prompt, the how-to-play screen, the two zoom images
    /// and the character carousel.
    /// </summary>
    static void Chest()
    {
        MainCamera(null, 5f);
        SoundVolume music = Music(Obj("Music"), 0.5f);
        CursorEnable cursor = Obj("Cursor").AddComponent<CursorEnable>();
        GameObject canvas = Ui("Canvas", null);
        GameObject fade = Flash(canvas);

        GameObject selector = Obj("Selector");
        SelectorTouch touch = selector.AddComponent<SelectorTouch>();
        // P1's column is at x -5 and P2's at 5, with skins on the row at y 1 and ships at -0.5.
        touch.SkinP1 = Picker(selector, "SkinP1", -5f, 1f, "Character", 4);
        touch.ShipP1 = Picker(selector, "ShipP1", -5f, -0.5f, "Ship", 5);
        // P2's art is listed from the second entry on, in the order GetCharacter reads P2's choice.
        touch.SkinP2 = Picker(selector, "SkinP2", 5f, 1f, "Character", 4, 1);
        touch.ShipP2 = Picker(selector, "ShipP2", 5f, -0.5f, "Ship", 5, 1);
        touch.ControlP1 = Controls(selector, "p1", true);
        touch.ControlP2 = Controls(selector, "p2", false);
        // P1 uses A, D, W and S, as in the English keyboard axes, and P2 uses the arrows.
        touch.PrécédentP1 = KeyCode.A;
        touch.SuivantP1 = KeyCode.D;
        touch.ValidéP1 = KeyCode.W;
        touch.RetourP1 = KeyCode.S;
        touch.PrécédentP2 = KeyCode.LeftArrow;
        touch.SuivantP2 = KeyCode.RightArrow;
        touch.ValidéP2 = KeyCode.UpArrow;
        touch.RetourP2 = KeyCode.DownArrow;
        // There are 4 frames for skins, 2 for controls and 0 for ships, so the ship highlight is a
        // plain frame.
        touch.HighLightSkinP1 = Highlight(selector, "HighLightSkinP1", -5f, 1f, 4);
        touch.HighLightShipP1 = Highlight(selector, "HighLightShipP1", -5f, -0.5f, 0);
        touch.HighLightControlP1 = Highlight(selector, "HighLightControlP1", -5f, -1.75f, 2);
        touch.HighLightSkinP2 = Highlight(selector, "HighLightSkinP2", 5f, 1f, 4);
        touch.HighLightShipP2 = Highlight(selector, "HighLightShipP2", 5f, -0.5f, 0);
        touch.HighLightControlP2 = Highlight(selector, "HighLightControlP2", 5f, -1.75f, 2);
        touch.PrêtP1 = Translated("ReadyP1", canvas, "Ready!", "Prêt !", -500f, -400f, false).gameObject;
        touch.PrêtP2 = Translated("ReadyP2", canvas, "Ready!", "Prêt !", 500f, -400f, false).gameObject;

        // The countdown label starts inactive, and CounterLunch gets 3 seconds.
        Text seconds = Label("Timer", canvas, "", 0f, 0f, false);
        CounterLunch counter = seconds.gameObject.AddComponent<CounterLunch>();
        counter.TimeExpect = 3f;
        counter.Seconds = seconds;
        touch.Timer = seconds.gameObject;

        touch.Fade = fade;
        // The same fade object goes both to the selector and to the switcher toward Cinematique1.
        touch.Switcher = Switcher("Cinematique1", music, fade);
        touch.CursorSciprt = cursor;
        // The return prompt starts inactive, with its question and yes/no texts.
        touch.Return = Ui("Return", canvas, 0f, 0f, false);
        Translated("ReturnQuestion", touch.Return, "Back to the menu?", "Retour au menu ?", 0f, 100f);
        Translated("ReturnYes", touch.Return, "Yes", "Oui", -100f, -100f);
        Translated("ReturnNo", touch.Return, "No", "Non", 100f, -100f);

        GameObject dark = Picture("FondSombre", canvas, "Dark Background", 0f, 0f, false).gameObject;
        touch.CommentJouer = Picture("CommentJouer", canvas, "How To Play", 0f, 0f, false).gameObject;
        Translated("HowToPlay", touch.CommentJouer,
            "Pick your character, your ship and your controls, then get ready. Fly together and pull the cargo to the top.",
            "Choisissez votre personnage, votre vaisseau et vos commandes, puis soyez prêts. Volez ensemble et tirez la cargaison jusqu'en haut.");
        // FirstTimeInChest gets the dark background and the how-to-play screen, and both start
        // inactive.
        FirstTimeInChest firstTime = Obj("FirstTime").AddComponent<FirstTimeInChest>();
        firstTime.FondSombre = dark;
        firstTime.CommentJouer = touch.CommentJouer;

        foreach (string zoom in new[] { "Coffre", "Poster" })
        {
            // Coffre sits at x -700 and Poster at 700, each using its own name as the sprite, at
            // half opacity.
            Image image = Picture(zoom, canvas, zoom, zoom == "Coffre" ? -700f : 700f, 300f);
            image.color = new Color(1f, 1f, 1f, 0.5f);
            image.gameObject.AddComponent<ZoomCoffre>();
        }

        // The carousel: Belier stands in the display slot, the others wait off screen.
        SelectorScript carousel = Obj("Characters").AddComponent<SelectorScript>();
        GameObject[] characters = new GameObject[4];
        string[] names = { "Belier", "Chat", "Lapin", "Renard" };
        for (int i = 0; i < 4; i++)
        {
            // Belier sits at y 3 with its renderer on; the others sit at y 20 with their renderers
            // off.
            characters[i] = Obj(names[i], carousel.gameObject, 0f, i == 0 ? 3f : 20f);
            Drawn(characters[i], names[i]).enabled = i == 0;
        }
        carousel.Belier = characters[0];
        carousel.Chat = characters[1];
        carousel.Lapin = characters[2];
        carousel.Renard = characters[3];
    }

    /// <summary>
    /// Fills the picker with count sprites, each named art plus a number rotated by shift, using
    /// ((i + shift) % count) + 1. With count 4 and shift 1 this gives "Character 2", "Character 3",
    /// "Character 4", "Character 1".
    /// </summary>
    static SelectorSkin Picker(GameObject parent, string name, float x, float y, string art, int count, int shift = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        SelectorSkin picker = go.AddComponent<SelectorSkin>();
        picker.Name = name;
        for (int i = 0; i < count; i++) picker.Skin.Add(Art(art + " " + ((i + shift) % count + 1)));
        return picker;
    }

    /// <summary>
    /// The Skin list holds the English keyboard sprite, then "Controller"; the French sprite is
    /// kept only in ToucheFR.
    /// </summary>
    static SelectorControl Controls(GameObject parent, string player, bool first)
    {
        GameObject go = Obj("Control" + player.ToUpper(), parent);
        go.AddComponent<SpriteRenderer>();
        SelectorControl control = go.AddComponent<SelectorControl>();
        control.NamePlayer = player;
        control.ItsPlayer1 = first;
        control.ToucheEN = Art("Keyboard EN " + player);
        control.ToucheFR = Art("Keyboard FR " + player);
        control.Skin.Add(control.ToucheEN);
        control.Skin.Add(Art("Controller"));
        return control;
    }

    /// <summary>A frame around the current choice; with entries, it follows the picker (HighLightSkin).</summary>
    static GameObject Highlight(GameObject parent, string name, float x, float y, int entries)
    {
        GameObject go = Obj(name, parent, x, y);
        Drawn(go, "Highlight");
        // With no entries, the frame gets no HighLightSkin.
        if (entries == 0) return go;
        HighLightSkin frame = go.AddComponent<HighLightSkin>();
        // Every entry has the frame's own position and scale 1, with sprites named "Highlight 1"
        // onward.
        for (int i = 0; i < entries; i++)
        {
            frame.Skin.Add(Art("Highlight " + (i + 1)));
            frame.Pos.Add(new Vector2(x, y));
            frame.Scale.Add(new Vector2(1f, 1f));
        }
        return go;
    }

    /// <summary>
    /// next is the level the cinematic leads to; the film's Animator starts disabled, and its music
    /// waits 1 second.
    /// </summary>
    static void Cinematic(string next)
    {
        MainCamera(null, 5f);
        GameObject film = Obj("Cinematique");
        film.AddComponent<Animator>().enabled = false;
        SoundVolume music = Music(film, 1f);
        GameObject canvas = Ui("Canvas", null);
        GameObject fade = Flash(canvas);
        SwitchScene switcher = Switcher(next, music, fade);

        GameObject director = Obj("Director");
        CinématiqueFadeScript cinematic = director.AddComponent<CinématiqueFadeScript>();
        // Waits 1.75 seconds before starting, and the cinematic then runs for 10.
        cinematic.TimeBeforeLunch = 1.75f;
        cinematic.Cinématique = film;
        cinematic.TimeOfCinématique = 10f;
        cinematic.Fade = fade;
        cinematic.SceneManager = switcher;
        // The skip component shares the switcher and fade with the director.
        SkipCinematique skip = director.AddComponent<SkipCinematique>();
        skip.Switcher = switcher;
        skip.Fade = fade;

        Image hint = Picture("SkipHint", canvas, "Skip Hint", 700f, -450f);
        // The hint is a quarter opaque and animates with a TimeEffect of 0.5.
        hint.color = new Color(1f, 1f, 1f, 0.25f);
        hint.gameObject.AddComponent<AnimSkipCinematique>().TimeEffect = 0.5f;
        Translated("SkipText", hint.gameObject, "Space: skip", "Espace : passer");
        // LevelCounter's label starts empty.
        Label("LevelCounter", canvas, "", 0f, 450f).gameObject.AddComponent<LevelCounter>();
    }

    /// <summary>
    /// The title text depends on the name. A name other than the three registered ones gets no
    /// title, but still gets the menu button and a switcher to Menu.
    /// </summary>
    static void Ending(string name)
    {
        MainCamera(null, 5f);
        SoundVolume music = Music(Obj("Music"), 0.5f);
        Obj("Cursor").AddComponent<CursorEnable>();
        GameObject canvas = Ui("Canvas", null);
        if (name == "Winner") Translated("Title", canvas, "The cargo made it! Well done!", "La cargaison est arrivée ! Bravo !", 0f, 200f);
        if (name == "GameOver") Translated("Title", canvas, "Game over", "Partie terminée", 0f, 200f);
        if (name == "Credits") Translated("Title", canvas, "Credits: made by the team, with Unity and DOTween", "Crédits : fait par l'équipe, avec Unity et DOTween", 0f, 200f);
        Translated("MenuButton", canvas, "Back to the menu", "Retour au menu", 0f, -300f);
        Switcher("Menu", music, Flash(canvas));
    }
}
