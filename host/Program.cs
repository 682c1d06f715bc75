// The start program: does the engine's part for the game's scripts. It builds the scene, then reads one command a
// line from standard input (see README) and runs frames; it stops at the end of input or when the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // UTF-8 output so label texts outside ASCII print intact.
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        World.Reset();
        MainMenuScene.Start();
        // QuitRequested is tested before each read, so a quit raised by a command stops the loop
        // without consuming another line.
        string line;
        while (!World.QuitRequested && (line = Console.ReadLine()) != null) Commands.Execute(line, Console.Out);
    }
}

public static class Commands
{
    /// <summary>Carries out one command line; wrong commands are reported and change nothing.</summary>
    public static void Execute(string line, TextWriter output)
    {
        // Text after '#' is dropped, then the rest splits on any whitespace with empty pieces
        // removed: "down 10 20  # press" gives down, 10, 20. Blank and comment-only lines do
        // nothing.
        var words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "wait": World.Run(Number(words[1])); break;
                // down and move are handled alike: the pointer is held at the given x and y, then
                // one frame runs.
                case "down": Pointer(true, words); break;
                case "move": Pointer(true, words); break;
                // Releases where the pointer last was. The current mouse position is turned back
                // into invariant-culture text, so Pointer parses it like typed numbers.
                case "up": Pointer(false, new[] { "up", Input.mousePosition.x.ToString(CultureInfo.InvariantCulture), Input.mousePosition.y.ToString(CultureInfo.InvariantCulture) }); break;
                case "key":
                    // Key names match case-insensitively, so "escape" reads as KeyCode.Escape; an
                    // unknown name throws ArgumentException. One frame follows the press.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    World.Step();
                    break;
                // Words after the method name are rejoined with single spaces, so runs of spaces
                // inside a text argument collapse to one.
                case "click": Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
                // The seed is parsed as a float and truncated: seed 3.9 gives 3.
                case "seed": UnityEngine.Random.InitState((int)Number(words[1])); break;
                case "show": Show(output); break;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Missing words, unparsable numbers, unknown keys and unknown objects land here; any
            // other exception type leaves Execute.
            output.WriteLine("bad command: " + line.Trim() + " (" + e.Message + ")");
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Pointer(bool held, string[] words)
    {
        Input.SetPointer(held, new Vector3(Number(words[1]), Number(words[2]), 0));
        World.Step();
    }

    /// <summary>
    /// A UI button: the method on the named object whose parameter takes the argument, a number as a number,
    /// the name of a game object (active or not) as that object, else the text.
    /// </summary>
    static void Click(string objectName, string method, string argument)
    {
        // Takes the first object with that name, active or not; when none is found, the
        // ArgumentException is reported as a bad command.
        var target = World.Objects.FirstOrDefault(g => g.name == objectName) ?? throw new ArgumentException("no object " + objectName);
        // Collects the parameter lists of every public method of that name on all MonoBehaviours
        // of the target, keeping those with zero or one parameter.
        var parameters = target.GetComponents<MonoBehaviour>()
            .SelectMany(c => c.GetType().GetMethods().Where(m => m.Name == method).Select(m => m.GetParameters()))
            .Where(p => p.Length <= 1).ToList();
        object value = null;
        if (argument == null)
        {
            var optional = parameters.FirstOrDefault(p => p.Length == 1 && p[0].HasDefaultValue);
            // With no argument, a parameter's default value is sent only when no zero-parameter
            // overload exists; otherwise null is sent.
            if (!parameters.Any(p => p.Length == 0) && optional != null) value = optional[0].DefaultValue;
        }
        else if (double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
        {
            // The first primitive parameter type wins, else float. Convert.ChangeType then rounds
            // to nearest for integer types, so 2.7 sent to an int parameter arrives as 3.
            var type = parameters.Where(p => p.Length == 1).Select(p => p[0].ParameterType).FirstOrDefault(t => t.IsPrimitive) ?? typeof(float);
            value = Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
        }
        else
        {
            var named = World.Objects.FirstOrDefault(g => g.name == argument);
            bool takesObject = parameters.Any(p => p.Length == 1 && p[0].ParameterType == typeof(GameObject));
            // A name becomes the object only if some overload takes a GameObject; otherwise the
            // word itself is sent as text.
            value = named != null && takesObject ? named : argument;
        }
        target.SendMessage(method, value);
    }

    /// <summary>
    /// Prints one report: game state, texts and focused panels on active objects, camera and
    /// player, counts by tag, then each audio source on an active object.
    /// </summary>
    static void Show(TextWriter output)
    {
        var active = World.Objects.Where(g => g.activeInHierarchy).ToList();
        output.WriteLine("state: " + GameManager.Initiates.state);
        foreach (var text in active.SelectMany(g => g.GetComponents<UnityEngine.UI.Text>()))
            output.WriteLine("text " + text.name + ": " + text.text);
        foreach (var panel in active.SelectMany(g => g.GetComponents<PanelMovingParams>()).Where(p => p.OnFocus))
            output.WriteLine("panel " + panel.name + ": focused at " + panel.GetComponent<RectTransform>().anchoredPosition);
        var camera = Camera.main;
        // Casting the position to Vector2 drops z.
        output.WriteLine("camera: size " + F(camera.orthographicSize) + " at " + (Vector2)camera.transform.position);
        var player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        output.WriteLine("player: at " + (Vector2)player.transform.position + " holding puck: " + (player.HockeyPuckCurrent != null ? "yes" : "no"));
        foreach (var tag in new[] { "Enemy", "Gate", "HockeyPuck" })
            output.WriteLine("count " + tag + ": " + GameObject.FindGameObjectsWithTag(tag).Length);
        foreach (var audio in active.SelectMany(g => g.GetComponents<AudioSource>()))
            output.WriteLine("audio " + audio.name + ": clip " + (audio.clip != null ? audio.clip.name : "none") + ", volume " + F(audio.volume) + ", " + (audio.isPlaying ? "playing" : "stopped"));
    }

    /// <summary>
    /// Rounds to two places, then trims trailing zeros: 9 prints as 9, and 0.125 rounds half to
    /// even to 0.12.
    /// </summary>
    static string F(float value) => Math.Round(value, 2).ToString("0.##", CultureInfo.InvariantCulture);
}
