// The start: the level scenes Lv1 to Lv3, built in code as their scene files would hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds one whole level scene. The name picks the heading number and, for "Lv3" alone, the
    /// walls, while next becomes the switcher's nextLevel. Objects are made in dependency order:
    /// prefabs and shared pieces first, then whatever refers to them. The SpeedLevel links to the
    /// switcher, cargo, boss and UI are filled in at the very end, because those objects do not
    /// exist yet when SpeedLevel is added. Register calls it with Lv1 leading to Cinematique2, Lv2
    /// to Cinematique3 and Lv3 to Winner.
    /// </summary>
    static void Level(string name, string next)
    {
        // Prefabs: kept out of the scene, copied by the scripts.
        GameObject explosion = Engine.Prefab(Obj("Explosion"));
        // One explosion is shared: each ship gets it as DamagedEffect, the enemy and the boss both
        // hold it as EnemyEffect, and the boss also holds it as ExplosionBossEffect.
        Drawn(explosion, "Explosion");
        GameObject smoke = Engine.Prefab(Obj("Smoke"));
        // The same smoke object serves as the block's ParticuleLockCube, each ship's
        // ParticuleItemCollect, the padlock's Particule and both boss particle fields.
        Drawn(smoke, "Smoke");
        GameObject floatingText = Engine.Prefab(Obj("FloatingText"));
        // The floating text carries only a TextMesh and no sprite; the block, the enemy and the
        // padlock all point at this one object.
        floatingText.AddComponent<TextMesh>();
        // Enemy shots use radius 0.15, speed -0.12 and a life of 3. It is the only missile built
        // here with a negative speed, and the enemy and the boss share it.
        GameObject enemyMissile = Missile("Missile Enemy", 0.15f, -0.12f, 3f);
        enemyMissile.tag = "Missile Enemy";
        // Built once and handed both to the enemy and to the padlock as ItemLife, while the shield
        // and shot items further down are made only for the enemy.
        GameObject itemLife = Item("Item Life");
        GameObject block = Engine.Prefab(Obj("Block"));
        // The 1.5 by 1.5 sprite size is repeated in the collider on the next line, so changing one
        // without the other puts the hit box off the art.
        Drawn(block, "Block", 1.5f, 1.5f);
        block.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        // The returned AudioSource is not kept; the block only needs one to be present on its
        // object.
        Sound(block);
        CubeScript cube = block.AddComponent<CubeScript>();
        cube.FloatingTextPrefab = floatingText;
        cube.Duration = 0.2f;
        cube.ParticuleLockCube = smoke;

        // The choices made in the Chest: four pilots and five ships, each ship with its missiles.
        var pilots = new List<Peluches>();
        // The order of these names is the order of the pilots list that GetCharacter receives as
        // Skin, and Chest's carousel lists the same four names in the same order.
        foreach (string pilot in new[] { "Belier", "Chat", "Lapin", "Renard" })
        {
            // Each pilot's four assets are named from the pilot: "Chat" gives "Chat", "Chat Move",
            // "Chat HUD" and "Chat HUD Cry".
            pilots.Add(new Peluches { GameAvatar = Art(pilot), MoveAnimation = new RuntimeAnimatorController(pilot + " Move"), AvatarHUD = Art(pilot + " HUD"), AvatarHUDCry = Art(pilot + " HUD Cry") });
        }
        var ships = new List<Vaisseaux>();
        // Read as tints[i - 1] below, so ship 1 gets white and ship 5 the last colour; a sixth
        // ship would need a sixth tint, or the index runs past the array.
        Color[] tints = { Color.white, new Color(1f, 0.4f, 0.4f), new Color(0.4f, 1f, 0.4f), new Color(0.4f, 0.6f, 1f), new Color(1f, 0.9f, 0.3f) };
        // Counting from 1 makes the names read "Ship 1 Move" to "Ship 5 Move"; every ship gets its
        // own three missile prefabs, 15 in all.
        for (int i = 1; i <= 5; i++)
        {
            // Only the radius changes between the three shot kinds, 0.2, 0.4 and 0.6; the speed of
            // 0.5 and the life of 2 are the same for all of them.
            ships.Add(new Vaisseaux
            {
                ShipMovement = new RuntimeAnimatorController("Ship " + i + " Move"),
                MissilePrefabSimple = Missile("Missile Simple " + i, 0.2f, 0.5f, 2f),
                MissilePrefabDouble = Missile("Missile Double " + i, 0.4f, 0.5f, 2f),
                MissilePrefabTriple = Missile("Missile Triple " + i, 0.6f, 0.5f, 2f),
                ShipColor = tints[i - 1]
            });
        }
        // Each ship later receives this object as Visuals, so both players read their choices
        // through the same two lists.
        GetCharacter visuals = Obj("Visuals").AddComponent<GetCharacter>();
        visuals.Skin = pilots;
        visuals.Ship = ships;

        DifficultyManager difficulty = Obj("DifficultyManager").AddComponent<DifficultyManager>();
        difficulty.NameLevel = name;
        // Three points, at y 0, 5 and 10, all with x 0.
        difficulty.PositionInTime = new List<Vector2> { new Vector2(0f, 0f), new Vector2(0f, 5f), new Vector2(0f, 10f) };
        // The music is used only as the switcher's FondSonore near the end of the method; Music
        // sets its TimeWaitForLunch to 0.5.
        SoundVolume music = Music(Obj("Music"), 0.5f);

        // Progression carries the camera, the ships and the cargo up the level.
        GameObject progression = Obj("Progression");
        // progression is the parent of the camera, MissileStop, Players, Cargo and CubeSpawner, so
        // moving it moves them all together. The difficulty manager, cube spawner, enemy and boss
        // also get it as their Progression.
        progression.tag = "ActivateSpawner";
        progression.AddComponent<BoxCollider2D>();
        progression.AddComponent<Rigidbody2D>();
        difficulty.Progression = progression;
        // Speed 2.5 is the only value set on SpeedLevel here; its other links wait until the end
        // of Level.
        SpeedLevel speed = progression.AddComponent<SpeedLevel>();
        speed.Speed = 2.5f;
        // The camera sits under progression at local z -10 with orthographic size 3, against 5 in
        // the other scenes.
        GameObject camera = MainCamera(progression, 3f);
        speed.ZoomingScript = camera.AddComponent<CameraZooming>();
        // This single shaker is shared by the enemy, the cube spawner, the padlock and the boss.
        ScreenShaker shaker = camera.AddComponent<ScreenShaker>();
        // As a child of progression, MissileStop keeps a fixed 9.5 above it; its 40-wide collider
        // spans far beyond the ships' x limit of 8.
        GameObject stop = Obj("MissileStop", progression, 0f, 9.5f);
        stop.AddComponent<BoxCollider2D>().size = new Vector2(40f, 1f);
        stop.AddComponent<MslDestroy>();

        GameObject background = Obj("Background");
        // The 20 by 40 background is not under progression; Parallax is given the camera and an
        // effect of 0.9 instead.
        Drawn(background, "Background", 20f, 40f);
        Parallax parallax = background.AddComponent<Parallax>();
        parallax.cam = camera;
        parallax.parallaxEffect = 0.9f;
        // Stars and Clouds each get their own new Material, named after the layer.
        Obj("Stars").AddComponent<BckGScroll>().background = new Material("Stars");
        Obj("Clouds").AddComponent<SidewayScroll>().background = new Material("Clouds");
        // Overlay has no parent and sits at y -10.
        GameObject overlay = Obj("Overlay", null, 0f, -10f);
        Drawn(overlay, "Overlay");
        overlay.AddComponent<Overlay>();

        // Ui adds a RectTransform, so Canvas and HUD are UI objects. HUD holds each ship's HUD
        // column, the score labels and the boss bar.
        GameObject canvas = Ui("Canvas", null);
        GameObject hud = Ui("HUD", canvas);
        // The container is at the root, outside progression, and both ships get it as
        // missileContainer.
        GameObject container = Obj("MissileContainer");
        // players is also given to FinImmersion as Player.
        GameObject players = Obj("Players", progression);
        // true builds P1 on the left and false builds P2 on the right; explosion becomes the
        // damaged effect and smoke the item-collect particle.
        PlayerControl p1 = Ship(players, hud, true, visuals, container, explosion, smoke);
        PlayerControl p2 = Ship(players, hud, false, visuals, container, explosion, smoke);

        // The cargo sits at local y -6.5 under progression, below both ships at -5.
        GameObject cargo = Obj("Cargo", progression, 0f, -6.5f);
        Drawn(cargo, "Cargo");
        cargo.AddComponent<CircleCollider2D>();
        cargo.AddComponent<Rigidbody2D>();
        Life life = cargo.AddComponent<Life>();
        life.Player1 = p1;
        life.Player2 = p2;
        life.HUDVie = Obj("HUDVie").transform;
        life.Vie = new GameObject[3];
        // Three hearts under HUDVie; x = i * 0.5 - 0.5 places them at -0.5, 0 and 0.5.
        for (int i = 0; i < 3; i++) Drawn(life.Vie[i] = Obj("Vie " + i, life.HUDVie.gameObject, i * 0.5f - 0.5f, 0f), "Heart");
        life.lifeBar = Obj("LifeBar");
        life.particules = Obj("CargoParticles");
        // The shake and explosion sounds each get their own object, so both AudioSources live
        // apart from the cargo.
        life.LifeShake = Sound(Obj("CargoShake"));
        life.LifeExplode = Sound(Obj("CargoExplode"));
        life.Cable = Obj("Cable");
        life.Cable.AddComponent<LineRenderer>();
        // The cable's positions run P1, cargo, P2, so the cargo is the middle point.
        life.Cable.AddComponent<CableScript>().Positions = new[] { p1.transform, cargo.transform, p2.transform };
        // This is done after both ships exist: when Ship builds P1, P2 is not there yet, so each
        // ship's links to both players and to the cargo can only be set here.
        foreach (PlayerControl player in new[] { p1, p2 })
        {
            player.Player1 = p1.transform;
            player.Player2 = p2.transform;
            player.Chargement = cargo;
        }

        // Enemies: a grid that a zone turns on, and a group placed at start.
        GameObject enemy = Obj("Ennemy");
        // The tag and collider are on the root, while the sprite is on the child Body.
        enemy.tag = "Enemy";
        enemy.AddComponent<BoxCollider2D>();
        Drawn(Obj("Body", enemy), "Enemy");
        Ennemy ennemy = enemy.AddComponent<Ennemy>();
        ennemy.Progression = progression.transform;
        // Min 7 and Max -6 are kept exactly as given; the boss gets 10 and -8.
        ennemy.DistanceEnemyPlayerMin = 7f;
        ennemy.DistanceEnemyPlayerMax = -6f;
        ennemy.Missile = enemyMissile;
        // ItemLife is the shared item from the top; the other three items are new and belong to
        // this enemy alone.
        ennemy.ItemLife = itemLife;
        ennemy.ItemShield = Item("Item Shield");
        ennemy.ItemDoubleShoot = Item("Item Double Shoot");
        ennemy.ItemTripleShoot = Item("Item Triple Shoot");
        ennemy.duration = 0.3f;
        ennemy.floatingTextPrefab = floatingText;
        ennemy.ScoreValue = 100;
        ennemy.EnemyEffect = explosion;
        // The two Sound calls add two separate AudioSources to the same object, one for shots and
        // one for the explosion.
        ennemy.TirAudioSource = Sound(enemy);
        ennemy.ExplodeSource = Sound(enemy);
        ennemy.screenShaker = shaker;
        ennemy.speed = 0.2f;
        // The enemy goes through Engine.Prefab only here, once every component and value is set,
        // unlike the prefabs above, which are passed to it as soon as they are created. It then
        // becomes spawnThis and the group's Enemy.
        Engine.Prefab(enemy);

        // The grid starts inactive at (-5, 24); the SpawnZone below holds it as SpawnZone.
        GameObject grid = Obj("GridSpawner", null, -5f, 24f, false);
        GridSpawner spawner = grid.AddComponent<GridSpawner>();
        // 5 by 3 gives 15 grid cells, against an NbEnnemy of 6.
        spawner.xCount = 5;
        spawner.yCount = 3;
        spawner.xSpacing = 2.5f;
        spawner.ySpacing = 1.5f;
        spawner.spawnThis = enemy;
        spawner.NbEnnemy = 6;
        // WhoInstantiate starts as an empty list.
        spawner.WhoInstantiate = new List<int>();
        // The difficulty manager's list holds only this one spawner.
        difficulty.SpawnerEnemy = new List<GridSpawner> { spawner };
        // The zone at y 14 lies below the grid at 24, and its 20-wide collider spans the level.
        GameObject zone = Obj("SpawnZone", null, 0f, 14f);
        zone.AddComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
        zone.AddComponent<EnableSpawn>().SpawnZone = grid;
        // The starting group at y 40 is given 3 enemies within x -6 to 6 and y -1 to 1.
        EnnemySpawnerStart group = Obj("EnemySpawner", null, 0f, 40f).AddComponent<EnnemySpawnerStart>();
        group.Enemy = enemy;
        group.NumberEnemySpawn = 3;
        group.MinX = -6f;
        group.MaxX = 6f;
        group.MinY = -1f;
        group.MaxY = 1f;

        // Obstacles: falling blocks, a chain across the level, and in Lv3 the walls.
        GameObject blocks = Obj("CubeSpawner", progression, 0f, 9f);
        SpawnnerCube cubes = blocks.AddComponent<SpawnnerCube>();
        cubes.Progression = progression;
        // The list holds the one block prefab built at the top.
        cubes.Cube = new List<GameObject> { block };
        cubes.ScreenShake = shaker;
        cubes.DifficultyManager = difficulty;
        // The padlock at y 50 has no parent; its sprite and collider are both 1.5 by 1.5.
        GameObject padlock = Obj("Cadena", null, 0f, 50f);
        Drawn(padlock, "Padlock", 1.5f, 1.5f);
        padlock.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        Sound(padlock);
        // The chain is a child of the padlock, with a 20 by 0.5 collider across the level and the
        // tag "Chaine".
        GameObject links = Obj("Chaine", padlock);
        links.tag = "Chaine";
        links.AddComponent<BoxCollider2D>().size = new Vector2(20f, 0.5f);
        CadenaScript chain = padlock.AddComponent<CadenaScript>();
        chain.AnimatorChaine = links.AddComponent<Animator>();
        // The chain's Animator starts disabled; CadenaScript holds it as AnimatorChaine.
        chain.AnimatorChaine.enabled = false;
        chain.ScrenShake = shaker;
        chain.Particule = smoke;
        chain.FloatingText = floatingText;
        chain.ItemLife = itemLife;
        // An exact match on the scene name, so only Lv3 gets the walls.
        if (name == "Lv3")
        {
            // Walls stand at x -8.5 and 8.5, y 30, sized 5 by 6, with a 2 by 2 block at y 62. Each
            // sprite is named after the object, and each tag comes from the second argument.
            Wall("WallLeft", "Mur Lv3 Gauche", -8.5f, 30f, 5f, 6f);
            Wall("WallRight", "Mur Lv3 Droite", 8.5f, 30f, 5f, 6f);
            Wall("WallBlock", "Mur Lv3", 0f, 62f, 2f, 2f);
        }

        // The boss waits above the top of the level until SpeedLevel wakes it.
        GameObject bossBar = Ui("BossLifeBar", hud, 0f, 480f, false);
        bossBar.AddComponent<LifeBarBossAnim>();
        // The boss starts inactive at y 92, above every other piece placed here: the grid at 24,
        // the group at 40, the padlock at 50 and the wall block at 62.
        GameObject boss = Obj("Boss", null, 0f, 92f, false);
        Drawn(boss, "Boss", 4f, 3f);
        // The four corners at ±2 and ±1.5 outline the same 4 by 3 box as the sprite.
        boss.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-2f, -1.5f), new Vector2(2f, -1.5f), new Vector2(2f, 1.5f), new Vector2(-2f, 1.5f) };
        Boss fight = boss.AddComponent<Boss>();
        fight.Progression = progression;
        fight.DistanceEnemyPlayerMin = 10f;
        fight.DistanceEnemyPlayerMax = -8f;
        fight.ScoreValue = 500;
        fight.NextMove = 2f;
        fight.Missile = enemyMissile;
        // Shots come between 1.5 and 3 seconds apart; NextMove is 2.
        fight.MinTimeShoot = 1.5f;
        fight.MaxTimeShoot = 3f;
        // The offset of -1.5 is half the boss's height of 3, which puts it on the lower edge of
        // its box.
        fight.DécalageMissileShoot = new Vector3(0f, -1.5f);
        fight.LifeBar = bossBar;
        // HUDLifeEffect is added before HUDLife, so it is the earlier child of the bar.
        fight.HUDLifeEffect = Picture("BossLifeEffect", bossBar, "Boss Life Effect");
        fight.HUDLife = Picture("BossLife", bossBar, "Boss Life");
        // There is one Animator for the boss, while the four controllers are stored apart.
        fight.AnimBoss = boss.AddComponent<Animator>();
        fight.Attaque = new RuntimeAnimatorController("Boss Attack");
        fight.Defense = new RuntimeAnimatorController("Boss Defense");
        fight.Idle = new RuntimeAnimatorController("Boss Idle");
        fight.Mort = new RuntimeAnimatorController("Boss Death");
        fight.ExplosionBossEffect = explosion;
        fight.ParticuleAraigné1 = smoke;
        fight.ParticuleAraigné2 = smoke;
        fight.EnemyEffect = explosion;
        // As for the enemy, these are two separate AudioSources on the boss object.
        fight.TirAudioSource = Sound(boss);
        fight.ExplodeSource = Sound(boss);
        fight.screenShaker = shaker;
        fight.duration = 0.5f;

        // Level end and death: the panels, the score tally and the scene changes.
        SwitchScene switcher = Switcher(next, music, null);
        Scoring scoring = Obj("Scoring").AddComponent<Scoring>();
        scoring.ProgLevelScript = speed;
        scoring.PlayersScoreHUD = Label("ScoreHUD", hud, "", 0f, 520f);
        scoring.BestScoreHUD = Label("BestScoreHUD", hud, "", 0f, 470f);
        // Eight AudioSources sit on the scoring object and are handed out by index. 0 and 1 count
        // at death, 2 and 3 count at the end, 4 and 5 add score at death, and 6 and 7 add score at
        // the end; P1 comes first in each pair.
        AudioSource[] ticks = new AudioSource[8];
        for (int i = 0; i < 8; i++) ticks[i] = Sound(scoring.gameObject);
        scoring.CounterDeathP1 = ticks[0];
        scoring.CounterDeathP2 = ticks[1];
        scoring.CounterEndP1 = ticks[2];
        scoring.CounterEndP2 = ticks[3];
        scoring.ScoreAdingDeathP1 = ticks[4];
        scoring.ScoreAdingDeathP2 = ticks[5];
        scoring.ScoreAdingEndP1 = ticks[6];
        scoring.ScoreAdingEndP2 = ticks[7];

        // The success panel starts inactive.
        GameObject success = Ui("Success", canvas, 0f, 0f, false);
        Sound(success);
        Translated("SuccessTitle", success, "Level complete!", "Niveau réussi !", 0f, 300f);
        // Only the image's GameObject is kept, for UIManager's CongratulationFlou.
        GameObject congratulation = Picture("CongratulationFlou", success, "Congratulation", 0f, 200f, false).gameObject;
        scoring.PlayersScoreEnd = Label("PlayersScoreEnd", success, "", 0f, 100f);
        scoring.BestScoreEnd = Label("BestScoreEnd", success, "", 0f, 50f);
        // Each score label is stored twice, once as its Text and once as its transform or
        // GameObject. P1's labels sit at x -300 and P2's at 300, with totals at y -100 and level
        // scores at -200.
        scoring.ScorePlayer1TotalEnd = Label("ScoreTotP1End", success, "", -300f, -100f);
        scoring.ScoreTotP1End = scoring.ScorePlayer1TotalEnd.transform;
        scoring.ScorePlayer2TotalEnd = Label("ScoreTotP2End", success, "", 300f, -100f);
        scoring.ScoreTotP2End = scoring.ScorePlayer2TotalEnd.transform;
        scoring.ScoreP1LevelEnd = Label("ScoreP1LvEnd", success, "", -300f, -200f);
        scoring.ScoreP1LvEnd = scoring.ScoreP1LevelEnd.gameObject;
        scoring.ScoreP2LevelEnd = Label("ScoreP2LvEnd", success, "", 300f, -200f);
        scoring.ScoreP2LvEnd = scoring.ScoreP2LevelEnd.gameObject;

        // The death panel repeats the success layout, filling the Death fields.
        GameObject death = Ui("Death", canvas, 0f, 0f, false);
        Sound(death);
        Translated("DeathTitle", death, "The cargo is lost!", "La cargaison est perdue !", 0f, 300f);
        scoring.PlayersScoreDeath = Label("PlayersScoreDeath", death, "", 0f, 100f);
        scoring.BestScoreDeath = Label("BestScoreDeath", death, "", 0f, 50f);
        scoring.ScorePlayer1TotalDeath = Label("ScoreTotP1Death", death, "", -300f, -100f);
        scoring.ScoreTotP1Death = scoring.ScorePlayer1TotalDeath.transform;
        scoring.ScorePlayer2TotalDeath = Label("ScoreTotP2Death", death, "", 300f, -100f);
        scoring.ScoreTotP2Death = scoring.ScorePlayer2TotalDeath.transform;
        scoring.ScoreP1LevelDeath = Label("ScoreP1LvDeath", death, "", -300f, -200f);
        scoring.ScoreP1LvDeath = scoring.ScoreP1LevelDeath.gameObject;
        scoring.ScoreP2LevelDeath = Label("ScoreP2LvDeath", death, "", 300f, -200f);
        scoring.ScoreP2LvDeath = scoring.ScoreP2LevelDeath.gameObject;
        // These two buttons get only their text and Langage; Program.Click reaches methods by
        // name.
        Translated("GameOverButton", death, "Continue", "Continuer", -200f, -400f);
        Translated("MenuButton", death, "Menu", "Menu", 200f, -400f);
        // FinImmersion on the death panel gets Death set to true.
        FinImmersion end = death.AddComponent<FinImmersion>();
        end.ScoreManager = scoring;
        end.Death = true;
        end.Spawner = blocks;
        end.Player = players;

        Image immersion = Picture("Immersion", canvas, "Level Intro");
        // The intro screen starts black, and its FadeScript gets gray.
        immersion.color = Color.black;
        immersion.gameObject.AddComponent<FadeScript>().GrayUnity = Color.gray;
        // Substring(2) drops the first two letters: "Lv3" gives "3", so the intro reads "Level 3"
        // or "Niveau 3". A name shorter than two characters would throw.
        string number = name.Substring(2);
        Translated("ImmersionText", immersion.gameObject, "Level " + number, "Niveau " + number);
        GameObject cloud = Obj("Nuage", canvas);
        cloud.AddComponent<Animator>();
        cloud.AddComponent<AnimNuage>();

        // UIManager ties together the intro, the success panel, the congratulation image, the
        // cloud, the death panel and scoring.
        UIManager ui = Obj("UIManager").AddComponent<UIManager>();
        ui.Immersion = immersion.gameObject;
        ui.ImmersionReussi = success;
        ui.CongratulationFlou = congratulation;
        ui.NuageAnim = cloud;
        ui.FinImmersion = death;
        ui.ScoreManager = scoring;

        // Set last because the switcher, cargo, boss, dialogue and UIManager are all built after
        // SpeedLevel was added.
        speed.SceneManager = switcher;
        speed.Life = cargo;
        speed.Boss = boss;
        // The dialogue text sits under the canvas at y -450.
        speed.ImmersionDialogue = Translated("Dialogue", canvas, "Pull the cargo to the top!", "Tirez la cargaison jusqu'en haut !", 0f, -450f).gameObject;
        speed.UIMan = ui.gameObject;
    }

    /// <summary>
    /// Builds one player's ship under players, with its pilot, shield, effects, control names and
    /// HUD column, and returns its PlayerControl. first picks P1's side and names; otherwise P2's
    /// are used.
    /// </summary>
    static PlayerControl Ship(GameObject players, GameObject hud, bool first, GetCharacter visuals, GameObject container, GameObject damaged, GameObject collect)
    {
        // ToUpper turns "p1" into "P1" for the pad axis names, so "Horizontal Pad P1" matches the
        // axis set in Register.
        string p = first ? "p1" : "p2";
        // P1 starts at x -3 and P2 at 3, both at local y -5.
        GameObject ship = Obj(first ? "Player1" : "Player2", players, first ? -3f : 3f, -5f);
        ship.tag = "Player";
        Drawn(ship, "Ship");
        ship.AddComponent<Animator>();
        ship.AddComponent<PolygonCollider2D>();
        ship.AddComponent<Rigidbody2D>();
        Sound(ship);
        GameObject pilot = Obj("Pilot", ship, 0f, 0.3f);
        Drawn(pilot, "Pilot");
        // The shield starts inactive; the shield timer below is given it as ShieldPLayer.
        GameObject shield = Obj("Shield", ship, 0f, 0f, false);
        Drawn(shield, "Shield");

        PlayerControl control = ship.AddComponent<PlayerControl>();
        control.Player = p;
        control.ItsPlayer1 = first;
        // P1 has separate French and English keyboard axes ("Horizontal FR P1" on Q and D,
        // "Horizontal P1" on A and D), while P2 uses the same arrow axes for both.
        control.KeyBoardHori = first ? "Horizontal FR P1" : "Horizontal P2";
        control.KeyBoardFire = first ? "Fire FR P1" : "Fire P2";
        control.KeyBoardDrag = first ? "Drag P1" : "Drag P2";
        control.KeyBoardHoriEN = first ? "Horizontal P1" : "Horizontal P2";
        control.KeyBoardFireEN = first ? "Fire P1" : "Fire P2";
        // Both players share the universal pad names, which Register maps to the same keypad keys
        // as P2's own pad.
        control.UniversalControllerHori = "Horizontal Pad";
        control.UniversalControllerFire = "Fire Pad";
        control.UniversalControllerDrag = "Drag Pad";
        control.ControllerHori = "Horizontal Pad " + p.ToUpper();
        control.ControllerFire = "Fire Pad " + p.ToUpper();
        control.ControllerDrag = "Drag Pad " + p.ToUpper();
        control.Visuals = visuals.gameObject;
        control.SkinAnimator = pilot.AddComponent<Animator>();
        control.PlayingLimits = new Vector2(8f, 4f);
        // -1 for P1 and 1 for P2.
        control.DirectionDéplacement = first ? -1f : 1f;
        // Each player's missiles get their own tag.
        control.TagMissileName = first ? "MissileP1" : "MissileP2";
        control.missileContainer = container;
        // The gun sound has its own child object, "Gun".
        control.TirAudioSource = Sound(Obj("Gun", ship));
        control.ChargeLimit = 6f;
        control.DamagedEffect = damaged;
        control.ParticuleItemCollect = collect;
        control.FlyingEffect = Obj("Flame", ship, 0.025f, -0.8f);
        Drawn(control.FlyingEffect, "Flame");
        // BreakSmoke starts inactive.
        control.BreakSmoke = Obj("BreakSmoke", ship, 0f, 0f, false);
        Drawn(control.BreakSmoke, "Smoke");

        // The HUD column is at x -800 for P1 and 800 for P2, with its pieces stacked at y 450,
        // 350, 250, 200 and 150.
        float x = first ? -800f : 800f;
        control.HUDAvatar = Picture("Avatar " + p, hud, null, x, 450f);
        control.HUDEtatVaisseau = Picture("ShipState " + p, hud, null, x, 350f);
        control.HUDVaisseau = Art("Ship HUD");
        control.HUDVaisseauCassé = Art("Ship HUD Broken");
        // One inactive timer image is shared by the double and triple shot icons.
        Image timer = Picture("InventoryTimer " + p, hud, "Inventory Timer", x, 200f, false);
        control.HUDTimerInventaire = timer.gameObject;
        // The simple, double and triple icons share this x and y 250. Only the simple one starts
        // active, as Weapon makes the others inactive, with 8 seconds for double and 6 for triple.
        control.HUDSimpleTir = Picture("SimpleShot " + p, hud, "Simple Shot", x, 250f).gameObject;
        control.HUDDoubleTir = Weapon("DoubleShot " + p, hud, "Double Shot", x, timer, 8f, ship);
        control.HUDTripleTir = Weapon("TripleShot " + p, hud, "Triple Shot", x, timer, 6f, ship);
        // The shield timer disables after 5 seconds and is given both the ship and its shield.
        Image bouclier = Picture("ShieldTimer " + p, hud, "Shield Timer", x, 150f, false);
        HUDShieldTimer shieldTimer = bouclier.gameObject.AddComponent<HUDShieldTimer>();
        shieldTimer.Timer = bouclier;
        shieldTimer.TimeForDisable = 5f;
        shieldTimer.Player = ship;
        shieldTimer.ShieldPLayer = shield;
        control.HUDBouclier = bouclier.gameObject;
        return control;
    }

    /// <summary>
    /// Makes an inactive weapon icon at y 250 with a countdown that uses the shared timer image,
    /// its own duration in seconds and the ship.
    /// </summary>
    static GameObject Weapon(string name, GameObject hud, string sprite, float x, Image timer, float seconds, GameObject ship)
    {
        GameObject icon = Picture(name, hud, sprite, x, 250f, false).gameObject;
        HUDInventaireTImer countdown = icon.AddComponent<HUDInventaireTImer>();
        countdown.Timer = timer;
        countdown.TimeForDisable = seconds;
        countdown.Player = ship;
        return icon;
    }

    /// <summary>
    /// Builds a missile prefab whose sprite has the missile's own name. radius sets the
    /// CircleCollider2D, speed becomes MissileSpeed and life becomes Death.
    /// </summary>
    static GameObject Missile(string name, float radius, float speed, float life)
    {
        GameObject missile = Engine.Prefab(Obj(name));
        Drawn(missile, name);
        missile.AddComponent<CircleCollider2D>().radius = radius;
        missile.AddComponent<Rigidbody2D>();
        MissileMovement movement = missile.AddComponent<MissileMovement>();
        movement.MissileSpeed = speed;
        movement.Death = life;
        return missile;
    }

    /// <summary>
    /// The one string serves as the object's name, its tag and its sprite name; every item gets
    /// radius 0.4 and speed 2.
    /// </summary>
    static GameObject Item(string tag)
    {
        GameObject item = Engine.Prefab(Obj(tag));
        item.tag = tag;
        Drawn(item, tag);
        item.AddComponent<CircleCollider2D>().radius = 0.4f;
        item.AddComponent<ItemDrop>().Speed = 2f;
        return item;
    }

    /// <summary>
    /// Walls have no parent, so progression's movement does not carry them; the sprite takes the
    /// object name, while the tag comes from the tag argument.
    /// </summary>
    static void Wall(string name, string tag, float x, float y, float width, float height)
    {
        GameObject wall = Obj(name, null, x, y);
        wall.tag = tag;
        Drawn(wall, name, width, height);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }
}
