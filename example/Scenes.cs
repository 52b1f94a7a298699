// The host's part: the four scenes that Unity would load from scene and prefab files, built in
// code with blank placeholder art and wired as the scripts expect them (../shared/LAYOUT.md).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Each builder creates one scene's objects as plain GameObjects and sets the public fields and
/// button listeners that the game's scripts read. Game also returns its DynamicGridGenerator.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Length in seconds given to the intro VideoClip that Splash attaches to its VideoPlayer.
    /// </summary>
    public const float IntroSeconds = 3;

    public static void Register()
    {
        // These names must match the strings the scripts load, such as "Game" in
        // LevelSelect.OnStageClicked and "Menu" passed to the Home and Menu buttons.
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("Menu", Menu);
        // Game returns its DynamicGridGenerator, so the lambda discards that value to fit the same
        // parameterless void delegate as the method groups beside it.
        Engine.AddScene("Game", () => Game());
        Engine.AddScene("Links", Links);
    }

    /// <summary>
    /// The stub's SetParent keeps the world position, so a child made under a parent at (1000, 0)
    /// would get localPosition (-1000, 0). Resetting it to zero puts every child exactly on its
    /// parent. SetActive runs only after parenting.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Prefabs are passed to Engine.Prefab, and the returned object is the template that scripts
    /// such as LevelSelect copy with Instantiate.
    /// </summary>
    static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));

    static T With<T>(GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>
    /// A new child object carrying a Text with the given string; most labels here pass none and
    /// start empty.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        var t = With<Text>(Obj(name, parent));
        t.text = text;
        return t;
    }

    /// <summary>
    /// Builds an Image and a Button, plus a child Text labelled with the button's own name. With a
    /// target, a persistent listener calls method on it with arg, e.g. "Menu" for LoadScene or
    /// false for SetActive. With a null target no listener is added, so the caller wires one
    /// itself, as Sound and Music do.
    /// </summary>
    static Button Button(string name, Transform parent, Object target, string method, object arg = null, bool active = true)
    {
        var go = Obj(name, parent, active);
        With<Image>(go);
        var b = With<Button>(go);
        if (target != null) b.onClick.AddPersistentListener(target, method, arg);
        Label("Text", go.transform, name);
        return b;
    }

    /// <summary>
    /// The first curve rises linearly from 0 to 1; the second reaches 0.8 at halfway, so at time
    /// 0.25 the stub gives 0.25 and 0.4. A new list is built on each call, so the two wheels share
    /// no curve objects.
    /// </summary>
    static List<AnimationCurve> Curves() => new List<AnimationCurve>
    {
        new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)),
        new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.8f), new Keyframe(1, 1)),
    };

    /// <summary>
    /// The MainCamera tag is what the stub's Camera.main searches for; every builder reaches this
    /// call, directly or through Game.
    /// </summary>
    static void Camera()
    {
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        With<Camera>(cam);
    }

    /// <summary>
    /// The splash scene is one object whose VideoPlayer holds an intro clip IntroSeconds long and
    /// whose SplashScript is given that player.
    /// </summary>
    static void Splash()
    {
        Camera();
        var splash = Obj("Splash");
        var vp = With<VideoPlayer>(splash);
        vp.clip = new VideoClip("intro", IntroSeconds);
        With<SplashScript>(splash).vp = vp;
    }

    /// <summary>
    /// The menu builds the manager objects first, then the canvas with the sound toggles, the level
    /// and stage prefabs, the level select and the fortune wheel.
    /// </summary>
    static void Menu()
    {
        Camera();
        With<LevelDataHandler>(Obj("LevelDataHandler"));
        var audio = Obj("AudioManager");
        var am = With<AudioManager>(audio);
        am.bgMusicSource = With<AudioSource>(Obj("Music", audio.transform));
        am.soundSource = With<AudioSource>(Obj("Sound", audio.transform));
        am.tap = new AudioClip("tap"); am.gameWin = new AudioClip("gameWin"); am.rewarrd = new AudioClip("reward");
        am.hit = new AudioClip("hit"); am.mouseMove = new AudioClip("mouseMove"); am.wrongNode = new AudioClip("wrongNode");
        With<ADManager>(Obj("ADManager"));

        var canvas = Obj("MenuCanvas").transform;
        var sound = Button("Sound", canvas, null, null);
        // With no target, Sound and Music get listeners here that flip the AudioManager flags
        // through AudioManager.Instance at click time.
        sound.onClick.AddListener(() => AudioManager.Instance.IsSound = !AudioManager.Instance.IsSound);
        var music = Button("Music", canvas, null, null);
        music.onClick.AddListener(() => AudioManager.Instance.isMusic = !AudioManager.Instance.isMusic);

        var levelPrefab = Prefab("LevelButton");
        With<Image>(levelPrefab);
        var lp = With<LevelPrefab>(levelPrefab);
        // The level button's own Image goes into nameText, and the Title label into TextOfTitle,
        // which LevelSelect.Start fills with the level's name.
        lp.nameText = levelPrefab.GetComponent<Image>();
        lp.lockSprite = new Sprite("lock"); lp.unLockSprite = new Sprite("unlock");
        lp.TextOfTitle = Label("Title", levelPrefab.transform);
        With<Button>(levelPrefab).onClick.AddPersistentListener(lp, "OnLevelClicked");

        var stagePrefab = Prefab("StageButton");
        var sp = With<StagePrefab>(stagePrefab);
        // The root Image serves as both lockSprite and img, while unLockSprite is the Image on the
        // Unlocked child.
        sp.lockSprite = sp.img = With<Image>(stagePrefab);
        sp.unLockSprite = With<Image>(Obj("Unlocked", stagePrefab.transform));
        sp.stageNumberText = Label("Number", stagePrefab.transform);
        With<Button>(stagePrefab).onClick.AddPersistentListener(sp, "OnStageClicked");

        var select = With<LevelSelect>(Obj("LevelSelect", canvas));
        select.levelPrefab = levelPrefab;
        select.stagePrefab = stagePrefab;
        select.levelContainer = Obj("Levels", canvas).transform;
        // The stage panel starts inactive. LevelSelect.OnLevelClicked activates it and fills
        // Stages, and the Back button inside it passes false to the panel's SetActive to hide it
        // again.
        select.stagePanel = Obj("StagePanel", canvas, false);
        select.stageContainer = Obj("Stages", select.stagePanel.transform).transform;
        Button("Back", select.stagePanel.transform, select.stagePanel, "SetActive", false);

        var fortune = With<SpinManagerScript>(Obj("FortuneWheel", canvas));
        fortune.SpinPanel = Obj("SpinPanel", canvas, false);
        fortune.Fortunewheel = Obj("Wheel", fortune.SpinPanel.transform);
        // Eight prize amounts. The loop below makes one reward object per entry, named from the
        // list's current count (Reward0 to Reward7), each with Glow and Coin Animators.
        fortune.prize = new List<int> { 1, 5, 10, 1, 20, 15, 1, 25 };
        fortune.animationCurves = Curves();
        foreach (int p in fortune.prize)
        {
            var reward = Obj("Reward" + fortune.AllRewardObj.Count, fortune.Fortunewheel.transform);
            With<Animator>(Obj("Glow", reward.transform));
            With<Animator>(Obj("Coin", reward.transform));
            fortune.AllRewardObj.Add(reward);
        }
        fortune.TopTipsText = Label("Tips", canvas);
        fortune.TopFruitCoinText = Label("FruitCoins", canvas);
        // Draw sits on the canvas, while Spin and Close live inside the inactive SpinPanel.
        Button("Draw", canvas, fortune, "DrawBtnClick");
        fortune.SpinAgainBtn = Button("Spin", fortune.SpinPanel.transform, fortune, "SpinBtnClick");
        Button("Close", fortune.SpinPanel.transform, fortune, "CloseSpinBtnClick");
    }

    /// <summary>
    /// The grid cell template has sixteen children, child0 to child15. Children 4 and 8 to 11 start
    /// inactive, and 0 and 8 to 11 carry Images. Eight children get fixed offsets from the anchors
    /// table, e.g. child12 at (-30, 0). Only child4 gets an ImageFill and a 100 by 100 collider.
    /// </summary>
    static GameObject CellPrefab()
    {
        var cell = Prefab("node");
        var anchors = new Dictionary<int, Vector3>
        {
            [1] = new Vector3(-20, 0), [2] = new Vector3(20, 0), [5] = new Vector3(0, -20), [6] = new Vector3(0, 20),
            [12] = new Vector3(-30, 0), [13] = new Vector3(30, 0), [14] = new Vector3(0, 30), [15] = new Vector3(0, -30),
        };
        for (int i = 0; i < 16; i++)
        {
            var child = Obj("child" + i, cell.transform, !(i == 4 || (i >= 8 && i <= 11)));
            if (anchors.TryGetValue(i, out var at)) child.transform.localPosition = at;
            if (i == 0 || (i >= 8 && i <= 11)) With<Image>(child);
            if (i == 4)
            {
                With<ImageFill>(child);
                With<BoxCollider2D>(child).size = new Vector2(100, 100);
            }
        }
        return cell;
    }

    /// <summary>
    /// The mouse template is a MouseObject root with body and tail Images and a head holding two
    /// leg Images and a face. The MouthObject on the head gets the face and the two eye objects
    /// under it.
    /// </summary>
    static GameObject MousePrefab()
    {
        var mouse = Prefab("mouse");
        With<MouseObject>(mouse);
        With<Image>(Obj("body", mouse.transform));
        var head = Obj("head", mouse.transform);
        With<Image>(Obj("legL", head.transform));
        With<Image>(Obj("legR", head.transform));
        var face = Obj("face", head.transform);
        With<Image>(face);
        With<Image>(Obj("tail", mouse.transform));
        var mouth = With<MouthObject>(head);
        mouth.leftEye = Obj("eyeL", face.transform);
        mouth.rightEye = Obj("eyeR", face.transform);
        mouth.mouthObect = face;
        return mouse;
    }

    /// <summary>The game scene; the link board's scene builds it too.</summary>
    static DynamicGridGenerator Game()
    {
        Camera();
        With<GetData>(Obj("GetData"));
        With<Ux>(Obj("Ux"));
        var canvas = Obj("GameCanvas").transform;
        var board = Obj("Board", canvas);
        // DynamicGridGenerator and NodePosition share the Board object, and every prefab and UI
        // field below is set on this dgg.
        var dgg = With<DynamicGridGenerator>(board);
        With<NodePosition>(board);

        // Grid has a GridLayoutGroup, so the stub's SetParent places each object parented under it
        // through Place.
        var grid = Obj("Grid", canvas);
        With<BoxCollider2D>(grid);
        With<GridLayoutGroup>(grid);
        dgg.grid = grid.transform;
        dgg.gridCell = CellPrefab();
        dgg.mouseObject = MousePrefab();
        dgg.cheeseObject = Prefab("cheese");

        dgg.levelNameImage = With<Image>(Obj("LevelName", canvas));
        // levelNameSprites, mouseFaceSprite and mouseLegSprite are lists the component already
        // holds, so entries are added to them, while mouseColors is replaced outright.
        foreach (var n in new[] { "Easy", "Medium", "Advance", "Expert", "Hard" }) dgg.levelNameSprites.Add(new Sprite(n));
        // The colors and the face and leg sprites are filled in the same grey, brown, white order,
        // so one index picks matching entries in all three lists.
        dgg.mouseColors = new List<Color> { new Color(0.6f, 0.6f, 0.6f, 1), new Color(0.9f, 0.7f, 0.5f, 1), new Color(1, 1, 1, 1) };
        foreach (var c in new[] { "grey", "brown", "white" })
        {
            dgg.mouseFaceSprite.Add(new Sprite("face-" + c));
            dgg.mouseLegSprite.Add(new Sprite("leg-" + c));
        }
        dgg.levelNumText = Label("LevelNum", canvas);
        dgg.cheeseScoreText = Label("CheeseScore", canvas);

        // Hint, HintVideo, CheeseVideo and Bonus are stored on dgg, while Retry and Home are only
        // wired.
        dgg.hintButton = Button("Hint", canvas, dgg, "OnHintButtonClicked").gameObject;
        Button("Retry", canvas, dgg, "OnRetryButtonClicked");
        Button("Home", canvas, dgg, "LoadScene", "Menu");
        dgg.watchVideoGetHint = Button("HintVideo", canvas, dgg, "OnGetHintVideoButtonClicked").gameObject;
        dgg.watchVideoGetCheese = Button("CheeseVideo", canvas, dgg, "OnGetCheeseVideoButtonClicked").gameObject;
        dgg.bonusButton = Button("Bonus", canvas, dgg, "OnBonusButtonClicked").gameObject;

        dgg.bonusPanel = Obj("BonusPanel", canvas, false);
        dgg.bonusText = Label("BonusX", dgg.bonusPanel.transform);
        // Each Close passes its own panel object to closePanel, so one method serves both the
        // bonus and the no-internet panels.
        Button("Watch", dgg.bonusPanel.transform, dgg, "GetRewardCheeseVideo");
        Button("Close", dgg.bonusPanel.transform, dgg, "closePanel", dgg.bonusPanel);

        dgg.levelCompletePopup = Obj("LevelCompletePopup", canvas, false);
        Label("Message", dgg.levelCompletePopup.transform, "Level complete");
        Button("Menu", dgg.levelCompletePopup.transform, dgg, "LoadScene", "Menu");

        dgg.noInternetConnectionPanel = Obj("NoInternetPanel", canvas, false);
        Label("Message", dgg.noInternetConnectionPanel.transform, "No internet connection");
        Button("OK", dgg.noInternetConnectionPanel.transform, dgg, "closePanel", dgg.noInternetConnectionPanel);

        dgg.bonusWheelPanel = Obj("BonusWheelPanel", canvas, false);
        var wheel = With<SpinWheel>(Obj("BonusWheel", dgg.bonusWheelPanel.transform));
        dgg.WheelObj = wheel.gameObject;
        // The bonus wheel has its own eight prizes, different from the menu wheel's list.
        wheel.prize = new List<int> { 10, 1, 20, 5, 15, 1, 25, 30 };
        wheel.animationCurves = Curves();
        wheel.particle = Prefab("cheeseParticle");
        wheel.hintParticle = Prefab("hintParticle");
        wheel.objectTransform = dgg.bonusWheelPanel.transform;
        wheel.cheeseText = Label("WheelCheese", dgg.bonusWheelPanel.transform);
        wheel.cheeseTransform = wheel.cheeseText.transform;
        // Obj has already zeroed the label's local position, so these put the cheese and hint
        // texts at x 300 and -300, y 400, relative to the panel.
        wheel.cheeseTransform.localPosition = new Vector3(300, 400);
        wheel.hintText = Label("WheelTips", dgg.bonusWheelPanel.transform);
        wheel.hintTransform = wheel.hintText.transform;
        wheel.hintTransform.localPosition = new Vector3(-300, 400);
        Button("NoThanks", dgg.bonusWheelPanel.transform, dgg, "OnNoThansWheelClicked");
        // SpinAgain calls spinWheelAgain on the SpinWheel itself, while NoThanks goes to dgg.
        Button("SpinAgain", dgg.bonusWheelPanel.transform, wheel, "spinWheelAgain");
        return dgg;
    }

    /// <summary>
    /// The link board scene holds the full game scene plus a second board, so the scripts of both
    /// exist at once.
    /// </summary>
    static void Links()
    {
        Game();
        var board = Obj("LinkBoard");
        // Obj zeroes local positions, so everything built under LinkBoard sits at x 1000. The
        // stub's Pick tests colliders by world position, so these colliders stay apart from the
        // game scene's colliders near the origin.
        board.transform.position = new Vector3(1000, 0);
        var init = With<DynamicLevelInit>(board);
        var nodes = Obj("LinkNodes", board.transform);
        With<GridLayoutGroup>(nodes).constraintCount = 3;

        // The link node template has a dot with a SpriteRenderer, an 80 by 80 collider and
        // EveryNodeScript, flanked by wedgeTail at x -30 and wedge at x 30.
        var node = Prefab("linknode");
        var dot = Obj("dot", node.transform);
        With<SpriteRenderer>(dot);
        With<BoxCollider2D>(dot).size = new Vector2(80, 80);
        With<EveryNodeScript>(dot);
        Obj("wedgeTail", node.transform).transform.localPosition = new Vector3(-30, 0);
        Obj("wedge", node.transform).transform.localPosition = new Vector3(30, 0);
        init.nodeOrigin = node;

        // The line starts inactive. Its tip is tagged "line" and has a collider of the stub's
        // default 1 by 1 size.
        var line = Obj("LinkLine", board.transform, false);
        init.line = With<LineRenderer>(line);
        var tip = Obj("LineTip", line.transform);
        tip.tag = "line";
        With<BoxCollider2D>(tip);

        var link = With<EveryLinkScript>(Obj("Link", board.transform));
        With<SpriteRenderer>(link.gameObject);
        Button("LinkPassed", board.transform, link, "changeState", 1);
        Button("LinkFailed", board.transform, link, "changeState", 2);

        // SwipeTrail is made at the scene root, not under LinkBoard, so it is not shifted to x
        // 1000. Its line template carries a LineRenderer and an EdgeCollider2D.
        var trail = With<SwipeTrail>(Obj("SwipeTrail"));
        trail.linePrefab = Prefab("TrailLine");
        With<LineRenderer>(trail.linePrefab);
        With<EdgeCollider2D>(trail.linePrefab);

        var cell = Obj("cell_1", board.transform);
        var cs = With<CellScript>(cell);
        // The stub's Input invokes pointerDown on press when the pressed object or one of its
        // parents has an EventTrigger, here calling OnNodeClicked on cell_1's CellScript.
        With<EventTrigger>(cell).pointerDown.AddPersistentListener(cs, "OnNodeClicked");
    }
}
