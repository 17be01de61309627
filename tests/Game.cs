using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of the example for each test: its scenes, its commands, its frames.</summary>
static class Game
{
    /// <summary>Starts the example afresh at the main menu, as a new run of the program.</summary>
    public static void Start(params string[] lines)
    {
        Engine.Reset();
        foreach (var type in typeof(PlayerHealth).Assembly.GetTypes())
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            type.TypeInitializer?.Invoke(null, null);
        }
        Commands.Start();
        Run(lines);
    }

    /// <summary>Starts afresh and presses Play.</summary>
    public static void Play(params string[] lines) => Start(new[] { "send PlayButton PlayGame", "wait 0.1" }.Concat(lines).ToArray());

    public static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Commands.Run(line);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>A clone of a prefab that a spawner holds, placed in the scene as the spawner would.</summary>
    public static GameObject Spawn(GameObject prefab, float x, float z) =>
        (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0f, z), Quaternion.identity);
}
