/*
 * Covers the splash and menu scenes: each test restarts a scene through Play, calls Menu_Manager
 * handlers or presses escape, then reads which dialogue objects are active, the prefs written and
 * the event log. Screen swaps complete only after a reverse animation, so most steps wait 1.1 s
 * before checking. Some waits sit just either side of a timer, such as the splash's six seconds or
 * the two-second level load, so shortening them changes the result.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void splash_loads_the_menu_after_six_seconds_and_goes()
    {
        // The splash holds for six seconds: it is still Splash at 5.9 s and Menu by 6.1 s, and the
        // splash object is gone.
        Play.start("Splash");
        Play.wait(5.9f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Play.wait(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Splash"));
    }

    [Fact]
    public void menu_opens_with_seeded_prefs_settings_icons_and_banner()
    {
        // The seed turns effects off before the first frame, and that decides the sound icons.
        Play.start("Menu", () => MyAudioSettings.soundEffects = 0);
        var menu = Play.script<Menu_Manager>();
        // On fresh prefs the menu writes AdStatus true, level 1 unlocked and no level played.
        Assert.Equal("true", PlayerPrefs.GetString("AdStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("level_Unlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("level_played"));
        Assert.True(menu.soundOff.activeSelf && !menu.soundOn.activeSelf && menu.musicOn.activeSelf && !menu.musicOff.activeSelf);
        // With only level 1 unlocked both lock overlays show; the level slider appears after about
        // a second.
        Assert.True(menu.locked_level1.activeSelf && menu.locked_level2.activeSelf);
        Assert.True(menu.menu.activeSelf && !menu.store_obj.activeSelf && !menu.levelsDialogue.activeSelf);
        Assert.Equal(1, Play.count("ad: banner shown"));
        Play.wait(1.1f);
        Assert.True(menu.container_Slider.activeSelf);

        // Unlocking level 2 hides both overlays; isLevel_Continue opens the levels dialogue
        // directly and is then cleared.
        Play.start("Menu", () =>
        {
            PlayerPrefs.SetInt("level_Unlocked", 2);
            Game_Manager.isLevel_Continue = true;
        });
        menu = Play.script<Menu_Manager>();
        Assert.False(menu.locked_level1.activeSelf || menu.locked_level2.activeSelf);
        Assert.True(menu.levelsDialogue.activeSelf && !menu.menu.activeSelf);
        Assert.False(Game_Manager.isLevel_Continue);
    }

    [Fact]
    public void menu_screens_swap_after_their_reverse_animation()
    {
        Play.start("Menu");
        var menu = Play.script<Menu_Manager>();
        // play switches to the store only after its reverse animation, between 0.9 and 1.1 s, and
        // shows one interstitial.
        menu.play();
        Play.wait(0.9f);
        Assert.True(menu.menu.activeSelf);
        Play.wait(0.2f);
        Assert.True(menu.store_obj.activeSelf && !menu.menu.activeSelf);
        Assert.Equal(1, Play.count("ad: admob interstitial shown"));

        // The levels dialogue opens without a wait and shows plane 0, since Play reset
        // plane_number; leaving it returns to the store, not the menu.
        menu.select_level_dialogue();
        var store = Store_Manager.instance;
        Assert.True(menu.levelsDialogue.activeSelf && !menu.store_obj.activeSelf);
        Assert.True(store.planes[0].activeSelf && !store.planes[1].activeSelf);
        menu.levelToMenu();
        Play.wait(1.1f);
        Assert.True(menu.store_obj.activeSelf && !menu.levelsDialogue.activeSelf);
        menu.storeToMenu();
        Play.wait(1.1f);
        Assert.True(menu.menu.activeSelf && !menu.store_obj.activeSelf && menu.bg_Menu_Sprite.activeSelf);
        menu.store_View();
        Play.wait(1.1f);
        Assert.True(menu.store_obj.activeSelf && menu.bg_Store_Sprite.activeSelf && !menu.bg_Menu_Sprite.activeSelf);
        menu.storeToMenu();
        Play.wait(1.1f);
        // setting and the More dialogue open and close at once, while backToMenu needs the 1.1 s.
        menu.setting();
        Assert.True(menu.settingDialogue.activeSelf && !menu.menu.activeSelf);
        menu.backToMenu();
        Play.wait(1.1f);
        Assert.True(menu.menu.activeSelf && !menu.settingDialogue.activeSelf);
        menu.OnClick_More();
        Assert.True(menu.More_obj.activeSelf);
        menu.Cancel_more();
        Assert.False(menu.More_obj.activeSelf);
    }

    [Fact]
    public void back_key_walks_the_menu_states_and_the_quit_dialogue()
    {
        Play.start("Menu");
        var menu = Play.script<Menu_Manager>();
        // The first escape opens the quit dialogue; a press 1.1 s later leaves it open, and the
        // next, 1.1 s after that, returns to the menu, so later presses each wait an extra second
        // first.
        Play.escape();
        Play.wait(1.1f);
        Assert.True(menu.quitDialogue.activeSelf && !menu.menu.activeSelf);
        Play.escape();
        Play.wait(1.1f);
        Assert.True(menu.quitDialogue.activeSelf);
        Play.escape();
        Play.wait(1.1f);
        Assert.True(menu.menu.activeSelf && !menu.quitDialogue.activeSelf);

        Play.wait(1);
        Play.escape();
        Play.wait(1.1f);
        menu.noButton();
        Play.wait(1.1f);
        Assert.True(menu.menu.activeSelf && !menu.quitDialogue.activeSelf);

        menu.play();
        Play.wait(2.1f);
        menu.select_level_dialogue();
        // Escape steps back one screen at a time: levels to store, store to menu, settings to
        // menu, and it closes More at once.
        Play.escape();
        Play.wait(1.1f);
        Assert.True(menu.store_obj.activeSelf && !menu.levelsDialogue.activeSelf);
        Play.wait(1);
        Play.escape();
        Play.wait(1.1f);
        Assert.True(menu.menu.activeSelf && !menu.store_obj.activeSelf);
        menu.setting();
        Play.wait(1);
        Play.escape();
        Play.wait(1.1f);
        Assert.True(menu.menu.activeSelf && !menu.settingDialogue.activeSelf);
        menu.OnClick_More();
        Play.wait(1);
        Play.escape();
        Assert.False(menu.More_obj.activeSelf);
        Play.wait(2.1f);
        Play.escape();
        Play.wait(1.1f);
        Assert.True(menu.quitDialogue.activeSelf && !menu.menu.activeSelf);

        // yesButton sets the engine's quit flag and logs one quit line.
        menu.yesButton();
        Assert.True(Engine.has_quit);
        Assert.Equal(1, Play.count("quit: the game closes"));
    }

    [Fact]
    public void links_open_their_pages_and_share_goes_to_the_share_sheet()
    {
        Play.start("Menu");
        var menu = Play.script<Menu_Manager>();
        // Each handler leaves one url or share line in the log; the level's fbShare opens the same
        // page as the menu's.
        menu.more_Link();
        menu.fbShare();
        menu.share();
        Assert.Contains("url: https://play.google.com/store/apps/developer?id=Example+Studio", Play.log);
        Assert.Contains("url: https://www.facebook.com/examplestudio/?fref=ts", Play.log);
        Assert.Contains("share: Flying AirPlane Simulator https://play.google.com/store/apps/details?id=com.flying.airplane.simulator", Play.log);
        Play.level(2).fbShare();
        Assert.Contains("url: https://www.facebook.com/examplestudio/?fref=ts", Play.log);
    }

    [Fact]
    public void sound_and_music_toggles_save_the_settings_and_follow_the_loops()
    {
        Play.start("Menu");
        var menu = Play.script<Menu_Manager>();
        Play.wait(0.2f);
        // Turning effects off updates the icons, the setting and the SFX pref, and pauses the
        // flight loop once.
        menu.MenuSound_click(false);
        Assert.True(menu.soundOff.activeSelf && !menu.soundOn.activeSelf);
        Assert.Equal(0, MyAudioSettings.soundEffects);
        Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
        Assert.Equal(1, Play.count("loop: FlyAudioSources[0] paused"));
        // Two on-clicks in a row leave the setting and pref at 1; the plane loop's start count is
        // two by then.
        menu.MenuSound_click(true);
        menu.MenuSound_click(true);
        Assert.Equal(1, MyAudioSettings.soundEffects);
        Assert.Equal(1, PlayerPrefs.GetInt("SFX"));
        Assert.Equal(2, Play.count("loop: PlaneAudioSources[0] started"));

        // Music off writes BackgroundSound 0 and pauses the background loop once.
        menu.MenuMusic_click(false);
        Assert.True(menu.musicOff.activeSelf && !menu.musicOn.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("BackgroundSound"));
        Assert.Equal(1, Play.count("loop: awakeAudioSources[0] paused"));

        // sound and music show both off icons, while soundEffects stays 1 and background stays at
        // the 0 set above.
        menu.sound();
        menu.music();
        Assert.True(menu.soundOff.activeSelf && menu.musicOff.activeSelf);
        Assert.Equal(1, MyAudioSettings.soundEffects);
        Assert.Equal(0, MyAudioSettings.background);
    }

    [Fact]
    public void level_button_shows_its_group_price_lock_and_types_its_objective()
    {
        Play.start("Menu", () =>
        {
            PlayerPrefs.SetInt("level_played", 3);
            PlayerPrefs.SetInt("level_Unlocked", 3);
        });
        var menu = Play.script<Menu_Manager>();
        menu.select_level_dialogue();
        // Level 4 shows levels_buttons[3] and levels_disable_buttons[4], a price of 30000, and a
        // disabled Start.
        menu.level4_Button();
        Assert.True(menu.levels_buttons[3].activeSelf && !menu.levels_buttons[4].activeSelf && !menu.levels_buttons[5].activeSelf);
        Assert.True(menu.levels_disable_buttons[4].activeSelf && !menu.levels_disable_buttons[3].activeSelf);
        Assert.Equal("Level Price : 30000", menu.missions_Text.text);
        Assert.True(menu.start_disable.activeSelf && !menu.start.activeSelf);
        // The objective is typed out: only "O" at first and the full text after 3 s, with
        // mission[0] disabled.
        Assert.Equal("O", menu.mission[3].text);
        Play.wait(3);
        Assert.Equal("Objective 4", menu.mission[3].text);
        Assert.False(menu.mission[0].enabled);

        // Level 5 shows no price, and level 8 leaves Start disabled.
        menu.level5_Button();
        Assert.Equal(string.Empty, menu.missions_Text.text);
        menu.level8_Button();
        Assert.True(menu.start_disable.activeSelf && !menu.start.activeSelf);
    }

    [Fact]
    public void start_loads_the_chosen_level_two_seconds_after_the_loading_screen()
    {
        Play.start("Menu", () =>
        {
            PlayerPrefs.SetInt("level_played", 1);
            PlayerPrefs.SetInt("health_Index", 10000);
        });
        var menu = Play.script<Menu_Manager>();
        // With 10000 cash level 2 passes; the scene changes between 1.9 and 2.1 s after
        // load_level.
        menu.level2_Button();
        menu.load_level();
        Assert.True(menu.loading.activeSelf);
        Play.wait(1.9f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Play.wait(0.2f);
        Assert.Equal("Level2", Application.loadedLevelName);

        Play.start("Menu");
        // startLevel with no level chosen loads Level1 within a frame, with loading_Slider
        // present.
        Play.script<Menu_Manager>().startLevel();
        Assert.True(GameObject.Find("loading_Slider"));
        Play.wait(0.1f);
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void menu_gate_asks_for_cash_only_at_the_priced_step()
    {
        Play.start("Menu", () =>
        {
            PlayerPrefs.SetInt("level_played", 1);
            PlayerPrefs.SetInt("health_Index", 9999);
        });
        var menu = Play.script<Menu_Manager>();
        // At 9999, one short of the 10000 that passed above, level 2 shows the cash dialogue
        // instead of loading; level 3 loads with the same cash.
        menu.level2_Button();
        menu.load_level();
        Play.wait(3);
        Assert.True(menu.ad_life_dialogue.activeSelf && !menu.loading.activeSelf);
        Assert.Equal("Menu", Application.loadedLevelName);

        menu.level3_Button();
        menu.load_level();
        Play.wait(2.1f);
        Assert.Equal("Level3", Application.loadedLevelName);
    }

    [Fact]
    public void video_reward_and_bundles_credit_once_and_bundles_two_and_three_end_ads()
    {
        Play.start("Menu", () => PlayerPrefs.SetInt("health_Index", 500));
        // Each flag is read within a frame and cleared; the video adds 10000 to 500, and the store
        // text follows.
        AdsManager.coin_on_videoad = true;
        Play.wait(0.1f);
        Assert.Equal(10500, PlayerPrefs.GetInt("health_Index"));
        Assert.Equal("CASH: 10500", Store_Manager.instance.cash_Text.text);
        Assert.False(AdsManager.coin_on_videoad);

        // Trace of p_Cash: bundle1 adds 30000, bundle3 200000 to reach 230000, and bundle2 80000
        // to reach 310000; AdStatus is put back to true so that bundle2 is seen ending ads on its
        // own.
        InappPurchases.inapp_bundle1 = true;
        Play.wait(0.1f);
        Assert.Equal(30000, PlayerPrefs.GetInt("p_Cash"));
        Assert.Equal("true", PlayerPrefs.GetString("AdStatus"));
        InappPurchases.inapp_bundle3 = true;
        Play.wait(0.1f);
        Assert.Equal(230000, PlayerPrefs.GetInt("p_Cash"));
        Assert.Equal("false", PlayerPrefs.GetString("AdStatus"));
        PlayerPrefs.SetString("AdStatus", "true");
        InappPurchases.inapp_bundle2 = true;
        Play.wait(0.1f);
        Assert.Equal(310000, PlayerPrefs.GetInt("p_Cash"));
        Assert.Equal("false", PlayerPrefs.GetString("AdStatus"));
        // The banner is hidden once, and the one banner shown is the menu's opening one, since
        // setting shows none while AdStatus is false.
        Assert.Equal(1, Play.count("ad: banner hidden"));
        Play.script<Menu_Manager>().setting();
        Play.wait(0.1f);
        Assert.Equal(1, Play.count("ad: banner shown"));
    }
}
