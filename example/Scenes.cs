// The host's part of the Unity player: builds in code the objects that the scenes MainMenu and
// Favela_Scene hold, fields set before activation, prefab art blank.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using SWS;

public static class Scenes
{
    public static MainMenu Menu;
    public static Favela Level;

    public static void Build(string scene)
    {
        if (scene == "MainMenu") Menu = new MainMenu();
        else if (scene == "Favela_Scene") Level = new Favela();
    }

    /// <summary>Hands scene building to the engine and loads the first scene.</summary>
    public static void Start(string scene)
    {
        EngineHost.sceneLoader = Build;
        EngineHost.Load(scene);
    }

    internal static GameObject Obj(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }
    /// <summary>A scene object that waits, inactive, until its fields are set.</summary>
    internal static GameObject Root(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }
    internal static GameObject Prefab(string name)
    {
        GameObject g = new GameObject(name);
        EngineHost.Prefab(g);
        return g;
    }
    internal static RectTransform Rect(GameObject g, float width, float height)
    {
        RectTransform rt = g.AddComponent<RectTransform>();
        rt.offsetMin = new Vector2(-width / 2, -height / 2);
        rt.offsetMax = new Vector2(width / 2, height / 2);
        return rt;
    }
    internal static Text Label(string name, Transform parent) { return Obj(name, parent).AddComponent<Text>(); }
    internal static Image Picture(string name, Transform parent) { return Obj(name, parent).AddComponent<Image>(); }
    internal static Button Btn(string name, Transform parent)
    {
        Button b = Obj(name, parent).AddComponent<Button>();
        Label("Text", b.transform);
        return b;
    }
    internal static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}

/// <summary>One card of a task list: the parts that DailyTaskComponent and
/// GameAchievementComponents both show.</summary>
public class Card
{
    public GameObject root;
    public Text reward, status, title;
    public Image bar, icon;
    public Button btn;

    public Card(string name)
    {
        root = Scenes.Prefab(name);
        Scenes.Rect(root, 600, 100);
        root.AddComponent<AudioSource>();
        reward = Scenes.Label("Reward", root.transform);
        status = Scenes.Label("Status", root.transform);
        title = Scenes.Label("Title", root.transform);
        bar = Scenes.Picture("Bar", root.transform);
        icon = Scenes.Picture("RewardIcon", root.transform);
        btn = Scenes.Btn("Button", root.transform);
    }
}

public class MainMenu
{
    public MenuController menu;
    public DailyTasks dailyTasks;
    public GameAchievement achievements;
    public PlayerLevels levels;
    public AdsManager ads;
    public AdsTestManager adsTest;
    public DataPathTest dataPath;
    public GameControllerSingleton singleton;

    public MainMenu()
    {
        GameObject canvas = Scenes.Root("Canvas");
        Scenes.Rect(canvas, 1280, 720);
        menu = canvas.AddComponent<MenuController>();
        menu.popup = PopUpPrefab();

        GameObject daily = Scenes.Obj("DailyTasks", canvas.transform);
        Scenes.Rect(daily, 600, 400);
        dailyTasks = daily.AddComponent<DailyTasks>();
        dailyTasks.day = Scenes.Label("Day", canvas.transform);
        Card task = new Card("TaskCard");
        DailyTaskComponent taskData = task.root.AddComponent<DailyTaskComponent>();
        taskData.rewardText = task.reward;
        taskData.taskStatus = task.status;
        taskData.TaskTitle = task.title;
        taskData.bar = task.bar;
        taskData.RewardIcon = task.icon;
        taskData.btn = task.btn;
        taskData.iconCash = new Sprite { name = "Cash" };
        taskData.icooGold = new Sprite { name = "Gold" };
        dailyTasks.itemPrefab = task.root;

        GameObject ach = Scenes.Obj("Achievements", canvas.transform);
        Scenes.Rect(ach, 600, 500);
        achievements = ach.AddComponent<GameAchievement>();
        Card card = new Card("AchievementCard");
        GameAchievementComponents achData = card.root.AddComponent<GameAchievementComponents>();
        achData.rewardText = card.reward;
        achData.taskStatus = card.status;
        achData.TaskTitle = card.title;
        achData.bar = card.bar;
        achData.RewardIcon = card.icon;
        achData.btn = card.btn;
        achData.iconCash = taskData.iconCash;
        achData.icooGold = taskData.icooGold;
        achievements.itemPrefab = card.root;

        levels = Scenes.Obj("PlayerLevels", canvas.transform).AddComponent<PlayerLevels>();
        GameObject adsObj = Scenes.Root("AdsManager");
        ads = adsObj.AddComponent<AdsManager>();
        adsTest = adsObj.AddComponent<AdsTestManager>();
        dataPath = Scenes.Obj("DataPathTest", canvas.transform).AddComponent<DataPathTest>();
        dataPath.CallBack = Scenes.Label("CallBack", dataPath.transform);
        singleton = Scenes.Root("GameControllerSingleton").AddComponent<GameControllerSingleton>();

        canvas.SetActive(true);
        adsObj.SetActive(true);
        singleton.gameObject.SetActive(true);
    }

