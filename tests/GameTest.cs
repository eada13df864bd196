using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and with the game's statics at their first values, and
/// plays the scenes of example/ through its commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        foreach (var type in typeof(Door).Assembly.GetTypes())
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, typeof(IList).IsAssignableFrom(field.FieldType) ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }
        Scenes.Register();
    }

    protected static void Load(string scene) => SceneManager.LoadScene(scene);

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Command(command);
        }
    }

    protected static void Run(float seconds) => Engine.Run(seconds);

    protected static GameObject Named(string name) => Engine.Objects.First(go => go.name == name);

    protected static T Get<T>(string name) => Named(name).GetComponent<T>();

    protected static Transform Player => Named("Player").transform;

    /// <summary>
    /// The typed part of the dialogue box's text.
    /// </summary>
    protected static string Said()
    {
        var text = Get<TMP_Text>("Text");
        var plain = TMP_Text.Plain(text.text);
        return plain.Substring(0, Math.Min(plain.Length, text.maxVisibleCharacters));
    }

    /// <summary>
    /// Presses the arrow until the running dialogue has ended.
    /// </summary>
    protected static void TalkThrough()
    {
        for (var i = 0; i < 20 && DialogueManager.IsInDialogue; i++)
        {
            Do("arrow", "wait 0.5");
        }
    }
}
