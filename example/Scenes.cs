// The build's scenes, written in code as the engine's scene files would hold them: the objects the
// scripts look up, with their serialized fields filled. Art and sounds are blank named placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Player objects are put on this layer by Player, and Register names it "Player".
    /// </summary>
    public const int playerLayer = 9;

    public static void Register()
    {
        // The name is set before any scene is built, so NameToLayer("Player") gives 9 rather than
        // -1.
        LayerMask.SetLayerName(playerLayer, "Player");
        // The order of AddScene calls fixes the build indices: Menu 0, Level-01 1, Level-02 2,
        // Level-03 3.
        SceneManager.AddScene("Menu", BuildMenu);
        // The lambda defers building until the scene is loaded, capturing the level number.
        SceneManager.AddScene("Level-01", () => BuildLevel(1));
        SceneManager.AddScene("Level-02", () => BuildLevel(2));
        SceneManager.AddScene("Level-03", () => BuildLevel(3));
    }

    private static void BuildMenu()
    {
        new GameObject("Memory").AddComponent<Memory>();
        BuildSounds();

        GameObject canvas = Make("Canvas");
        GameObject menu = Make("Menu", canvas);
        GameObject buttons = Make("MenuButtons", menu);
        // Buttons returns the objects in the order of the names given, so [0] is Continue.
        GameObject continueBtn = Buttons(buttons, "Continue", "NewGame", "Controls", "Credits", "Exit")[0];
        // The colours are Color32, grey 128 and white 255 with full alpha; Fill sets each field by
        // its name.
        Fill(buttons.AddComponent<MenuBtnsManager>(), ("continueBtn", continueBtn.GetComponent<Button>()),
            ("continueBtnText", continueBtn.transform.GetComponentInChildren<Text>()),
            ("uninteractable", new Color32(128, 128, 128, 255)), ("interactable", new Color32(255, 255, 255, 255)));

        // Screen makes each of these inactive; the Menu object is made with Make, so it alone
        // starts shown.
        GameObject controls = Screen(canvas, "Controls");
        controls.AddComponent<BackScript>();
        GameObject credits = Screen(canvas, "Credits");
        credits.AddComponent<BackScript>();
        GameObject curtain = Screen(canvas, "Curtain");
        Make("Quote", curtain);
        // The array order is menu, controls, credits, curtain.
        Make("ScreensManager").AddComponent<ScreensManager>().screens = new[] { menu, controls, credits, curtain };
    }

    private static void BuildSounds()
    {
        GameObject sounds = Make("SoundsManager");
        SoundsManager manager = sounds.AddComponent<SoundsManager>();
        // Scans the non-public instance fields: each AudioSource field gets its own child object
        // named after the field, and each AudioClip field gets a blank clip with that name; fields
        // of other types stay unset.
        foreach (FieldInfo field in typeof(SoundsManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            if (field.FieldType == typeof(AudioSource))
            {
                field.SetValue(manager, Make(field.Name, sounds).AddComponent<AudioSource>());
            }
            else if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(manager, new AudioClip { name = field.Name });
            }
        }
        // The music source plays the menu's music on awake, as the scene sets it.
        AudioSource music = (AudioSource)Field(manager, "music").GetValue(manager);
        music.clip = (AudioClip)Field(manager, "menuMusic").GetValue(manager);
        music.Play();
    }

    private static void BuildLevel(int level)
    {
        // Every level gets the same layout, and the number only decides whether the intro is
        // added.
        GameManager gameManager = Make("GameManager").AddComponent<GameManager>();
        gameManager.gameMode = whichCharacter.Both;
        if (level == 1)
        {
            GameObject intro = Make("Intro");
            // The intro's single clip is 10 seconds long.
            Animate(intro, "Intro", 10);
            intro.AddComponent<AfterIntroTrigger>();
            Fill(gameManager, ("introAnimation", intro));
        }

        // Tally stands at x 0 and is 2 tall, with M or joystick button 1 for the magnet; Shorty
        // stands at x 2 and is 1 tall, with E or joystick button 2.
        gameManager.Tally = Player("Tally", whichCharacter.Tally, 0, 2, KeyCode.M, KeyCode.JoystickButton1);
        gameManager.Shorty = Player("Shorty", whichCharacter.Shorty, 2, 1, KeyCode.E, KeyCode.JoystickButton2);
        // A 2 by 2 area on Tally, at Tally's own position.
        Collider(Make("ShortyCheck", gameManager.Tally), 2, 2).AddComponent<ShortyCheck>();
        // Print reads its first two positions and alpha keys as the rope line.
        gameManager.Tally.AddComponent<LineRenderer>();
        DistanceManager rope = gameManager.Tally.AddComponent<DistanceManager>();
        rope.player1 = gameManager.Tally;
        rope.player2 = gameManager.Shorty;
        rope.maxDistance = 10;

        // Centred at (0, -1), 40 wide, on layer 8.
        Collider(Make("Ground", null, 0, -1), 40, 1, 8).tag = "Ground";
        Collider(Make("Wall", null, -5, 0), 1, 10, 10);
        // Layer 11; the body starts static, and MovableObject gets a gravity of 2.
        GameObject box = Collider(Make("Box", null, 4, 3), 1, 1, 11);
        box.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        box.AddComponent<MovableObject>().gravity = 2;
        Collider(Make("Enemy", null, 8, 0), 1, 1).tag = "Enemy";

        GameObject checkPoints = Make("CheckPoints");
        checkPoints.AddComponent<CheckPointsManager>();
        // Checkpoints at x 5 and x 12, in this child order under CheckPoints.
        Collider(Make("CheckPoint0", checkPoints, 5, 0), 1, 2).AddComponent<CheckPoint>();
        Collider(Make("CheckPoint1", checkPoints, 12, 0), 1, 2).AddComponent<CheckPoint>();
        gameManager.collectables = Make("Collectables");
        Collider(Make("Coin0", gameManager.collectables, 3, 1), 0.5f, 0.5f).AddComponent<Coin>();
        Collider(Make("Coin1", gameManager.collectables, 7, 1), 0.5f, 0.5f).AddComponent<Coin>();

        Fill(Collider(Make("ShortyAbility", null, 6, 0), 1, 1).AddComponent<AbilityTriger>(), ("player", whichCharacter.Shorty));
        Fill(Collider(Make("TallyAbility", null, 9, 0), 1, 1).AddComponent<AbilityTriger>(), ("player", whichCharacter.Tally));
        // Three overlapping water areas at (15, -2), named WaterShorty, WaterTally and WaterBoth
        // from the enum's names, one for each killPlayer value.
        foreach (whichCharacter kind in new[] { whichCharacter.Shorty, whichCharacter.Tally, whichCharacter.Both })
        {
            Fill(Collider(Make("Water" + kind, null, 15, -2), 4, 1).AddComponent<Water>(), ("killPlayer", kind));
        }
        GameObject bridge = Make("Bridge", null, 18, -1);
        GameObject meeting = Make("Meeting", null, 20, 0);
        Animate(meeting, "Meeting", 3);
        // Deactivated before the scene wakes its new roots, so the meeting stays hidden until a
        // script activates it.
        meeting.SetActive(false);
        // The end trigger sits at the meeting's position, (20, 0).
        Fill(Collider(Make("End", null, 20, 0), 2, 2).AddComponent<NextLvlTrigger>(), ("bridge", bridge), ("meetingAnimation", meeting));

        // Read before the screens' scripts, as the pause key is read before Cancel on the controls screen.
        Make("PauseManager").AddComponent<PauseManager>();
        GameObject canvas = Make("Canvas");
        GameObject inGame = Make("InGame", canvas);
        // The coin Text lives on "Coins" under InGame, which is the object name that Print looks
        // up.
        Make("ScoreManager").AddComponent<ScoreManager>().coins = Make("Coins", inGame).AddComponent<Text>();
        GameObject pause = Screen(canvas, "Pause");
        GameObject pauseButtons = Make("PauseButtons", pause);
        Buttons(pauseButtons, "Restart", "Checkpoint", "Controls", "Menu");
        pauseButtons.AddComponent<PauseBtnsController>();
        GameObject controls = Screen(canvas, "Controls");
        controls.AddComponent<BackScript>();
        GameObject thanks = Screen(canvas, "Thanks");
        thanks.AddComponent<ToMenu>();
        // The Black and both tutorial screens are made inline and start inactive like the others.
        Fill(Make("UIManager").AddComponent<UIManager>(), ("inGameScreen", inGame), ("pauseScreen", pause), ("controlsScreen", controls),
            ("blackScreen", Screen(canvas, "Black")), ("thanksScreen", thanks),
            ("shortyAbilityTutorial", Screen(canvas, "ShortyTutorial")), ("tallyAbilityTutorial", Screen(canvas, "TallyTutorial")));

        // Tagged MainCamera and placed at the origin.
        GameObject camera = Make("MainCamera", null, 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The edge colliders are 1 by 1 at the origin; cameraConst, zoomSpeed and zoomOut are 5,
        // 0.25 and 8.
        Fill(camera.AddComponent<CameraMovement>(), ("cameraConst", 5f), ("zoomSpeed", 0.25f), ("zoomOut", 8f),
            ("leftEdge", Collider(Make("LeftEdge"), 1, 1).GetComponent<BoxCollider2D>()),
            ("rightEdge", Collider(Make("RightEdge"), 1, 1).GetComponent<BoxCollider2D>()),
            ("frameTop", Make("FrameTop")), ("frameBottom", Make("FrameBottom")));
        camera.AddComponent<ParallaxCamera>();
        GameObject background = Make("Background");
        background.AddComponent<ParallaxBackground>();
        // The far layer has factor 0.8 and the near layer 0.3.
        Make("Far", background).AddComponent<ParallaxLayer>().parallaxFactor = 0.8f;
        Make("Near", background).AddComponent<ParallaxLayer>().parallaxFactor = 0.3f;
    }

    private static GameObject Player(string name, whichCharacter kind, float x, float height, KeyCode magnet, KeyCode joystickMagnet)
    {
        // A 1-wide box of the given height on the player layer, at (x, 0).
        GameObject player = Collider(Make(name, null, x, 0), 1, height, playerLayer);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        GameObject field = Make("MagnetField", player);
        GameObject minus = Collider(Make("MagnetMinus", field), 4, 4);
        // At (0, 1) under MagnetMinus, 2 by 0.5, on layer 12; Print finds it by the path
        // name/MagnetField/MagnetMinus/Platform.
        Collider(Make("Platform", minus, 0, 1), 2, 0.5f, 12);
        // The animator starts in Idle with a one-second clip, and the MagnetTrigger is the
        // component on MagnetMinus.
        Fill(player.AddComponent<PlayerBehaviour>(), ("characterName", kind), ("myAnimator", Animate(player, "Idle", 1)),
            ("magnet", magnet), ("joystickMagnet", joystickMagnet), ("magnetMinus", minus.AddComponent<MagnetTrigger>()), ("magnetField", field));
        GameObject particles = Make("Particles", player);
        // Particles start inactive.
        particles.SetActive(false);
        Fill(player.AddComponent<DeathAnimation>(), ("particles", particles));
        LifeController life = player.AddComponent<LifeController>();
        life.live = new Sprite { name = name + "Live" };
        life.dead = new Sprite { name = name + "Dead" };
        // Placed at the player's bottom edge: local y is -height/2, e.g. Tally (height 2) at -1
        // and Shorty at -0.5.
        Collider(Make("GroundCheck", player, 0, -height / 2), 0.8f, 0.2f).AddComponent<TriggerCheck>();
        // Placed at x 0.5, half of the 1-wide body, which is the right edge.
        Collider(Make("WallCheck", player, 0.5f, 0), 0.2f, height).AddComponent<TriggerCheck>();
        return player;
    }

    /// <summary>
    /// Sets the local position, which is the world position when there is no parent; z is 0.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject made = new GameObject(name, parent);
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    private static GameObject Screen(GameObject canvas, string name)
    {
        // Screens start inactive.
        GameObject screen = Make(name, canvas);
        screen.SetActive(false);
        return screen;
    }

    // Each button: its text, and the focus marker as child 1.
    private static GameObject[] Buttons(GameObject parent, params string[] names)
    {
        // The Text is child 0 and the inactive Marker is child 1, in that order.
        return names.Select(name =>
        {
            GameObject button = Make(name, parent);
            button.AddComponent<Button>();
            Make("Text", button).AddComponent<Text>().text = name;
            Make("Marker", button).SetActive(false);
            return button;
        }).ToArray();
    }

    /// <summary>
    /// The layer defaults to 0, and the box collider is sized in local units.
    /// </summary>
    private static GameObject Collider(GameObject made, float width, float height, int layer = 0)
    {
        made.layer = layer;
        made.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return made;
    }

    /// <summary>
    /// The animator gets one clip, named after its default state and lasting the given length.
    /// </summary>
    private static Animator Animate(GameObject made, string defaultState, float length)
    {
        Animator animator = made.AddComponent<Animator>();
        animator.state = defaultState;
        animator.clips.Add(new AnimationClip { name = defaultState, length = length });
        return animator;
    }

    // Fills serialized fields, private ones included, as a scene file does.
    private static void Fill(Component component, params (string field, object value)[] values)
    {
        foreach (var (field, value) in values)
        {
            // A name with no field gives null from Field, so SetValue throws
            // NullReferenceException; a value of the wrong type throws ArgumentException.
            Field(component, field).SetValue(component, value);
        }
    }

    private static FieldInfo Field(Component component, string field)
    {
        // GetField searches only the runtime type for non-public fields, so a private field
        // declared in a base class is not found, while inherited public fields are.
        return component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }
}
