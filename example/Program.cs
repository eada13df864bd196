using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start, doing the engine's part: it loads the title screen, reads typed commands from
/// standard input, runs frames when told to wait and prints the screen as text.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Title screen");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Command(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(Number(1));
                    break;
                case "move" when Number(1) == 0 && Number(2) == 0:
                    Action("Move").Cancel();
                    break;
                case "move":
                    Action("Move").Perform(new Vector2(Number(1), Number(2)));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(1), Number(2));
                    break;
                case "click":
                    Action("Interact").Perform();
                    Engine.Run(Engine.FrameLength);
                    Action("Interact").Cancel();
                    break;
                case "press":
                    Action("Interact").Perform();
                    break;
                case "release":
                    Action("Interact").Cancel();
                    break;
                case "pause":
                    Action("Pause").Perform();
                    break;
                case "arrow":
                    DialogueManager.Instance.ArrowFunction();
                    break;
                case "choose" when words[1] == "1":
                    DialogueManager.Instance.ButtonOne();
                    break;
                case "choose" when words[1] == "2":
                    DialogueManager.Instance.ButtonTwo();
                    break;
                case "resume":
                    UnityEngine.Object.FindObjectOfType<PauseGame>().Pausefunc();
                    break;
                case "quit":
                    UnityEngine.Object.FindObjectOfType<PauseGame>().leaveGame();
                    break;
                case "scroll":
                    var scroll = UnityEngine.Object.FindObjectOfType<Scroll>();
                    scroll.GetComponent<Slider>().value = Number(1);
                    scroll.OnChanged();
                    break;
                case "scene":
                    SceneManager.LoadScene(string.Join(" ", words[1..]));
                    break;
                case "look":
                    Look();
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException || e is System.Collections.Generic.KeyNotFoundException)
        {
            Console.WriteLine("unknown: " + line.Trim());
        }
    }

    /// <summary>
    /// The action of the running scene's InputManager.
    /// </summary>
    private static InputAction Action(string name)
    {
        return InputManager.Instance.Asset.FindActionMap("Player").FindAction(name);
    }

    /// <summary>
    /// The scene, timeScale when it is not 1, then each active object with its position and what
    /// it shows.
    /// </summary>
    private static void Look()
    {
        Console.WriteLine("scene " + SceneManager.activeScene + (Time.timeScale != 1 ? ", timeScale " + Time.timeScale : ""));
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            var shown = "  " + go.name + " " + (Vector2)go.transform.position;
            if (go.TryGetComponent(out SpriteRenderer sprite) && sprite.sprite != null)
            {
                shown += " sprite " + sprite.sprite.name;
            }
            if (go.TryGetComponent(out TMP_Text text))
            {
                var plain = TMP_Text.Plain(text.text);
                shown += " \"" + plain.Substring(0, Math.Min(plain.Length, text.maxVisibleCharacters)) + "\"";
            }
            if (go.TryGetComponent(out Animator animator) && animator.state != null)
            {
                shown += " anim " + animator.state;
            }
            if (go.TryGetComponent(out AudioSource source) && source.isPlaying)
            {
                shown += " plays " + source.clip.name + " at " + source.volume.ToString("0.00", CultureInfo.InvariantCulture);
            }
            Console.WriteLine(shown);
        }
    }
}
