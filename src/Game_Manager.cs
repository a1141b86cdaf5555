/*
 * Runs one level: it picks the craft chosen in the store, resets the shared static flags, and
 * checks a saved cash balance before gameplay may start. Update then drives the pause, complete
 * and failed dialogues. Other scripts signal through static fields such as isComplete, isFailed,
 * score, index and sprite_obj_count. Update reacts to each end state once, guarded by the *Once
 * flags that Start re-arms. Fuel is a countdown over an array of images, ticked by
 * InvokeRepeating, with a one-time low-fuel alert that a rewarded video can refill or the player
 * can close. Cash, score and progress persist in PlayerPrefs under health_Index, p_Cash,
 * level_played and level_Unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores the newest component in the static instance field, so each loaded level replaces
/// the reference left by the previous scene.
/// </summary>
public class Game_Manager : MonoBehaviour {
    public bool isDemo_level;                 // This check occurence of demo level number (Demo / MIssion)

    //<segull>                                  // This Variable checks the occurencec of segulls
    public bool isSegull_level;               // True or False
    public GameObject segull;                 // Target for camera
    //</segull>

    public static bool isPause = false;       // Check whether game is paused
    public static bool isComplete = false;    // Check whether game mission is completed
    /// <summary>
    /// Start sets this to true, and Update clears it on the first frame it sees isComplete, so the
    /// completion branch runs once per level.
    /// </summary>
    private bool isCompleteOnce = false;      // Single Run Event for Complete
    public static bool isLevelShow = false;   // Check whether game level is shown
    public static bool isFailed = false;      // Check whether game mission is Failed
    /// <summary>
    /// Cleared by Update on the first frame isFailed is seen, so mission_Failed runs once from that
    /// path; Start re-arms it.
    /// </summary>
    private bool isFailedOnce = true;         // Single Run Event for Failed
    public Text current_level_text;           // Current level number

    public int menuLevelNumber = 1;
    /// <summary>
    /// Chooses the cash gate in show_health, the ad reward in bonus_health_granted and the next
    /// unlock written in mission_complete.
    /// </summary>
    public int current_Level = 1;             // Current Level Number
    /// <summary>
    /// Holds the scene build index handed to the slider manager after an ad bonus or a purchase.
    /// </summary>
    private int currentLevelNumber;

    /// <summary>
    /// Indexed by Store_Manager.plane_number in Start, so it needs an entry for every choice
    /// handled there (seven for choices 0 to 6).
    /// </summary>
    public GameObject[] Player_Collection;     // Changable Plane number

    public GameObject player;                  // Main Game Play Plane
    public GameObject gamePlay;                // Main Canvas
    /// <summary>
    /// Animation on gamePlay that holds the game_play and throttle_slide clips used below.
    /// </summary>
    private Animation play_anim;
    public GameObject pauseDialogue;           // Pause Canvas
    public GameObject completeDialogue;        // Complete Canvas
    public GameObject failedDialogue;          // Failed Canvas
    public GameObject scoreObj;                //  Main score UI
    public GameObject joyStick;                // Joystick for Flying
    public GameObject Camera_Start_anim;       // Start Level Camera
    public Camera main_Camera;                 // Main camera
    private Text scoreText;                    // score UI
    /// <summary>
    /// Loaded from p_Cash in Start and raised by current_score on completion; if p_Cash is missing,
    /// the static keeps its previous value.
    /// </summary>
    public static int score;                   // Score
    /// <summary>
    /// Starts at 0 each level, and mission_complete adds the star reward to it once.
    /// </summary>
    private int current_score = 0;             // Current score

    public GameObject loading;                 // Loading Dialogue

    public Text life_Health;                   // Health UI
    /// <summary>
    /// Start resets this to 0 and other scripts count it up; mission_complete maps 0 to 7 onto
    /// stars and rewards, and any other value adds nothing and shows no stars.
    /// </summary>
    public static int sprite_obj_count = 0;    // for star 

    public GameObject[] stars_on_Complete;     // Three Star Images
    public static bool isLevel_Continue = false;   // Check whether Current level is continued

    public Text cashEarned;                     // Cash Amount on Mission Complete
    public Text lifeCash;                      // Cash life Amount on Mission Complete

    public GameObject throtle_Slider;           // Throttle Slider
    private Slider th_Slider;                   // Sider UI
    public GameObject handle_anim;              // Throttle Slider Animation
    public GameObject hand;                     // Hand imae
    /// <summary>
    /// disable_start_camera sets this after 3 s; Update then calls came_on, which clears it, so the
    /// camera switch happens once.
    /// </summary>
    private bool isCamera = false;              // for Demo and Amission 

    public GameObject squareCheckPoint;         // Square CheckPoint in Level_01
    /// <summary>
    /// Keeps the pass-through sound in countScore to the first time the player comes near the
    /// square checkpoint.
    /// </summary>
    bool isSquare_Sound = true;                 // Square Checkpoint sound event

    /// <summary>
    /// Copied in Awake; values outside 0 to 6 leave player as assigned in the inspector.
    /// </summary>
    private int player_number;                  // Player Number

    public HeliController hel;                  // helicopter Controller Script

    public static Game_Manager instance;

    //<Fuel>
    public static int current_Level_unlocked = 1;

    /// <summary>
    /// Seconds between fuel ticks; Start reads it once for InvokeRepeating, so changing it later
    /// has no effect.
    /// </summary>
    public float fuel_decrease_rate = 5.0f;         // rate at which fuel is decreased
    /// <summary>
    /// Index of the lit fuel image; each tick decrements it before use, so the first tick lights
    /// fuel[10], and a value below 0 means empty.
    /// </summary>
    private int fuel_index = 11;                  // Fuel Index
    public GameObject[] fuel;                       // Fuel Image Array
    public GameObject alert_fuel;                   // Out Of Fuel Alert Image
    /// <summary>
    /// Cleared the first time the alert appears, so the automatic low-fuel alert shows at most once
    /// per level.
    /// </summary>
    private bool alert_fuel_once = true;            // Alert event occur once

    public GameObject fuel_Counter_bg;              // Fuel Counter Background

    public GameObject fuel_end_text;                // Out Of fuel condition text
    bool isConsumeFuel = false;                     // Check whether the fuel has started consume
    /// <summary>
    /// Set when the alert is raised and cleared by bonus_fuel_granted and active_gameplay.
    /// </summary>
    public static bool end_fuel_once = false;       // Check whether fuel is empty

    /// <summary>
    /// Set to true only when show_health lets gameplay start, and set to false by alert_dialogue.
    /// </summary>
    public bool isPlaying;                          // Check the player is playing (use Inapp purchase)
    //</Fuel>

    //<helath>
    static public int index = 1000000;                  // Health (Cash) Index
    /// <summary>
    /// Built in mission_complete from the saved health_Index plus the star cash bonus and written
    /// back to health_Index; the static index is not updated there.
    /// </summary>
    private int add_health_val = 0;                 // Add mission complete prize with health
    //</Health>

    //<sound>
    public AudioSource fuel_audio;                  // Fuel beep sound
    //</sound>

    public GameObject Wrong_Landing;                // Wrong landing condition text

    public InappPurchases inApp;                    // In-app purchase handler

    /// <summary>
    /// Bonus_health sets it to true and Bonus_fuel sets it to false before showing the same
    /// rewarded video; Start resets it to true.
    /// </summary>
    public static bool ad_bonus_health = true;
    public bool isFailedIsCall = false;
    /// <summary>
    /// Limits the pop-up ad and banner to the first mission_Failed call in a level.
    /// </summary>
    bool onFailedCallOnce = true;

    void Awake()
    {
        // Awake runs before any Start in the scene, so other components can use instance from
        // their own Start.
        instance = this;
        player_number = Store_Manager.plane_number;
        // Keeps the screen awake for the whole level.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Field initializers run before Awake, so on first launch this stores level_played's
        // initial 0, and the GetInt below always finds a key.
        if (!PlayerPrefs.HasKey("level_played"))
        {
            PlayerPrefs.SetInt("level_played", level_played);
        }
        level_played = PlayerPrefs.GetInt("level_played");
    }

    // Use this for initialization
    void Start()
    {
        // Cases 0 to 4 also enable HeliController on the chosen craft and store it in hel; cases 5
        // and 6 only reassign player, so hel keeps its inspector value.
        switch (player_number)
        {
            case 0:                                     //<Plane_01>
                player = Player_Collection[0];
                hel = player.GetComponent<HeliController>();
                hel.enabled = true;
                break;//</Plane_01>

            case 1:                                     //<plane_02>
                player = Player_Collection[1];
                hel = player.GetComponent<HeliController>();
                hel.enabled = true;
                break;//</plane_02>

            case 2:                                     //<plane_03>
                player = Player_Collection[2];
                hel = player.GetComponent<HeliController>();
                hel.enabled = true;
                break;//</Plane_03>

            case 3:                                     //<Plane_04>
                player = Player_Collection[3];
                hel = player.GetComponent<HeliController>();
                hel.enabled = true;
                break;//</Plane_04>

            case 4:                                     //<Plane_05>
                player = Player_Collection[4];
                hel = player.GetComponent<HeliController>();
                hel.enabled = true;
                break;//</Plane_05>

            case 5:                                     //<Plane_06>
                player = Player_Collection[5];
                break;//</Plane_06>

            case 6:                                     //<Plane_07>
                player = Player_Collection[6];
                break;//</Plane_07>
        }

        // A previous level may have left timeScale at 0 (pause) or 0.5 (segull slow motion), so
        // normal speed is restored before any Invoke is scheduled.
        Time.timeScale = 1;
        isPause = false;
        isLevelShow = false;
        isFailed = false;
        isFailedOnce = true;
        isComplete = false;
        isCompleteOnce = true;
        onFailedCallOnce = true;
        isLevel_Continue = false;
        isConsumeFuel = false;
        end_fuel_once = false;
        alert_fuel_once = true;
        ad_bonus_health = true;

        // The low-fuel beep stays silent until changeFuelImage raises the alert.
        fuel_audio.mute = true;

        pauseDialogue.SetActive(false);
        completeDialogue.SetActive(false);
        failedDialogue.SetActive(false);

        scoreText = scoreObj.GetComponent<Text>();
        loading.SetActive(false);
        sprite_obj_count = 0;
        current_Level_unlocked = 1;
        if (PlayerPrefs.HasKey("p_Cash"))
        {
            score = PlayerPrefs.GetInt("p_Cash");
        }

        //<PlayPrefs/>
        if (!PlayerPrefs.HasKey("health_Index"))
        {
            PlayerPrefs.SetInt("health_Index", Game_Manager.index);
        }
        if (PlayerPrefs.HasKey("health_Index"))
        {
            Game_Manager.index = PlayerPrefs.GetInt("health_Index");
        }

        // Must run after index is loaded, because the cash gate compares against it and decides
        // whether level_type starts the gameplay.
        show_health();
        Invoke("disable_start_camera", 3);
        th_Slider = throtle_Slider.GetComponent<Slider>();
        // countScore only handles the square checkpoint sound, every 0.2 s of scaled time.
        InvokeRepeating("countScore", 0.2f, 0.2f);
        // Invoke timers use scaled time, so fuel stops ticking while timeScale is 0 during a
        // pause.
        InvokeRepeating("changeFuelImage", fuel_decrease_rate, fuel_decrease_rate);
        current_level_text.text = current_Level + "";
        play_anim = gamePlay.GetComponent<Animation>();

        //<Demo Part>
        if (isDemo_level)
        {
            // Repeats for the whole level; once the Demo pref is 1, each call only reads the
            // slider value.
            InvokeRepeating("play_throtle_animation", 1.5f, 0.2f);
        }
        //</Demo Part>
        AdsManager.SharedObject().HideBanner();
    }

    #region Segull
    // Target Camera to segull position
    void segull_camera()
    {
        // Disables the main camera and its follow script, then activates segull, which is the
        // camera target for this kind of level.
        main_Camera.enabled = false;
        main_Camera.GetComponent<SmoothFollow>().enabled = false;
        segull.SetActive(true); 
        // After 2.5 s the game runs at half speed until something sets timeScale back to 1, such
        // as resume, completion or the next Start.
        Invoke("time_scale_down", 2.5f);
    }

    // Time Scaling Down
    void time_scale_down()
    {
        Time.timeScale = 0.5f;
    }
    #endregion

    //<Demo Part>
    // Throttle Slider animation
    void play_throtle_animation()
    {
        // GetInt returns 0 for a missing key, so a fresh install shows the throttle hint until the
        // flag below is saved.
        if (PlayerPrefs.GetInt("Demo") == 0)
        {
            // Skipped while the game_play clip runs, so the hint does not cut off the HUD intro
            // animation.
            if (!play_anim.IsPlaying("game_play"))
            {
                play_anim["throttle_slide"].speed = 1f;
                play_anim.Play("throttle_slide");
            }
        }
        // Pushing the throttle past halfway completes the hint for good: the flag is saved and the
        // hand and handle images are hidden.
        if (th_Slider.value > 0.5f)
        {
            if (PlayerPrefs.GetInt("Demo") == 0)
            {
                PlayerPrefs.SetInt("Demo", 1);
                handle_anim.GetComponent<Image>().enabled = false;
                handle_anim.SetActive(false);
                hand.SetActive(false);
            }
        }
    }
    //</Demo Part>

    // game play sound
    void game_Play_Sound()
    {
        // Scheduled by level_type 1 s after the level starts.
        PlaySound.instance.PlayFollowRouteSound();
    }

    // game play activating
    void game_Play_active()
    {
        // Scheduled 0.5 s after start for levels without segulls; it shows the HUD, plays its
        // intro and enables the joystick.
        gamePlay.SetActive(true);
        play_anim.Play("game_play", PlayMode.StopAll);
        PlaySound.instance.PlayIncreaseSpeedSound();
        joyStick.SetActive(true);
    }

    // show current health
    void show_health()
    {
        // Cash gate. For level N from 2 to 9, the first entry is when level_played equals N-2.
        // That entry needs enough cash: 10000 for levels 2 and 3, then 20000, 30000, 40000, 50000,
        // 70000, 90000. Passing bumps and saves level_played, so later entries skip the check.
        // Below the threshold, level_type is never called and isPlaying stays false. Level 1 has
        // no gate. Levels outside 1 to 9 show nothing and do not start gameplay from here.
        switch (current_Level)
        {
            case 1:
                life_Health.text = "CASH: " + Game_Manager.index;
                level_type();
                isPlaying = true;
                break;
            case 2:
                if (level_played == 0)
                {
                    if (Game_Manager.index >= 10000)
                    {
                        level_played++;
                        PlayerPrefs.SetInt("level_played", level_played);
                        life_Health.text = "CASH: " + Game_Manager.index;
                        level_type();
                        isPlaying = true;
                    }
                }
                else
                {
                    life_Health.text = "CASH: " + Game_Manager.index;
                    level_type();
                    isPlaying = true;
                }
                break;
            case 3:
                if (level_played == 1)
                {
                    if (Game_Manager.index >= 10000)
                    {
                        level_played++;
                        PlayerPrefs.SetInt("level_played", level_played);
                        life_Health.text = "CASH: " + Game_Manager.index;
                        level_type();
                        isPlaying = true;
                    }
                }
                else
                {
                    life_Health.text = "CASH: " + Game_Manager.index;
                    level_type();
                    isPlaying = true;
                }
                break;
            case 4:
                if (level_played == 2)
                {
                    if (Game_Manager.index >= 20000)
                    {
                        level_played++;
                        PlayerPrefs.SetInt("level_played", level_played);
                        life_Health.text = "CASH: " + Game_Manager.index;
                        level_type();
                        isPlaying = true;
                    }
                }
                else
                {
                    life_Health.text = "CASH: " + Game_Manager.index;
                    level_type();
                    isPlaying = true;
                }
                break;
            case 5:
                if (level_played == 3)
                {
                    if (Game_Manager.index >= 30000)
                    {
                        level_played++;
                        PlayerPrefs.SetInt("level_played", level_played);
                        life_Health.text = "CASH: " + Game_Manager.index;
                        level_type();
                        isPlaying = true;
                    }
                }
                else
                {
                    life_Health.text = "CASH: " + Game_Manager.index;
                    level_type();
                    isPlaying = true;
                }
                break;
            case 6:
                if (level_played == 4)
                {
                    if (Game_Manager.index >= 40000)
                    {
                        level_played++;
                        PlayerPrefs.SetInt("level_played", level_played);
                        life_Health.text = "CASH: " + Game_Manager.index;
                        level_type();
                        isPlaying = true;
                    }
                }
                else
                {
                    life_Health.text = "CASH: " + Game_Manager.index;
                    level_type();
                    isPlaying = true;
                }
                break;
            case 7:
                if (level_played == 5)
                {
                    if (Game_Manager.index >= 50000)
                    {
                        level_played++;
                        PlayerPrefs.SetInt("level_played", level_played);
                        life_Health.text = "CASH: " + Game_Manager.index;
                        level_type();
                        isPlaying = true;
                    }
                }
                else
                {
                    life_Health.text = "CASH: " + Game_Manager.index;
                    level_type();
                    isPlaying = true;
                }
                break;
            case 8:
                if (level_played == 6)
                {
                    if (Game_Manager.index >= 70000)
                    {
                        level_played++;
                        PlayerPrefs.SetInt("level_played", level_played);
                        life_Health.text = "CASH: " + Game_Manager.index;
                        level_type();
                        isPlaying = true;
                    }
                }
                else
                {
                    life_Health.text = "CASH: " + Game_Manager.index;
                    level_type();
                    isPlaying = true;
                }
                break;
            case 9:
                if (level_played == 7)
                {
                    if (Game_Manager.index >= 90000)
                    {
                        level_played++;
                        PlayerPrefs.SetInt("level_played", level_played);
                        life_Health.text = "CASH: " + Game_Manager.index;
                        level_type();
                        isPlaying = true;
                    }
                }
                else
                {
                    life_Health.text = "CASH: " + Game_Manager.index;
                    level_type();
                    isPlaying = true;
                }
                break;
        }
        // Saves index even when the gate blocked entry, so health_Index always matches the
        // displayed balance.
        PlayerPrefs.SetInt("health_Index", Game_Manager.index);
    }

    /// <summary>
    /// Silences flight, hides the HUD and joystick and shows a banner, without touching timeScale.
    /// </summary>
    void alert_dialogue()
    {
        PlaySound.instance.flySound_Pause();
        isPlaying = false;
        gamePlay.SetActive(false);
        joyStick.SetActive(false);
        showAdmob_Banner();
        print("banner on alert");
    }
    /// <summary>
    /// Segull levels go through segull_camera instead of game_Play_active, so the HUD and joystick
    /// are not switched on from here.
    /// </summary>
    void level_type()
    {
        if (isSegull_level)
        {
            Invoke("segull_camera", 2f);
            print("gameplay");
        }
        else
        {
            Invoke("game_Play_active", 0.5f);
            Invoke("game_Play_Sound", 1f);
        }
    }

    /// <summary>
    /// Counts the gated levels the player has already paid their way into, persisted as
    /// level_played; the cash gate in show_health compares against it.
    /// </summary>
    private int level_played = 0;

    //<Fuel>
    public void Bonus_health()
    {
        // Marks the rewarded video as a cash reward; bonus_health_granted then applies the amount.
        ad_bonus_health = true;
        button_click_sound();
        AdsManager.SharedObject().ShowUnityADS();
    }

    public void bonus_health_granted()
    {
        // Adds the level's gate threshold to the balance, e.g. at level 5 a balance of 12000
        // becomes 42000, which clears the 30000 gate; levels 1 and 10+ add nothing.
        switch (current_Level)
        {
            case 2:
                Game_Manager.index += 10000;
                break;
            case 3:
                Game_Manager.index += 10000;
                break;
            case 4:
                Game_Manager.index += 20000;
                break;
            case 5:
                Game_Manager.index += 30000;
                break;
            case 6:
                Game_Manager.index += 40000;
                break;
            case 7:
                Game_Manager.index += 50000;
                break;
            case 8:
                Game_Manager.index += 70000;
                break;
            case 9:
                Game_Manager.index += 90000;
                break;
        }
        PlayerPrefs.SetInt("health_Index", Game_Manager.index);
        // Application.loadedLevel is the current scene's build index; GameObject.Find returns null
        // if no object named SliderMgr exists, and the next call would then throw.
        currentLevelNumber = Application.loadedLevel;
        loading.SetActive(true);
        PlaySound.instance.PlaneSoundCheck();
        PlaySound.instance.flySoundCheck();
        GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
        HideAdmobBanner();
    }

    // Camera condition back to normal on Demo and Missoon Run
    void disable_start_camera()
    {
        // Invoked 3 s after Start; Update picks up the flag on its next frame.
        isCamera = true;
    }

    void came_on()
    {
        // Hands the start camera from looking at the player to following it.
        Camera_Start_anim.GetComponent<SmoothLookAt>().enabled = false;
        Camera_Start_anim.GetComponent<SmoothFollow>().enabled = true;
        isCamera = false;

    }
    void showAdmobInterstitial()
    {
        // Ads appear only when AdStatus holds the exact string true; every other value suppresses
        // them.
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            AdsManager.SharedObject().ShowAdmobInterstitial();
        }
    }
    void popUpAd()
    {
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            AdsManager.SharedObject().ShowUnityADS();
        }
    }
    void popUpAd_Hide()
    {
        // Unlike the other ad helpers, this hide runs whatever AdStatus holds.
        AdsManager.SharedObject().HideHeyzapInterstitial();
    }

    void showAdmob_Banner()
    {
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            AdsManager.SharedObject().ShowBanner();
        }
    }

    /// <summary>
    /// Hides the banner only when ads are on, while Start hides it unconditionally.
    /// </summary>
    void HideAdmobBanner()
    {
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            AdsManager.SharedObject().HideBanner();
        }
    }

    void Update()
    {
        if (isCamera)
        {
            came_on();
        }

        #region Admob Rewarded Video
        // The ad callback only raises a flag, and the refill to half the gauge is applied here on
        // the main loop.
        if (AdsManager.fuel_on_videoad)
        {
            // With 12 fuel images this passes 6; the flag is cleared afterwards, so each rewarded
            // video refills once.
            bonus_fuel_granted(fuel.Length / 2);
            AdsManager.fuel_on_videoad = false;
        }
        #endregion

        #region Pause
        // Escape is ignored once the level is complete or failed, so the result dialogue cannot be
        // paused over.
        if (Input.GetKeyDown(KeyCode.Escape) && !isComplete && !isFailed)
        {
            // While the counter background is up after closing the fuel alert, Escape does
            // nothing.
            if (!fuel_Counter_bg.activeInHierarchy)
            {
                isPause = !isPause;
                if (isPause)
                {
                    // With the low-fuel alert open, Escape closes it like close_fuel_bonus and
                    // undoes the pause toggle; the return skips the complete and failed checks for
                    // this frame.
                    if (alert_fuel.activeInHierarchy)
                    {
                        isPause = !isPause;
                        fuel_audio.mute = false;
                        Invoke("active_gameplay", 2.0f);
                        alert_fuel.SetActive(false);
                        fuel_Counter_bg.SetActive(true);
                        HideAdmobBanner();
                        return;
                    }
                    else
                    {
                        PlaySound.instance.flySound_Pause();
                        button_click_sound();
                        Time.timeScale = 0;
                        pauseDialogue.SetActive(true);
                        gamePlay.SetActive(false);
                        completeDialogue.SetActive(false);
                        failedDialogue.SetActive(false);
                        joyStick.SetActive(false);
                        popUpAd();
                        showAdmob_Banner();
                    }
                }
                else
                {
                    // The unpause by Escape mirrors onResumeClick, but plays no button sound and
                    // does not hide the interstitial.
                    Time.timeScale = 1;
                    PlaySound.instance.PlaneSoundCheck();
                    PlaySound.instance.flySoundCheck();
                    pauseDialogue.SetActive(false);
                    joyStick.SetActive(true);
                    play_anim.Play("game_play", PlayMode.StopAll);
                    gamePlay.SetActive(true);
                    completeDialogue.SetActive(false);
                    failedDialogue.SetActive(false);
                    HideAdmobBanner();
                }
            }
        }
        #endregion

        // Show Complete if phase is complete
        #region Complete
        if (isComplete && !isFailed && !isPause)
        {
            if (isCompleteOnce)
            {
                isCompleteOnce = false;
                // In the scene named Level7, completion also needs at least 5 checkpoints,
                // otherwise it is shown as a failure.
                if (Application.loadedLevelName == "Level7")
                {
                    if (destroy_this.CheckPoint_counter >= 5)
                    {
                        mission_complete();
                    }
                    else
                    {
                        mission_Failed();
                    }
                }
                else
                {
                    mission_complete();
                }

            }
        }
        #endregion

        // Show Failed if mission is failed
        #region Failed
        if (isFailed && !isPause && !isComplete)
        {
            if (isFailedOnce)
            {
                isFailedOnce = false;
                mission_Failed();
            }
        }
        #endregion
    }

    /// <summary>
    /// Example: with 4 collected objects and 50000 saved in health_Index, this adds 10000 to score,
    /// saves 70000 as health_Index, lights three stars and plays star sounds at 0.1, 0.5 and 0.7 s;
    /// the next Start loads 70000 into index.
    /// </summary>
    void mission_complete()
    {
        PlaySound.instance.flySound_Pause();
        PlaySound.instance.PlayCompleteSound();

        // Reads the stored balance rather than the static index, so the star bonus is added to
        // whatever was last saved.
        add_health_val = PlayerPrefs.GetInt("health_Index");
        switch (sprite_obj_count)
        {

            case 0:
                current_score += 2000;
                stars_on_Complete[0].SetActive(true);
                Invoke("mission_complete_Reward", 0.1f);
                lifeCash.text = "0";
                break;
            case 1:
                current_score += 4000;
                stars_on_Complete[0].SetActive(true);
                Invoke("mission_complete_Reward", 0.1f);
                lifeCash.text = "0";
                break;
            case 2:
                current_score += 6000;
                stars_on_Complete[0].SetActive(true);
                stars_on_Complete[1].SetActive(true);
                Invoke("mission_complete_Reward", 0.1f);
                Invoke("mission_complete_Reward", 0.4f);
                lifeCash.text = "0";
                break;
            case 3:
                current_score += 8000;
                stars_on_Complete[0].SetActive(true);
                stars_on_Complete[1].SetActive(true);
                Invoke("mission_complete_Reward", 0.1f);
                Invoke("mission_complete_Reward", 0.4f);
                add_health_val += 10000;
                lifeCash.text = "10000";
                break;
            case 4:
                current_score += 10000;
                stars_on_Complete[0].SetActive(true);
                stars_on_Complete[1].SetActive(true);
                stars_on_Complete[2].SetActive(true);
                Invoke("mission_complete_Reward", 0.1f);
                Invoke("mission_complete_Reward", 0.5f);
                Invoke("mission_complete_Reward", 0.7f);
                lifeCash.text = "20000";
                add_health_val += 20000;
                break;
            case 5:
                current_score += 12000;
                stars_on_Complete[0].SetActive(true);
                stars_on_Complete[1].SetActive(true);
                stars_on_Complete[2].SetActive(true);
                Invoke("mission_complete_Reward", 0.1f);
                Invoke("mission_complete_Reward", 0.5f);
                Invoke("mission_complete_Reward", 0.7f);
                lifeCash.text = "20000";
                add_health_val += 20000;
                break;
            case 6:
                current_score += 13000;
                stars_on_Complete[0].SetActive(true);
                stars_on_Complete[1].SetActive(true);
                stars_on_Complete[2].SetActive(true);
                Invoke("mission_complete_Reward", 0.1f);
                Invoke("mission_complete_Reward", 0.5f);
                Invoke("mission_complete_Reward", 0.7f);
                lifeCash.text = "20000";
                add_health_val += 20000;
                break;
            case 7:
                current_score += 14000;
                stars_on_Complete[0].SetActive(true);
                stars_on_Complete[1].SetActive(true);
                stars_on_Complete[2].SetActive(true);
                Invoke("mission_complete_Reward", 0.1f);
                Invoke("mission_complete_Reward", 0.5f);
                Invoke("mission_complete_Reward", 0.7f);
                lifeCash.text = "20000";
                add_health_val += 20000;
                break;

        }
        // GetInt gives 0 for a missing key, and the unlock only ever rises: finishing level 3
        // stores 4 unless a higher value is already saved.
        if (PlayerPrefs.GetInt("level_Unlocked") < current_Level + 1)
        {
            PlayerPrefs.SetInt("level_Unlocked", current_Level + 1);
        }
        // Holds the level just finished, not the next one.
        current_Level_unlocked = current_Level;
        score += current_score;

        PlayerPrefs.SetInt("health_Index", add_health_val);
        PlayerPrefs.SetInt("p_Cash", score);

        gamePlay.SetActive(false);
        completeDialogue.SetActive(true);
        joyStick.SetActive(false);

        Invoke("mission_complete_Welldone", 0.96f);

        cashEarned.text = current_score + "";
        // Restores normal speed, undoing any segull slow motion, so the scheduled star and
        // well-done sounds play on time.
        Time.timeScale = 1;
        popUpAd();
        showAdmob_Banner();
    }

    void mission_Failed()
    {
        // Shows the wrong-landing text after a water or environment crash with fuel left, or
        // whenever fewer than 6 checkpoints were passed. Otherwise it shows the out-of-fuel text
        // only when fuel went below 0 before the mission time ran out; in any other case it shows
        // neither text.
        if (((collisionDetect.isWaterDetected || collisionDetect.environment_collision) && fuel_index >= 0) || destroy_this.CheckPoint_counter < 6)
        {
            // Some scenes may leave Wrong_Landing unassigned, and Unity's object check skips it
            // then.
            if(Wrong_Landing)
            {
                Wrong_Landing.SetActive(true);
            }
        }
        else if (fuel_index < 0 && !plane_activator.is_missionTimeOver)
        {
            fuel_end_text.SetActive(true);
        }
        PlaySound.instance.flySound_Pause();
        PlaySound.instance.PlayFailedSound();
        gamePlay.SetActive(false);
        joyStick.SetActive(false);
        failedDialogue.SetActive(true);
        // The fail dialogue can be reached from two paths in Update, but the ads are shown only
        // once per level.
        if (onFailedCallOnce)
        {
            onFailedCallOnce = false;
            popUpAd();
            showAdmob_Banner();
        }
    }

    void mission_complete_Welldone()
    {
        PlaySound.instance.PlayWelldoneSound();
    }

    void mission_complete_Reward()
    {
        PlaySound.instance.PlayStarSound();
    }

    /// <summary>
    /// The player counts as passing the checkpoint within 70 world units; after the first pass the
    /// sound is not played again.
    /// </summary>
    void countScore()
    {
        if (squareCheckPoint)
        {
            float dis = Vector3.Distance(player.transform.position, squareCheckPoint.transform.position);
            if (dis < 70)
            {
                if (isSquare_Sound)
                {
                    isSquare_Sound = false;
                    PlaySound.instance.PlayPassThroughSound();
                }
            }
        }
    }

    public void onPauseClick()
    {
        // Only the pausing branch does any work; returning to play goes through onResumeClick,
        // which forces isPause to false.
        isPause = !isPause;
        if (isPause)
        {
            button_click_sound();
            PlaySound.instance.flySound_Pause();
            Time.timeScale = 0;
            pauseDialogue.SetActive(true);
            gamePlay.SetActive(false);
            completeDialogue.SetActive(false);
            failedDialogue.SetActive(false);
            joyStick.SetActive(false);
            popUpAd();
            showAdmob_Banner();
        }
    }

    public void onResumeClick()
    {
        // Undoes everything the pause did and hides both the interstitial and the banner.
        Time.timeScale = 1;
        PlaySound.instance.PlaneSoundCheck();
        PlaySound.instance.flySoundCheck();
        isPause = false;
        button_click_sound();
        pauseDialogue.SetActive(false);
        play_anim.Play("game_play", PlayMode.StopAll);
        gamePlay.SetActive(true);
        completeDialogue.SetActive(false);
        failedDialogue.SetActive(false);
        joyStick.SetActive(true);
        popUpAd_Hide();
        HideAdmobBanner();
    }

    public void Continue()
    {
        Time.timeScale = 1;
        isPause = false;
        button_click_sound();
        // Static, so the flag survives the load of Menu below for the menu scene to read.
        isLevel_Continue = true;
        loading.SetActive(true);
        Application.LoadLevel("Menu");
        HideAdmobBanner();
    }

    public void onMenuClick()
    {
        Time.timeScale = 1;
        button_click_sound();
        // onMenuClick and onNextClick behave the same: both raise the static isLevelShow before
        // loading Menu.
        isLevelShow = true;
        loading.SetActive(true);
        Application.LoadLevel("Menu");
        HideAdmobBanner();
    }

    public void onNextClick()
    {
        Time.timeScale = 1;
        button_click_sound();
        isLevelShow = true;
        loading.SetActive(true);
        Application.LoadLevel("Menu");
        HideAdmobBanner();
    }

    public void onRestartClick()
    {
        Time.timeScale = 1;
        // Reloading the same build index runs Awake and Start again, which reset all level state.
        currentLevelNumber = Application.loadedLevel;
        loading.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);
        button_click_sound();
        popUpAd_Hide();
        HideAdmobBanner();
    }

    public void fbShare()
    {
        // Opens a fixed external web page in the system browser.
        Application.OpenURL("https://www.facebook.com/examplestudio/?fref=ts");
    }

    void button_click_sound()
    {
        PlaySound.instance.PlayButtonSound();
    }

    void changeFuelImage()
    {
        // The first positive throttle latches consumption on; only Start clears it.
        if (throtle_Slider.GetComponent<Slider>().value > 0)
        {
            if (!isConsumeFuel)
            {
                isConsumeFuel = true;
            }
        }
        // Fuel burns only while play is live and HeliController.islanded_Success is true; while
        // the alert is open the tick is skipped, so fuel is frozen during it.
        if (isConsumeFuel && !isPause && !isFailed && !isComplete && HeliController.islanded_Success)
        {
            if (!alert_fuel.activeInHierarchy)
            {
                // While the counter background is up the tick is skipped, so fuel is frozen until
                // active_gameplay hides it.
                if (fuel_Counter_bg.activeInHierarchy)
                {
                }
                else
                {
                    // Example with 12 images: ticks light fuel[10] down to fuel[2]; on the next
                    // tick the index hits 1 and the alert is raised instead.
                    fuel_index--;
                    foreach (GameObject f in fuel)
                    {
                        if (fuel_index >= 0)
                        {
                            if (fuel_index == 1)
                            {
                                if (alert_fuel_once)
                                {
                                    if (!end_fuel_once)
                                    {
                                        fuel_audio.mute = false;
                                        // Putting the index back to 2 means a closed alert resumes
                                        // at fuel[1] and then fuel[0], and the value 1 cannot
                                        // re-trigger because alert_fuel_once is now false.
                                        fuel_index++;
                                        end_fuel_once = true;
                                        alert_fuel_once = false;
                                        alert_fuel.SetActive(true);
                                        showAdmob_Banner();
                                    }
                                }
                            }
                            // Lights only the image at fuel_index and hides all others; skipped on
                            // the tick that raised the alert, so the gauge keeps its last image.
                            if (!alert_fuel.activeInHierarchy)
                            {
                                if (f == fuel[fuel_index])
                                {
                                    f.SetActive(true);
                                }
                                else
                                {
                                    f.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            // Once the index is below 0, every element in the array takes this
                            // branch, so fuel_end_force is broadcast once per image on each later
                            // tick.
                            fuel_audio.mute = true;
                            player.transform.BroadcastMessage("fuel_end_force", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            }
        }
    }

    #region Inapp
    public void Buy_player_Health()
    {
        button_click_sound();
        // Starts the store purchase for the product id inapp_Health; the grant arrives in
        // inap_player_Health_granted.
        inApp.GetComponent<InappPurchases>().Purchase("inapp_Health");
    }

    public void Buy_player_Health2()
    {
        button_click_sound();
        inApp.GetComponent<InappPurchases>().Purchase("inapp_Health2");
    }

    public void inap_player_Health_granted()
    {
        // Takes the balance from health_Index instead of adding an amount here, so the saved value
        // must already include the purchase.
        index = PlayerPrefs.GetInt("health_Index");
        currentLevelNumber = Application.loadedLevel;
        loading.SetActive(true);
        PlaySound.instance.PlaneSoundCheck();
        PlaySound.instance.flySoundCheck();
        GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
        HideAdmobBanner();
    }

    public void inap_player_Health_granted2()
    {
        index = PlayerPrefs.GetInt("health_Index");
        currentLevelNumber = Application.loadedLevel;
        loading.SetActive(true);
        PlaySound.instance.PlaneSoundCheck();
        PlaySound.instance.flySoundCheck();
        GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
        HideAdmobBanner();
    }

    public void inapp_fuel()
    {
        button_click_sound();
        // Starts the store purchase for the product id inapp_Fuel.
        inApp.GetComponent<InappPurchases>().Purchase("inapp_Fuel");
    }

    #endregion

    public void Bonus_fuel()
    {
        button_click_sound();
        // Marks the rewarded video as a fuel reward; Update applies it when
        // AdsManager.fuel_on_videoad is raised.
        ad_bonus_health = false;
        AdsManager.SharedObject().ShowUnityADS();
    }

    /// <summary>
    /// The changeFuelImage call runs while alert_fuel is still active, so it changes nothing; the
    /// next scheduled tick lowers the index, e.g. from 6 to 5, and lights fuel[5]. The alert cannot
    /// return, because alert_fuel_once stays false.
    /// </summary>
    public void bonus_fuel_granted(int fuel_val)
    {
        fuel_audio.mute = true;
        fuel_index = fuel_val;
        end_fuel_once = false;
        changeFuelImage();
        alert_fuel.SetActive(false);
        HideAdmobBanner();
    }

    public void close_fuel_bonus()
    {
        // Unmuting keeps the low-fuel beep going after the alert closes, until a refill or the
        // tank runs empty.
        fuel_audio.mute = false;
        // end_fuel_once is cleared and the counter hidden 2 s later, not at once, so the fuel
        // warning cannot re-trigger in the moment after closing.
        Invoke("active_gameplay", 2.0f);
        alert_fuel.SetActive(false);
        // Showing the counter background freezes the fuel tick and blocks Escape until
        // active_gameplay hides it.
        fuel_Counter_bg.SetActive(true);
        HideAdmobBanner();
    }
    /// <summary>
    /// Runs 2 s after the fuel alert closes; alert_fuel_once stays false, so from here the fuel
    /// runs down to empty without a second alert.
    /// </summary>
    void active_gameplay()
    {
        end_fuel_once = false;
        fuel_Counter_bg.SetActive(false);
    }
}
