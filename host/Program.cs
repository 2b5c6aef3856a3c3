// The start: does Unity's part and no more. It builds the scenes (Scenes.cs, Level.cs), loads them
// through the stand-in's SceneManager, runs frames and feeds typed input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Guards the one-time setup in Start, so a second Start neither registers the scenes again nor
    /// adds a second sceneLoaded handler that would print "Loaded" twice.
    /// </summary>
    static bool ready;

    public static void Main(string[] args)
    {
        // The first argument names the starting scene; with none, the menu is loaded.
        Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        // The loop stops on a quit from the game, at the end of input, or on a line that reads
        // "quit" after trimming. QuitRequested is checked first, so no further line is read after
        // a quit.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
        }
    }

    /// <summary>A fresh run of the game on the given scene.</summary>
    public static void Start(string scene)
    {
        if (!ready)
        {
            ready = true;
            Scenes.Register();
            SceneManager.sceneLoaded += (loaded, mode) => Console.WriteLine("Loaded " + loaded.name);
        }
        // The reset comes before the load on every run, including the first.
        Engine.Reset();
        // A run started past the Chest finds the lives a new game gives (SwitchScene.StartGame).
        PlayerPrefs.SetInt("PlayersLife", 3);
        Engine.Load(scene);
    }

    public static void Command(string line)
    {
        // A null separator splits on any whitespace and empty entries are dropped, so "  tap
        // Space " gives "tap" and "Space".
        string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing, and it also skips the Quit check below.
        if (word.Length == 0) return;
        try
        {
            switch (word[0])
            {
                case "load": Engine.Load(word[1]); break;
                case "press": Input.Press(Key(word[1])); break;
                case "release": Input.Release(Key(word[1])); break;
                // The key is down for exactly one Step and up for the next one.
                case "tap":
                    Input.Press(Key(word[1]));
                    Engine.Step();
                    Input.Release(Key(word[1]));
                    Engine.Step();
                    break;
                // Parsed with the invariant culture, so "wait 1.5" works under any system locale
                // and "wait 1,5" fails.
                case "wait": Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture)); break;
                case "click": Click(word[1], word[2], word.Length > 3 ? word[3] : null); break;
                case "show": Show(); break;
                default: Console.WriteLine("Unknown command: " + word[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException)
        {
            Console.WriteLine("Cannot do '" + line.Trim() + "': " + e.Message);
        }
        // Printed after the command that asked to quit, and Main's loop then ends.
        if (Engine.QuitRequested) Console.WriteLine("Quit");
    }

    /// <summary>
    /// The match ignores case, so "space" and "Space" give the same key; an unknown name throws
    /// ArgumentException, which Command catches.
    /// </summary>
    static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

    /// <summary>
    /// What a button, dropdown, slider or toggle calls: the public method of the first active
    /// component of that type, or of the named object (the object itself or one of its components).
    /// </summary>
    static void Click(string target, string method, string argument)
    {
        // With an argument the method must take one parameter, and without one it must take none;
        // methods are matched by name and that count only.
        int count = argument == null ? 0 : 1;
        Func<object, bool> has = o => o.GetType().GetMethods().Any(m => m.Name == method && m.GetParameters().Length == count);
        // ToList takes the objects once, and both searches below run over that same list.
        var objects = Engine.Objects.ToList();
        // The type-name search skips inactive objects, so a component on an inactive panel can
        // only be reached through the name fallback below.
        object receiver = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>())
            .FirstOrDefault(c => c.GetType().Name == target && has(c));
        GameObject named = objects.FirstOrDefault(o => o.name == target);
        // The fallback by object name does not check whether the object is active, and it tries
        // the GameObject itself before its components.
        if (receiver == null && named != null) receiver = has(named) ? named : named.GetComponents<Component>().FirstOrDefault(has);
        if (receiver == null) throw new ArgumentException("no active " + target + " with a method " + method);
        // When several overloads share the name and the parameter count, the first one GetMethods
        // returns is called.
        MethodInfo call = receiver.GetType().GetMethods().First(m => m.Name == method && m.GetParameters().Length == count);
        // The text is converted to the parameter's type with the invariant culture, so "0.75"
        // becomes a float and "2" an int.
        object[] args = count == 0 ? null : new[] { Convert.ChangeType(argument, call.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        call.Invoke(receiver, args);
    }

    /// <summary>
    /// Prints the active scene and the time, then each active object with its position, text and
    /// sprite, then the stored PlayerPrefs, the screen and cursor state, and the mixer's volumes.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            // A Text wins over a TextMesh, and an Image's sprite wins over a SpriteRenderer's.
            string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
            Sprite sprite = go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>()?.sprite;
            // Newlines in text become spaces, so each object stays on one line.
            Console.WriteLine("  " + go.name + " " + go.transform.position
                + (text != null ? " \"" + text.Replace("\n", " ") + "\"" : "")
                + (sprite != null ? " [" + sprite.name + "]" : ""));
        }
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.Entries.Select(e => e.Key + "=" + Convert.ToString(e.Value, CultureInfo.InvariantCulture))));
        Console.WriteLine("Screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " windowed")
            + ", quality " + QualitySettings.GetQualityLevel() + ", cursor " + (Cursor.visible ? "visible" : "hidden") + " " + Cursor.lockState);
        Console.WriteLine("Mixer: " + string.Join(", ", Scenes.Mixer.Parameters.Select(p => p.Key + "=" + p.Value.ToString("0.##", CultureInfo.InvariantCulture) + " dB")));
    }
}
