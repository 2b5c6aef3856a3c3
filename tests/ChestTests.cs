/*
 * Plays the character-select, chest and cinematic scenes through the engine loop with scripted key
 * taps, waits and method clicks, then checks saved PlayerPrefs values, active objects, sprites and
 * the current scene name. Each test starts one scene and feeds command strings to Do. The waits
 * advance the clock, so their sums decide on which side of a delay each assertion falls. Several
 * checks bracket a moment in time, with one assertion just before a scene load and one just after
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChestTests : GameTest
{
    /// <summary>Walks a player through character, ship and controls with its validate key.</summary>
    static void Ready(string validate)
    {
        // The 0.2 s waits keep the three taps apart, so each one is read as its own confirmation.
        Do("tap " + validate, "wait 0.2", "tap " + validate, "wait 0.2", "tap " + validate);
    }

    [Fact]
    public void BothPlayersReadyStartTheCountdownThenTheIntroWithANewGameAndTheirChoicesFly()
    {
        Start("Chest");
        // These values are set before the run so that the new game has something to overwrite;
        // after the load they must read 3, 0 and 0.
        PlayerPrefs.SetInt("PlayersLife", 1);
        PlayerPrefs.SetInt("ScorePlayer1", 700);
        PlayerPrefs.SetInt("Num Of Visite InLv2", 4);
        // The panel is closed first because the third test shows that the countdown holds while it
        // is up; P1's two D taps give the skin index 2 checked below.
        Do("click CommentJouer SetActive false", "tap D", "tap D");
        Ready("W");
        // P2 moves right twice and confirms with UpArrow, moves right once and confirms, then
        // confirms its controls; this is checked as skin 2 and ship 1, shown as Character 4 and
        // Ship 3.
        Do("tap RightArrow", "tap RightArrow", "tap UpArrow", "wait 0.2", "tap RightArrow", "tap UpArrow", "wait 0.2", "tap UpArrow");
        Do("wait 0.1");
        Assert.True(Find("ReadyP1").activeSelf && Find("ReadyP2").activeSelf);
        Assert.True(Find("Timer").activeSelf);
        Assert.Equal((2, 2, 0), (PlayerPrefs.GetInt("SkinP1"), PlayerPrefs.GetInt("SkinP2"), PlayerPrefs.GetInt("Commande p2")));
        Assert.Equal(1, PlayerPrefs.GetInt("ShipP2"));
        Assert.Equal(("Character 4", "Ship 3"), (Find("SkinP2").GetComponent<SpriteRenderer>().sprite.name, Find("ShipP2").GetComponent<SpriteRenderer>().sprite.name));
        // Cumulative times: the fade is near opaque 4.8 s on, the scene still reads Chest 3 s
        // later, and it is Cinematique1 0.3 s after that, which brackets the load.
        Do("wait 4.8");
        Assert.InRange(Find("Fade").GetComponent<Image>().color.a, 0.95f, 1f);
        Do("wait 3");
        Assert.Equal("Chest", Scene);
        Do("wait 0.3");
        Assert.Equal("Cinematique1", Scene);
        Assert.Equal((3, 0, 0), (PlayerPrefs.GetInt("PlayersLife"), PlayerPrefs.GetInt("ScorePlayer1"), PlayerPrefs.GetInt("Num Of Visite InLv2")));
        Assert.Equal(2, PlayerPrefs.GetInt("SkinP1"));

        // P2 flies the fourth pilot and the third ship, as its pickers showed.
        Do("tap Space", "wait 1.6", "press UpArrow", "wait 0.5");
        Assert.Equal("Lv1", Scene);
        Assert.Equal("Renard HUD", Find("Avatar p2").GetComponent<Image>().sprite.name);
        Assert.Contains(Engine.Objects, o => o.name == "Missile Simple 3(Clone)" && o.tag == "MissileP2");
    }

    [Fact]
    public void GoingBackAStepUndoesTheChoiceAndStopsTheCountdown()
    {
        Start("Chest");
        Do("click CommentJouer SetActive false");
        Ready("W");
        // P1 leaves ready just after P2 confirms a character: P2's own step delay still ends.
        Do("wait 0.1", "tap UpArrow", "tap S", "wait 0.2", "tap UpArrow", "wait 0.1");
        Assert.True(Find("HighLightControlP2").activeSelf);
        Assert.False(Find("ReadyP1").activeSelf);
        Assert.True(Find("HighLightControlP1").activeSelf);
        Do("tap D", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Commande p1"));
        Do("tap S", "wait 0.1");
        Assert.True(Find("HighLightShipP1").activeSelf);
        Do("tap D", "tap S", "tap D", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("SkinP1"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShipP1"));

        Ready("W");
        Ready("UpArrow");
        // Going back one second into the countdown stops it: 5 s later there is no timer and no
        // load.
        Do("wait 1", "tap DownArrow", "wait 5");
        Assert.False(Find("Timer").activeSelf);
        Assert.Equal("Chest", Scene);

        // Back and ready again within the countdown: it runs its full 4 s again, and Escape holds it.
        Do("tap UpArrow", "wait 1", "tap DownArrow", "wait 1", "tap UpArrow", "wait 3.5");
        Assert.False(Find("Fade").activeSelf);
        Do("tap Escape", "wait 1");
        Assert.True(Find("Return").activeSelf);
        Assert.True(Cursor.visible);
        Assert.False(Find("Fade").activeSelf);
    }

    [Fact]
    public void TheHowToPlayPanelShowsOnlyTheFirstTimeAndHoldsTheCountdown()
    {
        Start("Chest");
        Assert.True(Find("CommentJouer").activeSelf);
        Ready("W");
        Ready("UpArrow");
        // Both players are ready while the panel still shows, yet six seconds pass with no timer
        // and no load.
        Do("wait 6");
        Assert.False(Find("Timer").activeSelf);
        Assert.Equal("Chest", Scene);
        // After a reload the panel stays hidden, so its first showing is remembered across loads.
        Do("load Chest");
        Assert.False(Find("CommentJouer").activeSelf);
    }

    [Fact]
    public void ChestAndPosterZoomAndTheCarouselSavesTheCharacterLeft()
    {
        Start("Chest");
        // The 5.1 s waits let each zoom reach its end before its position and alpha are read.
        Do("click Coffre ZoomInCoffre", "wait 5.1");
        Transform chest = Find("Coffre").transform;
        Assert.Equal((-500f, 445f, 3f), (chest.localPosition.x, chest.localPosition.y, chest.localScale.x));
        Assert.Equal(1f, Find("Coffre").GetComponent<Image>().color.a);
        Do("click Poster ZoomInPoster", "wait 5.1");
        Assert.Equal(625f, Find("Poster").transform.localPosition.x);

        // Two NextCharacter calls store 2 and one PreviousCharacter call stores 1; the chosen
        // character sits at y 3 with its renderer on.
        Do("click SelectorScript NextCharacter", "click SelectorScript NextCharacter");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCharacter"));
        Assert.Equal(new Vector3(0f, 3f, 0f).y, Find("Lapin").transform.position.y);
        Assert.True(Find("Lapin").GetComponent<SpriteRenderer>().enabled);
        Assert.False(Find("Chat").GetComponent<SpriteRenderer>().enabled);
        Do("click SelectorScript PreviousCharacter");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCharacter"));
        Assert.Equal(3f, Find("Chat").transform.position.y);
    }

    [Fact]
    public void CinematicPlaysAfterItsDelayThenFadesAndLoadsTheLevel()
    {
        Start("Cinematique1");
        Animator film = Find("Cinematique").GetComponent<Animator>();
        Image hint = Find("SkipHint").GetComponent<Image>();
        // Cumulative times: the film is off at 0.9 s and on at 1.1 s, the hint's alpha is 0.5 at
        // 2.0 s and 0.25 at 2.5 s, the fade is on at 11.1 s, the scene is still Cinematique1 at
        // 12.5 s, and it is Lv1 by 12.7 s.
        Do("wait 0.9");
        Assert.False(film.enabled);
        Do("wait 0.2");
        Assert.True(film.enabled);
        Assert.True(Find("Cinematique").GetComponent<AudioSource>().isPlaying);
        Do("wait 0.9");
        Assert.Equal(0.5f, hint.color.a, 2);
        Do("wait 0.5");
        Assert.Equal(0.25f, hint.color.a, 2);
        Do("wait 8.6");
        Assert.True(Find("Fade").activeSelf);
        Assert.Equal(0f, Find("Cinematique").GetComponent<AudioSource>().volume);
        Do("wait 1.4");
        Assert.Equal("Cinematique1", Scene);
        Do("wait 0.2");
        Assert.Equal("Lv1", Scene);
    }

    [Fact]
    public void SpaceSkipsTheCinematicOnce()
    {
        Start("Cinematique2");
        // The second Space checks that the skip is taken only once; the load falls between 1.8 s
        // and 2.0 s after the start.
        Do("wait 0.5", "tap Space", "tap Space", "wait 1.3");
        Assert.Equal("Cinematique2", Scene);
        Assert.False(Cursor.visible);
        Do("wait 0.2");
        Assert.Equal("Lv2", Scene);
    }
}
