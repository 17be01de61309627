// The engine's part for this game, as a console program: it builds the scenes (Scenes.cs), runs
// frames of 0.02 s and passes on what a user types, one command a line (see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Seconds per frame. wait turns seconds into frames with it, rounding and taking at least one:
    /// wait 1 gives round(1 / 0.02) = 50 frames, and wait 0.001 gives round(0.05) = 0, which is
    /// raised to 1.
    /// </summary>
    const float Frame = 0.02f;

    /// <summary>
    /// The fewest values each command needs after its word. Extra words are allowed: set joins all
    /// words after the name into one value, send reads an optional fourth word as the other object,
    /// and show with a name inspects that object.
    /// </summary>
    static readonly Dictionary<string, int> arguments = new Dictionary<string, int>
    {
        ["wait"] = 1, ["axis"] = 2, ["hold"] = 1, ["release"] = 1, ["key"] = 1, ["mouse"] = 2,
        ["set"] = 1, ["send"] = 2, ["place"] = 4, ["show"] = 0,
    };

    public static void Main()
    {
        Start();
        string line;
        // Reading stops at the end of input or once a step has set HasQuit, so lines after a quit
        // are never run.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Registers the scenes and loads the first, as the engine does at launch.</summary>
    public static void Start()
    {
        // Registration must come first: LoadLevel(0) means the first scene registered, MainMenu,
        // and SceneName indexes the same list.
        Scenes.Register();
        Application.LoadLevel(0);
        // Engine.Step ends by loading any pending scene, so this zero-length step builds the menu
        // and calls Awake. Start waits for the next step, which is the first frame of a wait.
        Engine.Step(0f);
        Console.WriteLine("scene " + Engine.SceneName);
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines beginning with # are neither echoed nor run.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        Console.WriteLine("> " + string.Join(" ", words));
        // The count is checked before dispatch. For example, place Player 1 2 has four words, but
        // place needs five, so it is refused.
        if (!arguments.TryGetValue(words[0], out var count))
            Console.WriteLine("unknown command: " + words[0]);
        else if (words.Length <= count)
            Console.WriteLine(words[0] + " takes " + count + " values");
        else if (words[0] == "wait")
            for (int i = Math.Max(1, (int)Math.Round(Number(words[1]) / Frame)); i > 0 && !Engine.HasQuit; i--)
                Step();
        else if (words[0] == "axis")
            Input.SetAxis(words[1], Number(words[2]));
        else if (words[0] == "hold" || words[0] == "release")
            Input.SetButton(words[1], words[0] == "hold");
        else if (words[0] == "key")
            Input.PressKey(Enum.Parse<KeyCode>(words[1]));
        else if (words[0] == "mouse")
            Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f);
        else if (words[0] == "set")
            With(words[1], go => Set(go, string.Join(" ", words.Skip(2))));
        else if (words[0] == "send")
            With(words[1], go => Send(go, words[2], words.Length > 3 ? words[3] : null));
        else if (words[0] == "place")
            With(words[1], go => go.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])));
        else if (words.Length > 1)
            With(words[1], Inspect);
        else
            Show();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>The first active object of that name.</summary>
    static void With(string name, Action<GameObject> action)
    {
        var go = GameObject.Find(name);
        if (go is null)
            Console.WriteLine("no object named " + name);
        else
            action(go);
    }

    static void Step()
    {
        // Each scene builds its own BackgroundMusic object. An object found after the step that
        // differs from the one found before means a load replaced the scene.
        var music = GameObject.Find("BackgroundMusic");
        Engine.Step(Frame);
        if (GameObject.Find("BackgroundMusic") != music)
            Console.WriteLine("scene " + Engine.SceneName);
        if (Engine.HasQuit)
            Console.WriteLine("quit");
    }

    /// <summary>What a user does to a control.</summary>
    static void Set(GameObject go, string value)
    {
        // The first of slider, toggle and text on the object takes the value. A toggle turns on
        // only for the exact word on; any other word turns it off.
        if (go.GetComponent<Slider>() is Slider slider)
            slider.value = Number(value);
        else if (go.GetComponent<Toggle>() is Toggle toggle)
            toggle.isOn = value == "on";
        else if (go.GetComponent<Text>() is Text text)
            text.text = value;
        else
            Console.WriteLine(go.name + " takes no value");
    }

    /// <summary>A click, an animation event, or a contact with the other object's collider.</summary>
    static void Send(GameObject go, string method, string otherName)
    {
        // A Button that is not interactable blocks every message to its object, contacts as well
        // as clicks.
        if (go.GetComponent<Button>() is Button button && !button.interactable)
            Console.WriteLine(go.name + " is not interactable");
        else if (otherName is null)
            go.SendMessage(method);
        else
            With(otherName, other =>
            {
                // OnCollisionEnter gets a Collision that wraps the other object's collider; any
                // other method gets the Collider itself.
                var collider = other.GetComponent<Collider>();
                if (collider is null)
                    Console.WriteLine(other.name + " has no collider");
                else
                    go.SendMessage(method, method == "OnCollisionEnter" ? new Collision { collider = collider } : (object)collider);
            });
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName);
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            // An object with both a Text and a TextMesh shows the Text's string.
            var text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
            if (text != null)
                Console.WriteLine("  " + go.name + ": " + text);
        }
    }

    /// <summary>Each component with its public state, as an inspector shows it.</summary>
    static void Inspect(GameObject go)
    {
        Console.WriteLine(go.name + " tag " + go.tag + " at " + go.transform.position + " " + go.transform.rotation);
        // Transform is skipped because the header line already prints its position and rotation.
        foreach (var component in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Only public instance fields and properties print, as Name=value. Methods map to null
            // and are dropped, as are members declared on Component or UnityEngine.Object.
            var members = component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
                .Select(m => m is FieldInfo f ? m.Name + "=" + Format(f.GetValue(component))
                           : m is PropertyInfo p ? m.Name + "=" + Format(p.GetValue(component)) : null)
                .Where(m => m != null);
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", members));
        }
    }

    /// <summary>
    /// Order matters here. Component precedes UnityEngine.Object, so a component prints its
    /// object's name. String and IDictionary precede IEnumerable, so a string isn't split into
    /// characters. A float 1.23456 prints as 1.235, and 2 prints as 2.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        Component c => c ? c.gameObject.name : "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => "\"" + s + "\"",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + "=" + Format(d[k]))) + "}",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        _ => value.ToString(),
    };
}
