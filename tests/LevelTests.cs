/*
 * Plays whole levels through typed commands and checks the results on scene objects, PlayerPrefs,
 * the camera and the UI. Each test loads a level and moves time on with waits and key presses. To
 * reach a situation quickly, many tests also force state directly: they move Progression, place a
 * ship, or use Drop to put an enemy's item or missile prefab on a target. Timings are checked by
 * two waits, one just before the expected moment and one just after, so a changed duration in the
 * game means moving both waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Drops use the item and missile prefabs referenced by the Ennemy component on the
    /// GridSpawner's spawn prefab.
    /// </summary>
    static Ennemy EnemyPrefab => Get<GridSpawner>().spawnThis.GetComponent<Ennemy>();
    static PlayerControl Ship(string name) => Find(name).GetComponent<PlayerControl>();
    /// <summary>
    /// Boss missiles are found by clone name; the boss test takes a snapshot and uses Except to
    /// count shots fired after it.
    /// </summary>
    static GameObject[] BossShots => Engine.Objects.Where(o => o.name == "Missile Enemy(Clone)").ToArray();

    /// <summary>Puts a copy of a prefab where the object is, as a falling item or missile reaches it.</summary>
    static void Drop(GameObject prefab, string at)
    {
        // The copy appears right on the target's position, so contact happens on the next physics
        // step rather than after a fall.
        Object.Instantiate(prefab, Find(at).transform.position, Quaternion.identity);
        // The short wait lets that contact be handled before the caller asserts.
        Do("wait 0.05");
    }

    /// <summary>Keeps the ship under the target for a frame or three, as a player steering would.</summary>
    static void Aim(string ship, Transform target, float offset = 0f)
    {
        Transform t = Find(ship).transform;
        // Only x follows the target and y is kept; the offset shifts the ship sideways, as the
        // boss fight does with 1.5.
        t.position = new Vector3(target.position.x + offset, t.position.y);
        // Each call takes 0.05 s, so 40 aims span about 2 s of game time.
        Do("wait 0.05");
    }

    [Fact]
    public void ChosenLooksApplyShipsMoveFireAndPullTheCargoAsTheLevelScrolls()
    {
        Start("Menu");
        // Prefs are written after the menu loads and before Lv1 loads, so the level reads them at
        // its start; the expected avatar and animator names follow these four values.
        PlayerPrefs.SetInt("SkinP1", 2);
        PlayerPrefs.SetInt("ShipP1", 4);
        PlayerPrefs.SetInt("SkinP2", 3);
        PlayerPrefs.SetInt("ShipP2", 4);
        Do("load Lv1", "wait 0.1");
        // The start time is read after the 0.1 s wait, which the climb formula below adds back.
        float start = Time.time;
        Assert.Equal(("Lapin HUD", "Belier HUD"), (Find("Avatar p1").GetComponent<Image>().sprite.name, Find("Avatar p2").GetComponent<Image>().sprite.name));
        Assert.Equal(("Ship 5 Move", "Ship 1 Move"), (Find("Player1").GetComponent<Animator>().runtimeAnimatorController.name, Find("Player2").GetComponent<Animator>().runtimeAnimatorController.name));

        Do("press A", "wait 1", "release A");
        Assert.Equal(-8f, Find("Player1").transform.position.x);
        Do("press W", "wait 1", "release W");
        // GetComponentsInChildren returns the container's own Transform first, and Skip(1) drops
        // it so that only the four missiles have their tag checked.
        Assert.Equal(4, Find("MissileContainer").transform.childCount);
        Assert.All(Find("MissileContainer").GetComponentsInChildren<Transform>().Skip(1), m => Assert.Equal("MissileP1", m.tag));

        Transform cargo = Find("Cargo").transform;
        Do("press S", "wait 1", "release S");
        // Precision 0 compares after rounding to whole numbers; the check after DownArrow allows
        // one decimal.
        Assert.Equal(-6f, cargo.position.x, 0);
        Do("press DownArrow", "wait 1.5", "release DownArrow");
        Assert.Equal(3f, cargo.position.x, 1);
        // Only x of the built vector is compared, so the y offset and the z of 25 go unchecked;
        // the cable's second point must share the cargo's x.
        Assert.Equal(new Vector3(cargo.position.x, cargo.position.y - 0.25f, 25f).x, Find("Cable").GetComponent<LineRenderer>().GetPosition(1).x);

        Do("press D", "wait 1", "release D", "wait 0.2");
        Assert.True(Find("Player2").transform.position.x - Find("Player1").transform.position.x >= 1f);
        Assert.True(Find("Player2").transform.position.x > 3f);
        // Progression is expected to climb 2.5 units per second; about 5.7 s of waits after start
        // plus the earlier 0.1 s gives 2.5 × 5.8 = 14.5, allowed ±0.1.
        float climbed = 2.5f * (Time.time - start + 0.1f);
        Assert.InRange(Find("Progression").transform.position.y, climbed - 0.1f, climbed + 0.1f);
        Assert.InRange(Camera.main.orthographicSize, 6.5f, 7.45f);
    }

    [Fact]
    public void EnemiesSpawnInTheZoneStepSidewaysAndDieToMissilesForScore()
    {
        Start("Lv1");
        Assert.Equal(1, PlayerPrefs.GetInt("Num Of Visite InLv1"));
        // After 7.8 s the grid is expected to hold six enemies as children.
        Do("wait 7.8");
        Transform grid = Find("GridSpawner").transform;
        Assert.Equal(6, grid.childCount);
        // The lowest enemy becomes the target and must move sideways within half a second.
        Transform target = grid.Cast<Transform>().OrderBy(e => e.position.y).First();
        float x = target.position.x;
        Do("wait 0.5");
        Assert.NotEqual(x, target.position.x);
        Ennemy stepper = grid.Cast<Transform>().Last().GetComponent<Ennemy>();
        // Placed at x 10.45 and moving +0.2, this enemy is expected 0.3 s later to have reversed
        // to -0.2 and dropped from y 30 to 28.3, a step of 1.7.
        stepper.transform.position = new Vector3(10.45f, 30f);
        stepper.speed = 0.2f;
        Do("wait 0.3");
        Assert.Equal((28.3f, -0.2f), (stepper.transform.position.y, stepper.speed));

        Transform camera = Camera.main.transform;
        Do("press W");
        // A destroyed Unity object converts to false, so the loop stops when the target dies or
        // after 40 aims.
        for (int i = 0; i < 40 && target; i++) Aim("Player1", target);
        Do("release W");
        // Unity's == null is true for a destroyed object even while the C# reference remains.
        Assert.True(target == null);
        int score = PlayerPrefs.GetInt("ScorePlayer1");
        // Other enemies may die to the same burst, so any multiple of 100 from 100 up is accepted.
        Assert.True(score >= 100 && score % 100 == 0);
        Assert.Equal(score, PlayerPrefs.GetInt("ScorePlayer1Level"));
        // Right after the kill the camera is expected to be off its rest x; 0.4 s later it is back
        // at (0, 0, -10).
        Assert.NotEqual(new Vector3(0f, 0f, -10f).x, camera.localPosition.x);
        Do("wait 0.4");
        Assert.Equal((0f, 0f, -10f), (camera.localPosition.x, camera.localPosition.y, camera.localPosition.z));
    }

    [Fact]
    public void ItemsChangeWeaponShieldAndLivesAndHitsTakeAShipOutForThreeSeconds()
    {
        Start("Lv1");
        Ennemy enemy = EnemyPrefab;
        Do("wait 0.3");
        Drop(enemy.ItemDoubleShoot, "Player1");
        Assert.Equal((false, true), (Find("SimpleShot p1").activeSelf, Find("DoubleShot p1").activeSelf));
        Assert.True(Find("InventoryTimer p1").activeSelf);
        // The double-shot item is expected to swap the HUD icons, show the inventory timer and
        // give 150 points.
        Assert.Equal(150, PlayerPrefs.GetInt("ScorePlayer1"));
        Do("tap W");
        Assert.Contains(Engine.Objects, o => o.name == "Missile Double 1(Clone)");
        Drop(enemy.ItemTripleShoot, "Player1");
        Assert.Equal((false, true), (Find("DoubleShot p1").activeSelf, Find("TripleShot p1").activeSelf));

        Drop(enemy.ItemShield, "Player2");
        Assert.True(Ship("Player2").BouclierPlayer);
        Assert.True(Find("ShieldTimer p2").activeSelf);
        // With the shield up, a missile is expected to leave Player2 able to move.
        Drop(enemy.Missile, "Player2");
        Assert.True(Ship("Player2").CanMove);

        Drop(enemy.Missile, "Player1");
        Assert.False(Ship("Player1").CanMove || Ship("Player1").CanShoot);
        Assert.Equal("Belier HUD Cry", Find("Avatar p1").GetComponent<Image>().sprite.name);
        // The waits of 2.9 s and then 0.1 s bracket the three-second outage: still down just
        // before it ends, back just after.
        Do("wait 2.9");
        Assert.False(Ship("Player1").CanMove);
        Do("wait 0.1");
        Assert.True(Ship("Player1").CanMove && Ship("Player1").CanShoot);
        Assert.Equal("Belier HUD", Find("Avatar p1").GetComponent<Image>().sprite.name);

        // The cargo goes from 3 to 2 lives, and the Vie 0 object is hidden.
        Drop(enemy.Missile, "Cargo");
        Assert.Equal(2, Find("Cargo").GetComponent<Life>().PlayerLife);
        Assert.False(Find("Vie 0").activeSelf);
        Drop(enemy.ItemLife, "Player2");
        Assert.Equal(3, Find("Cargo").GetComponent<Life>().PlayerLife);
        Drop(enemy.ItemLife, "Player2");
        Assert.Equal(3, Find("Cargo").GetComponent<Life>().PlayerLife);
        // The sum expects 100 for the shield and 250 for each life item, counting the one that
        // added no life.
        Assert.Equal(100 + 250 + 250, PlayerPrefs.GetInt("ScorePlayer2"));
    }

    [Fact]
    public void WeaponAndShieldEndWithTheirHudTimers()
    {
        Start("Lv1");
        Ennemy enemy = EnemyPrefab;
        Do("wait 0.1");
        Drop(enemy.ItemDoubleShoot, "Player1");
        Drop(enemy.ItemShield, "Player1");
        Do("wait 4");
        // Precision 1 rounds both values to one decimal, so this checks only that the fill is near
        // a quarter.
        Assert.Equal(0.25f, Find("InventoryTimer p1").GetComponent<Image>().fillAmount, 1);
        Do("wait 1.1");
        Assert.False(Ship("Player1").BouclierPlayer);
        Assert.False(Find("Player1").transform.Cast<Transform>().First(c => c.name == "Shield").gameObject.activeSelf);
        Drop(enemy.Missile, "Player1");
        Assert.False(Ship("Player1").CanMove);
        // The weapon is expected to outlast 2.7 s of the outage, and by 3 s to have given way to
        // the simple shot with its timer hidden.
        Do("wait 2.7");
        Assert.True(Find("DoubleShot p1").activeSelf);
        Do("wait 0.3");
        Assert.Equal((true, false, false), (Find("SimpleShot p1").activeSelf, Find("DoubleShot p1").activeSelf, Find("InventoryTimer p1").activeSelf));
        Do("tap W");
        Assert.Contains(Engine.Objects, o => o.name == "Missile Simple 1(Clone)");
    }

    [Fact]
    public void TheCargoLosesALifeToMissilesChainsAndWallsWithAShortInvincibility()
    {
        Start("Lv3");
        Ennemy enemy = EnemyPrefab;
        Life cargo = Find("Cargo").GetComponent<Life>();
        Do("wait 0.1");
        // Two missiles 0.05 s apart are expected to cost one life, because the second lands inside
        // the short invincibility.
        Drop(enemy.Missile, "Cargo");
        Drop(enemy.Missile, "Cargo");
        Assert.Equal(2, cargo.PlayerLife);
        Do("wait 2.5");
        // Waiting 2.5 s first clears that window; Progression at y 56.5 is then expected to take a
        // life within 0.5 s and leave an x scale near 1.25.
        Find("Progression").transform.position = new Vector3(0f, 56.5f);
        Do("wait 0.5");
        Assert.Equal(1, cargo.PlayerLife);
        Assert.Equal(1.25f, cargo.transform.localScale.x, 1);

        Do("wait 2.5");
        // Lives go back to 3 so the next loss shows; the move to (-6, 36.5) should take a life,
        // stop Player1 dragging for under 0.5 s and push the cargo right of -6.
        cargo.PlayerLife = 3;
        Find("Progression").transform.position = new Vector3(-6f, 36.5f);
        Do("wait 0.1");
        Assert.Equal(2, cargo.PlayerLife);
        Assert.False(Ship("Player1").CanDrag);
        Assert.True(cargo.transform.position.x > -6f);
        Do("wait 0.5");
        Assert.True(Ship("Player1").CanDrag);
    }

    [Fact]
    public void VisitsPastTheLastPlaceRaiseTheEnemyCountAndTheBlockSpeedAndEveryDrawnCellSpawns()
    {
        Start("Menu");
        // Each tuple holds a visit count set before loading, the enemy count to draw and the Block
        // fall speed expected to three decimals.
        foreach (var (visits, enemies, fall) in new[] { (9, 9, -0.06f), (30, 12, -0.081f) })
        {
            PlayerPrefs.SetInt("Num Of Visite InLv2", visits);
            Do("load Lv2");
            Assert.Equal(10f, Find("Progression").transform.position.y);
            Do("wait 4");
            Assert.Equal(enemies, Get<GridSpawner>().NbEnnemy);
            // NbEnnemy and the child count must agree, so every drawn cell produces an enemy.
            Assert.Equal(enemies, Find("GridSpawner").transform.childCount);
            Assert.Equal(fall, Engine.Objects.First(o => o.name == "Block(Clone)").GetComponent<CubeScript>().Speed, 3);
        }

        // A single visit is expected to start lower, at y 5, with six enemies and a fall speed of
        // -0.05.
        PlayerPrefs.SetInt("Num Of Visite InLv2", 1);
        Do("load Lv2");
        Assert.Equal(5f, Find("Progression").transform.position.y);
        Do("wait 0.6");
        Assert.Equal(6, Get<GridSpawner>().NbEnnemy);
        Assert.Equal(-0.05f, Engine.Objects.First(o => o.name == "Block(Clone)").GetComponent<CubeScript>().Speed, 3);
    }

    [Fact]
    public void BlocksAndChainsScoreOnceWhenHitAndShakeTheScreen()
    {
        Start("Lv1");
        Do("wait 0.1");
        Transform block = Engine.Objects.First(o => o.name == "Block(Clone)").transform;
        Do("press W");
        // Twenty aims hold fire on the block for about a second; exactly 100 points shows it
        // scored once despite repeated hits.
        for (int i = 0; i < 20; i++) Aim("Player1", block);
        Do("release W");
        Assert.Equal(100, PlayerPrefs.GetInt("ScorePlayer1"));
        Assert.Equal(0f, block.GetComponent<CubeScript>().Speed);

        // Progression and both ships are placed so that Player2's fire reaches a chain; the loop
        // stops at the first points, within about a second.
        Find("Progression").transform.position = new Vector3(0f, 42f);
        Find("Player2").transform.position = new Vector3(0f, 37f);
        Find("Player1").transform.position = new Vector3(-8f, 37f);
        Do("press UpArrow");
        for (int i = 0; i < 20 && PlayerPrefs.GetInt("ScorePlayer2") == 0; i++) Do("wait 0.05");
        Do("release UpArrow");
        Assert.NotEqual((0f, 0f), (Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y));
        Assert.Equal(50, PlayerPrefs.GetInt("ScorePlayer2"));
        Assert.True(Find("Chaine").GetComponent<Animator>().enabled);
        Assert.False(Find("Cadena").GetComponent<BoxCollider2D>().enabled);
        Do("wait 6");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Chaine");
    }

    [Fact]
    public void TheBossComesOutAtTheTopAndDiesAfterTenHitsThenTheLevelGoesOn()
    {
        Start("Menu");
        PlayerPrefs.SetInt("PlayersLife", 99);
        Do("load Lv1");
        // Progression at y 76.9 brings on the boss, expected near y 80 with its bar shown after
        // 2.5 s.
        Find("Progression").transform.position = new Vector3(0f, 76.9f);
        Do("wait 0.2");
        GameObject boss = Find("Boss");
        Assert.True(boss.activeSelf);
        Do("wait 2.3");
        Assert.True(Find("BossLifeBar").activeSelf);
        Assert.Equal(80f, boss.transform.position.y, 1);

        // A hit in the middle of a burst ends the burst.
        Boss fight = boss.GetComponent<Boss>();
        GameObject[] shots = BossShots;
        // Waits up to 6 s (300 × 0.02) for a boss missile missing from the snapshot, which marks
        // the start of a burst.
        for (int i = 0; i < 300 && !BossShots.Except(shots).Any(); i++) Do("wait 0.02");
        // Tagging the copy MissileP1 makes it count as Player1's hit.
        Object.Instantiate(Get<GetCharacter>().VaisseauxP1.MissilePrefabSimple, boss.transform.position, Quaternion.identity).tag = "MissileP1";
        Do("wait 0.7");
        // Only the missile that started the burst may be new 0.7 s later, and the bar shows 9 of
        // 10.
        Assert.Single(BossShots.Except(shots));
        Assert.Equal(0.9f, Find("BossLife").GetComponent<Image>().fillAmount, 2);
        Do("wait 1");
        Assert.True(boss.transform.position.y > 95f);

        // A ship touching the boss knocks it back, and its bar stays with its life.
        for (int i = 0; i < 200 && !boss.GetComponent<PolygonCollider2D>().enabled; i++) Do("wait 0.05");
        // The loop above waits up to 10 s for the boss collider to come back on; the ship then
        // touches the boss for 0.05 s and goes home.
        Transform ship = Find("Player1").transform;
        Vector3 home = ship.position;
        Do("wait 0.6");
        ship.position = boss.transform.position;
        Do("wait 0.05");
        ship.position = home;
        Do("wait 0.5");
        // The touch is expected to turn the collider off without costing a life.
        Assert.False(boss.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal(9, fight.Life);
        Assert.Equal(0.9f, Find("BossLife").GetComponent<Image>().fillAmount, 2);
        Do("press W");
        // Fire aims 1.5 units beside the boss centre, for up to 3000 aims (about 150 s).
        for (int i = 0; i < 3000 && fight.Life > 0; i++) Aim("Player1", boss.transform, 1.5f);
        Do("release W");
        Assert.Equal(0, fight.Life);
        Assert.True(PlayerPrefs.GetInt("ScorePlayer1") >= 5000);
        // Progression is expected to hold near 77 through the fight, then pass 80 once the boss is
        // gone.
        Assert.Equal(77f, Find("Progression").transform.position.y, 0);
        Do("wait 3.3");
        Assert.True(boss == null);
        Do("wait 6.2");
        Assert.True(Find("Progression").transform.position.y >= 80f);
        Assert.True(Find("Success").activeSelf);
    }

    [Fact]
    public void AtTheEndTheCameraZoomsTheTallyRunsAndTheNextSceneLoads()
    {
        Start("Lv2");
        Do("wait 0.1");
        // Known scores are set so that the tally can be traced; removing the boss and placing
        // Progression at 79.8 jumps to the end.
        PlayerPrefs.SetInt("ScorePlayer1", 1300);
        PlayerPrefs.SetInt("ScorePlayer1Level", 300);
        PlayerPrefs.SetInt("ScorePlayer2", 75);
        PlayerPrefs.SetInt("ScorePlayer2Level", 75);
        Object.Destroy(Find("Boss"));
        Find("Progression").transform.position = new Vector3(0f, 79.8f);
        Do("wait 1");
        Assert.True(Find("Success").activeSelf);
        Assert.True(Get<CameraZooming>().Zoom);
        Do("wait 4.1");
        Assert.Equal(("+ 300", "+ 75"), (Text("ScoreP1LvEnd"), Text("ScoreP2LvEnd")));
        // The team score is 1300 + 75 = 1375, and it also becomes the HUD high score.
        Assert.Equal("Score : 1375", Text("PlayersScoreEnd"));
        Assert.Equal(("Score : 1375", "High : 1375"), (Text("ScoreHUD"), Text("BestScoreHUD")));
        Do("wait 0.5");
        Assert.False(Find("ScoreP1LvEnd").activeSelf);
        Assert.Equal("P1 : 1300", Text("ScoreTotP1End"));
        Assert.Equal(0.4f, Find("ScoreTotP1End").transform.localScale.x);
        Assert.InRange(Camera.main.orthographicSize, 3f, 3.5f);
        Do("wait 4");
        // Still Lv2 8.6 s after Success (4.1 + 0.5 + 4), Cinematique3 by 9.8 s.
        Assert.Equal("Lv2", Scene);
        Do("wait 1.2");
        Assert.Equal("Cinematique3", Scene);
    }

    [Fact]
    public void WithNoLivesLeftTheDeathPanelAndItsTallyRun()
    {
        Start("Lv1");
        Ennemy enemy = EnemyPrefab;
        Do("wait 0.1");
        PlayerPrefs.SetInt("ScorePlayer2", 400);
        PlayerPrefs.SetInt("ScorePlayer2Level", 250);
        // Three missiles 2.5 s apart each land after the invincibility, so the cargo goes from 3
        // lives to none.
        for (int i = 0; i < 3; i++)
        {
            Drop(enemy.Missile, "Cargo");
            Do("wait 2.5");
        }
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Cargo");
        Assert.True(Find("Death").activeSelf);
        Do("wait 1");
        // Player1 scored nothing this level, hence + 0.
        Assert.Equal(("+ 0", "+ 250"), (Text("ScoreP1LvDeath"), Text("ScoreP2LvDeath")));
        Assert.Equal("P2 : 400", Text("ScoreTotP2Death"));
        Assert.False(Find("ScoreP2LvDeath").activeSelf || Find("Players").activeSelf);
        Assert.True(Cursor.visible);
        Do("click SwitchScene GameOver", "wait 0.1");
        Assert.Equal("GameOver", Scene);
    }
}
