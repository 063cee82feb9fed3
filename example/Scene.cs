/*
 * Builds the whole game scene in code, then starts it. It clears the previous scene and creates
 * the GameData object with its services, followed by the screens, of which only Menu starts
 * active. Next come the rider with its effects, the avalanche, the scrolling scenery, the obstacle
 * spawner and destroyer, the score and coin labels, the camera rig, the menu buttons, and inactive
 * obstacle-group prefabs. References between these objects are set directly on their components.
 * Only after everything exists does Engine.Load wake the active objects, and a single Engine.Step
 * runs their Start. The small helpers below create objects, named sprites, followers, buttons,
 * three-piece treadmills and obstacle groups.
 */
using UnityEngine;

/// <summary>
/// Builds the game's scene in code, as Unity would load it from its scene file. Sprites are blank
/// placeholders that only carry a name.
/// </summary>
public static class Scene
{
    public static void Load()
    {
        // Clear removes every object from an earlier load and turns Engine's loaded flag off.
        // Engine.Added wakes a component only while that flag is on, so the components added below
        // stay asleep until Engine.Load.
        Engine.Clear();
        Screen.width = 1000;

        // The one object holding GameData and every service that other scripts reach through it.
        GameObject services = Make("GameData");
        GameData data = services.AddComponent<GameData>();
        ScreenController screens = services.AddComponent<ScreenController>();
        data.screencontroller = screens;
        data.timeController = services.AddComponent<TimeController>();
        data.achievements = services.AddComponent<Achievements>();
        data.tracker = services.AddComponent<GATracker>();
        data.tracker.googleAnalytics = services.AddComponent<GoogleAnalyticsV3>();

        // Pantallas
        GameObject menu = Make("Menu");
        // Every screen except Menu starts inactive, so its scripts get neither Awake nor Start
        // until it is activated.
        GameObject gameScreen = Make("GameScreen", active: false);
        GameObject pause = Make("Pause", active: false);
        GameObject popup = Make("Popup", active: false);
        GameObject puntuation = Make("PuntuationMenu", active: false);
        GameObject transition = Make("Transition", active: false);
        GameObject closet = Make("Closet", active: false);
        GameObject tutorial = Make("Tutorial", active: false);
        // The rig carries the Follow component and the MainCamera child; it is stored as
        // Main_Camera among the screens.
        GameObject cameraRig = Make("GameCamera");
        screens.Menu_Camera = menu;
        screens.GameScreen = gameScreen;
        screens.Pause_Camera = pause;
        screens.Popup_Camera = popup;
        screens.PuntuationMenu_Camera = puntuation;
        screens.Transition_Camera = transition;
        screens.Closet_Camera = closet;
        screens.Tutorial_Camera = tutorial;
        screens.Main_Camera = cameraRig;
        data.gameScreen = gameScreen;

        // Jugador
        GameObject rider = Make("Rider", gameScreen.transform);
        PlayerData player = rider.AddComponent<PlayerData>();
        rider.AddComponent<SpriteRenderer>();
        rider.AddComponent<Rigidbody2D>();
        // Gives 21 sprites, named Rider0 through Rider20.
        player.sprites = Sprites("Rider", 21);
        Make("BoardSound", rider.transform).AddComponent<AudioSource>();
        Make("DraftSound", rider.transform).AddComponent<AudioSource>();
        // The magnet's pickup range is an inactive trigger circle under the rider.
        GameObject magnetRange = Make("MagnetRange", rider.transform, active: false);
        magnetRange.AddComponent<TriggerIman>();
        magnetRange.AddComponent<CircleCollider2D>().isTrigger = true;
        // This child, tagged Player, is the default second object of Program's contact command.
        GameObject riderCollider = Make("Collider", rider.transform, tag: "Player");
        riderCollider.AddComponent<BoxCollider2D>();
        // The circle collider starts disabled, so Engine's EnabledCollider picks the box collider
        // for contacts.
        riderCollider.AddComponent<CircleCollider2D>().enabled = false;
        GameObject snowBall = Make("SnowBallEffects", rider.transform, active: false);
        Make("Ball", snowBall.transform).AddComponent<SpriteRenderer>();
        Make("SnowParticles", snowBall.transform).AddComponent<ParticleSystem>();
        Make("SnowDust", snowBall.transform).AddComponent<ParticleSystem>();
        GameObject trails = Make("Trails", rider.transform);
        Make("CenterTrail", trails.transform).AddComponent<TrailRenderer>();
        Make("RightTrail", trails.transform).AddComponent<TrailRenderer>();
        Make("LeftTrail", trails.transform).AddComponent<TrailRenderer>();
        Make("BonusParticles", rider.transform).AddComponent<ParticleSystem>();
        Make("MagnetParticles", rider.transform).AddComponent<ParticleSystem>();
        GameObject particles = Make("GroupParticleSystem", rider.transform);
        player.estela = Make("Estela", particles.transform);
        player.estela.AddComponent<ParticleSystem>();
        data.playerData = player;

        // Avalancha
        GameObject avalanche = Make("Avalanche", gameScreen.transform, 0, 10);
        Avalancha avalancha = avalanche.AddComponent<Avalancha>();
        avalanche.AddComponent<Rigidbody2D>();
        avalanche.AddComponent<AudioSource>();
        avalanche.AddComponent<SpriteRenderer>();
        // The avalanche gets the rider object itself, which is what its distFromPlayer is measured
        // against for Status.
        avalancha.playerPosition = rider;
        Make("AvalancheFront", avalanche.transform).AddComponent<SpriteRenderer>();
        avalancha.particulas = Make("AvalancheParticles", avalanche.transform);
        avalancha.particulas.AddComponent<ParticleSystem>();
        Make("AvalancheShadow", avalanche.transform).AddComponent<SpriteRenderer>();
        // The warning follows the rider in y only, at distance 4.
        Follow(Make("AvalancheWarning", avalanche.transform), rider, 4);
        data.avalancha = avalancha;

        // Escenario
        data.borderLeft = Treadmill<BorderTreadmill>("BorderLeft", gameScreen, -4);
        data.borderRight = Treadmill<BorderTreadmill>("BorderRight", gameScreen, 4);
        data.floorTreadMill = Treadmill<ScrollTreadMill>("Floor", gameScreen, 0);
        GameObject background = Make("Background", gameScreen.transform);
        background.AddComponent<Scroll>();
        background.AddComponent<SpriteRenderer>();

        // The generator starts at y -10, and the same -10 is given to Follow as its distance from
        // the rider.
        GameObject generator = Make("Generator", gameScreen.transform, 0, -10);
        data.groupObstacleGeneratorData = generator.AddComponent<GroupObstaclesGeneratorData>();
        Follow(generator, rider, -10);
        // The destroyer mirrors this on the other side: it starts at y 8, follows at 8 and is a
        // trigger box.
        GameObject destroyer = Make("Destroyer", gameScreen.transform, 0, 8);
        data.destroyerData = destroyer.AddComponent<DestroyerData>();
        destroyer.AddComponent<BoxCollider2D>().isTrigger = true;
        Follow(destroyer, rider, 8);

        GameObject flags = Make("ScoreFlags", gameScreen.transform);
        data.scoreFlags = flags.AddComponent<ScoreFlags>();
        flags.AddComponent<SpriteRenderer>();
        // Each call makes a new set of four sprites: GREEN, BLUE, RED and BLACK, in that order.
        // ScoreFlags and FinalScore therefore never share sprite objects.
        data.scoreFlags.flags = FlagSprites();
        // The Score label must stay child 0 of ScoreFlags, because Program reads it with
        // Label(scoreFlags, 0); it starts at "0".
        Make("Score", flags.transform).AddComponent<TextMesh>().text = "0";
        Make("FlagParticles", flags.transform).AddComponent<ParticleSystem>();
        Make("FlagSparks", flags.transform).AddComponent<ParticleSystem>();
        // CoinManager is a plain object; its CoinLabel child at index 0 is the coin count that
        // Status prints.
        data.coinManager = Make("CoinManager", gameScreen.transform);
        Make("CoinLabel", data.coinManager.transform).AddComponent<TextMesh>().text = "0";
        Make("CoinParticles", data.coinManager.transform).AddComponent<ParticleSystem>();

        // Camara
        data.gameCamera = cameraRig.AddComponent<GameCamera>();
        // The camera rig follows the rider in y at distance -2.
        Follow(cameraRig, rider, -2);
        // The MainCamera tag is what lets Camera.main find this camera.
        Make("MainCamera", cameraRig.transform, tag: "MainCamera").AddComponent<Camera>();

        // Menus
        ButtonPlay play = Button<ButtonPlay>("ButtonPlay", menu);
        // The play button gets the game screen to show, the menu as its root, and two audio
        // sources: one on the game screen and one on the menu.
        play.play_screen = gameScreen;
        play.onGameBso = gameScreen.AddComponent<AudioSource>();
        play.menuSound = menu.AddComponent<AudioSource>();
        play.root = menu;
        Button<ButtonShop>("ButtonShop", menu);
        Button<ButtonRanking>("ButtonRanking", menu);
        Button<ButtonAchievement>("ButtonAchievement", menu);

        Make("ContinueButton", pause.transform).AddComponent<ContinueButton>();
        // Kept because the popup's No button below refers back to this pause button.
        ButtonGoMenuPause goMenuPause = Button<ButtonGoMenuPause>("ButtonGoMenuPause", pause);

        Make("PopUpBackMenu", popup.transform).AddComponent<PopUpBackMenu>();
        Button<ButtonYes>("ButtonYes", popup).root = popup;
        Button<ButtonNo>("ButtonNo", popup).popUp_pause = goMenuPause;

        // The order of the four children below is fixed, because Program reads them by index 0 to
        // 3.
        GameObject finalScore = Make("FinalScore", puntuation.transform);
        data.finalScore = finalScore.AddComponent<FinalScore>();
        data.finalScore.flags = FlagSprites();
        Make("RunFlag", finalScore.transform).AddComponent<SpriteRenderer>();
        Make("RunScore", finalScore.transform).AddComponent<TextMesh>();
        Make("BestFlag", finalScore.transform).AddComponent<SpriteRenderer>();
        Make("HighScore", finalScore.transform).AddComponent<TextMesh>();
        Button<ButtonReplay>("ButtonReplay", puntuation).root = puntuation;
        Button<ButtonGoMenuEnd>("ButtonGoMenuEnd", puntuation);

        transition.AddComponent<TransitionScript>();
        transition.AddComponent<SpriteRenderer>();
        Animator fade = transition.AddComponent<Animator>();
        // These clip events send MiddleTransition and then FinishTransition to the transition
        // object. They fire 0.5 s and 1 s after the object becomes active, since waking an
        // Animator restarts its clock.
        fade.AddEvent(0.5f, "MiddleTransition");
        fade.AddEvent(1.0f, "FinishTransition");
        closet.AddComponent<SpriteRenderer>();
        tutorial.AddComponent<TutorialController>();
        tutorial.AddComponent<Animator>();
        Make("Hint", tutorial.transform).AddComponent<SpriteRenderer>();

        // Prefabs de grupos: fáciles, medios, difíciles
        GameObject prefabs = Make("Prefabs", active: false);
        GroupObstaclesGeneratorData groups = data.groupObstacleGeneratorData;
        // Each item is (kind, x, y) relative to its group; y falls by one unit per row, so later
        // rows sit lower.
        groups.arrayGroupObstacles = new[]
        {
            Group(prefabs, "CoinLine", ("Coin", 0, 0), ("Coin", 0, -1), ("Coin", 0, -2)),
            Group(prefabs, "TreePair", ("Tree", -2, 0), ("Tree", 2, -1)),
            Group(prefabs, "RockPass", ("Rock", -1, 0), ("Tree", 2, -2)),
            Group(prefabs, "MagnetBonus", ("Magnet", 0, 0), ("Coin", -2, -2), ("Coin", 2, -2)),
            Group(prefabs, "Forest", ("Tree", -2, 0), ("Tree", 0, -1), ("Tree", 2, -2), ("Rock", 1, -3)),
            Group(prefabs, "SnowBallBonus", ("SnowBall", 0, 0), ("Tree", -2, -2), ("Tree", 2, -2)),
        };
        // These two limits go along with the six groups above, ordered as the heading says.
        groups.Max_Faciles = 2;
        groups.Max_Medias = 4;
        // Special groups are kept in a separate array from the six ordinary ones.
        groups.arrayGroupSpecial = new[]
        {
            Group(prefabs, "Slalom", ("Tree", -1, 0), ("Tree", 1, -1), ("Tree", -1, -2)),
            Group(prefabs, "Treasure", ("Coin", -1, 0), ("Coin", 0, -1), ("Coin", 1, -2)),
        };

        // Waking only now means every Awake and OnEnable sees the references set above.
        Engine.Load();
        // Primer frame: GameData.Start deja lista la instancia
        Engine.Step();
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. SetActive
    /// comes last; while the scene is unloaded, deactivating wakes nothing.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Names run from name plus 0 up to name plus count minus 1; with count 0 the array is empty.
    /// </summary>
    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite(name + i);
        }
        return sprites;
    }

    static Sprite[] FlagSprites()
    {
        return new[] { new Sprite("GREEN"), new Sprite("BLUE"), new Sprite("RED"), new Sprite("BLACK") };
    }

    /// <summary>
    /// The follower tracks the target's y at distanceY; followX is false, so it keeps its own x.
    /// </summary>
    static void Follow(GameObject go, GameObject target, float distanceY)
    {
        Follow follow = go.AddComponent<Follow>();
        follow.target = target;
        follow.distanceY = distanceY;
        follow.followX = false;
    }

    /// <summary>
    /// The button's sprites are the name plus "Up" or "Down", and its renderer starts on the Up
    /// sprite. An AudioSource is added for the button's sound.
    /// </summary>
    static T Button<T>(string name, GameObject screen) where T : ButtonAction, new()
    {
        GameObject go = Make(name, screen.transform);
        T button = go.AddComponent<T>();
        button.button_up = new Sprite(name + "Up");
        button.button_down = new Sprite(name + "Down");
        go.AddComponent<SpriteRenderer>().sprite = button.button_up;
        go.AddComponent<AudioSource>();
        return button;
    }

    /// <summary>
    /// Three pieces ten units high, top to bottom; each piece's first child carries the height.
    /// </summary>
    static T Treadmill<T>(string name, GameObject gameScreen, float x) where T : MonoBehaviour, new()
    {
        // Pieces are named name1 to name3 and stacked downward at y 0, -10 and -20. For
        // BorderLeft, BorderLeft2 sits at -10 under a root at x -4.
        GameObject root = Make(name, gameScreen.transform, x);
        T treadmill = root.AddComponent<T>();
        GameObject[] pieces = new GameObject[3];
        for (int i = 0; i < pieces.Length; i++)
        {
            pieces[i] = Make(name + (i + 1), root.transform, 0, -10 * i);
            // Each piece's Edge child is 1 by 10, and the piece's own renderer is 8 by 10, so both
            // report a height of 10.
            Make("Edge", pieces[i].transform).AddComponent<SpriteRenderer>().bounds.size = new Vector3(1, 10, 0);
            pieces[i].AddComponent<SpriteRenderer>().bounds.size = new Vector3(8, 10, 0);
        }
        // Only these two treadmill types are given the pieces; for any other T the pieces are
        // built but not stored.
        if (treadmill is BorderTreadmill border)
        {
            border.aBorder = pieces;
        }
        else if (treadmill is ScrollTreadMill floor)
        {
            floor.aScrolls = pieces;
        }
        return treadmill;
    }

    /// <summary>
    /// Each item becomes a child of the group at (x, y), and its kind chooses the tag and
    /// components. Any kind other than Tree, Rock, Coin or Magnet becomes a SnowBall power-up.
    /// </summary>
    static GroupObstacles Group(GameObject prefabs, string name, params (string kind, float x, float y)[] items)
    {
        GameObject group = Make(name, prefabs.transform);
        GroupObstacles obstacles = group.AddComponent<GroupObstacles>();
        foreach (var item in items)
        {
            GameObject go = Make(item.kind, group.transform, item.x, item.y);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<AudioSource>();
            switch (item.kind)
            {
                case "Tree":
                    // Trees and rocks are both tagged Obstacle with solid box colliders; only
                    // trees get FallObstacleData and an Animator.
                    go.tag = "Obstacle";
                    go.AddComponent<FallObstacleData>();
                    go.AddComponent<BoxCollider2D>();
                    go.AddComponent<Animator>();
                    break;
                case "Rock":
                    go.tag = "Obstacle";
                    go.AddComponent<ObstacleData>();
                    go.AddComponent<BoxCollider2D>();
                    break;
                case "Coin":
                    go.tag = "Collectables";
                    // A coin is a trigger circle with a Rigidbody2D. Its Flash child holds a
                    // reference to the coin, and that child's animator sends ObjectDestroy 0.3 s
                    // after it becomes active. When a group is copied, Engine.Instantiate remaps
                    // Flash.coin to the copy's own coin.
                    Coin coin = go.AddComponent<Coin>();
                    go.AddComponent<Rigidbody2D>();
                    go.AddComponent<CircleCollider2D>().isTrigger = true;
                    coin.flash = Make("Flash", go.transform);
                    coin.flash.AddComponent<Flash>().coin = go;
                    coin.flash.AddComponent<SpriteRenderer>();
                    coin.flash.AddComponent<Animator>().AddEvent(0.3f, "ObjectDestroy");
                    break;
                default:
                    go.tag = "PowerUp";
                    if (item.kind == "Magnet")
                    {
                        go.AddComponent<Iman>();
                    }
                    else
                    {
                        go.AddComponent<SnowBallPowerUp>();
                    }
                    go.AddComponent<CircleCollider2D>().isTrigger = true;
                    Make("Glow", go.transform).AddComponent<SpriteRenderer>();
                    break;
            }
        }
        // Every group gets a trigger box one unit above its origin, added after the items.
        GameObject trigger = Make("Trigger", group.transform, 0, 1);
        trigger.AddComponent<TriggerGroupObstaclesData>();
        trigger.AddComponent<BoxCollider2D>().isTrigger = true;
        return obstacles;
    }
}
