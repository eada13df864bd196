/*
 * Plays whole scenes on the clock and checks their timed sequences: title and credits cards with
 * their scene changes, the cryo wake-up, ambience fades, the hallway exit and loop, rooms that
 * unlock after code games, and the sector sign. Room progress is driven by the statics
 * StartCodeGame.GameStarted and CodeGameManager.FinishedGame, which the tests set directly.
 * TalkThrough ends each dialogue before the test checks what follows it. Each Run places an assert
 * just before or just after a timed change.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void TitleScreenPlaysItsSequenceAndLoadsCryo()
    {
        Load("Title screen");
        Run(1.05f);
        // The cursor is hidden from the start, and by about one second the open card shows with
        // the cover off.
        Assert.False(Cursor.visible);
        Assert.True(Named("open").activeSelf);
        Assert.False(Named("Cover").activeSelf);
        Run(3);
        Assert.True(Named("close").activeSelf);
        Run(1);
        Assert.True(Named("phones").activeSelf);
        Assert.False(Named("close").activeSelf);
        Run(3);
        Assert.True(Named("close").activeSelf);
        Run(0.7f);
        // The change to Cryo falls between 8.75 seconds, the sum of the runs so far, and 8.85.
        Assert.Equal("Title screen", SceneManager.activeScene);
        Run(0.1f);
        Assert.Equal("Cryo", SceneManager.activeScene);
    }

    [Fact]
    public void CreditsSwapCardsAndReturnToTheTitle()
    {
        Load("Credits");
        Run(5.05f);
        Assert.False(Named("text1").activeSelf);
        Assert.True(Named("text2").activeSelf);
        Run(4.7f);
        // The credits hand back to the title between 9.75 seconds (5.05 plus 4.7) and 9.85.
        Assert.Equal("Credits", SceneManager.activeScene);
        Run(0.1f);
        Assert.Equal("Title screen", SceneManager.activeScene);
    }

    [Theory]
    [InlineData("Cryo", 2)]
    [InlineData("CryoAgain", 3.5f)]
    public void WakeUpHaltsThenTalksThenUnlocksTheDoor(string scene, float soundAt)
    {
        Load(scene);
        var sound = Get<AudioSource>("Cryo room");
        Run(soundAt - 0.05f);
        Assert.Equal(1, PlayerMovement.HaltPlayer);
        Assert.False(sound.isPlaying);
        Run(0.1f);
        Assert.True(sound.isPlaying);
        Assert.False(Get<Animator>("In").enabled);
        // By 4.55 seconds after the sound, In animates and ambience plays, but the halt lasts
        // about 1.5 seconds longer, until the dialogue starts.
        Run(4.5f);
        Assert.True(Get<Animator>("In").enabled);
        Assert.True(Get<AudioSource>("Ambience").isPlaying);
        Assert.Equal(1, PlayerMovement.HaltPlayer);
        Run(1.5f);
        Assert.Equal(0, PlayerMovement.HaltPlayer);
        Assert.True(DialogueManager.IsInDialogue);
        // The door stays unclickable until the dialogue has been talked through.
        Assert.False(Get<Door>("Door").Canclick);
        TalkThrough();
        Assert.True(Get<Door>("Door").Canclick);
    }

    [Fact]
    public void AmbienceFadesInAndMutecollideFadesItOut()
    {
        Load("Cryo");
        var ambience = Get<AudioSource>("Ambience");
        Run(6.6f);
        Assert.True(ambience.isPlaying);
        // At 6.6 seconds the ambience is still fading in, and it reaches full volume by 8.2.
        Assert.InRange(ambience.volume, 0.01f, 0.2f);
        Run(1.6f);
        Assert.Equal(1, ambience.volume);
        Load("Hallway");
        ambience = Get<AudioSource>("Ambience");
        Run(0.05f);
        // At x 13 the hallway ambience starts fading: its volume falls within 0.1 seconds and the
        // source stops 1.6 seconds later.
        Player.position = new Vector3(13, 0);
        Run(0.1f);
        Assert.InRange(ambience.volume, 0.5f, 0.99f);
        Run(1.6f);
        Assert.False(ambience.isPlaying);
    }

    [Fact]
    public void ExitTakesOnlyThePlayerToTheNextScene()
    {
        Load("Hallway");
        // Pointing the mouse at the exit does not trigger it. Only the player reaching x 15 does.
        Do("mouse 280 90", "wait 0.1");
        Assert.False(Named("Out").activeSelf);
        Player.position = new Vector3(15, 0);
        Run(0.05f);
        Assert.True(Named("Out").activeSelf);
        // The player is halted while Out fades, and the halt is cleared once Room1 has loaded.
        Assert.Equal(1, PlayerMovement.HaltPlayer);
        Run(0.8f);
        Assert.Equal("Room1", SceneManager.activeScene);
        Assert.Equal(0, PlayerMovement.HaltPlayer);
    }

    [Fact]
    public void HallwayLoopsTalksAndOpensAfterItsDialogue()
    {
        Load("Hallway");
        Run(0.05f);
        // The line at x 4 is spoken without entering dialogue, so IsInDialogue stays false.
        Player.position = new Vector3(4, 0);
        Run(1);
        Assert.Equal("Please keep walking.", Said());
        Assert.False(DialogueManager.IsInDialogue);
        var shown = 0;
        for (var i = 0; i < 20; i++)
        {
            // Each pass places the player at x 10, z 3, and within 0.04 seconds the loop sends it
            // back to 2,0,0, which also resets z.
            Player.position = new Vector3(10, 0, 3);
            Run(0.04f);
            Assert.Equal(new Vector3(2, 0, 0), Player.position);
            // Boxes and the loop's third child show on some passes but not all, so the total out
            // of 40 must be between 10 and 30.
            shown += (Named("Boxes").activeSelf ? 1 : 0) + (Get<Transform>("Loop").GetChild(2).gameObject.activeSelf ? 1 : 0);
        }
        Assert.InRange(shown, 10, 30);
        // After the twenty loops Back appears and timed lines follow. Talking through the last
        // line hides Loop.
        Assert.True(Named("Back").activeSelf);
        Run(1);
        Assert.Equal("Haven't you been here before?", Said());
        Run(6);
        Assert.Equal("The corridor ahead is under maintenance.", Said());
        Assert.True(Named("Loop").activeSelf);
        TalkThrough();
        Assert.False(Named("Loop").activeSelf);
    }

    [Fact]
    public void Room1UnlocksItsDoorAfterTheCodeGame()
    {
        Load("Room1");
        Run(2);
        Assert.Equal("Please repair the terminal on your right.", Said());
        TalkThrough();
        // Setting GameStarted moves Room1 on, but the door stays locked until FinishedGame is set
        // as well.
        StartCodeGame.GameStarted = true;
        Run(2.5f);
        Assert.Equal("Click the corrupted code as it passes.", Said());
        TalkThrough();
        Run(3);
        Assert.False(Get<Door>("Door").Canclick);
        CodeGameManager.FinishedGame = true;
        Run(2);
        Assert.Equal("Well done. The door is open.", Said());
        TalkThrough();
        Assert.True(Get<Door>("Door").Canclick);
    }

    [Fact]
    public void Room2WaitsForTheSecondGameThenClearsTheBlock()
    {
        Load("Room2");
        Run(2);
        TalkThrough();
        StartCodeGame.GameStarted = true;
        Run(0.05f);
        // Starting a game clears GameStarted. The second start also clears the first game's
        // FinishedGame, and no dialogue runs until the second game is finished too.
        Assert.False(StartCodeGame.GameStarted);
        CodeGameManager.FinishedGame = true;
        Run(3);
        StartCodeGame.GameStarted = true;
        Run(0.05f);
        Assert.False(CodeGameManager.FinishedGame);
        Run(3);
        Assert.False(DialogueManager.IsInDialogue);
        CodeGameManager.FinishedGame = true;
        Run(2);
        Assert.Equal("Both done. I moved the crates.", Said());
        TalkThrough();
        Assert.True(Get<Door>("Door").Canclick);
        // The closing dialogue opens the door and hides Block.
        Assert.False(Named("Block").activeSelf);
    }

    [Fact]
    public void SectorShowsTheSmallerNumberFirst()
    {
        Load("Hallway");
        Run(0.05f);
        var text = Get<TMPro.TMP_Text>("Sector");
        // Every two seconds the sign shows a new pair in the form a-b, where a is no larger than b
        // and both are below 256.
        for (var i = 0; i < 5; i++)
        {
            var before = text.text;
            Run(2);
            var match = Regex.Match(text.text, @"^(\d+)-(\d+)$");
            Assert.True(match.Success);
            Assert.NotEqual(before, text.text);
            Assert.True(int.Parse(match.Groups[1].Value) <= int.Parse(match.Groups[2].Value));
            Assert.True(int.Parse(match.Groups[2].Value) < 256);
        }
    }
}
