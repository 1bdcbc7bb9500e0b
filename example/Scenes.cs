/*
 * Builds the game's scenes and prefabs in code instead of loading saved assets. Register gives
 * Host one builder per scene name and creates all prefabs once, up front. Each builder runs
 * through Build, which clears the path cache and then creates that scene's objects. Make creates
 * objects from slash paths and reuses cached ones, so repeated calls on one path add components to
 * the same object. The helpers Add, Label, Hidden, Transition and Camera all go through Make, and
 * Prefabs attaches the controllers each unit, shell and effect prefab needs.
 */
using System;
using System.Collections.Generic;
using game;
using Gamestrap;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and prefabs, built as the Unity editor would have saved them: the objects,
/// the paths the scripts find, their components and public fields. Art and sound are the
/// engine's blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Same value as LAYER.Ground, the layer LobbyInput raycasts against.
    /// </summary>
    private const int GROUND_LAYER = 8;

    /// <summary>
    /// Maps full paths such as "Canvas/Levels/Level3" to the objects of the scene being built.
    /// </summary>
    private static Dictionary<string, GameObject> _objects = new Dictionary<string, GameObject>();

    public static void Register()
    {
        // The names match ESceneNames, whose ToString is what GSAppExampleControl.LoadScene passes
        // to SceneManager.
        Host.RegisterScene("Home", () => Build(Home));
        Host.RegisterScene("Level", () => Build(Level));
        Host.RegisterScene("Lobby", () => Build(Lobby));
        Host.RegisterScene("Game", () => Build(Game));
        Host.RegisterScene("Stat", () => Build(Stat));
        Host.RegisterScene("TestLobby", () => Build(TestLobby));
        // Prefabs are built once here, before any scene, so builders such as Home can already
        // fetch them through Res.
        Prefabs();
    }

    private static void Build(Action scene)
    {
        // The previous scene's objects are gone after a load; stale entries would make Make hand
        // them back instead of creating new ones.
        _objects.Clear();
        scene();
    }

    /// <summary>
    /// The object at the path, made with its parents when missing, with the components added.
    /// </summary>
    private static GameObject Make(string path, params Type[] components)
    {
        GameObject obj;
        if (!_objects.TryGetValue(path, out obj))
        {
            int slash = path.LastIndexOf('/');
            // "Canvas/Levels/Level3" makes an object named "Level3" and recursively makes
            // "Canvas/Levels" and "Canvas" first. SetParent with false keeps the local transform.
            obj = new GameObject(path.Substring(slash + 1));
            if (slash >= 0) obj.transform.SetParent(Make(path.Substring(0, slash)).transform, false);
            _objects.Add(path, obj);
        }
        // Components are added on every call, whether the object is new or cached, so later calls
        // extend an existing object.
        foreach (Type type in components)
            obj.AddComponent(type);
        return obj;
    }

    private static T Add<T>(string path) where T : Component
    {
        return Make(path).AddComponent<T>();
    }

    private static Text Label(string path, string text = "")
    {
        Text label = Add<Text>(path);
        label.text = text;
        return label;
    }

    private static GameObject Hidden(string path, params Type[] components)
    {
        GameObject obj = Make(path, components);
        // Deactivated after its components are added. Children made later under this path sit in
        // an inactive parent, so GameObject.Find can't reach them until it is shown.
        obj.SetActive(false);
        return obj;
    }

    private static void Transition(string path, ESceneNames scene)
    {
        Add<Button>(path);
        Add<SceneTransitionsButton>(path).sceneName = scene;
    }

    private static Camera Camera(string path, Vector3 position, Vector3 euler, bool orthographic)
    {
        Camera camera = Add<Camera>(path);
        // The MainCamera tag is what makes the camera Camera.main, which LobbyInput uses for its
        // ray.
        camera.tag = "MainCamera";
        camera.orthographic = orthographic;
        // Only used when orthographic: 25 is half the view height, so 50 world units are visible
        // vertically.
        camera.orthographicSize = 25;
        camera.transform.position = position;
        camera.transform.rotation = Quaternion.Euler(euler);
        return camera;
    }

    /// <summary>
    /// The battlefield's floor, which taps and falling effects hit.
    /// </summary>
    private static void Ground()
    {
        BoxCollider ground = Add<BoxCollider>("Ground");
        ground.gameObject.layer = GROUND_LAYER;
        // A centre of -0.5 with height 1 puts the top face at y = 0, across 60 by 100 units in x
        // and z.
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(60, 1, 100);
    }

    /// <summary>
    /// The music object that each menu scene has; BGM keeps the first one.
    /// </summary>
    private static void Music()
    {
        AudioSource music = Add<AudioSource>("BGM");
        music.tag = "BGM";
        music.clip = Resources.Load<AudioClip>("Sounds/BGM");
        music.loop = true;
        Add<BGM>("BGM");
    }

    private static GamestrapTheme Theme(Color color)
    {
        GamestrapTheme theme = ScriptableObject.CreateInstance<GamestrapTheme>();
        theme.color = color;
        return theme;
    }

    private static void Home()
    {
        Camera("Main Camera", new Vector3(0, 10, -20), new Vector3(30, 0, 0), false);
        // Make("Center") is an empty object at the origin, used as the orbit centre.
        Add<CFX_Demo_RotateCamera>("Main Camera").rotationCenter = Make("Center").transform;
        Ground();
        Music();
        Make("Canvas", typeof(NotificationCenter), typeof(GSAppExampleControl), typeof(ADStart));
        // Label creates the Canvas/Gem object, and Init gets it as its gem display.
        Add<Init>("Canvas").AmountGem = Label("Canvas/Gem");
        Transition("Canvas/Play", ESceneNames.Level);
        Transition("Canvas/Units", ESceneNames.Stat);
        Transition("Canvas/Editor", ESceneNames.TestLobby);

        Add<Button>("Canvas/Help");
        // HelpCanvas is a separate root, hidden until the help button uses it.
        Add<HelpButton>("Canvas/Help")._helpCanvas = Hidden("HelpCanvas", typeof(HelpCanvas));
        Label("HelpCanvas/Text", "Place your units below the line, then press Battle.");

        GamestrapTheme light = Theme(Color.white);
        Add<Button>("Canvas/Theme");
        Add<ThemeButton>("Canvas/Theme").theme = light;
        // Two themes: the light one, which is also the Theme button's, and a dark grey one.
        Add<ThemeToggler>("Canvas").themes = new[] { light, Theme(new Color(0.2f, 0.2f, 0.25f, 1)) };
        // Tagged "Themed", GamestrapTheme's default themeTag, so ApplyTheme colours it.
        Label("Canvas/Title", "WW2 Battle").tag = "Themed";
        // The path already exists, so the effects go onto the same Title object.
        Make("Canvas/Title", typeof(MirrorEffect), typeof(ShadowEffect));
        Add<Image>("Canvas/Background").tag = "Themed";
        RadialGradientEffect gradient = Add<RadialGradientEffect>("Canvas/Background");
        gradient.radius = 80;
        gradient.centerColor = new Color(1, 0.8f, 0.5f, 1);

        Add<IconManager>("Canvas/Icon")._explosion = Make("Canvas/Icon/Explosion", typeof(ParticleSystem));

        MGE_ContinuousPrefabGenerator sparks = Add<MGE_ContinuousPrefabGenerator>("Sparks");
        sparks.transform.position = new Vector3(0, 4, 0);
        // "Spark" already exists because Prefabs ran during Register.
        sparks.createThese = new[] { Res.GetPrefab("Spark") };
        sparks.createTimeIntervals = 0.5f;
        sparks.stopAfter = 3f;
        sparks.x_rnd = 3f;
    }

    private static void Level()
    {
        Music();
        Make("Canvas", typeof(GSAppExampleControl), typeof(LevelsControl));
        // One button per level, Level1 to Level40 with MAX_LEVEL at 40, each labelled with its
        // number.
        for (int n = 1; n <= GameData.MAX_LEVEL; n++)
        {
            string path = "Canvas/Levels/Level" + n;
            Add<Button>(path);
            LevelElement element = Add<LevelElement>(path);
            element.Level = Label(path + "/Level", n.ToString());
            element.Lock = Add<Image>(path + "/Lock");
            element.Rating = Add<Image>(path + "/Rating");
            element.Pin = Add<Image>(path + "/Pin");
        }
        Make("Canvas/LevelText", typeof(Text), typeof(LevelText));
        Transition("Canvas/Back", ESceneNames.Home);
    }

    private static void Lobby()
    {
        // 60 units up, pitched 90° to look straight down; with size 25 it shows a 50-unit-tall
        // slice of the 60 × 100 ground.
        Camera("Main Camera", new Vector3(0, 60, -20), new Vector3(90, 0, 0), true);
        Add<LobbyInput>("Main Camera");
        Ground();
        Make("EventSystem", typeof(EventSystem));
        Make("Canvas", typeof(NotificationCenter));
        Add<LobbyManager>("LobbyManager").coin = Label("Canvas/TopCenter/Coin", "0");

        LobbyUI ui = Add<LobbyUI>("Canvas");
        ui.AdMoney = Label("Canvas/TopCenter/AdMoney");
        ui.AmountGem = Label("Canvas/TopRight/Gem");
        ui._lock = Make("Canvas/Lock", typeof(Image));
        ui._noAdPopup = Hidden("Canvas/NoAdPopup");
        Label("Canvas/NoAdPopup/Text", "No ad is available now.");
        Make("Canvas/BottomRight/Battle", typeof(Image), typeof(Button));
        Add<Image>("Canvas/BottomRight/Battle/Mask");
        Hidden("Canvas/Center/PopupMessage", typeof(PopupMessage));
        Label("Canvas/Center/PopupMessage/Text");
        Label("Canvas/TopCenter/BgCenter/SalaryCap");
        Make("Canvas/BottomLeft/FlagControl", typeof(Image), typeof(FlagControl));
        // Seven unit slots, Unit0 to Unit6, each with a Button child carrying a coin label and a
        // lock image.
        for (int i = 0; i < 7; i++)
        {
            string path = "Canvas/BottomLeft/Bg/Unit" + i + "/Button";
            Make(path, typeof(Image), typeof(Button), typeof(UnitButton));
            Label(path + "/Coin");
            Add<Image>(path + "/Lock");
        }

        Add<LevelControl>("Canvas/Level");
        Add<Image>("Canvas/Level/Lock");
        Add<Button>("Canvas/Level/LevelLeft");
        Add<Button>("Canvas/Level/LevelRight");
        Make("Canvas/Level/Text", typeof(Text), typeof(LevelText));
    }

    private static void Game()
    {
        GameObject rig = Make("MyCamera", typeof(MyCamera));
        rig.transform.position = new Vector3(0, 0, -10);
        rig.transform.rotation = Quaternion.Euler(45, 0, 0);
        // localPosition is set after Camera() assigns the world position, putting the camera 30
        // units back along the rig's local z axis.
        Camera("MyCamera/Main Camera", Vector3.zero, Vector3.zero, false).transform.localPosition = new Vector3(0, 0, -30);
        Make("MyCamera/Main Camera", typeof(CameraShake), typeof(CameraShakeTester));

        Make("Canvas", typeof(NotificationCenter));
        Label("Canvas/Message");
        Label("Canvas/Scores/DownScore");
        Label("Canvas/Scores/UpScore");
        Add<Image>("Canvas/Scores/DownImage");
        Add<Image>("Canvas/Scores/UpImage");

        // The popup is filled while still active; the later Hidden call on the same path only
        // deactivates it.
        WinPopup popup = Add<WinPopup>("Canvas/WinPopup");
        popup._gem = Label("Canvas/WinPopup/Gem");
        popup._adButton = Make("Canvas/WinPopup/Ad", typeof(Button));
        GameUI ui = Add<GameUI>("Canvas");
        ui._endMessage = Label("Canvas/WinPopup/EndMessage");
        ui._noAdPopup = Hidden("Canvas/NoAdPopup");
        // Hidden returns the cached WinPopup object; GameManager.SetMatchEnd activates it when the
        // match ends.
        Add<GameManager>("GameManager")._winPopup = Hidden("Canvas/WinPopup");

        CameraToggle toggle = Add<CameraToggle>("Canvas/CameraToggle");
        // Three views, each with a text ("View 1" to "View 3") and an image at the same index.
        toggle._texts = new GameObject[3];
        toggle._images = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            toggle._texts[i] = Label("Canvas/CameraToggle/Text" + i, "View " + (i + 1)).gameObject;
            toggle._images[i] = Add<Image>("Canvas/CameraToggle/Image" + i).gameObject;
        }
    }

    private static void Stat()
    {
        Add<StatUI>("Canvas");
        Label("Canvas/Gem/Text");
        Add<Button>("Canvas/UnitStat/Buy");
        Label("Canvas/UnitStat/Buy/Text");
        Hidden("Canvas/PopupMessage", typeof(PopupMessage));
        Label("Canvas/PopupMessage/Text");
        // Twenty unit buttons, each with a clickable Button child and a lock image.
        for (int i = 0; i < 20; i++)
        {
            string path = "Canvas/UnitButton" + i;
            Make(path, typeof(Image), typeof(StatUnitButton));
            Make(path + "/Button", typeof(Image), typeof(Button));
            Add<Image>(path + "/Lock");
        }
        Label("Canvas/UnitStat/Title");
        Add<Image>("Canvas/UnitStat/Image");
        Label("Canvas/UnitStat/Content");
        // Twelve key/value label pairs for the unit's stats.
        for (int i = 0; i < 12; i++)
        {
            Label("Canvas/UnitStat/Key" + i);
            Label("Canvas/UnitStat/Val" + i);
        }
    }

    private static void TestLobby()
    {
        // The same top-down orthographic camera as the Lobby.
        Camera("Main Camera", new Vector3(0, 60, -20), new Vector3(90, 0, 0), true);
        Add<TestLobbyCamera>("Main Camera");
        Ground();
        Make("EventSystem", typeof(EventSystem));
        Add<TestLobbyManager>("TestLobbyManager");
        TestLobbyUI ui = Add<TestLobbyUI>("Canvas");
        ui._no = Add<InputField>("Canvas/No");
        ui._nation = Add<InputField>("Canvas/Nation");
        ui._salary = Add<InputField>("Canvas/Salary");
        ui._money = Label("Canvas/Money", "0");
    }

    /// <summary>
    /// The prefabs that Res loads: a view for every unit and shell, the effects named in Str and
    /// the sparks of the Home scene.
    /// </summary>
    private static void Prefabs()
    {
        // Balance data must be loaded before the loop, which reads each UID's props through
        // Stat.Get.
        global::game.Stat.LoadData(Resources.Load<TextAsset>("Data/balance").bytes);
        foreach (UID uid in Enum.GetValues(typeof(UID)))
        {
            if (uid == UID.None) continue;
            // Each prefab is named after its UID member and gets a Renderer before its role is
            // chosen.
            GameObject prefab = Prefab(uid.ToString(), typeof(Renderer));
            Props props = global::game.Stat.Get(uid);
            // The gun projectile and the cannon and rocket projectiles get shot controllers with a
            // tracer; other TIER.P entries become ballistic shells typed by UID; everything else
            // is a unit, with a Turret child when props._turret is set.
            if (uid == UID.GunProjectile)
                Shot<GunProjectileController>(prefab);
            else if (uid == UID.CannonProjectile || uid == UID.RocketProjectile)
                Shot<CannonProjectileController>(prefab);
            else if (props._tier == TIER.P)
                Shell(prefab, uid == UID.CannonBallistic ? BallisticController.TYPE.HOWITZER : uid == UID.MortarShell ? BallisticController.TYPE.MORTAR : BallisticController.TYPE.GRENADE);
            else
            {
                prefab.AddComponent<UnitController>();
                if (props._turret) Child(prefab, "Turret", typeof(Renderer));
            }
        }

        // Plain hit, shot and debris effects: a particle system plus AutoRelease.
        foreach (string effect in new[] { Str.GunHit, Str.GunShot, Str.GunShotMulti, Str.CannonHit, Str.CannonDebris, Str.CannonShot, Str.HowitzerDebris, Str.RocketShot, Str.VehicleExplosion, Str.CannonHeavyShot, Str.GrenadeDebris })
            Prefab(effect, typeof(ParticleSystem), typeof(AutoRelease));
        Prefab(Str.GunDebris, typeof(ParticleSystem), typeof(AutoRelease), typeof(CFX_Demo_RandomDir));
        // The fire effect loops; CFX_AutoStopLoopedEffect is on the prefab too.
        Prefab(Str.VehicleFire, typeof(ParticleSystem), typeof(AutoRelease), typeof(CFX_AutoStopLoopedEffect)).GetComponent<ParticleSystem>().loop = true;
        Prefab(Str.BrownSmoke, typeof(ParticleSystem), typeof(BrownSmoke)).GetComponent<ParticleSystem>().loop = true;
        Child(Prefab(Str.BombCrater, typeof(BombCraterController)), "SpriteRenderer", typeof(SpriteRenderer));
        foreach (string ragdoll in new[] { Str.U_RagdollA, Str.U_RagdollB, Str.G_RagdollA, Str.G_RagdollB })
            Prefab(ragdoll, typeof(Renderer), typeof(AutoRelease)).GetComponent<AutoRelease>()._releaseDelay = 5f;

        // The spark falls straight down at speed 4 without rotating, and spawns SparkBurst when it
        // collides.
        GameObject spark = Prefab("Spark", typeof(Renderer), typeof(Rigidbody), typeof(BoxCollider), typeof(MGE_PrefabOnCollision), typeof(MGE_DestroyThisTimed), typeof(CFX_Demo_Translate));
        spark.GetComponent<MGE_PrefabOnCollision>().createThis = Prefab("SparkBurst", typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
        CFX_Demo_Translate fall = spark.GetComponent<CFX_Demo_Translate>();
        fall.speed = 4f;
        fall.axis = Vector3.down;
        fall.rotation = Vector3.zero;
        Child(spark, "Trail", typeof(ParticleSystem));
    }

    private static GameObject Prefab(string name, params Type[] components)
    {
        // Every prefab is created under the "Prefabs/" path prefix.
        GameObject prefab = Host.CreatePrefab("Prefabs/" + name);
        foreach (Type type in components)
            prefab.AddComponent(type);
        return prefab;
    }

    private static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name);
        // With false, the child keeps a local transform at the identity under the parent.
        child.transform.SetParent(parent.transform, false);
        foreach (Type type in components)
            child.AddComponent(type);
        return child;
    }

    private static void Shot<T>(GameObject prefab) where T : UnitController
    {
        // T is bounded by UnitController, so the projectile controllers are UnitController
        // subclasses.
        prefab.AddComponent<T>();
        Child(prefab, "Tracer", typeof(TrailRenderer));
    }

    private static void Shell(GameObject prefab, BallisticController.TYPE type)
    {
        prefab.AddComponent<BallisticController>()._type = type;
        // Howitzer and mortar shells trail white smoke; grenades have none.
        if (type != BallisticController.TYPE.GRENADE)
            Child(prefab, "WhiteSmoke", typeof(ParticleSystem));
    }
}