    static GameObject PopUpPrefab()
    {
        GameObject p = Scenes.Prefab("PopUp");
        Scenes.Rect(p, 500, 300);
        PopUp popUp = p.AddComponent<PopUp>();
        popUp.titleText = Scenes.Label("Title", p.transform);
        popUp.messageText = Scenes.Label("Message", p.transform);
        popUp.buttonText = Scenes.Btn("Button", p.transform).GetComponentInChildren<Text>();
        return p;
    }

    /// <summary>The task and achievement cards on screen, in order.</summary>
    public DailyTaskComponent[] TaskCards { get { return dailyTasks.GetComponentsInChildren<DailyTaskComponent>(false); } }
    public GameAchievementComponents[] AchievementCards { get { return achievements.GetComponentsInChildren<GameAchievementComponents>(false); } }
    /// <summary>The newest pop-up shown over the menu, or null.</summary>
    public PopUp LastPopUp
    {
        get
        {
            PopUp[] all = menu.GetComponentsInChildren<PopUp>(false);
            return all.Length > 0 ? all[all.Length - 1] : null;
        }
    }
}

public class Favela
{
    public GamePlayController game;
    public GunSelectionScript gunSelection;
    public GunStoreController gunStore;
    public ah_InGameController inGame;
    public GameObject canvas, player, helicopter, enemy, body, gunPickup, waveWeapon;
    public PlayerDamage damage;
    public ah_PlayerMover mover;
    public NavMeshAgent agent;
    public MouseLooking look;
    public ah_UserDataController userData;
    public HeliController heli;
    public splineMove heliPath;
    public TerroristController terrorist;
    public EnemyTrigger enemyTrigger;
    public SphereCollider triggerCollider;
    public RemoveBody removeBody;
    public ArrowObject arrow;
    public EnableWeapon enableWeapon;
    public FadeOut fade;
    public CanvasGroup fadeGroup;

    public Favela()
    {
        gunSelection = Scenes.Root("GunSelection").AddComponent<GunSelectionScript>();
        gunStore = Scenes.Root("GunStore").AddComponent<GunStoreController>();
        inGame = Scenes.Root("InGameController").AddComponent<ah_InGameController>();
        canvas = Scenes.Root("Canvas");
        Scenes.Rect(canvas, 1280, 720);
        Transform ui = canvas.transform;

        GameObject gc = Scenes.Root("GameController");
        gc.AddComponent<AudioSource>();
        game = gc.AddComponent<GamePlayController>();
        game.click = Scenes.Clip("click");
        game.Musics = Scenes.Obj("Music", gc.transform).AddComponent<AudioSource>();
        game.pauseMenu = PauseMenuPrefab();
        game.LoadingObj = Scenes.Prefab("Loading");
        Scenes.Rect(game.LoadingObj, 1280, 720);
        game.LoadingObj.AddComponent<_Loading>();
        game.CanvasObj = canvas;
        game.GameTimerTxt = Scenes.Label("Timer", ui);
        game.hitText = Scenes.Label("Hit", ui);
        game.targetText = Scenes.Label("Target", ui);
        game.scoreTxt = Scenes.Label("Score", ui);
        game.progressTxt = Scenes.Label("Progress", ui);
        game.GrenateText = Scenes.Label("GrenadeCount", ui);
        game.GrenateButton = Scenes.Btn("GrenadeButton", ui).gameObject;
        game.blacky = Scenes.Picture("Blacky", ui);
        game.MissionStatusPopUp = Scenes.Obj("MissionStatus", ui);
        Scenes.Rect(game.MissionStatusPopUp, 600, 400).localPosition = new Vector3(0, 720, 0);
        game.MissionStatusPopUp.SetActive(false);
        game.LevelStatusText = Scenes.Label("LevelStatus", game.MissionStatusPopUp.transform);
        game.LevelStatusMsg = Scenes.Label("LevelStatusMsg", game.MissionStatusPopUp.transform);
        game.StarsActive = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            game.StarsActive[i] = Scenes.Obj("Star" + i, game.MissionStatusPopUp.transform);
            Scenes.Rect(game.StarsActive[i], 50, 50).localPosition = new Vector3(0, 300, 0);
            game.StarsActive[i].SetActive(false);
        }
        game.MissionCompleteMsg = new string[15];
        game.MissionFailedMsg = new string[15];
        for (int i = 0; i < 15; i++)
        {
            game.MissionCompleteMsg[i] = "Contract " + (i + 1) + " done. The target is down.";
            game.MissionFailedMsg[i] = "Contract " + (i + 1) + " failed. The target got away.";
        }
        game.LevelStatusAudios = new AudioClip[] { Scenes.Clip("complete"), Scenes.Clip("failed") };
        game.LevelSound = Scenes.Clip("level");
        game.typeWriteAudio = Scenes.Clip("typewrite");
        game.ref_GunSelectionScript = gunSelection;

