/*
 * Drives the Cryo and CryoAgain scenes through GameTest's commands and checks how dialogue is
 * shown: characters typed over time, the name plate, the box and collider sizes, choice buttons
 * with their actions, and inline effects on font and speed. GameTest clears the game's statics
 * before each test, so HaltPlayer and IsInDialogue start from their first values. Every assert
 * depends on when the scene starts speaking, so changing a scene's timing moves these checks.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class DialogueTests : GameTest
{
    [Fact]
    public void LinesAreTypedIntoABoxSizedByTheirLines()
    {
        Load("Cryo");
        // At 8.05 seconds the first line has only just begun, so no more than three characters are
        // visible.
        Run(8.05f);
        Assert.True(Named("Namebox").activeSelf);
        Assert.Equal("TAL-OS", Get<TMP_Text>("Name").text);
        var text = Get<TMP_Text>("Text");
        Assert.InRange(text.maxVisibleCharacters, 0, 3);
        // Steps in 0.01 second ticks until all 13 characters of "Good morning." show. The loop is
        // capped at 100 ticks, so a typer that never gets there ends the loop and the assert below
        // fails instead of hanging.
        for (var i = 0; i < 100 && text.maxVisibleCharacters < 13; i++)
        {
            Run(0.01f);
        }
        // The text still stops at the full stop 0.05 seconds later, so the typer pauses after a
        // sentence.
        Run(0.05f);
        Assert.Equal("Good morning.", Said());
        Run(1);
        Assert.Equal("Good morning. Your cryo sleep has ended.", Said());
        Assert.True(Named("Arrow").activeSelf);
        // Twelve sounds are recorded for a line of about forty characters, so not every typed
        // character plays one.
        Assert.Equal(12, Get<AudioSource>("Dialogue").played.Count);
        // The box is 32 by 7 for this text, while its collider is one unit taller.
        Assert.Equal(new Vector2(32, 7), Get<RectTransform>("DialogueBox").sizeDelta);
        Assert.Equal(new Vector2(32, 8), Get<BoxCollider2D>("DialogueBox").size);
        // The arrow advances to a line with another speaker, and the box height follows that line.
        Do("arrow", "wait 1.5");
        Assert.Equal("Dr. Campbell", Get<TMP_Text>("Name").text);
        Assert.Equal(new Vector2(32, 8), Get<RectTransform>("DialogueBox").sizeDelta);
    }

    /// <summary>
    /// A near click on the cryo pod plays its speech, whose one line offers two choices.
    /// </summary>
    private static void OpenPodChoice()
    {
        Load("Cryo");
        Run(0.05f);
        // Placing the player at x -2 makes the click at screen point 144,90 a near click. The
        // two-second wait lets the speech type out and show its choices.
        Player.position = new Vector3(-2, 0);
        Do("mouse 144 90", "wait 0.1", "click", "wait 2");
        Assert.True(Named("Choices").activeSelf);
        Assert.Equal("Look closer", Named("Option 1").GetComponentInChildren<TMP_Text>().text);
        // HaltPlayer is a count, not a flag: it reads 2 while the choice is open and drops to 1
        // once an option is picked.
        Assert.Equal(2, PlayerMovement.HaltPlayer);
    }

    [Fact]
    public void PickWithASpeechPlaysItAndButtonsPressOnce()
    {
        OpenPodChoice();
        var label = Get<TMP_Text>("Label").GetComponent<RectTransform>();
        // A release with nothing pressed leaves the label at 0.
        Do("release");
        Assert.Equal(0, label.anchoredPosition.y);
        // A press moves the label down 0.125, the same step as the pixel grid.
        Get<ButtonPress>("Option 1").CursorClick(null);
        Assert.Equal(-0.125f, label.anchoredPosition.y);
        // Two releases undo the press only once, and the label ends back at 0.
        Do("release", "release");
        Assert.Equal(0, label.anchoredPosition.y);
        Do("choose 1", "wait 1");
        Assert.False(Named("Choices").activeSelf);
        Assert.Equal(1, PlayerMovement.HaltPlayer);
        Assert.Equal("The glass is still cold.", Said());
        // A later click neither advances nor restarts this speech.
        Do("click", "wait 0.5");
        Assert.Equal("The glass is still cold.", Said());
    }

    [Fact]
    public void PickWithoutASpeechRunsItsActionAndLastAction()
    {
        OpenPodChoice();
        var ended = false;
        // A fresh LastAction lets the test see when the dialogue ends.
        Get<DialogueClick>("Cryo pod").dialogue.LastAction = new UnityEvent();
        Get<DialogueClick>("Cryo pod").dialogue.LastAction.AddListener(() => ended = true);
        // Option 2 has no speech, so choosing it runs its action, which turns the pod light off,
        // then runs LastAction and ends the dialogue.
        Do("choose 2", "wait 0.5");
        Assert.False(Named("Pod light").activeSelf);
        Assert.True(ended);
        Assert.False(DialogueManager.IsInDialogue);
    }

    [Fact]
    public void EffectsSwitchFontAndSpeedAndTagsAreNotTyped()
    {
        Load("CryoAgain");
        Run(10.2f);
        var text = Get<TMP_Text>("Text");
        Assert.Equal("corrupt", text.font.name);
        // Said and this count both work on text with tags stripped, so 20 counts only the plain
        // characters.
        Assert.Equal(20, text.maxVisibleCharacters);
        Do("arrow", "wait 0.3");
        // The next line's effect sets the typing speed to 0.02, and the line after that returns to
        // the pixel font.
        Assert.Equal(0.02f, DialogueManager.Instance.dialoguespeed);
        Do("arrow", "wait 1.5");
        Assert.Equal("pixel", text.font.name);
    }
}
