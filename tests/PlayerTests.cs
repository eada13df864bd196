/*
 * Plays Room1, Cryo and Hallway to check player control: walking on held axes, stopping at a door
 * and on release, input events with their click sounds, footstep pitch and spacing, grid snapping,
 * and pausing. Shared state lives in statics such as PlayerMovement.HaltPlayer, the InputManager
 * events and PauseGame.GamePaused, which GameTest clears before each test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void WalkingKeepsTheHeldAxisStopsAtTheDoorAndOnRelease()
    {
        Load("Room1");
        // Holding up and then adding right keeps the first held axis. The player goes straight up
        // with x at 0 and stops between y 4.1 and 4.25.
        Do("move 0 1", "wait 0.3", "move 1 1", "wait 2.5");
        Assert.Equal(0, Player.position.x);
        Assert.InRange(Player.position.y, 4.1f, 4.25f);
        var animator = Get<Animator>("Player");
        // Once stopped, the animator keeps lastvertical at 1 for facing up while speed is 0.
        Assert.Equal(1, animator.GetFloat("lastvertical"));
        Assert.Equal(0, animator.GetFloat("speed"));
        // The walk records between four and eight footsteps, not one per frame.
        Assert.InRange(Get<AudioSource>("Player").played.Count, 4, 8);
        // Dropping the vertical part hands movement to the other held axis.
        Do("move 1 0", "wait 0.3");
        Assert.True(Player.position.x > 1);
        Assert.Equal(1, animator.GetFloat("horizontal"));
        // After release and a short settle, the position stays the same for the next 0.3 seconds.
        Do("move 0 0", "wait 0.05");
        var stopped = Player.position;
        Run(0.3f);
        Assert.Equal(stopped, Player.position);
    }

    [Fact]
    public void MoveWhileHaltedLeavesThePlayer()
    {
        Load("Cryo");
        // Cryo starts with the player halted, so a move command leaves the player at the origin.
        Do("move 0 -1", "wait 1");
        Assert.Equal(Vector3.zero, Player.position);
    }

    [Fact]
    public void InteractAndPauseFireTheirEvents()
    {
        Load("Hallway");
        Run(0.05f);
        var fired = "";
        InputManager.Mousepressed += () => fired += "pressed ";
        InputManager.MouseCanceled += () => fired += "canceled ";
        InputManager.PausePressed += () => fired += "pause";
        Do("press");
        // MousePressedThisFrame holds only for the frame of the press and clears on the next step.
        Assert.True(InputManager.MousePressedThisFrame);
        Run(0.01f);
        Assert.False(InputManager.MousePressedThisFrame);
        Do("release", "pause");
        // The handlers fire in command order, and the click source records the Down clip and then
        // the Up clip.
        Assert.Equal("pressed canceled pause", fired);
        var sound = SoundManger.Instance;
        Assert.Equal(new[] { sound.Down, sound.Up }, sound.click.played);
    }

    [Fact]
    public void FootstepsAlternatePitchAndDropStepsTooSoon()
    {
        Load("Hallway");
        Run(0.3f);
        var steps = Get<Footsteps>("Player");
        var source = Get<AudioSource>("Player");
        // The first step plays below normal pitch. A second call straight after is dropped, so
        // only one sound is recorded.
        steps.PlayStep();
        Assert.InRange(source.pitch, 0.88f, 0.98f);
        steps.PlayStep();
        Assert.Single(source.played);
        // After 0.26 seconds a step is allowed again, and its pitch is now above 1, so steps
        // alternate low and high.
        Run(0.26f);
        steps.PlayStep();
        Assert.InRange(source.pitch, 1.02f, 1.12f);
        Assert.Equal(2, source.played.Count);
    }

    [Fact]
    public void CursorCameraAndSpritesSnapToThePixelGrid()
    {
        Load("Hallway");
        Do("mouse 170.4 95", "move 1 0", "wait 0.25", "move 0 0", "wait 0.05");
        var camera = Named("Main Camera").transform.position;
        Assert.NotEqual(0, Player.position.x % 0.125f);
        // The camera takes the player's x rounded to the nearest eighth and keeps z at -10. For
        // example, x 0.93 gives 7.44 steps, which rounds to 7, or 0.875.
        Assert.Equal(new Vector3(Mathf.Round(Player.position.x / .125f) * .125f, 0, -10), camera);
        // The cursor also lands on the grid, 1.25 to the right of the camera and at height 0.625,
        // for mouse point 170.4,95.
        Assert.Equal(new Vector3(camera.x + 1.25f, 0.625f, 0), Named("Cursor").transform.position);
        // A sprite set off the grid snaps on the next step: 6.3 is 50.4 steps, which rounds to
        // 6.25, and 1.06 is 8.48 steps, which rounds to 1.
        Named("Boxes").transform.position = new Vector3(6.3f, 1.06f);
        Run(0.01f);
        Assert.Equal(new Vector3(6.25f, 1, 0), Named("Boxes").transform.position);
    }

    [Fact]
    public void PauseHoldsTheGameAndResumeRestoresIt()
    {
        Load("Cryo");
        // At 8.1 seconds the first Cryo line is still typing, so the test can see the pause freeze
        // it.
        Run(8.1f);
        var pod = Get<CursorSprite>("Cryo pod");
        Do("pause", "wait 0.1");
        Assert.True(Named("PauseMenu").activeSelf);
        Assert.True(Named("Dither").activeSelf);
        Assert.False(Named("PauseButton").activeSelf);
        // Pausing sets timeScale to 0 and adds 1 both to HaltPlayer and to the pod's IsEnabled.
        // Resuming returns all three.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerMovement.HaltPlayer);
        Assert.Equal(1, pod.IsEnabled);
        var typed = Said();
        // Half a second at timeScale 0 types nothing more.
        Run(0.5f);
        Assert.Equal(typed, Said());
        Do("resume", "wait 0.1");
        Assert.False(Named("PauseMenu").activeSelf);
        Assert.True(Named("PauseButton").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerMovement.HaltPlayer);
        Assert.Equal(0, pod.IsEnabled);
        Run(0.2f);
        Assert.NotEqual(typed, Said());
        // Quitting from the pause menu shows the Out fade and loads the title within 0.8 seconds.
        // timeScale, HaltPlayer and GamePaused are restored by then.
        Do("pause", "wait 0.1", "quit", "wait 0.1");
        Assert.True(Named("Out").activeSelf);
        Run(0.8f);
        Assert.Equal("Title screen", SceneManager.activeScene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerMovement.HaltPlayer);
        Assert.False(PauseGame.GamePaused);
    }
}
