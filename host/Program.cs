// The host: plays Unity's part for the game's scripts. It adds the scenes, loads Splash, then runs one
// command a line from standard input until the input ends or the game quits (commands in README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Scenes.add_all();
Engine.load("Splash");
string line;
while (!Engine.has_quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#"))
    {
        continue;
    }
    try
    {
        run(words);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}

static void run(string[] words)
{
    switch (words[0])
    {
        case "wait":
            Engine.run(number(words[1]));
            break;
        case "key":
            Engine.press(Enum.Parse<KeyCode>(words[1]));
            Engine.run_frame();
            break;
        case "click":
            click(words[1], words.Skip(2).Select(v => (object)bool.Parse(v)).ToArray());
            break;
        case "slide":
            var slider = GameObject.Find(words[1])?.GetComponent<Slider>();
            if (slider) slider.value = number(words[2]); else Console.WriteLine("unknown slider: " + words[1]);
            break;
        case "set":
            set(words[1], words[2]);
            break;
        case "show":
            show();
            break;
        default:
            Console.WriteLine("unknown command: " + words[0]);
            break;
    }
}

// as the scene's button (or toggle, with its value) calls its script
static void click(string target, object[] values)
{
    var name = target.Split('.');
    var script = Engine.active_objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(s => s.GetType().Name == name[0]);
    var method = script?.GetType().GetMethod(name.Last(), BindingFlags.Public | BindingFlags.Instance);
    if (method == null || method.GetParameters().Length != values.Length)
    {
        Console.WriteLine("unknown button: " + target);
        return;
    }
    method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, values, null);
}

// stands in for the level's own scripts and for a rewarded video watched to its end
static void set(string target, string value)
{
    var name = target.Split('.');
    var type = typeof(Game_Manager).Assembly.GetType(name[0]);
    var field = type?.GetField(name.Last(), BindingFlags.Public | BindingFlags.Static);
    if (field == null)
    {
        Console.WriteLine("unknown field: " + target);
    }
    else if (type == typeof(InappPurchases))
    {
        Console.WriteLine("refused: a purchase is granted only by the store");
    }
    else
    {
        field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
    }
}

static void show()
{
    Console.WriteLine("show: " + Application.loadedLevelName);
    foreach (var o in Engine.active_objects)
    {
        var text = o.GetComponent<Text>();
        var slider = o.GetComponent<Slider>();
        Console.WriteLine("  " + o.name + (text ? " \"" + text.text + "\"" : "") + (slider ? " = " + slider.value.ToString(CultureInfo.InvariantCulture) : ""));
    }
}

static float number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
