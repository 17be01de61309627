using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of the example for each test: its scenes, its commands, its frames.</summary>
static class Game
{
    /// <summary>The scripts' static fields as a new run of the program has them.</summary>
    static readonly Dictionary<FieldInfo, object> fresh = typeof(PlayerHealth).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>Starts the example afresh at the main menu, as a new run of the program.</summary>
    public static void Start(params string[] lines)
    {
        Engine.Reset();
        foreach (var field in fresh)
            field.Key.SetValue(null, field.Value);
        Commands.Start();
        Run(lines);
    }

    /// <summary>Starts afresh and presses Play.</summary>
    public static void Play(params string[] lines) => Start(new[] { "wait 0.02", "send PlayButton PlayGame", "wait 0.1" }.Concat(lines).ToArray());

    public static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Commands.Run(line);
    }

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    public static GameObject Player => GameObject.FindWithTag("Player");
    public static SpawnBallScript Balls => Get<SpawnBallScript>("BallSpawner");
    public static SpawnPowerUps Pickups => Get<SpawnPowerUps>("PowerUpSpawner");
    public static IEnumerable<GameObject> Named(string name) => Engine.Objects.Where(o => o.name == name).ToList();

    /// <summary>A clone of a prefab that the scene holds, placed as a spawner would; it starts in the next frame.</summary>
    public static GameObject Spawn(GameObject prefab, float x, float z)
    {
        var clone = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0f, z), Quaternion.identity);
        Run("wait 0.02");
        return clone;
    }

    /// <summary>A contact, delivered as the example's send command does.</summary>
    public static void Touch(GameObject go, GameObject other) => go.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());

    /// <summary>The damage and crit numbers that newly appear over the given time, one a hit, with their text.</summary>
    public static List<(string name, string text)> Hits(float seconds)
    {
        var seen = new HashSet<GameObject>(Engine.Objects);
        var hits = new List<(string, string)>();
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
        {
            Run("wait 0.02");
            foreach (var number in Engine.Objects.Where(o => o.name.EndsWith("Number(Clone)")))
                if (seen.Add(number))
                    hits.Add((number.name, number.GetComponentInChildren<TextMesh>().text));
        }
        return hits;
    }
}
