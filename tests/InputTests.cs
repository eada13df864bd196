using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class InputTests : GameTest
{
    private readonly InputActionAsset asset = InputActionAsset.FromJson(File.ReadAllText("Controls.inputactions"));
    private readonly GameObject player;
    private readonly SoundManger sound;

    public InputTests()
    {
        var root = new GameObject("scene");
        root.SetActive(false);
        var input = new GameObject("input");
        input.transform.parent = root.transform;
        input.AddComponent<InputManager>().Asset = asset;
        sound = input.AddComponent<SoundManger>();
        sound.click = input.AddComponent<AudioSource>();
        sound.Down = new AudioClip("Down", 0.1f);
        sound.Up = new AudioClip("Up", 0.1f);
        player = new GameObject("player");
        player.transform.parent = root.transform;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<PlayerMovement>();
        root.SetActive(true);
        Engine.Run(0.02f);
    }

    private InputAction Action(string name) => asset.FindActionMap("Player").FindAction(name);

    [Fact]
    public void MoveWalksOneAxisAtATimeAndCancelStops()
    {
        Action("Move").Perform(new Vector2(1, 1));
        Engine.Run(0.2f);
        var moved = player.transform.position;
        Assert.True(moved.x > 0.5f || moved.y > 0.5f);
        Assert.True(moved.x == 0 || moved.y == 0);
        Action("Move").Cancel();
        Engine.Run(0.1f);
        var stopped = player.transform.position;
        Engine.Run(0.2f);
        Assert.Equal(stopped, player.transform.position);
    }

    [Fact]
    public void MoveWhileHaltedLeavesThePlayer()
    {
        PlayerMovement.HaltPlayer = 1;
        Action("Move").Perform(new Vector2(0, -1));
        Engine.Run(0.2f);
        Assert.Equal(Vector3.zero, player.transform.position);
    }

    [Fact]
    public void InteractAndPauseFireTheirEvents()
    {
        var fired = "";
        InputManager.Mousepressed += () => fired += "pressed ";
        InputManager.MouseCanceled += () => fired += "canceled ";
        InputManager.PausePressed += () => fired += "pause";
        Action("Interact").Perform();
        Assert.True(InputManager.MousePressedThisFrame);
        Engine.Run(0.01f);
        Assert.False(InputManager.MousePressedThisFrame);
        Action("Interact").Cancel();
        Action("Pause").Perform();
        Assert.Equal("pressed canceled pause", fired);
        Assert.Equal(new[] { sound.Down, sound.Up }, sound.click.played);
    }
}
