/*
 * Runs one level. OnEnable places the equipped truck at the level's start and targets the camera
 * at it; Start activates the level and sets the kill target and timer from per-level arrays.
 * Update waits for isGameComplete, or for the timer or player health to reach zero, and the
 * IsEntered flag makes GameComplete or GameOver run only once. Both of those pay cash, show panels
 * and rewards, and freeze time. Enemies report kills through KillsIncrement, and UI buttons route
 * through BtnAction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject FFFF;
    public static GameManager Instance = null;
    public GameObject GameCompletePanel;
    public GameObject GameOverPanel;
    public GameObject GamePausePanel;
    public GameObject RateNowPanel;
    public GameObject TimeUpPanel;

    [HideInInspector]
    public bool isGameComplete;
    [HideInInspector]
    public int Kills;
    /// <summary>
    /// This default is replaced in Start by the level's entry in TotalKillrsArray.
    /// </summary>
    [HideInInspector]
    public int TotalKills = 3;
    [HideInInspector]
    public AudioSource[] thisSources;

    public GameObject[] Trucks;
    public GameObject[] Levels;
    public Transform[] PlayerPositions;
    /// <summary>
    /// These arrays are indexed by levelNo, so each needs one entry per level.
    /// </summary>
    public int[] TotalKillrsArray;
    public int[] GameTime;
    public GameObject[] EndPoint;
    public static GameManager instance;

    public AudioClip ClickSound;
    public AudioClip DoneItClip;
    public AudioClip LevelEndClip;
    public static bool FromGamePlay;

    public Text TimeRewardText;
    public Text CashRewardText;
    public Text CoinsRewardText;

    public Text TargetsRemaining;
    public Button TankFireButton;

    private bool IsEntered;
    int levelNo;

    float gamePlayTime;

    private void OnEnable()
    {
        gamePlayTime = 0;

        // LevelNo is stored 1-based, so level 1 (also the default) gives array index 0.
        levelNo = PlayerPrefs.GetInt("LevelNo", 1) - 1;

        Trucks[PlayerPrefs.GetInt("Equiped", 0)].transform.position = PlayerPositions[levelNo].position;
        Trucks[PlayerPrefs.GetInt("Equiped", 0)].transform.rotation = PlayerPositions[levelNo].rotation;
        Trucks[PlayerPrefs.GetInt("Equiped", 0)].SetActive(true);


        RTC_MainCamera.instance.SetTarget(Trucks[PlayerPrefs.GetInt("Equiped", 0)]);

        // Looked up by name; pause and level end hide it, and resume shows it again.
        AllAudioSourcesTank = GameObject.Find("All Audio Sources");
    }

    void Start()
    {
        Instance = this;

        // FFFF is shown for a Hei value of 1 and hidden for 0; any other value leaves it as the
        // scene set it.
        if (PlayerPrefs.GetInt("Hei") == 1)
        {
            FFFF.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Hei") == 0)
        {
            FFFF.SetActive(false);
        }
        fix_rate();


        instance = this;

        // timeScale is global and outlives scene loads, while level end and pause leave it at 0,
        // so it is restored here.
        Time.timeScale = 1;
        FromGamePlay = false;

        // Index 0 plays music and the level-end clip, index 1 plays one-shot effects, so the
        // object needs at least two AudioSources.
        thisSources = gameObject.GetComponents<AudioSource>();

        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            thisSources[0].Play();
        }
        TotalKills = TotalKillrsArray[levelNo];
        Levels[levelNo].SetActive(true);

        TimerController.instance.time = GameTime[levelNo];
        TimerController.instance.isTime = true;

        TargetsRemaining.text = Kills.ToString() + " / " + TotalKills.ToString();

        ObjectivePanelController.instance.ShowObjectivePanel("摧毁地图上的所有敌方坦克！");
    }

    void Update()
    {
        
        // Scaled time is used, so paused or frozen time is not counted in the reward time.
        gamePlayTime += Time.deltaTime;
        // Completion is checked first, so if both conditions hold in the same frame the level
        // counts as won.
        if (isGameComplete && !IsEntered)
        {
            IsEntered = true;
            GameComplete();
        }

        if (TimerController.instance.time <= 0 || PlayerHealthController.PlayerHealth <= 0)
        {
            if (!IsEntered)
            {
                IsEntered = true;
                GameOver();
            }
        }
    }
    public void DoneItPlay()
    {
        thisSources[1].PlayOneShot(DoneItClip);
    }

    public void FireDisable()
    {
        TankFireButton.interactable = false;
        // Invoke runs on scaled time, so the button re-enables after 2.5 unpaused seconds.
        Invoke("enableFire", 2.5f);
    }

    void enableFire()
    {
        TankFireButton.interactable = true;
    }

    void ShowReward(int coins, int cash)
    {
        // The reward panel is taken to be the parent of TimeRewardText.
        TimeRewardText.transform.parent.gameObject.SetActive(true);

        // 75 s shows "1:15", 65 s shows "1:05".
        if (gamePlayTime % 60 >= 10)
        {
            TimeRewardText.text = ((int)gamePlayTime / 60) + ":" + (int)(gamePlayTime % 60);
        }
        else if (gamePlayTime % 60 < 10)
        {
            TimeRewardText.text = ((int)gamePlayTime / 60) + ":0" + (int)(gamePlayTime % 60);
        }

        CashRewardText.text = cash.ToString();
        CoinsRewardText.text = coins.ToString();

        // The doubled values are kept for FFnbei: 100 coins and 600 cash give 200 coins and 1200
        // cash.
        doubledCoins = coins * 2;
        doubledCash = cash * 2;
    }
    int doubledCoins;
    int doubledCash;
    /// <summary>
    /// Calls VIPbuy's Fanbei and hides the FFFF object.
    /// </summary>
    public void Fanfan()
    {
        VIPbuy.Instance.Fanbei();
        FFFF.SetActive(false);
    }
    public void FFnbei()
    {
        // The doubled amounts only replace the shown text; no PlayerPrefs totals change here.
        if (PlayerPrefs.GetInt("Fanbei") == 1)
        {
            CashRewardText.text = doubledCash.ToString();
            CoinsRewardText.text = doubledCoins.ToString();
        }
    }
    void GameComplete()
    {
        show_success();
        AllAudioSourcesTank.SetActive(false);
        // Each kill pays 200 cash, so 3 kills add 600; the 100 coins are paid only on completion.
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash", 0) + Kills * 200);
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 100);

        thisSources[0].clip = LevelEndClip;
        thisSources[0].Play();

        if (PlayerPrefs.GetInt("Rated", 0) == 0)
        {
            if (levelNo == 2 || levelNo == 5 || levelNo == 7 || levelNo == 9)
            {
                RateNowPanel.SetActive(true);
            }
        }


        GameCompletePanel.SetActive(true);

        // A level is unlocked only when the level just played is the highest one unlocked, so
        // replaying an earlier level unlocks nothing. For example, LevelNo 3 with LevelCompleted 3
        // raises it to 4.
        if (PlayerPrefs.GetInt("LevelNo") == PlayerPrefs.GetInt("LevelCompleted", 1))
            PlayerPrefs.SetInt("LevelCompleted", PlayerPrefs.GetInt("LevelCompleted", 1) + 1);

        ShowReward(100, Kills * 200);
        // Freezing time stops scaled Invokes and deltaTime-driven motion until a button restores
        // timeScale.
        Time.timeScale = 0;
    }

    void GameOver()
    {
        show_fail();
        AllAudioSourcesTank.SetActive(false);
        thisSources[0].clip = LevelEndClip;
        thisSources[0].Play();
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash", 0) + Kills * 200);

        // The panel depends on the cause: an expired timer shows TimeUpPanel, and otherwise the
        // player's health ran out.
        if(TimerController.instance.time <= 0)
        {
            TimeUpPanel.SetActive(true);
        }
        else
        {
            GameOverPanel.SetActive(true);
        }

        // A lost level still pays cash for its kills but no coins.
        ShowReward(0, Kills * 200);
        Time.timeScale = 0;
    }

    /// <summary>
    /// "home" and "restart" always work. While TimeUpPanel is active only "next" is handled after
    /// them, and it returns to the menu without setting FromGamePlay; "resume", "pause", "now" and
    /// "later" do nothing then.
    /// </summary>
    public void BtnAction(string name)
    {
        if (name == "home")
        {
         
            Time.timeScale = 1;

            PlayClick();
            SceneManager.LoadScene("MainMenuNew");
        }
        else if (name == "restart")
        {
           
            Time.timeScale = 1;
            PlayClick();
            SceneManager.LoadScene("GamePlay");
        }

        if (TimeUpPanel.activeInHierarchy)
        {
            if (name == "next")
            {
                PlayClick();
                Time.timeScale = 1;
                SceneManager.LoadScene("MainMenuNew");
            }
        }
        else if (name == "next")
        {
            Time.timeScale = 1;
            FromGamePlay = true;
            PlayClick();
            SceneManager.LoadScene("MainMenuNew");
        }
        else if (name == "resume")
        {
          
            Time.timeScale = 1;
            PlayClick();

            AllAudioSourcesTank.SetActive(true);
            GamePausePanel.SetActive(false);
        }
        else if (name == "pause")
        {
            AllAudioSourcesTank.SetActive(false);
            Time.timeScale = 0;
            PlayClick();
            GamePausePanel.SetActive(true);
            // Pausing also calls the "Zanting" method on the current Android activity through
            // Unity's Java bridge.
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject context = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    context.Call("Zanting");
                }
            }
        }
        else if (name == "now")
        {
            PlayClick();
            RateNowPanel.SetActive(false);
            PlayerPrefs.SetInt("Rated", 1);
        }
        else if (name == "later")
        {
            PlayClick();
            RateNowPanel.SetActive(false);
        }
    }

    public void KillsIncrement()
    {
        Kills++;
        Debug.Log("Kills Incremented to : " + Kills);
        TargetsRemaining.text = Kills.ToString() + " / " + TotalKills.ToString();
        // An equality test, so the end point opens once, when the count reaches the target.
        if(Kills == TotalKills)
        {
            Invoke("WaitObj", 2.5f);
        }
    }

    void WaitObj()
    {
        ObjectivePanelController.instance.ShowObjectivePanel("成功完成任务，现在请前往传送点！");
        // Uses the same level index as levelNo, read again from PlayerPrefs.
        EndPoint[PlayerPrefs.GetInt("LevelNo", 1) - 1].SetActive(true);
    }

    public void PlayClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1 && ClickSound != null)
        {
            thisSources[1].PlayOneShot(ClickSound);
        }
    }

    public GameObject AllAudioSourcesTank;

    public void show_success()
    {


    }
    public void show_fail()
    {


    }
    public void fix_rate()
    {
        PlayerPrefs.SetInt("Rated", 1);
    }
}
