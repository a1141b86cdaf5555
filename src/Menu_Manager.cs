/*
 * Runs the main menu scene: it moves the player between the main menu, store, level selection,
 * settings, quit and extra panels, answers the back key, shows ads, toggles audio and loads one of
 * nine level scenes. Most panel changes play a panel's Animation clip backwards, then use Invoke
 * to swap which objects are active one second later and restore the clip's speed. Saved state
 * lives in PlayerPrefs (AdStatus, level_Unlocked, level_played, p_Cash, health_Index). Each frame,
 * Update polls static flags set by ad and purchase code so it can credit coins. The level buttons
 * set level_number, which level_selection_pannel, the print_text coroutine, disable_text and
 * load_level all read, so a level button must run before load_level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Awake and Start use every Inspector reference without null checks. The level arrays are indexed
/// up to 8, so levels_buttons, levels_disable_buttons and mission each need at least nine entries,
/// and plane_images needs three.
/// </summary>
public class Menu_Manager : MonoBehaviour {

    public static bool show_Admob_Once = true;
    bool isEscape;                               // flag for using Android Back button event 
    bool isSound = true;                         // flag for ON / OFF Sound
    bool isMusic = true;                         // flag for ON / OFF Music

    /// <summary>
    /// Level chosen in the level dialogue, from 1 to 9. A level button must set it before
    /// level_selection_pannel, print_text, disable_text or load_level use it; values outside 1 to 9
    /// make the switches do nothing.
    /// </summary>
    int level_number = 1;
    /// <summary>
    /// Highest unlocked level, read from the level_Unlocked pref in Awake. A level's start button
    /// is enabled when this value is at least the level's number.
    /// </summary>
    int level_unlocked = 1;

    /// <summary>
    /// Object holding the Store_Manager that receives the 10000 reward credited in Update.
    /// </summary>
    public GameObject store_manager_;

    #region GameObject variables

    public GameObject player;
    public GameObject static_plane;
    public GameObject menu;                      // menu object for character and buttons
    public GameObject quitDialogue;
    public GameObject levelsDialogue;            // levels dialogue object
    /// <summary>
    /// Highlighted level buttons in three groups of three (indices 0–2, 3–5 and 6–8).
    /// level_selection_pannel shows one per group and shows the entries at the same indices in
    /// levels_disable_buttons for the other two.
    /// </summary>
    public GameObject[] levels_buttons;
    public GameObject[] levels_disable_buttons;
    public Text missions_Text;
    /// <summary>
    /// Only indices 0 to 2 are touched, and only when level 1 is picked.
    /// </summary>
    public GameObject[] plane_images;
    public GameObject settingDialogue;           // settings object
    public GameObject soundOn;                   // sound ON toggle object
    public GameObject soundOff;                  // sound off toggle object
    public GameObject musicOn;                   // music ON toggle object
    public GameObject musicOff;                  // music off toggle object

    public GameObject store_obj;                 // store object for planes inside menu scene
    public GameObject More_obj;
    public GameObject bg_Menu_Sprite;
    public GameObject bg_Store_Sprite;

    #endregion

    /// <summary>
    /// Inspector switch: while it is true, Update wipes every PlayerPrefs key on each frame, which
    /// also removes the defaults that Awake seeded.
    /// </summary>
    public bool deletePrefs = false;
    /// <summary>
    /// Inspector switch checked only in Awake. When true it writes 9 into level_Unlocked, the
    /// highest level load_level can start.
    /// </summary>
    public bool unlock_All_levels = false;
    int levelUnlocked;
    /// <summary>
    /// Static, so it outlives this component across scene loads and can be read without a
    /// reference. play and the normal Start path set it true; store_View, backToMenu, levelToMenu
    /// and storeToMenu set it false.
    /// </summary>
    public static bool isPlay = false;

    #region buttons
    public GameObject start;
    public GameObject start_disable;
    /// <summary>
    /// Lock overlays. Awake hides both once more than one level is unlocked; level3_Button and
    /// level6_Button each hide one when that level is unlocked.
    /// </summary>
    public GameObject locked_level1;
    public GameObject locked_level2;
    #endregion

    #region loading Sequence Objects
    /// <summary>
    /// Shown by load_level two seconds before the scene load, so it is visible while Invoke waits.
    /// </summary>
    public GameObject loading;
    /// <summary>
    /// Shows the selected level number. Awake sets it to 1 to match level_number's starting value.
    /// </summary>
    public Text level_Number_Text;
    #endregion

    #region Animation Handling Objects
    Animation menu_ani;                   // animation for character at main menu
    Animation store_ani;                  // animation for store object
    Animation quit_ani;                   // animation for quit dialogue
    Animation level_ani;                  // animation for level dialogue
    Animation setting_ani;                // animation for setting dialogue
    #endregion

    #region Slider variables. It helps in making objects move in a straight line.
    public GameObject container_Slider;
    #endregion

    public GameObject health_dialogue;
    public GameObject inapp_cash_dialogue;
    /// <summary>
    /// Opened by load_level when health_Index is below the selected level's price. The back-key
    /// branches in Update close it.
    /// </summary>
    public GameObject ad_life_dialogue;

    /// <summary>
    /// Seconds between typed characters in print_text. Each character also costs one extra frame,
    /// so with 0.2 a 10-character objective takes 2 seconds plus 10 frames.
    /// </summary>
    public float letterPause = 0.2f;
    /// <summary>
    /// One objective per level, indexed by level_number - 1. It needs an entry for every level that
    /// can be selected.
    /// </summary>
    public string[] all_objective_text;
    /// <summary>
    /// After Awake this refers to the same array as all_objective_text rather than to a copy.
    /// print_text reads the objectives through it.
    /// </summary>
    private string[] obj_text;
    private string[] empty_array;
    public Text[] mission;
    /// <summary>
    /// Copy of the level_played pref: the zero-based index of the one level for which a price is
    /// shown and a balance check is made.
    /// </summary>
    int level_played = 0;

    // selector arrow Image
    public Image play_selector;


    /// <summary>
    /// Runs before Start. It seeds any missing prefs, reads progress into fields and caches the
    /// five Animation components. A panel without an Animation component makes its transition
    /// method throw when it indexes the clip.
    /// </summary>
    private void Awake()
    {
        // AdStatus is stored as the text "true" or "false", and the ad helpers compare against the
        // exact text, so a new install shows ads.
        if (!PlayerPrefs.HasKey("AdStatus"))
        {
            PlayerPrefs.SetString("AdStatus", "true");
        }
        // last unlocked level
        if (!PlayerPrefs.HasKey("level_Unlocked"))
        {
            PlayerPrefs.SetInt("level_Unlocked", 1);
        }
        // Runs after the default is seeded, so it overrides any stored value. Because it writes
        // the pref, the unlock remains after the switch is turned off.
        if (unlock_All_levels)
        {
            PlayerPrefs.SetInt("level_Unlocked", 9);
        }
        // update prefs according to the objectives acheived
        if (!PlayerPrefs.HasKey("level_played"))
        {
            // With no saved progress, level_played is 0, which makes level 1 the priced level.
            PlayerPrefs.SetInt("level_played" , level_played);
        }
        level_played = PlayerPrefs.GetInt("level_played");


        // Always true here because the key was seeded above. The branch reads the stored value
        // into level_unlocked.
        if (PlayerPrefs.HasKey("level_Unlocked"))
        {
            level_unlocked =  PlayerPrefs.GetInt("level_Unlocked");
            level_Number_Text.text = "1";
            // Any progress past level 1 hides both overlays at once. For example, level_unlocked 2
            // removes the overlays that level3_Button and level6_Button would otherwise clear one
            // by one.
            if (level_unlocked > 1)
            {
                locked_level1.SetActive(false);
                locked_level2.SetActive(false);
            }
        }

        #region Get animation component
        store_ani = store_obj.GetComponent<Animation>();
        quit_ani = quitDialogue.GetComponent<Animation>();
        level_ani = levelsDialogue.GetComponent<Animation>();
        setting_ani = settingDialogue.GetComponent<Animation>();
        menu_ani = menu.GetComponent<Animation>();
        #endregion

        // Shares the Inspector array instead of copying it, so a change made through either field
        // is seen by both.
        obj_text = all_objective_text;
    }

    // Use this for initialization
    void Start()
    {
        // Invoke delays and WaitForSeconds run on scaled time, so a timeScale of 0 would freeze
        // every menu transition and the objective typing. Setting it to 1 keeps them moving.
        Time.timeScale = 1;
        level_number = 1;       
        isEscape = false;
        isPlay = false;
        
        // The toggles mirror MyAudioSettings: 1 shows the On object and 0 shows the Off object.
        // Any other value leaves the toggles as they were placed in the scene.
        if (MyAudioSettings.background == 1)
        {
            musicOff.SetActive(false);
            musicOn.SetActive(true);
        }
        else if (MyAudioSettings.background == 0)
        {
            musicOff.SetActive(true);
            musicOn.SetActive(false);
        }

        if (MyAudioSettings.soundEffects == 1)
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
        }
        else if (MyAudioSettings.soundEffects == 0)
        {
            soundOff.SetActive(true);
            soundOn.SetActive(false);
        }
        
        // On a normal entry the main menu shows, the store hides and the slider container appears
        // after 1.01 seconds. When isLevel_Continue is set, the level dialogue opens directly and
        // the flag is cleared, so the next entry lands on the main menu.
        if (!Game_Manager.isLevel_Continue)
        {
            menu.SetActive(true);
            store_obj.SetActive(false);
            isPlay = true;
            static_plane.SetActive(false);
            Store_Manager.instance.plane_price_refresh();
            Invoke("activate_container_Slider", 1.01f);
        }
        else
        {
            menu.SetActive(false);
            select_level_dialogue();
            Game_Manager.isLevel_Continue = false;
        }

        // The extra panel starts closed on both paths.
        More_obj.SetActive(false);
        showAdmobBanner();
    }


    #region Admob Functions

    /// <summary>
    /// The banner, interstitial and video helpers run only when AdStatus is exactly "true".
    /// hideAdmobBanner has no such check, so it can always clear a banner.
    /// </summary>
    void showAdmobBanner()
    {
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            AdsManager.SharedObject().ShowBanner();
        }
    }
    void showAdmobInterstitial()
    {
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            AdsManager.SharedObject().ShowAdmobInterstitial();
        }
    }
    void hideAdmobBanner()
    {
        AdsManager.SharedObject().HideBanner();
    }
    /// <summary>
    /// Requests a video ad only when AdStatus is "true", the same rule as the banner and
    /// interstitial helpers.
    /// </summary>
    void show_Mediation()
    {
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            AdsManager.SharedObject().ShowUnityADS();
        }
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so once a bundle purchase writes "false" the banner is hidden from the
        // next frame onward.
        if(PlayerPrefs.GetString("AdStatus") == "false")
        {
            hideAdmobBanner();
        }
        #region Checks for custom prefs delete
        if (deletePrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        #endregion

        #region Back Buttons checks
        // The back key is honored only while anim_played is true. It is cleared here and restored
        // two seconds later by anim_played_set, so presses during a panel animation are ignored.
        if (Input.GetKeyDown(KeyCode.Escape) && anim_played)
        {
            // isEscape records that the quit dialogue is open or opening. Every branch except the
            // first flips it back at once, so only the main menu branch leaves it true, and then
            // the next press runs play_quit.
            isEscape = !isEscape;
            // dont allow back key to play when animation has been activated
            anim_played = false;
            if (isEscape)
            {
                // Main Menu to Quit
                if (menu.activeInHierarchy && !inapp_cash_dialogue.activeInHierarchy && !More_obj.activeInHierarchy)
                {
                    ad_life_dialogue.SetActive(false);
                    inapp_cash_dialogue.SetActive(false);
                    // Speed -1 with time set to the clip length plays the clip from its end back
                    // to its start. play_click_anim_active later restores speed 1 so the next
                    // forward play runs normally.
                    menu_ani["menu_anim"].speed = -1;
                    menu_ani["menu_anim"].time = menu_ani["menu_anim"].length;
                    menu_ani.Play("menu_anim");
                    Invoke("play_click_anim_active", 1.0f);
                    showAdmobBanner();
                    AdsManager.SharedObject().ShowHeyzapInterstitial();
                }

                else if (menu.activeInHierarchy && !inapp_cash_dialogue.activeInHierarchy && More_obj.activeInHierarchy)
                {
                    isEscape = !isEscape;
                    More_obj.SetActive(false);
                }

                // Levels Dialogue open then
                else if (levelsDialogue.activeInHierarchy && !inapp_cash_dialogue.activeInHierarchy)
                {
                    isEscape = !isEscape;
                    level_2_menu();
                    ad_life_dialogue.SetActive(false);
                    inapp_cash_dialogue.SetActive(false);
                    hideAdmobBanner();
                }
                // store back key is pressed then
                else if (store_obj.activeInHierarchy && !inapp_cash_dialogue.activeInHierarchy)
                {
                    isEscape = !isEscape;
                    storeToMenu_anim_play();
                    inapp_cash_dialogue.SetActive(false);
                    ad_life_dialogue.SetActive(false);
                }
                // setting back key is pressed then
                else if (settingDialogue.activeInHierarchy)
                {
                    isEscape = !isEscape;
                    back_2_menu();
                }
                // coin inapps back key is pressed then
                else if (inapp_cash_dialogue.activeInHierarchy)
                {
                    isEscape = !isEscape;
                    inapp_cash_dialogue.SetActive(false);
                }
            }
            else
            {
                // quit dialogue is open then
                play_quit();
            }
            // Re-arms the back key two seconds after any handled press, which is longer than the
            // one-second panel swaps.
            Invoke("anim_played_set", 2.0f);
        }

        // Set outside this class after a rewarded video. It is cleared after crediting, so each
        // time it is set, 10000 is passed to Update_Cash once.
        if (AdsManager.coin_on_videoad)
        {
            store_manager_.GetComponent<Store_Manager>().Update_Cash(10000);
            AdsManager.coin_on_videoad = false;
        }
        #endregion
        #region checks if inapp provides cash
        // Each purchase flag adds its coins straight to the p_Cash pref and is then cleared, so a
        // purchase is credited once even though Update runs every frame. Bundle 1 adds 30000,
        // bundle 2 adds 80000 and bundle 3 adds 200000. For example, a balance of 5000 becomes
        // 35000 after bundle 1.
        if (InappPurchases.inapp_bundle1 == true)
        {
            int coins = PlayerPrefs.GetInt("p_Cash");
            coins = coins + 30000;
            PlayerPrefs.SetInt("p_Cash", coins);
            // PlayerPrefs.Save writes the new balance to storage right away instead of waiting for
            // the application to exit.
            PlayerPrefs.Save();
            InappPurchases.inapp_bundle1 = false;
        }
        if (InappPurchases.inapp_bundle2 == true)
        {
            int coins = PlayerPrefs.GetInt("p_Cash");
            coins = coins + 80000;
            PlayerPrefs.SetInt("p_Cash", coins);
            // Bundles 2 and 3 also turn ads off by writing "false" to AdStatus, which blocks the
            // ad helpers and makes Update hide the banner.
            PlayerPrefs.SetString("AdStatus", "false");
            PlayerPrefs.Save();
            InappPurchases.inapp_bundle2 = false;
        }
        if (InappPurchases.inapp_bundle3 == true)
        {
            int coins = PlayerPrefs.GetInt("p_Cash");
            coins = coins + 200000;
            PlayerPrefs.SetInt("p_Cash", coins);
            PlayerPrefs.SetString("AdStatus", "false");
            PlayerPrefs.Save();
            InappPurchases.inapp_bundle3 = false;
        }
        #endregion
    }

    /// <summary>
    /// Second half of the main-menu-to-quit swap, run one second after the reversed menu clip
    /// starts.
    /// </summary>
    void play_click_anim_active()
    {
        quitDialogue.SetActive(true);
        menu.SetActive(false);
        menu_ani["menu_anim"].speed = 1;
    }
  

    /// <summary>
    /// Gate for the back key. Update clears it on each handled press, and play clears it for two
    /// seconds.
    /// </summary>
    bool anim_played = true;
    void anim_played_set()
    {
        anim_played = true;
    }

    /// <summary>
    /// Closes the quit dialogue by playing its clip backwards. quit_reverse_anim finishes the swap
    /// after one second by showing the menu and restoring speed 1.
    /// </summary>
    void play_quit()
    {
        quit_ani["quit_anim"].speed = -1;
        quit_ani["quit_anim"].time = quit_ani["quit_anim"].length;
        quit_ani.Play("quit_anim");
        Invoke("quit_reverse_anim", 1f);
    }
    void quit_reverse_anim()
    {
        quitDialogue.SetActive(false);
        menu.SetActive(true);
        quit_ani["quit_anim"].speed = 1;
    }

    /// <summary>
    /// Timeline from the click: the menu clip reverses at once, delay_play shows the store at 1 s,
    /// the back key is re-armed at 2 s and the slider container appears at 2.01 s. An interstitial
    /// is requested right away when ads are on.
    /// </summary>
    public void play()
    {
        click_sound();
        isPlay = true;
        anim_played = false;
        Invoke("anim_played_set", 2.0f);
        static_plane.SetActive(false);
        Store_Manager.instance.plane_price_refresh();
        play_click_anim();
        Invoke("activate_container_Slider", 2.01f);
        showAdmobInterstitial();
    }
    private void activate_container_Slider()
    {
        container_Slider.SetActive(true);
    }
    /// <summary>
    /// The Invoke is scheduled in the same frame the reversed clip starts, so the one-second swap
    /// in delay_play lines up with the end of the clip.
    /// </summary>
    void play_click_anim()
    {
        Invoke("delay_play", 1f);
        menu_ani["menu_anim"].speed = -1;
        menu_ani["menu_anim"].time = menu_ani["menu_anim"].length;
        menu_ani.Play("menu_anim");
    }
    void delay_play()
    {
        menu.SetActive(false);
        store_obj.SetActive(true);
        menu_ani["menu_anim"].speed = 1;
    }

    /// <summary>
    /// Opens the level dialogue with no animation, right after hiding the store. The Store_Manager
    /// then updates the plane accessories. Start also calls this when continuing from a level.
    /// </summary>
    public void select_level_dialogue()
    {
        click_sound();
        store_obj.SetActive(false);
        levelsDialogue.SetActive(true);
        Store_Manager.instance.active_plane_acessaries();
    }

    /// <summary>
    /// The extra panel has no animation. Cancel_more and the back key both close it.
    /// </summary>
    public void OnClick_More()
    {
        More_obj.SetActive(true);
    }

    public void Cancel_more()
    {
        More_obj.SetActive(false);
    }

    public void more_Link()
    {
        click_sound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    /// <summary>
    /// Passes a title and a store link to SocialNetworks.ShareURL, after the click sound.
    /// </summary>
    public void share()
    {
        click_sound();
        SocialNetworks.ShareURL(" Flying AirPlane Simulator", "https://play.google.com/store/apps/details?id=com.flying.airplane.simulator");
    }

    public void fbShare()
    {
        click_sound();
        Application.OpenURL("https://www.facebook.com/examplestudio/?fref=ts");
    }

    /// <summary>
    /// Opens settings at once with no animation. Closing goes through back_2_menu, which plays the
    /// settings clip in reverse.
    /// </summary>
    public void setting()
    {
        click_sound();
        menu.SetActive(false);
        settingDialogue.SetActive(true);
        showAdmobBanner();
    }

    /// <summary>
    /// Uses the same reversed menu clip as play, but leaves isPlay false and switches to the store
    /// background sprite, which play does not change. The store appears at 1 s and the slider
    /// container at 2.01 s.
    /// </summary>
    public void store_View()
    {
        click_sound();
        isPlay = false;
        play_click_anim();
        bg_Store_Sprite.SetActive(true);
        bg_Menu_Sprite.SetActive(false);
        Store_Manager.instance.plane_price_refresh();
        Invoke("activate_container_Slider", 2.01f);
    }

    /// <summary>
    /// Settings back button. It clears isEscape so the next back key counts as a first press,
    /// reverses the settings clip, shows the static plane again and sets isPlay false.
    /// </summary>
    public void backToMenu()
    {
        click_sound();
        isEscape = false;
        back_2_menu();
        static_plane.SetActive(true);
        isPlay = false;
    }
    void back_2_menu()
    {
        setting_ani["setting_anim 1"].speed = -1;
        setting_ani["setting_anim 1"].time = setting_ani["setting_anim 1"].length;
        setting_ani.Play("setting_anim 1");
        Invoke("back_2_menu_anim", 1f);
    }
    /// <summary>
    /// Also hides the level dialogue, so this callback closes either of the two panels.
    /// </summary>
    void back_2_menu_anim()
    {
        menu.SetActive(true);
        levelsDialogue.SetActive(false);
        settingDialogue.SetActive(false);
        setting_ani["setting_anim 1"].speed = 1;
    }

    /// <summary>
    /// Level dialogue back button. level_2_menu_activation then shows the store after one second
    /// rather than the main menu, and the static plane is shown again at once.
    /// </summary>
    public void levelToMenu()
    {
        click_sound();
        isEscape = false;
        level_2_menu();
        static_plane.SetActive(true);
        isPlay = false;
    }
    void level_2_menu()
    {
        level_ani["levels_anim"].speed = -1;
        level_ani["levels_anim"].time = level_ani["levels_anim"].length;
        level_ani.Play("levels_anim");
        Invoke("level_2_menu_activation", 1f);
    }
    void level_2_menu_activation()
    {
        levelsDialogue.SetActive(false);
        store_obj.SetActive(true);
        level_ani["levels_anim"].speed = 1;
    }

    // back button from store
    public void storeToMenu()
    {
        click_sound();
        storeToMenu_anim_play();
        bg_Store_Sprite.SetActive(false);
        bg_Menu_Sprite.SetActive(true);
        static_plane.SetActive(true);
        Store_Manager.instance.enable_plane_OnBack();
        isPlay = false;
    }
    void storeToMenu_anim_play()
    {
        Invoke("store_2_menu", 1f);
        store_ani["store_anim"].speed = -1;
        store_ani["store_anim"].time = store_ani["store_anim"].length;
        store_ani.Play("store_anim");
    }
    void store_2_menu()
    {
        store_obj.SetActive(false);
        menu.SetActive(true);
        store_ani["store_anim"].speed = 1;
    }

    /// <summary>
    /// Clears isEscape before closing, so the next back key press is treated as a first press and
    /// opens the quit dialogue again.
    /// </summary>
    public void noButton()
    {
        click_sound();
        isEscape = false;
        play_quit();
    }


    /// <summary>
    /// Application.Quit closes the player in built apps and has no effect in the Editor.
    /// </summary>
    public void yesButton()
    {
        click_sound();
        Application.Quit();
    }


    /// <summary>
    /// Looks up the object named SliderMgr on every call. GameObject.Find returns null when no
    /// active object has that name, and the chained GetComponent would then throw.
    /// </summary>
    public void startLevel()
    {       
        GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(1);
    }

    /// <summary>
    /// Flips only the local flag and the two toggle objects. It leaves MyAudioSettings and
    /// PlaySound unchanged, unlike MenuSound_click.
    /// </summary>
    public void sound()
    {
        isSound = !isSound;
        if (isSound)
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
        }
        else
        {
            soundOff.SetActive(true);
            soundOn.SetActive(false);
        }
    }

    public void music()
    {
        isMusic = !isMusic;
        if (isMusic)
        {
            musicOff.SetActive(false);
            musicOn.SetActive(true);
        }
        else
        {
            musicOff.SetActive(true);
            musicOn.SetActive(false);
        }
    }

    /// <summary>
    /// When status is true, the On toggle shows and 0 is written to soundEffects before
    /// ToggleSaveSoundEffectsSettings is called. When status is false, 1 is written first. In both
    /// cases the method's return value is stored back, and PlaySound then rechecks the plane and
    /// flight sounds.
    /// </summary>
    public void MenuSound_click(bool status)
    {
        soundOff.SetActive(!status);
        soundOn.SetActive(status);
        if (status)
        {
            MyAudioSettings.soundEffects = 0;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
        }
        else
        {
            MyAudioSettings.soundEffects = 1;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
        }

        PlaySound.instance.PlaneSoundCheck();
        PlaySound.instance.flySoundCheck();
    }

    /// <summary>
    /// Same pattern as MenuSound_click for background music: status true writes 0 and status false
    /// writes 1 before ToggleSaveBackgroundSoundSettings, then PlaySound rechecks the music.
    /// </summary>
    public void MenuMusic_click(bool status)
    {
        musicOff.SetActive(!status);
        musicOn.SetActive(status);
        if (status)
        {
            MyAudioSettings.background = 0;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }
        else
        {
            MyAudioSettings.background = 1;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }

        PlaySound.instance.BgMusicCheck();
    }

    #region New Level Selection Dialogue Functions
  
    /// <summary>
    /// Every level button follows the same order: set level_number, show it, update the button
    /// panel and price, restart the objective typing, then enable start only if level_unlocked
    /// reaches the level.
    /// </summary>
    public void level1_Button()
    {
        level_number = 1;
        level_Number_Text.text = level_number + string.Empty;
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        // Ends the previous typing run so two objectives never type at once. StopAllCoroutines
        // stops every coroutine on this component, not only print_text.
        StopAllCoroutines();
        StartCoroutine(print_text());
        if (level_unlocked >= 1)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }
        click_sound();
    }

    /// <summary>
    /// Example: with level_unlocked 1, pressing this shows start_disable and hides start, while
    /// level 2's objective still types.
    /// </summary>
    public void level2_Button()
    {
        level_number = 2;
        level_Number_Text.text = level_number + string.Empty;
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopAllCoroutines();
        StartCoroutine(print_text());
        if (level_unlocked >= 2)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }
        click_sound();
    }
    public void level3_Button()
    {
        level_number = 3;
        level_Number_Text.text = level_number + string.Empty;
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopAllCoroutines();
        StartCoroutine(print_text());
        if (level_unlocked >= 3)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
            // Reaching level 3 also clears the first lock overlay.
            locked_level1.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }
        click_sound();
    }
    public void level4_Button()
    {
        level_number = 4;
        level_Number_Text.text = level_number + string.Empty;
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopAllCoroutines();
        StartCoroutine(print_text());
        if (level_unlocked >= 4)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }
        click_sound();
    }

    public void level5_Button()
    {
        level_number = 5;
        level_Number_Text.text = level_number + string.Empty;
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopAllCoroutines();
        StartCoroutine(print_text());
        if (level_unlocked >= 5)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }
        click_sound();
    }
    public void level6_Button()
    {
        level_number = 6;
        level_Number_Text.text = level_number + string.Empty;
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopAllCoroutines();
        StartCoroutine(print_text());
        if (level_unlocked >= 6)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
            // Reaching level 6 also clears the second lock overlay.
            locked_level2.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }
        click_sound();
    }

    public void level7_Button()
    {
        level_number = 7;
        level_Number_Text.text = level_number + string.Empty;
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopAllCoroutines();
        StartCoroutine(print_text());
        if (level_unlocked >= 7)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }
        click_sound();
    }
    public void level8_Button()
    {
        level_number = 8;
        level_Number_Text.text = level_number + string.Empty;
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopAllCoroutines();
        StartCoroutine(print_text());
        // Same rule as the earlier buttons, written as two boolean expressions: start shows when
        // level_unlocked is at least 8, and start_disable shows otherwise.
        start.SetActive(level_unlocked >= 8);
        start_disable.SetActive(level_unlocked < 8);
        click_sound();
    }
    public void level9_Button()
    {
        level_number = 9;
        level_Number_Text.text = level_number + string.Empty;
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopAllCoroutines();
        StartCoroutine(print_text());
        start.SetActive(level_unlocked >= 9);
        start_disable.SetActive(level_unlocked < 9);
        click_sound();
    }

    /// <summary>
    /// Typing coroutine. It empties every mission text, activates the selected level's Text,
    /// disables the others and then appends that level's objective one character at a time.
    /// </summary>
    IEnumerator print_text()
    {
        foreach (Text letters in mission)
        {
            letters.text = string.Empty;
        }

        // Only values 1 to 9 type anything. Each case uses mission[level_number - 1] and
        // obj_text[level_number - 1], so both need an entry for the chosen level.
        switch (level_number)
        {
            case 1:
                mission[0].gameObject.SetActive(true);
                mission[0].enabled = true;

                disable_text();
                // A character is appended only while the level dialogue is active in the
                // hierarchy. A character whose turn comes while the dialogue is hidden is skipped
                // rather than held back, and the loop keeps its pace either way.
                foreach (char letter in obj_text[(level_number - 1)].ToCharArray())
                {
                    // pause if for level dialogue is disabled
                    if (levelsDialogue.activeInHierarchy)
                    {
                        mission[0].text += letter;
                    }
                    // yield return 0 waits one frame, then WaitForSeconds adds letterPause seconds
                    // of scaled time.
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;
            case 2:
                mission[1].gameObject.SetActive(true);
                mission[1].enabled = true;

                disable_text();
                foreach (char letter in obj_text[(level_number - 1)].ToCharArray())
                {
                    // pause if for level dialogue is disabled
                    if (levelsDialogue.activeInHierarchy)
                    {
                        mission[1].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;
            case 3:
                mission[2].gameObject.SetActive(true);
                mission[2].enabled = true;

                disable_text();
                foreach (char letter in obj_text[(level_number - 1)].ToCharArray())
                {
                    // pause if for level dialogue is disabled
                    if (levelsDialogue.activeInHierarchy)
                    {
                        mission[2].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;
            case 4:
                mission[3].gameObject.SetActive(true);
                mission[3].enabled = true;

                disable_text();
                foreach (char letter in obj_text[(level_number - 1)].ToCharArray())
                {
                    // pause if for level dialogue is disabled
                    if (levelsDialogue.activeInHierarchy)
                    {
                        mission[3].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;
            case 5:
                mission[4].gameObject.SetActive(true);
                mission[4].enabled = true;

                disable_text();
                foreach (char letter in obj_text[(level_number - 1)].ToCharArray())
                {
                    // pause if for level dialogue is disabled
                    if (levelsDialogue.activeInHierarchy)
                    {
                        mission[4].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;
            case 6:
                mission[5].gameObject.SetActive(true);
                mission[5].enabled = true;

                disable_text();
                foreach (char letter in obj_text[(level_number - 1)].ToCharArray())
                {
                    // pause if for level dialogue is disabled
                    if (levelsDialogue.activeInHierarchy)
                    {
                        mission[5].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;
            case 7:
                mission[6].gameObject.SetActive(true);
                mission[6].enabled = true;

                disable_text();
                foreach (char letter in obj_text[(level_number - 1)].ToCharArray())
                {
                    // pause if for level dialogue is disabled
                    if (levelsDialogue.activeInHierarchy)
                    {
                        mission[6].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;
            case 8:
                mission[7].gameObject.SetActive(true);
                mission[7].enabled = true;

                disable_text();
                foreach (char letter in obj_text[(level_number - 1)].ToCharArray())
                {
                    // pause if for level dialogue is disabled
                    if (levelsDialogue.activeInHierarchy)
                    {
                        mission[7].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;
            case 9:
                mission[8].gameObject.SetActive(true);
                mission[8].enabled = true;

                disable_text();
                foreach (char letter in obj_text[(level_number - 1)].ToCharArray())
                {
                    // pause if for level dialogue is disabled
                    if (levelsDialogue.activeInHierarchy)
                    {
                        mission[8].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;
        }
    }

    /// <summary>
    /// Turns off the enabled flag of every mission Text except the selected level's. It indexes
    /// mission with level_number - 1, so level_number must be between 1 and 9.
    /// </summary>
    void disable_text()
    {
        foreach(Text obj in mission)
        {
            if(obj != mission[level_number-1])
            {
                obj.enabled = false;
            }
        }
    }

    /// <summary>
    /// Each group of three levels has its own three button slots, so picking a level resets only
    /// its own group and the other groups keep their last state. The price text appears only when
    /// level_played equals the level's index; for example, level_played 2 shows "Level Price :
    /// 20000" on level 3 and empties the text for the other levels.
    /// </summary>
    void level_selection_pannel()
    {
        switch (level_number)
        {
            case 1:
                levels_buttons[0].SetActive(true);
                levels_buttons[1].SetActive(false);
                levels_buttons[2].SetActive(false);
                levels_disable_buttons[0].SetActive(false);
                levels_disable_buttons[1].SetActive(true);
                levels_disable_buttons[2].SetActive(true);
                // Plane images are switched only for level 1; the other cases leave them as they
                // were.
                plane_images[0].SetActive(true);
                plane_images[1].SetActive(false);
                plane_images[2].SetActive(false);
                if (level_played == 0)
                {
                    missions_Text.text = "Level Price : 10000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
            case 2:
                levels_buttons[0].SetActive(false);
                levels_buttons[1].SetActive(true);
                levels_buttons[2].SetActive(false);
                levels_disable_buttons[0].SetActive(true);
                levels_disable_buttons[1].SetActive(false);
                levels_disable_buttons[2].SetActive(true);
                if (level_played == 1)
                {
                    missions_Text.text = "Level Price : 10000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
            case 3:
                levels_buttons[0].SetActive(false);
                levels_buttons[1].SetActive(false);
                levels_buttons[2].SetActive(true);
                levels_disable_buttons[0].SetActive(true);
                levels_disable_buttons[1].SetActive(true);
                levels_disable_buttons[2].SetActive(false);
                if (level_played == 2)
                {
                    missions_Text.text = "Level Price : 20000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
            case 4:
                levels_buttons[3].SetActive(true);
                levels_buttons[4].SetActive(false);
                levels_buttons[5].SetActive(false);
                levels_disable_buttons[3].SetActive(false);
                levels_disable_buttons[4].SetActive(true);
                levels_disable_buttons[5].SetActive(true);
                if (level_played == 3)
                {
                    missions_Text.text = "Level Price : 30000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
            case 5:
                levels_buttons[3].SetActive(false);
                levels_buttons[4].SetActive(true);
                levels_buttons[5].SetActive(false);
                levels_disable_buttons[3].SetActive(true);
                levels_disable_buttons[4].SetActive(false);
                levels_disable_buttons[5].SetActive(true);
                if (level_played == 4)
                {
                    missions_Text.text = "Level Price : 40000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
            case 6:
                levels_buttons[3].SetActive(false);
                levels_buttons[4].SetActive(false);
                levels_buttons[5].SetActive(true);
                levels_disable_buttons[3].SetActive(true);
                levels_disable_buttons[4].SetActive(true);
                levels_disable_buttons[5].SetActive(false);
                if (level_played == 5)
                {
                    missions_Text.text = "Level Price : 50000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
            case 7:
                levels_buttons[6].SetActive(true);
                levels_buttons[7].SetActive(false);
                levels_buttons[8].SetActive(false);
                levels_disable_buttons[6].SetActive(false);
                levels_disable_buttons[7].SetActive(true);
                levels_disable_buttons[8].SetActive(true);
                if (level_played == 6)
                {
                    missions_Text.text = "Level Price : 70000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
            case 8:
                levels_buttons[6].SetActive(false);
                levels_buttons[7].SetActive(true);
                levels_buttons[8].SetActive(false);
                levels_disable_buttons[6].SetActive(true);
                levels_disable_buttons[7].SetActive(false);
                levels_disable_buttons[8].SetActive(true);
                if (level_played == 7)
                {
                    missions_Text.text = "Level Price : 90000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
            case 9:
                levels_buttons[6].SetActive(false);
                levels_buttons[7].SetActive(false);
                levels_buttons[8].SetActive(true);
                levels_disable_buttons[6].SetActive(true);
                levels_disable_buttons[7].SetActive(true);
                levels_disable_buttons[8].SetActive(false);
                if (level_played == 8)
                {
                    missions_Text.text = "Level Price : 110000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
        }
    }

    /// <summary>
    /// Charges nothing here; it only checks the balance. The price applies only when level_played
    /// equals the level's index (level_number - 1); any other level loads at once. The
    /// "health_Index" thresholds for levels 3, 4, 5, 6, 7, 8 and 9 are 20000, 30000, 40000, 50000,
    /// 70000, 90000 and 110000, the prices shown by level_selection_pannel.
    /// </summary>
    public void load_level()
    {
        switch (level_number)
        {
            case 1:
                if(level_played == 0)
                {
                    if(PlayerPrefs.GetInt("health_Index") >= 10000)
                    {
                        activate_loading();
                        // The two-second Invoke lets the loading object appear before the
                        // synchronous scene load blocks the frame.
                        Invoke("level1", 2f);
                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("level1", 2f);
                }
                break;
            case 2:
                if (level_played == 1)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 10000)
                    {
                        activate_loading();
                        Invoke("level2", 2f);
                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("level2", 2f);
                }
                break;
            // Example: with level_played 2 and a health_Index of 15000, ad_life_dialogue opens.
            // With 20000 or more, the loading screen shows and Level3 loads two seconds later.
            case 3:
                if (level_played == 2)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 20000)
                    {
                        activate_loading();
                        Invoke("level3", 2f);
                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("level3", 2f);
                }
                break;
            case 4:
                if (level_played == 3)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 30000)
                    {
                        activate_loading();
                        Invoke("level4", 2f);
                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("level4", 2f);
                }
                break;
            case 5:
                if (level_played == 4)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 40000)
                    {
                        activate_loading();
                        Invoke("level5", 2f);
                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("level5", 2f);
                }
                break;
            case 6:
                if (level_played == 5)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 50000)
                    {
                        activate_loading();
                        Invoke("level6", 2f);
                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("level6", 2f);
                }
                break;
            case 7:
                if (level_played == 6)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 70000)
                    {
                        activate_loading();
                        Invoke("level7", 2f);
                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("level7", 2f);
                }
                break;
            case 8:
                if (level_played == 7)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 90000)
                    {
                        activate_loading();
                        Invoke("level8", 2f);
                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("level8", 2f);
                }
                break;
            case 9:
                if (level_played == 8)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 110000)
                    {
                        activate_loading();
                        Invoke("level9", 2f);
                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("level9", 2f);
                }
                break;
        }
        // The click sound plays after the switch, whether a level loads or the dialogue opens.
        click_sound();
    }
    void activate_loading()
    {
        loading.SetActive(true);
    }
    /// <summary>
    /// Application.LoadLevel loads the scene by name, so each LevelN scene must be in the build's
    /// scene list.
    /// </summary>
    public void level1()
    {
        Application.LoadLevel("Level1");
    }
    public void level2()
    {
        Application.LoadLevel("Level2");
    }
    public void level3()
    {
        Application.LoadLevel("Level3");
    }
    public void level4()
    {
        Application.LoadLevel("Level4");
    }
    public void level5()
    {
        Application.LoadLevel("Level5");
    }
    public void level6()
    {
        Application.LoadLevel("Level6");
    }
    public void level7()
    {
        Application.LoadLevel("Level7");
    }
    public void level8()
    {
        Application.LoadLevel("Level8");
    }
    public void level9()
    {
        Application.LoadLevel("Level9");
    }
    #endregion

    /// <summary>
    /// Every button sound goes through the PlaySound singleton, so PlaySound.instance must exist in
    /// this scene before any button is pressed.
    /// </summary>
    void click_sound()
    {
        PlaySound.instance.PlayButtonSound();
    }
}
