// Shared by the tests: starts one of the host's scenes afresh and runs its frames, as the host does.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static StringWriter events;

    /// <summary>
    /// Starts afresh in the scene: the statics that outlive a scene back at their defaults, the
    /// prefs that seed sets, then the scene's first frame.
    /// </summary>
    public static void start(string scene, Action seed = null)
    {
        Engine.reset();
        Engine.output = events = new StringWriter();
        MyAudioSettings.background = MyAudioSettings.soundEffects = 1;
        AdsManager.fuel_on_videoad = AdsManager.coin_on_videoad = false;
        InappPurchases.inapp_bundle1 = InappPurchases.inapp_bundle2 = InappPurchases.inapp_bundle3 = false;
        HeliController.islanded_Success = plane_activator.is_missionTimeOver = false;
        collisionDetect.isWaterDetected = collisionDetect.environment_collision = false;
        destroy_this.CheckPoint_counter = 0;
        Game_Manager.isLevel_Continue = false;
        Game_Manager.index = 1000000;
        Store_Manager.plane_number = 0;
        seed?.Invoke();
        Scenes.add_all();
        Engine.load(scene);
        Engine.run_frame();
    }

    /// <summary>
    /// Starts level N as the menu leaves it, ads on, its first entry past (level_played 9) unless
    /// said otherwise.
    /// </summary>
    public static Game_Manager level(int number, int level_played = 9, int cash = 1000000)
    {
        start("Level" + number, () =>
        {
            PlayerPrefs.SetInt("level_played", level_played);
            PlayerPrefs.SetInt("health_Index", cash);
            PlayerPrefs.SetString("AdStatus", "true");
        });
        return script<Game_Manager>();
    }

    /// <summary>Flies Level2 until the low-fuel alert shows, 50 s after take-off.</summary>
    public static Game_Manager fuel_alert()
    {
        var game = level(2);
        game.throtle_Slider.GetComponent<Slider>().value = 1;
        HeliController.islanded_Success = true;
        wait(50.1f);
        Assert.True(game.alert_fuel.activeSelf);
        return game;
    }

    public static void wait(float seconds) => Engine.run(seconds);

    public static void escape()
    {
        Engine.press(KeyCode.Escape);
        Engine.run_frame();
    }

    public static T script<T>() where T : Component => Engine.active_objects.Select(o => o.GetComponent<T>()).First(c => c);

    public static string log => events.ToString();

    public static int count(string line) => log.Split('\n').Count(l => l.Trim() == line);
}
