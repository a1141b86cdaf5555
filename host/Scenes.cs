// The game's scenes, built in code in place of Unity's scene files (the host and the tests share them):
// each the plainest scene that the scripts need, of blank placeholder objects named after the inspector
// fields they fill, with the component that the scripts look up on them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // sizes of the arrays the scripts index; any other array holds one
    static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
    {
        ["levels_buttons"] = 9, ["levels_disable_buttons"] = 9, ["plane_images"] = 3, ["mission"] = 9,
        ["all_objective_text"] = 9, ["Player_Collection"] = 7, ["fuel"] = 11, ["stars_on_Complete"] = 3,
        ["planes"] = 5,
    };

    /// <summary>Adds the scenes in build order: 0 Splash, 1–9 Level1–Level9, 10 Menu.</summary>
    public static void add_all()
    {
        Engine.add_scene("Splash", splash);
        for (int n = 1; n <= 9; n++)
        {
            int level = n;
            Engine.add_scene("Level" + level, () => level_scene(level));
        }
        Engine.add_scene("Menu", menu);
    }

    static void splash()
    {
        var splash = new GameObject("Splash");
        splash.AddComponent<Slider>();
        splash.AddComponent<SplashManager>();
    }

    static void menu()
    {
        common();
        var store = new GameObject("store_obj");
        store.AddComponent<Animation>();
        fill(store.AddComponent<Store_Manager>(), "");
        var menu_manager = new GameObject("Menu_Manager").AddComponent<Menu_Manager>();
        menu_manager.store_obj = menu_manager.store_manager_ = store;
        fill(menu_manager, "quitDialogue levelsDialogue settingDialogue More_obj loading container_Slider " +
            "health_dialogue inapp_cash_dialogue ad_life_dialogue");
        foreach (var panel in new[] { menu_manager.menu, menu_manager.quitDialogue, menu_manager.levelsDialogue, menu_manager.settingDialogue })
        {
            panel.AddComponent<Animation>();
        }
    }

    /// <summary>Level1 is the demo level with the square checkpoint; Level9 is the seagull level.</summary>
    static void level_scene(int number)
    {
        common();
        var game = new GameObject("Game_Manager").AddComponent<Game_Manager>();
        game.current_Level = game.menuLevelNumber = number;
        game.isDemo_level = number == 1;
        game.isSegull_level = number == 9;
        fill(game, "segull gamePlay pauseDialogue completeDialogue failedDialogue joyStick loading stars_on_Complete " +
            "alert_fuel fuel_Counter_bg fuel_end_text Wrong_Landing",
            "hel" + (number == 1 ? "" : " squareCheckPoint") + (number == 9 ? "" : " segull"));
        for (int i = 0; i < 5; i++)
        {
            game.Player_Collection[i].AddComponent<HeliController>().enabled = false;
        }
        if (game.squareCheckPoint)
        {
            game.squareCheckPoint.transform.position = new Vector3(0, 0, 50);
        }
        game.gamePlay.AddComponent<Animation>();
        game.throtle_Slider.AddComponent<Slider>();
        game.scoreObj.AddComponent<Text>();
        game.handle_anim.AddComponent<Image>();
        game.Camera_Start_anim.AddComponent<SmoothLookAt>();
        game.Camera_Start_anim.AddComponent<SmoothFollow>().enabled = false;
        game.main_Camera.gameObject.AddComponent<SmoothFollow>();
    }

    static void common()
    {
        fill(new GameObject("PlaySound").AddComponent<PlaySound>(), "");
        fill(new GameObject("SliderMgr").AddComponent<sliderMgr>(), "loading_Slider");
    }

    /// <summary>
    /// Gives each public field of the script left empty a placeholder named after it: an object
    /// (inactive when named in hidden), a component on its own object, a blank clip, a short text.
    /// </summary>
    static void fill(MonoBehaviour script, string hidden, string absent = "")
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(script) == null && !absent.Split(' ').Contains(field.Name))
            {
                field.SetValue(script, make(field.FieldType, field.Name, hidden.Split(' ').Contains(field.Name)));
            }
        }
    }

    static object make(Type type, string name, bool hidden)
    {
        if (type.IsArray)
        {
            var array = Array.CreateInstance(type.GetElementType(), sizes.GetValueOrDefault(name, 1));
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(type == typeof(string[]) ? "Objective " + (i + 1) : make(type.GetElementType(), name + "[" + i + "]", hidden), i);
            }
            return array;
        }
        if (type == typeof(AudioClip))
        {
            return new AudioClip { name = name };
        }
        var placeholder = new GameObject(name);
        placeholder.SetActive(!hidden);
        return type == typeof(GameObject) ? placeholder : placeholder.AddComponent(type);
    }
}