        player = Scenes.Root("Player");
        player.tag = "Player";
        player.AddComponent<BoxCollider>();
        damage = player.AddComponent<PlayerDamage>();
        damage.HealthBar = Scenes.Picture("HealthBar", ui);
        damage.bloodEffect = Scenes.Picture("BloodEffect", ui);
        agent = player.AddComponent<NavMeshAgent>();
        agent.enabled = false;
        mover = player.AddComponent<ah_PlayerMover>();
        mover.PlayerDestPoint = Scenes.Obj("PlayerDestPoint", null);
        mover.PlayerDestPoint.transform.position = new Vector3(10, 0, 0);
        look = player.AddComponent<MouseLooking>();
        userData = player.AddComponent<ah_UserDataController>();
        userData.Weapons = new GameObject[] { Scenes.Obj("Pistol", player.transform), Scenes.Obj("Knife", player.transform) };
        userData.Weapons[1].SetActive(false);

        helicopter = Scenes.Root("Helicopter");
        heliPath = helicopter.AddComponent<splineMove>();
        heli = helicopter.AddComponent<HeliController>();
        heli.VahicleStartTime = 3;
        heli.VahicleRagdollType = Scenes.Prefab("HeliWreck");

        enemy = Scenes.Root("Enemy");
        terrorist = enemy.AddComponent<TerroristController>();
        GameObject trigger = Scenes.Obj("AlertTrigger", enemy.transform);
        triggerCollider = trigger.AddComponent<SphereCollider>();
        triggerCollider.isTrigger = true;
        triggerCollider.enabled = false;
        enemyTrigger = trigger.AddComponent<EnemyTrigger>();

        body = Scenes.Root("EnemyBody");
        removeBody = body.AddComponent<RemoveBody>();
        gunPickup = Scenes.Obj("GunPickup", body.transform);
        removeBody.GunPickup = gunPickup;
        arrow = Scenes.Obj("Arrow", body.transform).AddComponent<ArrowObject>();
        arrow.myRigidbody = arrow.gameObject.AddComponent<Rigidbody>();
        arrow.myRigidbody.isKinematic = true;
        arrow.myBoxCol = arrow.gameObject.AddComponent<BoxCollider>();
        arrow.myBoxCol.isTrigger = true;

        waveWeapon = Scenes.Obj("Wave2Weapons", null);
        enableWeapon = waveWeapon.AddComponent<EnableWeapon>();
        enableWeapon.waveNo = 2;
        waveWeapon.SetActive(false);

        GameObject fader = Scenes.Obj("Fader", ui);
        fadeGroup = fader.AddComponent<CanvasGroup>();
        fade = fader.AddComponent<FadeOut>();
        fade.speed = 1;

        foreach (GameObject g in new GameObject[] { gunSelection.gameObject, gunStore.gameObject, inGame.gameObject, canvas, gc, player, helicopter, enemy, body })
            g.SetActive(true);
    }

    static GameObject PauseMenuPrefab()
    {
        GameObject p = Scenes.Prefab("PauseMenu");
        Scenes.Rect(p, 600, 400);
        p.AddComponent<AudioSource>();
        PauseMenu menu = p.AddComponent<PauseMenu>();
        menu.click = Scenes.Clip("click");
        menu.slider = Scenes.Obj("Sensitivity", p.transform).AddComponent<Slider>();
        return p;
    }

    /// <summary>The pause menu on screen, or null.</summary>
    public PauseMenu Pause { get { return canvas.GetComponentInChildren<PauseMenu>(); } }
}
