// The GamePlay scene as the engine loads it from its scene file, which is not here: the objects
// made inactive, their components added and fields set, then activated in the file's order.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayScene
{
    /// <summary>
    /// Sizes Enemies and the manager's per-level arrays; TotalKillrsArray and GameTime are written
    /// as three-entry literals, so a different count needs them rewritten too.
    /// </summary>
    public const int LevelCount = 3;

    public GameManager Manager;
    public RTC_MainCamera MainCamera;
    public ObjectivePanelController Objective;
    public Transformer Forms;
    /// <summary>
    /// The outer index is the level, 0 for level 1, and the inner index follows enemyOffsets, so
    /// Enemies[1][2] is level 2's tank 150 units from its spawn.
    /// </summary>
    public EnemyTankAI[][] Enemies = new EnemyTankAI[LevelCount][];
    public LeftJoystick Joystick;
    public InventoryPanelController Inventory;
    public FadeInOutScript Fade;
    public Image FadeImage;
    public HeliFanRotation Rotor;
    public FootSteps Steps;
    public ExampleWheelController Wheel;

    /// <summary>
    /// Holds the objects the scene file leaves active, in creation order; Load switches them on
    /// only after Build has set every field.
    /// </summary>
    private readonly List<GameObject> activeInFile = new List<GameObject>();

    /// <summary>Reads LevelNo and Equiped from PlayerPrefs as it starts, as the game does.</summary>
    public static GamePlayScene Load()
    {
        // Loading comes first because it empties the scene's object list, so objects built before
        // it would be lost.
        SceneManager.LoadScene("GamePlay");
        GamePlayScene scene = new GamePlayScene();
        scene.Build();
        // A parent always comes before its children in this list, so each call wakes only its own
        // object; a tank whose level is still off stays asleep even though its own flag is on.
        foreach (GameObject go in scene.activeInFile)
            go.SetActive(true);
        return scene;
    }

    /// <summary>The engine's frames, 60 a second.</summary>
    public static void Run(float seconds)
    {
        // Fractions of a frame round up: Run(1) is 60 frames, Run(0.5f) 30 and Run(0.51f) 31, each
        // of 1/60 s scaled by Time.timeScale.
        for (int frame = 0; frame < seconds * 60; frame++)
            Host.Frame(1 / 60f);
    }

    private GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The object is switched off at once, so components added next are not awoken before Build
        // fills their fields.
        go.SetActive(false);
        go.transform.SetParent(parent);
        // Objects made with active false are never queued and stay off until game code turns them
        // on.
        if (active)
            activeInFile.Add(go);
        return go;
    }

    private Text MakeText(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    private void Build()
    {
        // Objects made before the GameManager wake before it, so the static instance fields that
        // the camera, timer, objective and transformer components set in Awake are already
        // assigned when the manager wakes.
        MainCamera = Make("Main Camera").AddComponent<RTC_MainCamera>();
        Make("Timer").AddComponent<TimerController>();
        Objective = Make("Objective").AddComponent<ObjectivePanelController>();
        Objective.ObjectivePanel = Make("Objective Panel", Objective.transform, false);
        Objective.ObjectiveText = MakeText("Objective Text", Objective.ObjectivePanel.transform);
        Forms = Make("Transformer").AddComponent<Transformer>();
        Make("All Audio Sources");

        GameObject managerObject = Make("GameManager");
        Manager = managerObject.AddComponent<GameManager>();
        managerObject.AddComponent<AudioSource>().clip = new AudioClip { name = "Music" };
        managerObject.AddComponent<AudioSource>();
        Manager.ClickSound = new AudioClip { name = "Click" };
        Manager.DoneItClip = new AudioClip { name = "Done It" };
        Manager.LevelEndClip = new AudioClip { name = "Level End" };

        // Both fields hold one shared array, so filling Forms.TankObject below also fills
        // Manager.Trucks.
        Manager.Trucks = Forms.TankObject = new GameObject[2];
        Forms.RobotObject = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            Forms.TankObject[i] = Make("Truck " + i, null, false);
            Forms.RobotObject[i] = Make("Robot " + i, null, false);
        }

        Manager.PlayerPositions = new Transform[LevelCount];
        Manager.Levels = new GameObject[LevelCount];
        Manager.EndPoint = new GameObject[LevelCount];
        Manager.TotalKillrsArray = new[] { 3, 3, 3 };
        Manager.GameTime = new[] { 120, 150, 180 };
        // These put each level's tanks 20, 45 and 150 units from its spawn: inside StopRange 30,
        // between it and maxCoverRange 100, and beyond both.
        Vector3[] enemyOffsets = { new Vector3(0, 0, -20), new Vector3(45, 0, 0), new Vector3(0, 0, 150) };
        // One inactive explosion object is shared by all nine tanks.
        GameObject explosion = Make("Explosion", null, false);
        for (int level = 0; level < LevelCount; level++)
        {
            Manager.PlayerPositions[level] = Make("Spawn " + (level + 1)).transform;
            // Spawns lie 1000 apart on x: level 1 at 0, level 3 at 2000.
            Manager.PlayerPositions[level].position = new Vector3(level * 1000, 0, 0);
            Manager.Levels[level] = Make("Level " + (level + 1), null, false);
            Manager.EndPoint[level] = Make("EndPoint " + (level + 1), Manager.Levels[level].transform, false);
            Enemies[level] = new EnemyTankAI[enemyOffsets.Length];
            for (int i = 0; i < enemyOffsets.Length; i++)
            {
                // The tank is queued as active, but it wakes only once its level object, which is
                // made off, is switched on.
                GameObject tank = Make("Enemy Tank " + i, Manager.Levels[level].transform);
                // For level 2, tank 1 this gives (1000, 0, 0) + (45, 0, 0) = (1045, 0, 0).
                tank.transform.position = Manager.PlayerPositions[level].position + enemyOffsets[i];
                tank.AddComponent<RTC_TankController>();
                tank.AddComponent<RTC_TankGunController>().mainGun = Make("Main Gun", tank.transform);
                tank.AddComponent<AudioSource>();
                EnemyTankAI enemy = Enemies[level][i] = tank.AddComponent<EnemyTankAI>();
                enemy.PlayerTransform = new Transform[2];
                enemy.maxCoverRange = 100;
                enemy.StopRange = 30;
                enemy.FireDelay = 2;
                enemy.ExplosionEffect = explosion;
                enemy.DamageClip = new AudioClip { name = "Damage" };
            }
        }

        Transform canvas = Make("Canvas").transform;
        Manager.GameCompletePanel = Make("Game Complete Panel", canvas, false);
        Manager.GameOverPanel = Make("Game Over Panel", canvas, false);
        Manager.GamePausePanel = Make("Game Pause Panel", canvas, false);
        Manager.RateNowPanel = Make("Rate Now Panel", canvas, false);
        Manager.TimeUpPanel = Make("Time Up Panel", canvas, false);
        // The reward texts below have their own flags on, so they come up together with this
        // panel.
        Transform rewardPanel = Make("Reward Panel", canvas, false).transform;
        Manager.FFFF = Make("FFFF", rewardPanel);
        Manager.TimeRewardText = MakeText("Time Reward", rewardPanel);
        Manager.CashRewardText = MakeText("Cash Reward", rewardPanel);
        Manager.CoinsRewardText = MakeText("Coins Reward", rewardPanel);
        Manager.TargetsRemaining = MakeText("Targets Remaining", canvas);
        Manager.TankFireButton = Make("Tank Fire Button", canvas).AddComponent<Button>();

        GameObject joystick = Make("Left Joystick", canvas);
        joystick.AddComponent<Image>();
        // This cast throws InvalidCastException unless the object's transform is a RectTransform.
        RectTransform joystickRect = (RectTransform)joystick.transform;
        joystickRect.sizeDelta = new Vector2(200, 200);
        // The pivot is the bottom-right corner and sits at (300, 100), so the 200 by 200 area
        // spans x 100 to 300 and y 100 to 300.
        joystickRect.pivot = new Vector2(1, 0);
        joystickRect.position = new Vector3(300, 100);
        // The knob is the joystick's first child, GetChild(0).
        Make("Knob", joystick.transform).AddComponent<Image>();
        Joystick = joystick.AddComponent<LeftJoystick>();

        Inventory = Make("Inventory Panel", canvas).AddComponent<InventoryPanelController>();
        Inventory.CashText = MakeText("Cash", Inventory.transform);
        Inventory.CoinsText = MakeText("Coins", Inventory.transform);
        Fade = Make("Fade", canvas).AddComponent<FadeInOutScript>();
        FadeImage = Make("Fade Image", canvas, false).AddComponent<Image>();
        Make("Scene Root").AddComponent<EventSystemChecker>();

        Rotor = Make("Heli Rotor").AddComponent<HeliFanRotation>();
        GameObject soldier = Make("Soldier");
        soldier.AddComponent<AudioSource>();
        Steps = soldier.AddComponent<FootSteps>();
        Steps.audioFootStep = new AudioClip { name = "Footstep" };
        GameObject wheel = Make("Wheel");
        wheel.AddComponent<Rigidbody>();
        Wheel = wheel.AddComponent<ExampleWheelController>();
        Wheel.acceleration = 50;
        Wheel.motionVectorRenderer = wheel.AddComponent<Renderer>();
        GameObject reset = Make("Reset");
        reset.AddComponent<GUITexture>();
        reset.AddComponent<ForcedReset>();
    }
}
