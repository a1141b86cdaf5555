/*
 * Drives the level scenes through Play, which restarts a scene with its statics reset and prefs
 * seeded, advances time with wait, and reads results from the Game_Manager and the event log.
 * Tests set static flags such as Game_Manager.isComplete, isFailed or
 * destroy_this.CheckPoint_counter directly and then wait for the manager to react, so the order of
 * seed, flag and wait steps matters. Log line counts check that a sound, ad or scene load happened
 * exactly the stated number of times.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The aircraft's flight script as far as these tests need it: it counts the out-of-fuel message.
public class Aircraft : MonoBehaviour
{
    public int fuel_ends;

    /// <summary>
    /// Nothing in these files calls it, so the count rises only when the game invokes the method by
    /// name on the player object it is attached to.
    /// </summary>
    void fuel_end_force()
    {
        fuel_ends++;
    }
}

public class LevelTests
{
    [Fact]
    public void level_opens_with_the_chosen_plane_and_its_hud_after_the_cash_gate()
    {
        // The seed runs after Play resets the statics, so the scene's first frame sees plane 2,
        // level_played 1 and 15000 cash.
        Play.start("Level3", () =>
        {
            Store_Manager.plane_number = 2;
            PlayerPrefs.SetInt("level_played", 1);
            PlayerPrefs.SetInt("health_Index", 15000);
        });
        var game = Play.script<Game_Manager>();
        Assert.True(game.Player_Collection[2].GetComponent<HeliController>().enabled);
        Assert.False(game.Player_Collection[0].GetComponent<HeliController>().enabled);
        Assert.False(game.pauseDialogue.activeSelf || game.completeDialogue.activeSelf || game.failedDialogue.activeSelf);
        // Entering raises level_played from 1 to 2, and 15000 cash passes the gate without being
        // spent.
        Assert.Equal(2, PlayerPrefs.GetInt("level_played"));
        Assert.Equal(15000, PlayerPrefs.GetInt("health_Index"));
        // Waits add up: the HUD is still hidden at 0.4 s and shown by 0.6 s; the camera looks at
        // the plane at 2.8 s and follows it by 3.1 s.
        Play.wait(0.4f);
        Assert.False(game.gamePlay.activeSelf);
        Play.wait(0.2f);
        Assert.True(game.gamePlay.activeSelf && game.joyStick.activeSelf);
        Assert.Equal("CASH: 15000", game.life_Health.text);
        Assert.Equal("3", game.current_level_text.text);
        Play.wait(2.2f);
        Assert.True(game.Camera_Start_anim.GetComponent<SmoothLookAt>().enabled);
        Play.wait(0.3f);
        Assert.False(game.Camera_Start_anim.GetComponent<SmoothLookAt>().enabled);
        Assert.True(game.Camera_Start_anim.GetComponent<SmoothFollow>().enabled);
    }

    [Fact]
    public void level_cash_gate_checks_only_the_first_entry_and_not_level_one()
    {
        // Level4 with level_played 2 asks for 20000: with 19999 the level is still idle a second
        // later and level_played is not raised.
        var game = Play.level(4, 2, 19999);
        Play.wait(1);
        Assert.False(game.isPlaying || game.gamePlay.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("level_played"));

        // One more unit passes the gate, and entering raises level_played to 3.
        Assert.True(Play.level(4, 2, 20000).isPlaying);
        Assert.Equal(3, PlayerPrefs.GetInt("level_played"));

        // With level_played already 5 the gate is skipped, zero cash still plays, and the counter
        // stays at 5.
        Assert.True(Play.level(4, 5, 0).isPlaying);
        Assert.Equal(5, PlayerPrefs.GetInt("level_played"));

        // Level1 has no gate at all.
        game = Play.level(1, 0, 0);
        Play.wait(1);
        Assert.True(game.isPlaying && game.gamePlay.activeSelf);
        Assert.Equal("CASH: 0", game.life_Health.text);
    }

    [Fact]
    public void seagull_level_hands_the_view_over_and_demo_level_hints_the_throttle()
    {
        // In Level9 the seagull takes the view by 2.1 s with the main camera and HUD off, and time
        // runs at half speed by 4.6 s.
        var game = Play.level(9);
        Play.wait(2.1f);
        Assert.True(game.segull.activeSelf);
        Assert.False(game.main_Camera.enabled || game.gamePlay.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Play.wait(2.5f);
        Assert.Equal(0.5f, Time.timeScale);

        game = Play.level(1);
        Play.wait(2);
        // Level1 shows the throttle hint by 2 s; moving the slider to 0.6 removes it within 0.3 s
        // and records Demo as 1.
        Assert.True(game.hand.activeSelf && game.handle_anim.activeSelf);
        game.throtle_Slider.GetComponent<Slider>().value = 0.6f;
        Play.wait(0.3f);
        Assert.False(game.hand.activeSelf || game.handle_anim.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Demo"));
    }

    [Fact]
    public void fuel_drains_alerts_once_and_the_video_refills_half_the_gauge()
    {
        var game = Play.level(2);
        // These two settings let the fuel drain from the start of the run.
        game.throtle_Slider.GetComponent<Slider>().value = 1;
        HeliController.islanded_Success = true;
        Play.wait(5.1f);
        // At 5.1 s fuel[10] is lit and fuel[9] is not; by 50.1 s the gauge is at fuel[2] and the
        // alert and its warning loop have come on, the loop exactly once.
        Assert.True(game.fuel[10].activeSelf && !game.fuel[9].activeSelf);
        Play.wait(45);
        Assert.True(game.alert_fuel.activeSelf && game.fuel[2].activeSelf);
        Assert.Equal(1, Play.count("loop: fuel_audio unmuted"));
        // While the alert is up, the gauge holds at fuel[2] for ten seconds.
        Play.wait(10);
        Assert.True(game.fuel[2].activeSelf && !game.fuel[1].activeSelf);

        game.Bonus_fuel();
        Assert.Equal(1, Play.count("ad: video shown"));
        // The manager reacts to fuel_on_videoad within a frame: it closes the alert and clears the
        // flag without unmuting the warning again, and five seconds later fuel[4] is lit.
        AdsManager.fuel_on_videoad = true;
        Play.wait(0.1f);
        Assert.False(game.alert_fuel.activeSelf || AdsManager.fuel_on_videoad);
        Assert.Equal(1, Play.count("loop: fuel_audio unmuted"));
        Play.wait(5);
        Assert.True(game.fuel[4].activeSelf);

        game.inapp_fuel();
        Assert.Contains("purchase: inapp_Fuel refused, unpaid", Play.log);
    }

    [Fact]
    public void declining_the_fuel_bonus_resumes_the_gauge_down_to_empty()
    {
        // fuel_alert returns at 50.1 s with the alert showing; the Aircraft is added before
        // declining so that it can count the out-of-fuel calls.
        var game = Play.fuel_alert();
        var aircraft = game.player.AddComponent<Aircraft>();
        // Declining shows the fuel counter for about two seconds before the gauge resumes, and the
        // alert does not come back.
        game.close_fuel_bonus();
        Assert.True(game.fuel_Counter_bg.activeSelf && !game.alert_fuel.activeSelf);
        Play.wait(2.1f);
        Assert.False(game.fuel_Counter_bg.activeSelf);
        Play.wait(5);
        Assert.True(game.fuel[1].activeSelf && !game.alert_fuel.activeSelf);
        Play.wait(10);
        Assert.NotEqual(0, aircraft.fuel_ends);

        // Failing after running dry gives fuel_end_text as the reason, not Wrong_Landing.
        destroy_this.CheckPoint_counter = 6;
        Game_Manager.isFailed = true;
        Play.wait(0.1f);
        Assert.True(game.fuel_end_text.activeSelf && !game.Wrong_Landing.activeSelf);
    }

    [Fact]
    public void escape_on_the_fuel_alert_closes_it_instead_of_pausing()
    {
        // The first escape closes the alert with time running; an escape right after does not
        // pause, and only one 2.1 s later opens the pause dialogue and stops time.
        var game = Play.fuel_alert();
        Play.escape();
        Assert.False(game.alert_fuel.activeSelf || game.pauseDialogue.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Play.escape();
        Assert.False(game.pauseDialogue.activeSelf);
        Play.wait(2.1f);
        Play.escape();
        Assert.True(game.pauseDialogue.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void pause_stops_time_and_swaps_the_hud_for_the_pause_dialogue()
    {
        // With AdStatus true, pausing shows one video ad and pauses the flight loop once; by the
        // resume, the loop's start count is two.
        var game = Play.level(2);
        Play.wait(1);
        Play.escape();
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.pauseDialogue.activeSelf && !game.gamePlay.activeSelf && !game.joyStick.activeSelf);
        Assert.Equal(1, Play.count("ad: video shown"));
        Assert.Equal(1, Play.count("loop: FlyAudioSources[0] paused"));
        Play.escape();
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.gamePlay.activeSelf && game.joyStick.activeSelf && !game.pauseDialogue.activeSelf);
        Assert.Equal(2, Play.count("loop: FlyAudioSources[0] started"));

        game.onPauseClick();
        Assert.True(game.pauseDialogue.activeSelf);
        Assert.Equal(0, Time.timeScale);
        game.onResumeClick();
        Assert.True(game.gamePlay.activeSelf && !game.pauseDialogue.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Once the mission is complete, escape no longer pauses.
        Game_Manager.isComplete = true;
        Play.wait(0.1f);
        Play.escape();
        Assert.False(game.pauseDialogue.activeSelf);
    }

    [Fact]
    public void mission_complete_rewards_once_and_unlocks_the_next_level()
    {
        // Trace: 4 pickups light every star; 50000 cash plus a 20000 reward is 70000, score 1000
        // plus 10000 is 11000 in p_Cash, and finishing level 3 unlocks level 4.
        var game = Play.level(3, cash: 50000);
        Game_Manager.score = 1000;
        Play.wait(1);
        Game_Manager.sprite_obj_count = 4;
        Game_Manager.isComplete = true;
        // The 1.1 s wait spans many frames, yet the reward is credited once and the star sound
        // plays three times.
        Play.wait(1.1f);
        Assert.True(game.stars_on_Complete.All(star => star.activeSelf));
        Assert.Equal("20000", game.lifeCash.text);
        Assert.Equal("10000", game.cashEarned.text);
        Assert.Equal(70000, PlayerPrefs.GetInt("health_Index"));
        Assert.Equal(11000, PlayerPrefs.GetInt("p_Cash"));
        Assert.Equal(4, PlayerPrefs.GetInt("level_Unlocked"));
        Assert.True(game.completeDialogue.activeSelf && !game.gamePlay.activeSelf);
        Assert.Equal(1, Play.count("sound: mission_complete 1"));
        Assert.Equal(3, Play.count("sound: star_Sound 1"));
        Assert.Equal(1, Play.count("sound: Welldone 1"));
    }

    [Fact]
    public void completion_reward_follows_the_pickup_table_and_level7_needs_five_checkpoints()
    {
        // Each row is pickups, stars lit, cash and p_Cash at score 0: no pickups give one star and
        // 2000, three give two stars, 10000 and 8000, and eight give nothing.
        foreach (var (pickups, stars, cash, score) in new[] { (0, 1, 0, 2000), (3, 2, 10000, 8000), (8, 0, 0, 0) })
        {
            var game = Play.level(3, cash: 0);
            // level_Unlocked is set above level 3 to check that completing does not lower it.
            PlayerPrefs.SetInt("level_Unlocked", 9);
            Game_Manager.score = 0;
            Game_Manager.sprite_obj_count = pickups;
            Game_Manager.isComplete = true;
            Play.wait(0.1f);
            Assert.Equal(stars, game.stars_on_Complete.Count(star => star.activeSelf));
            Assert.Equal(cash, PlayerPrefs.GetInt("health_Index"));
            Assert.Equal(score, PlayerPrefs.GetInt("p_Cash"));
            Assert.Equal(9, PlayerPrefs.GetInt("level_Unlocked"));
        }

        // Level7 completes with exactly five checkpoints.
        var level7 = Play.level(7);
        destroy_this.CheckPoint_counter = 5;
        Game_Manager.isComplete = true;
        Play.wait(0.1f);
        Assert.True(level7.completeDialogue.activeSelf);
    }

    [Fact]
    public void mission_failed_shows_the_wrong_landing_reason_and_ads_once()
    {
        var game = Play.level(2);
        Play.wait(1);
        // Water detection before the failure makes Wrong_Landing the reason shown, with one
        // failure sound and one video ad.
        collisionDetect.isWaterDetected = true;
        Game_Manager.isFailed = true;
        Play.wait(0.1f);
        Assert.True(game.failedDialogue.activeSelf && game.Wrong_Landing.activeSelf && !game.fuel_end_text.activeSelf);
        Assert.False(game.gamePlay.activeSelf);
        Assert.Equal(1, Play.count("sound: mission_failed 1"));
        Assert.Equal(1, Play.count("ad: video shown"));
    }

    [Fact]
    public void level7_short_of_checkpoints_fails_and_a_second_failure_shows_no_ads()
    {
        var game = Play.level(7);
        // Four checkpoints are one short, so completing Level7 turns into a failure with the
        // Wrong_Landing reason.
        destroy_this.CheckPoint_counter = 4;
        Game_Manager.isComplete = true;
        Play.wait(0.1f);
        Assert.True(game.failedDialogue.activeSelf && game.Wrong_Landing.activeSelf && !game.completeDialogue.activeSelf);
        // A second failure replays the failure sound but shows no second ad.
        Game_Manager.isComplete = false;
        Game_Manager.isFailed = true;
        Play.wait(0.1f);
        Assert.Equal(2, Play.count("sound: mission_failed 1"));
        Assert.Equal(1, Play.count("ad: video shown"));
    }

    [Fact]
    public void level_exits_load_the_menu_or_the_same_level()
    {
        var game = Play.level(2);
        // Continue from the pause dialogue sets time back to 1 before loading, and the menu opens
        // straight on its levels dialogue.
        game.onPauseClick();
        game.Continue();
        Assert.True(game.loading.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Play.wait(0.1f);
        var menu = Play.script<Menu_Manager>();
        Assert.True(menu.levelsDialogue.activeSelf && !menu.menu.activeSelf);

        // Menu goes to the main menu, Next also loads the Menu scene, and Restart loads Level2
        // again, the second load counting the one Play made.
        Play.level(2).onMenuClick();
        Play.wait(0.1f);
        Assert.True(Play.script<Menu_Manager>().menu.activeSelf);

        Play.level(2).onNextClick();
        Play.wait(0.1f);
        Assert.Equal("Menu", Application.loadedLevelName);

        Play.level(2).onRestartClick();
        Play.wait(0.1f);
        Assert.Equal(2, Play.count("scene: Level2"));
    }

    [Fact]
    public void cash_top_ups_reload_the_level_past_its_gate_and_purchases_are_refused()
    {
        var game = Play.level(4, 2, 5000);
        // At 5000 cash the gate holds; the video reward adds 20000 and reloads Level4, which now
        // passes it, so the test fetches the new Game_Manager.
        game.Bonus_health();
        Assert.Equal(1, Play.count("ad: video shown"));
        game.bonus_health_granted();
        Assert.Equal(25000, PlayerPrefs.GetInt("health_Index"));
        Assert.True(game.loading.activeSelf);
        Play.wait(1);
        game = Play.script<Game_Manager>();
        Assert.Equal(2, Play.count("scene: Level4"));
        Assert.True(game.gamePlay.activeSelf);
        Assert.Equal("CASH: 25000", game.life_Health.text);

        // Both purchases are refused unpaid; granting health reloads the level again, and the new
        // HUD shows the pref's 99999.
        game.Buy_player_Health();
        game.Buy_player_Health2();
        Assert.Contains("purchase: inapp_Health refused, unpaid", Play.log);
        Assert.Contains("purchase: inapp_Health2 refused, unpaid", Play.log);
        PlayerPrefs.SetInt("health_Index", 99999);
        game.inap_player_Health_granted();
        Play.wait(1);
        Assert.Equal("CASH: 99999", Play.script<Game_Manager>().life_Health.text);
    }

    [Fact]
    public void square_checkpoint_sounds_once_within_seventy_units()
    {
        var game = Play.level(1);
        // At 80 units the checkpoint is out of range; at 50 its sound plays once, though it stays
        // in range for a whole second.
        game.squareCheckPoint.transform.position = new Vector3(0, 0, 80);
        Play.wait(0.5f);
        Assert.Equal(0, Play.count("sound: pass_through_squares 1"));
        game.squareCheckPoint.transform.position = new Vector3(0, 0, 50);
        Play.wait(1);
        Assert.Equal(1, Play.count("sound: pass_through_squares 1"));
    }
}
