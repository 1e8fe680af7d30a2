// The start: does the Unity host's part for the game's scripts on the stand-in engine (stubs/).
// It builds each scene's objects as the editor's scenes would hold them, reads commands from
// standard input, runs frames of 1/30 s and prints what is on the screen after each command.
// Art that no script loads by name is a blank placeholder.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Length of each simulated frame in seconds: at 1/30 s, thirty frames make one second of
    /// unscaled time.
    /// </summary>
    const float FrameTime = 1 / 30f;

    /// <summary>
    /// Queues scene 0 and runs one frame before the first Show, because LoadLevel only marks the
    /// scene as pending and Frame builds it at the start of the next frame. After that each
    /// accepted command runs one frame (wait runs more) and prints the screen.
    /// </summary>
    public static void Main()
    {
        Setup();
        Application.LoadLevel(0);
        StandIn.Frame(FrameTime);
        Show();
        string line;
        // Stops at the end of input, or once a script has called Application.Quit, which sets
        // StandIn.quit.
        while (!StandIn.quit && (line = Console.ReadLine()) != null) {
            // Splits into at most two parts, the command word and everything after it. A blank
            // line gives no words, so FirstOrDefault yields null and the default branch prints the
            // usage.
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words.FirstOrDefault()) {
                case "click":
                    // Reads the first two space-separated numbers as a GUI point with its origin
                    // at top left; the invariant culture keeps the decimal point a dot. Fewer than
                    // two numbers, or one that doesn't parse, throws and ends the program.
                    float[] point = arg.Split(' ').Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                    StandIn.Click(point[0], point[1]);
                    break;
                case "key":
                    // The name must match a KeyCode member exactly, case included. The key counts
                    // as pressed during the next frame only, because Frame clears pressed keys at
                    // its end.
                    StandIn.Press(Enum.Parse<KeyCode>(arg));
                    break;
                case "hold":
                    // The key is pressed for the next frame and held until release, so GetKeyDown
                    // is true once while GetKey stays true.
                    StandIn.Hold(Enum.Parse<KeyCode>(arg));
                    break;
                case "release":
                    // Only clears the hold, so GetKey is false for that key from the next frame.
                    StandIn.Release(Enum.Parse<KeyCode>(arg));
                    break;
                case "touch":
                    Touch(arg);
                    break;
                case "wait":
                    // Runs one frame fewer than asked, because the frame after the switch makes up
                    // the count. For example, wait 1 rounds 1 / (1/30) to 30, runs 29 frames here
                    // and the 30th below. A wait under half a frame runs none here. The loop also
                    // stops as soon as a script quits.
                    for (int i = 1; i < Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime) && !StandIn.quit; i++) {
                        StandIn.Frame(FrameTime);
                    }
                    break;
                default:
                    Console.WriteLine("commands: click X Y, key NAME, hold NAME, release NAME, touch TAG, wait SECONDS");
                    // Skips the frame and Show, so an unknown command leaves time and the screen
                    // unchanged.
                    continue;
            }
            // This frame delivers the command's input: pressed keys and the click last only
            // through this one frame's Update and OnGUI.
            StandIn.Frame(FrameTime);
            Show();
        }
    }

    public static void Setup()
    {
        // Scene names by build index; Application.LoadLevel(string) and loadedLevelName look them
        // up here.
        StandIn.scenes = new[] { "main manu", "HomePage", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8" };
        // Called by the frame loop after the previous scene's objects are destroyed. Index 0
        // builds the main menu, 1 the level menu, and every other index, 2 to 8, the same level.
        StandIn.build = index => {
            if (index == 0) {
                MainMenu();
            } else if (index == 1) {
                HomePage();
            } else {
                Level();
            }
        };
    }

    // The player enters a trigger with that tag.
    public static void Touch(string tag)
    {
        // The tagged trigger object gets only a Collider and stays in the scene afterwards. Only
        // scenes built by Level have a Player-tagged object.
        GameObject trigger = new GameObject("Trigger") { tag = tag };
        GameObject.FindGameObjectWithTag("Player").SendMessage("OnTriggerEnter", trigger.AddComponent<Collider>());
    }

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        // What the last OnGUI pass drew; each frame clears it before drawing again.
        Console.WriteLine("  drawn: " + string.Join(", ", StandIn.drawn));
        foreach (var button in StandIn.buttons) {
            Rect r = button.rect;
            Console.WriteLine(FormattableString.Invariant($"  button {button.background} at {r.x} {r.y} {r.width} {r.height}"));
        }
        Console.WriteLine("  texts: " + string.Join(", ", StandIn.Texts()));
        // Only enabled GUITextures on active objects appear. One with no texture prints none, and
        // one whose texture has no name prints blank.
        Console.WriteLine("  textures: " + string.Join(", ", StandIn.Textures().Select(t => t ? t.name ?? "blank" : "none")));
    }

    /// <summary>
    /// Builds scene 0. The click sound and background are looked up under Resources and stay null
    /// when no matching file exists; every other picture is a named 1×1 texture. The rectangles are
    /// in the 800 by 480 GUI space of the default screen size.
    /// </summary>
    public static MainMenuNew MainMenu()
    {
        GameObject menuObj = new GameObject("MainMenu");
        MainMenuNew menu = menuObj.AddComponent<MainMenuNew>();
        menu.audioSrc = menuObj.AddComponent<AudioSource>();
        menu.btnClickSound = Resources.Load("Reload") as AudioClip;
        menu.backgroundScreen1 = Resources.Load("MainMenu/bg") as Texture2D;
        menu.logo = Art("logo");
        menu.bottomLine = Art("bottom-line");
        menu.aboutUs = Art("about-us");
        menu.dialogframe = Art("quit-frame");
        menu.playStyle.normal.background = Art("play");
        menu.rateStyle.normal.background = Art("rate");
        menu.moreStyle.normal.background = Art("more");
        menu.aboutStyle.normal.background = Art("about");
        menu.exitStyle.normal.background = Art("exit");
        menu.backStyle.normal.background = Art("back");
        menu.yes.normal.background = Art("yes");
        menu.no.normal.background = Art("no");
        menu.backgroundScreenPos1 = new Rect(0, 0, 800, 480);
        menu.logoPos = new Rect(200, 20, 400, 120);
        menu.playPos = new Rect(300, 170, 200, 70);
        menu.ratePos = new Rect(40, 370, 80, 80);
        menu.morePos = new Rect(140, 370, 80, 80);
        menu.aboutPos = new Rect(580, 370, 80, 80);
        menu.exitPos = new Rect(680, 370, 80, 80);
        menu.bottomLinePos = new Rect(0, 460, 800, 20);
        menu.aboutCPos = new Rect(100, 40, 600, 320);
        menu.backPos = new Rect(360, 370, 80, 80);
        // The ad object starts inactive, so the frame loop skips its CallUnityAd until something
        // activates it.
        menu.UnityAdGameObj = new GameObject("UnityAd");
        menu.UnityAdGameObj.AddComponent<CallUnityAd>();
        menu.UnityAdGameObj.SetActive(false);
        new GameObject("Ads").AddComponent<ShowAdmob>();
        return menu;
    }

    /// <summary>
    /// Builds scene 1: the level menu with an AudioSource on its object, a ProgressBar object with
    /// a Renderer, and the Ads object.
    /// </summary>
    public static LevelsMenuScript HomePage()
    {
        GameObject menuObj = new GameObject("LevelsMenu");
        menuObj.AddComponent<AudioSource>();
        LevelsMenuScript menu = menuObj.AddComponent<LevelsMenuScript>();
        new GameObject("ProgressBar").AddComponent<Renderer>();
        new GameObject("Ads").AddComponent<ShowAdmob>();
        return menu;
    }

    /// <summary>
    /// Builds every level scene, indices 2 to 8, the same way: the tagged player, a camera under
    /// MouseLook, one weapon, HUD prefabs, one health pickup and the Ads object.
    /// </summary>
    public static FPSPlayer Level()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        FPSPlayer fps = player.AddComponent<FPSPlayer>();
        player.AddComponent<InputControl>();
        player.AddComponent<Ironsights>();
        player.AddComponent<FPSRigidBodyWalker>();
        player.AddComponent<WorldRecenter>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        player.AddComponent<target>();

        GameObject look = new GameObject("MouseLook");
        look.AddComponent<SmoothMouseLook>();
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        // The hierarchy is player, then MouseLook, then Main Camera, with MouseLook placed at
        // height 1.
        cam.transform.parent = look.transform;
        look.transform.position = new Vector3(0, 1, 0);
        look.transform.parent = player.transform;

        GameObject weapon = new GameObject("Weapon");
        weapon.transform.parent = player.transform;
        PlayerWeapons weapons = weapon.AddComponent<PlayerWeapons>();
        WeaponBehavior gun = weapon.AddComponent<WeaponBehavior>();
        weapon.AddComponent<WeaponEffects>();
        // The single weapon is already owned, can zoom and holds 30 rounds per clip. totalWeapons
        // 1 of maxWeapons 2 leaves room for one more.
        gun.canZoom = true;
        gun.showAimingCrosshair = true;
        gun.haveWeapon = true;
        gun.addsToTotalWeaps = true;
        gun.bulletsPerClip = gun.bulletsToReload = 30;
        weapons.CurrentWeaponBehaviorComponent = gun;
        weapons.weaponOrder = new[] { weapon };
        weapons.totalWeapons = 1;
        weapons.maxWeapons = 2;

        GameObject hud = HealthText("HealthGui");
        // The shadow text is a child of the HUD text, so making the HUD a prefab takes both out of
        // the scene.
        HealthText("HealthGuiShadow").transform.parent = hud.transform;
        // Each HUD object becomes a prefab asset, so it neither updates nor draws until a script
        // instantiates it.
        fps.healthGuiObj = Prefab(hud);
        fps.helpGuiObj = Prefab(new GameObject("HelpGui"));
        // This GUIText is added after Prefab, so it belongs to the asset too and isn't drawn.
        fps.helpGuiObj.AddComponent<GUIText>().text = "B bullet time, right mouse zoom, F use, R restart";
        fps.CrosshairGuiObj = Prefab(new GameObject("Crosshair"));
        fps.CrosshairGuiObj.AddComponent<GUITexture>();
        fps.painFadeObj = Prefab(new GameObject("PainFade"));
        fps.painFadeObj.AddComponent<GUITexture>();
        fps.painFadeObj.AddComponent<PainFade>();
        fps.levelLoadFadeObj = Prefab(new GameObject("LevelLoadFade"));
        fps.levelLoadFadeObj.AddComponent<GUITexture>();
        fps.levelLoadFadeObj.AddComponent<LevelLoadFade>();

        // A usable pickup 1.5 units ahead at height 1. When PickUpItem is called on it, its
        // HealthPickup heals 25 and destroys the pickup.
        GameObject pickup = new GameObject("HealthPickup") { tag = "Usable" };
        pickup.AddComponent<BoxCollider>();
        pickup.AddComponent<HealthPickup>();
        pickup.transform.position = new Vector3(0, 1, 1.5f);
        new GameObject("Ads").AddComponent<ShowAdmob>();

        fps.weaponObj = weapon;
        fps.children = new[] { weapon, look };
        // A value of -1 sets every bit, so the mask covers all layers.
        fps.rayMask = new LayerMask { value = -1 };
        fps.health = Art("health-bar");
        fps.painTexture = Art("pain");
        fps.aimingReticle = Art("aiming-reticle");
        fps.pickupReticle = Art("pickup-reticle");
        fps.swapReticle = Art("swap-reticle");
        fps.noPickupReticle = Art("no-pickup-reticle");
        return fps;
    }

    /// <summary>
    /// Makes a HUD text object. HealthText starts white, and its Update copies healthGui into the
    /// GUIText added beside it.
    /// </summary>
    static GameObject HealthText(string name)
    {
        GameObject text = new GameObject(name);
        text.AddComponent<HealthText>().textColor = Color.white;
        text.AddComponent<GUIText>();
        return text;
    }

    /// <summary>
    /// Takes the object and its children out of the scene and hands it back for use as a prefab.
    /// </summary>
    static GameObject Prefab(GameObject prefab)
    {
        StandIn.Asset(prefab);
        return prefab;
    }

    /// <summary>
    /// A 1×1 texture carrying only the given name; Show prints that name for buttons and textures.
    /// </summary>
    static Texture2D Art(string name)
    {
        return new Texture2D(1, 1) { name = name };
    }
}
