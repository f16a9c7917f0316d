/*
 * Builds the whole scene from code when the host calls Build, in four passes: camera, pool
 * prefabs, manager objects, then the UI under Canvas. Every object is addressed by a slash path
 * through Node, which returns an existing object or creates it with any missing parents. A path
 * named twice, even in different passes, is therefore one object, and its components pile up on
 * it. Prefabs are kept by name through Resources.Register for the pools to fetch. Listeners that
 * would otherwise come from the inspector are attached at the end of the canvas pass, once the
 * buttons and components they call exist.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: Unity starts the game by loading its main scene; here that scene is built in code
/// and handed to the engine. It holds just the objects, names, tags, components and values the
/// scripts look up, with blank placeholders for art. Scripts wake in the order they are added: the
/// main camera first, then the managers, and the scripts on "Canvas" after every panel and shop
/// item they fill. The player is not in the scene: NewGameControl asks SkinManager for the selected
/// plane from the pools.
/// </summary>
public static class MainScene
{
    public static void Load(string dataPath, int seed)
    {
        // Build is handed over uncalled; the host runs it together with the save data path and
        // seed.
        Host.Load(Build, dataPath, seed);
    }

    public static void Build()
    {
        BuildCamera();
        BuildPrefabs();
        BuildManagers();
        BuildCanvas();
    }

    private static void BuildCamera()
    {
        GameObject cam = Node("Main Camera");
        cam.tag = "MainCamera";
        // The height matches CameraFollow's default offset, and 90 degrees about x points the
        // camera's forward straight down the y axis.
        cam.transform.position = new Vector3(0, 100, 0);
        cam.transform.eulerAngles = new Vector3(90, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<BloomEffect>();
        SuperArmorFX fx = cam.AddComponent<SuperArmorFX>();
        // The normal threshold equals BloomEffect's default; the super one is half of it on each
        // channel.
        fx.ColorThreshold = new Color(0.6f, 0.6f, 0.6f, 1);
        fx.SuperColorThreshold = new Color(0.3f, 0.3f, 0.3f, 1);
        BG_FXColor bg = cam.AddComponent<BG_FXColor>();
        // Ten colour sets, each a normal look and a fever look.
        for (int i = 1; i <= 10; i++)
        {
            // Two digits, so i = 3 gives "03" and field names such as FogColor03 and OnFogColor03.
            string id = i.ToString("00");
            // Normal runs from blue toward red and fever from red toward orange: i = 1 gives (0.1,
            // 0.2, 0.92) and (1, 0.08, 0.2); i = 10 gives (1, 0.2, 0.2) and (1, 0.8, 0.2).
            Color normal = new Color(0.1f * i, 0.2f, 1 - 0.08f * i, 1);
            Color fever = new Color(1, 0.08f * i, 0.2f, 1);
            foreach (string field in new[] { "FogColor", "FilterColorUp", "FilterColorDown", "FilterColorMiddle" })
            {
                // Each set fills nine fields by name, 90 in all; a name BG_FXColor lacks makes
                // GetField return null and SetValue throw.
                typeof(BG_FXColor).GetField(field + id).SetValue(bg, normal);
                typeof(BG_FXColor).GetField("On" + field + id).SetValue(bg, fever);
            }
            typeof(BG_FXColor).GetField("OnSuperBloomColor" + id).SetValue(bg, fever);
        }
        // Eight near and eight far objects, created under one GameScene root and named Near_1 to
        // Near_8 and Far_1 to Far_8.
        bg.GameScene = new GameObject[8];
        bg.GameScene1 = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            bg.GameScene[i] = Node("GameScene/Near_" + (i + 1));
            bg.GameScene1[i] = Node("GameScene/Far_" + (i + 1));
        }
        bg.FilterMaterial = new Material("Filter");
        cam.AddComponent<CameraFollow>();
        cam.AddComponent<CameraShakeEffect>();
        // Hide creates the whole Eff_Camera chain under the camera before deactivating the leaf;
        // Eff_BianSe beside it stays active.
        Hide("Main Camera/Eff_Camera/Eff_RenWuWanCheng");
        Node("Main Camera/Eff_Camera/Eff_BianSe");
    }

    /// <summary>
    /// The pools' prefabs: three missiles, shield, shield arrow, gold, gold effect, score popup and a
    /// whole player for each of the nine planes.
    /// </summary>
    private static void BuildPrefabs()
    {
        for (int id = 1; id <= 3; id++)
        {
            // Names run 001 to 003, and each missile's ID matches its digit.
            GameObject missile = Node("00" + id);
            missile.AddComponent<Missile>().ID = id;
            missile.AddComponent<SphereCollider>().radius = 1;
            // The four effect children start inactive; the Model renderer below is active.
            Hide("00" + id + "/Eff_DeadNormal", "00" + id + "/Eff_DeadSuper", "00" + id + "/Eff_Trailing", "00" + id + "/Eff_SuperTrailing");
            Add<MeshRenderer>("00" + id + "/Model");
            Resources.Register("00" + id, missile);
        }
        Pickup<God>("God");
        Pickup<Gold>("Gold");
        Add<Image>("GodDir");
        // Both Add calls reach the same GodDir object, so it carries the Image and the GodDir.
        Resources.Register("GodDir", Add<GodDir>("GodDir").gameObject);
        // Anim returns the one component it added, so from is set on it directly.
        DOTweenAnimation goldEff = Anim("GoldEff");
        goldEff.from = Vector3.zero;
        Resources.Register("GoldEff", goldEff.gameObject);
        Add<Text>("AddScoreShow");
        Resources.Register("AddScoreShow", Add<MissileScoreShow>("AddScoreShow").gameObject);
        for (int id = 1; id <= 9; id++)
        {
            string name = "Player_" + id;
            GameObject player = Node(name);
            player.tag = "Player";
            player.AddComponent<Player>();
            player.AddComponent<SphereCollider>().radius = 1.5f;
            // Pos sits 40 units behind the plane along its local z axis.
            Node(name + "/Pos").transform.localPosition = new Vector3(0, 0, -40);
            MeshRenderer model = Add<MeshRenderer>(name + "/Model");
            model.sharedMaterial = new Material("Plane_" + id);
            // Green drops with the plane number: id 1 gives (1, 0.9, 1), id 9 gives (1, 0.1, 1).
            model.sharedMaterial.SetColor("_MainColor", new Color(1, 1 - 0.1f * id, 1, 1));
            model.sharedMaterial.SetColor("_PowerColor", new Color(1, 0.6f, 0, 1));
            // Trail 0 is the normal one; 1..13 are the fever trails, whose particles destroy missiles.
            for (int i = 0; i <= 13; i++)
            {
                // Fourteen trails per plane, Eff_FeiJiTuoWei_0 to _13, all under Model.
                GameObject trail = Add<MeshFilter>(name + "/Model/Eff_FeiJiTuoWei_" + i).gameObject;
                if (i > 0)
                {
                    SphereCollider particles = trail.AddComponent<SphereCollider>();
                    particles.radius = 4;
                    particles.particles = true;
                    trail.AddComponent<SuperParticleCollision>();
                }
            }
            Hide(name + "/Eff_JuJi", name + "/Eff_GuangQuan", name + "/Eff_FeiJiDongHua");
            // Registered only after all its children exist, so the registered object is the
            // complete plane.
            Resources.Register(name, player);
        }
    }

    private static void Pickup<T>(string name) where T : MonoBehaviour, new()
    {
        // God and Gold share this shape: one script and a trigger of radius 2, registered under
        // the object's own name.
        GameObject go = Node(name);
        go.AddComponent<T>();
        SphereCollider trigger = go.AddComponent<SphereCollider>();
        trigger.radius = 2;
        trigger.isTrigger = true;
        Resources.Register(name, go);
    }

    private static void BuildManagers()
    {
        // Both calls reach the one GameManager object, so it carries both scripts.
        Node("GameManager").AddComponent<MissilManager>();
        Node("GameManager").AddComponent<PropControl>();

        GameObject audio = Node("AudioManager");
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        // Three separate sources on one object, each wired to its own field.
        audioManager.AddSuperPlayer = audio.AddComponent<AudioSource>();
        audioManager.MusicPlayer = audio.AddComponent<AudioSource>();
        audioManager.AddScorePlayer = audio.AddComponent<AudioSource>();
        // Naming Canvas/Loding/Eff_Start here creates Canvas and Loding before BuildCanvas, which
        // then finds and reuses them.
        audio.AddComponent<SceneContentChange>().startEffs = new[] { Node("Canvas/Loding/Eff_Start") };

        // The manager's own item (index 0) carries the trigger that moves to the spawn point, and
        // waits out of reach below the field; the children are the daily items, each made of the
        // pieces gathered one per game.
        GameObject escape = Node("GetEscapeManager");
        escape.transform.position = new Vector3(0, -1000, 0);
        escape.AddComponent<GetEscapeItem>();
        SphereCollider trigger = escape.AddComponent<SphereCollider>();
        trigger.radius = 3;
        trigger.isTrigger = true;
        escape.AddComponent<GetEscapeManager>();
        Node("GetEscapeManager/Eff_ChiJinBi");
        // Three items of three pieces each, Item_1/Piece_1 to Item_3/Piece_3.
        for (int item = 1; item <= 3; item++)
        {
            Add<GetEscapeItem>("GetEscapeManager/Item_" + item);
            for (int piece = 1; piece <= 3; piece++)
            {
                Add<MeshFilter>("GetEscapeManager/Item_" + item + "/Piece_" + piece);
            }
        }

        // The same SDKCallBackObj object gets both scripts.
        Node("SDKCallBackObj").AddComponent<TestAndroidCall>();
        Node("SDKCallBackObj").AddComponent<Purchaser>();
        Add<FpsCounter>("FpsCounter");
        Add<PauseManager>("PauseManager");
        Add<player_FX>("player_FX");
        MoonRotation moon = Add<MoonRotation>("Moon");
        moon.Speed = 10;
        moon.y = 1;
    }

    private static void BuildCanvas()
    {
        // Finds the Canvas already made in BuildManagers rather than creating a second one.
        Node("Canvas");
        // The steering area that Program sends its pointer events to.
        Add<ButtonControl>("Canvas/Control");

        // The menu.
        Button("Canvas/Loding/Play");
        Add<Text>("Canvas/Loding/Play/Text");
        Add<LocalizitionText>("Canvas/Loding/Play/Text").key = "Play";
        Add<Image>("Canvas/Loding/Title");
        Add<LocalizitionImage>("Canvas/Loding/Title").key = "Title";
        Button("Canvas/Loding/Set/Set", "Canvas/Loding/Set/Help", "Canvas/Loding/Set/Audio", "Canvas/Loding/Set/Shake",
            "Canvas/Loding/Set/ros", "Canvas/Loding/Aircraft", "Canvas/Loding/Help", "Canvas/Loding/loginButton");
        Node("Canvas/Loding/Aircraft/Image");
        Anim("Canvas/Loding/Help");

        // The run.
        Add<Text>("Canvas/Score");
        Add<Text>("Canvas/GoldCount").text = "0";
        Hide("Canvas/GoldBG");
        // The image is off, but the object and its children stay active until the Hide below.
        Add<Image>("Canvas/superBG").enabled = false;
        Add<Image>("Canvas/superBG/Progress");
        Add<Image>("Canvas/superBG/SuperProgress");
        Add<Image>("Canvas/superBG/SuperStateBG");
        Add<Text>("Canvas/superBG/SuperCount");
        Hide("Canvas/superBG/Progress", "Canvas/superBG/SuperProgress", "Canvas/superBG/SuperStateBG", "Canvas/superBG/SuperCount");
        Button("Canvas/PauseBtn", "Canvas/PlayBtn");
        Anim("Canvas/PlayBtn");
        Hide("Canvas/PauseBtn", "Canvas/PlayBtn", "Canvas/ShowBG");
        Add<Text>("Canvas/newGameShowText");
        Node("Canvas/s_pos_panel");
        // Anim and the Image below land on the same GetEscapeItem object.
        Anim("Canvas/GetEscapeItem").from = Vector3.zero;
        Add<Image>("Canvas/GetEscapeItem");
        Add<Image>("Canvas/GetEscapeItem/Progress");
        Add<Image>("Canvas/GetEscapeItemDir");
        Add<GodDir>("Canvas/GetEscapeItemDir");
        Hide("Canvas/GetEscapeItemDir");

        // The first game's tutorial.
        Button("Canvas/NewGame", "Canvas/NewGameEndBtn");
        Add<Text>("Canvas/NewGameEndBtn/NewGameEnd");
        Hide("Canvas/NewGame", "Canvas/HowToPlay", "Canvas/NewGameEndBtn");

        // Revive and game over.
        Button("Canvas/Resurgence/BG_1", "Canvas/Resurgence/BG_4");
        // The fill starts at 0, and the loading bar further down starts the same way.
        Add<Image>("Canvas/Resurgence/BG_3").fillAmount = 0;
        Anim("Canvas/Resurgence/BG_1", "Canvas/Resurgence/BG_2", "Canvas/Resurgence/BG_3", "Canvas/Resurgence/BG_4",
            "Canvas/Resurgence/BG_5", "Canvas/Resurgence/endGamePanleAnim");
        // The end button can be tapped once its pop-in has played.
        DOTweenAnimation endPopIn = Node("Canvas/Resurgence/BG_1").GetComponent<DOTweenAnimation>();
        // The pop-in lasts 0.05 s; its completion makes BG_1's Button interactable, the lambda
        // holding endPopIn to reach it.
        endPopIn.duration = 0.05f;
        endPopIn.onComplete.AddListener(() => endPopIn.GetComponent<Button>().interactable = true);
        // Hiding the parent after building keeps each child's own flag on, so the children appear
        // with it.
        Hide("Canvas/Resurgence");
        Button("Canvas/Defeated/Set/Audio", "Canvas/Defeated/Set/Shake", "Canvas/Defeated/Set/ros", "Canvas/Defeated/Channel/Image",
            "Canvas/Defeated/Video/Image", "Canvas/Defeated/Play", "Canvas/Defeated/Aircraft", "Canvas/Defeated/Help",
            "Canvas/Defeated/Share", "Canvas/Defeated/SceneShotBG");
        Anim("Canvas/Defeated/BG_3", "Canvas/Defeated/Channel", "Canvas/Defeated/Mission", "Canvas/Defeated/Video", "Canvas/Defeated/collect");
        Add<Text>("Canvas/Defeated/Grade");
        Add<Text>("Canvas/Defeated/Best/Score");
        Add<Image>("Canvas/Defeated/collect/GetEscapeItem");
        Add<Image>("Canvas/Defeated/collect/GetEscapeItem/Progress");
        Add<Text>("Canvas/Defeated/collect/Text");
        Node("Canvas/Defeated/Aircraft/Image");
        Node("Canvas/Defeated/SceneShotBG/Image");
        Add<RawImage>("Canvas/Defeated/SceneShot/Show");
        Hide("Canvas/Defeated/Best/Crown", "Canvas/Defeated/waitPanle", "Canvas/Defeated/Mission/Eff_JinBi", "Canvas/Defeated/Channel",
            "Canvas/Defeated/Mission", "Canvas/Defeated/Video", "Canvas/Defeated/collect", "Canvas/Defeated");
        Button("Canvas/Share/BG");
        Add<RawImage>("Canvas/Share/Show");
        Hide("Canvas/Share");

        // The guidance pages of the first launch.
        Button("Canvas/Guidance/Left", "Canvas/Guidance/Right", "Canvas/Guidance/Exit");
        // A scale of -1 on x mirrors Left horizontally.
        Node("Canvas/Guidance/Left").transform.localScale = new Vector3(-1, 1, 1);
        Node("Canvas/Guidance/BG_1/Guidance_1");
        // Only the first guidance page starts active.
        Hide("Canvas/Guidance/BG_1/Guidance_2", "Canvas/Guidance/BG_1/Guidance_3", "Canvas/Guidance/BG_1/Guidance_4",
            "Canvas/Guidance/BG_1/Guidance_5");
        Add<Text>("Canvas/Guidance/Text");
        Hide("Canvas/Guidance");
        Add<Text>("Canvas/Load/Text");
        Add<Image>("Canvas/Load/BG_2").fillAmount = 0;
        Hide("Canvas/Load");

        // Missions.
        foreach (string panel in new[] { "Canvas/Task/Task_End", "Canvas/Task/Task_End2" })
        {
            // Both mission panels get the same children, built by one loop.
            Anim(panel);
            Add<Text>(panel + "/TotalProgress");
            Add<Text>(panel + "/Describe");
            Add<Text>(panel + "/BG_1/Text");
            Add<Image>(panel + "/BG_1/Progress");
            Button(panel + "/Skip");
            Anim(panel + "/Skip");
            Add<Text>(panel + "/Skip/Text");
        }
        Anim("Canvas/Task/Task_End/Skip", "Canvas/Task/Task_End/Skip/Text", "Canvas/Task/Task_End/Skip/Image");
        // TaskUI goes on only after both panels it fills exist.
        Add<TaskUI>("Canvas/Task");
        Anim("Canvas/TaskOverShow");
        Hide("Canvas/TaskOverShow", "Canvas/Eff_JiaJinBi");
        Anim("Canvas/TaskTipUi");
        Add<Text>("Canvas/TaskTipUi/taskEndPanel1/task1Text");
        Add<Text>("Canvas/TaskTipUi/taskEndPanel1/task1TipText");
        Add<Text>("Canvas/TaskTipUi/taskEndPanel2/task2Text");
        Add<Text>("Canvas/TaskTipUi/taskEndPanel2/task2TipText");
        Add<TaskTipUi>("Canvas/TaskTipUi");

        // The daily collectible's award.
        Button("Canvas/TaksPopup/Image/Award_1", "Canvas/TaksPopup/Image/Award_2", "Canvas/TaksPopup/Quit");
        Hide("Canvas/TaksPopup/Eff_RenWuWanCheng", "Canvas/TaksPopup/Eff_1000Jingbi", "Canvas/TaksPopup/Eff_2000Jingbi", "Canvas/TaksPopup");
        Button("Canvas/ExitPanle/BG/Yes");
        Hide("Canvas/ExitPanle");

        // Daily sign-in: shown while SingInManager gathers its days, hidden at Start when it should be.
        Anim("Canvas/SignIn/Image");
        Add<Text>("Canvas/SignIn/Image/BG/Time");
        for (int day = 1; day <= 7; day++)
        {
            string path = "Canvas/SignIn/Image/Days/Day_" + day;
            Button(path);
            // Adding string.Empty turns the number into text: day 1 shows 100, day 7 shows 700.
            Add<Text>(path + "/Gold/Text").text = day * 100 + string.Empty;
            Hide(path + "/SingInShow", path + "/Model");
            // The item script goes on last, after its button, texts and hidden markers.
            Add<SignInItem>(path);
        }
        Anim("Canvas/SignShow");
        Add<Image>("Canvas/Award/Model");
        Hide("Canvas/SignShow", "Canvas/Award");

        BuildShop();

        Anim("Canvas/TopUp/Bg");
        Button("Canvas/TopUp/Bg/ADS", "Canvas/TopUp/Bg/Video", "Canvas/TopUp/Bg/TopUp_1/Image (1)", "Canvas/TopUp/Bg/TopUp_2/Image (1)",
            "Canvas/TopUp/Bg/Exit");
        Hide("Canvas/TopUp");

        // Coins that fly to the gold count: seven coins and the seven points they pass.
        for (int i = 1; i <= 7; i++)
        {
            Hide("Canvas/Tweenr/CoinFly/Coin_" + i);
            // x = 40 i - 160 spaces the points 40 apart: i = 1 gives -120, i = 4 gives 0, i = 7
            // gives 120, all at y = 120.
            Node("Canvas/Tweenr/Pos/Pos_" + i).transform.localPosition = new Vector3(40 * i - 160, 120, 0);
        }
        Hide("Canvas/Tweenr");

        GameObject canvas = Node("Canvas");
        FightUI fightUI = canvas.AddComponent<FightUI>();
        fightUI.ease_01 = Ease.OutQuad;
        fightUI.ease_02 = Ease.InQuad;
        // Seven entries each, as many as the coins and points built above; time_01 steps from 0.3
        // to 0.6 and timerList from 0.6 to 0.9, both by 0.05.
        fightUI.time_01 = new[] { 0.3f, 0.35f, 0.4f, 0.45f, 0.5f, 0.55f, 0.6f };
        fightUI.timerList = new[] { 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f };
        NewGameControl newGameControl = canvas.AddComponent<NewGameControl>();
        canvas.AddComponent<SingInManager>();
        canvas.AddComponent<AudioSource>();

        // What Unity's inspector wires: the tutorial's drag hint, back to the menu, and the top-up.
        Node("Canvas/NewGame").GetComponent<Button>().onClick.AddListener(newGameControl.SetClick);
        Node("Canvas/Defeated/Share").GetComponent<Button>().onClick.AddListener(fightUI.OnClickBackBtn);
        GameObject topUp = Node("Canvas/TopUp");
        // The lambda captures topUp, found once here, and shows it on each tap.
        Node("Canvas/Skin/GoldShow/Image").GetComponent<Button>().onClick.AddListener(() => topUp.SetActive(true));
    }

    /// <summary>
    /// The shop: a tab and a panel for planes, fever trails and backgrounds, one tile a record.
    /// </summary>
    private static void BuildShop()
    {
        Node("Canvas/Skin/Shop");
        Add<Text>("Canvas/Skin/GoldShow/Text");
        Button("Canvas/Skin/GoldShow/Image", "Canvas/Skin/Exit");
        ToggleGroup tabs = Add<ToggleGroup>("Canvas/Skin/Button");
        string[] tabNames = { "Model", "Fever", "SceneBG" };
        for (int i = 0; i < 3; i++)
        {
            GameObject panel = Node("Canvas/Skin/BG_0" + (i + 1));
            Toggle tab = Add<Toggle>("Canvas/Skin/Button/" + tabNames[i]);
            tab.group = tabs;
            // isOn is set before the listener is attached, so setting it calls nothing; only tab 0
            // starts on.
            tab.isOn = i == 0;
            tab.onValueChanged.AddListener(isOn => panel.SetActive(isOn));
        }
        // The counts match the rest of the scene: nine planes, the thirteen fever trails and the
        // ten colour sets.
        ShopTiles<SkinPlayerModelItem>("Canvas/Skin/BG_01/Prop_01/PlayerModel", "Plane_", 9);
        ShopTiles<SkinFeverItem>("Canvas/Skin/BG_02/ShopBG/Eff_Ferver", "Fever_", 13);
        ShopTiles<SkinPlayerBgItem>("Canvas/Skin/BG_03/ShopBG/Eff_BG", "BG_", 10);

        Anim("Canvas/Skin/Popup_3/Bg", "Canvas/Skin/Popup_1/Bg", "Canvas/Skin/Popup/Bg");
        Button("Canvas/Skin/Popup_3/Bg/Buy", "Canvas/Skin/Popup_3/Bg/Exit", "Canvas/Skin/Popup_1/Bg/Exit", "Canvas/Skin/Popup/Bg/Buy");
        Add<Text>("Canvas/Skin/Popup_3/Bg/tipText");
        Add<Text>("Canvas/Skin/Popup_1/Bg/numText");
        Add<Text>("Canvas/Skin/Popup_1/Bg/tipText");
        Node("Canvas/Skin/Popup_1/Bg/wancheng");
        Node("Canvas/Skin/Popup_1/Bg/renwu");
        Add<Image>("Canvas/Skin/Popup/Bg/Prop");
        Add<Text>("Canvas/Skin/Popup/Bg/Buy/GoldCount");
        Hide("Canvas/Skin/Popup_3", "Canvas/Skin/Popup_1", "Canvas/Skin/Popup");
    }

    private static void ShopTiles<T>(string list, string tile, int count) where T : MonoBehaviour, new()
    {
        // One ToggleGroup per list, so at most one tile in a list is on at a time.
        ToggleGroup group = Add<ToggleGroup>(list);
        for (int i = 1; i <= count; i++)
        {
            // Tiles are named by prefix and number, for example
            // Canvas/Skin/BG_02/ShopBG/Eff_Ferver/Fever_3.
            string path = list + "/" + tile + i;
            Add<Toggle>(path).group = group;
            Button(path + "/Locked");
            Add<Text>(path + "/Locked/Text");
            Node(path + "/New");
            T item = Add<T>(path);
            // The type checks run on the added item: plane tiles get a FeiJi image, while fever
            // and background tiles get their SkinType and plane tiles keep the default.
            if (item is SkinPlayerModelItem)
            {
                Add<Image>(path + "/FeiJi");
            }
            if (item is SkinFeverItem)
            {
                (item as SkinFeverItem).SkinType = SkinType.SkinFever;
            }
            if (item is SkinPlayerBgItem)
            {
                (item as SkinPlayerBgItem).SkinType = SkinType.SkinSceneBG;
            }
        }
    }

    /// <summary>
    /// The object at a path from a root, made with any missing parents.
    /// </summary>
    private static GameObject Node(string path)
    {
        // A found object is returned as is, so later calls add to it instead of duplicating it.
        GameObject go = Host.Find(path);
        if (go != null)
        {
            return go;
        }
        // For "Canvas/Loding/Play" with nothing built, the new object is named Play, then Canvas
        // and Loding are made recursively to hang it under; a path without a slash gives -1 and
        // stays at the root.
        int slash = path.LastIndexOf('/');
        go = new GameObject(path.Substring(slash + 1));
        if (slash > 0)
        {
            // false keeps the new object's local position, rotation and scale as they are rather
            // than preserving its world placement.
            go.transform.SetParent(Node(path.Substring(0, slash)).transform, false);
        }
        return go;
    }

    private static T Add<T>(string path) where T : Component, new()
    {
        // Each call adds another component of type T to the object at that path.
        return Node(path).AddComponent<T>();
    }

    private static void Hide(params string[] paths)
    {
        foreach (string path in paths)
        {
            // Missing objects are created first, so Hide also builds every parent it names.
            Node(path).SetActive(false);
        }
    }

    private static void Button(params string[] paths)
    {
        foreach (string path in paths)
        {
            // Each button gets its Image first, then the Button.
            Add<Image>(path);
            Add<Button>(path);
        }
    }

    private static DOTweenAnimation Anim(params string[] paths)
    {
        // Returns the component on the last path, or null for no paths; every caller that uses the
        // result passes one path.
        DOTweenAnimation anim = null;
        foreach (string path in paths)
        {
            anim = Add<DOTweenAnimation>(path);
        }
        return anim;
    }
}
