using System.Linq;
using UnityEngine;
using Xunit;

public class CodeGameTests : GameTest
{
    [Fact]
    public void TerminalRunsTheGameUntilEveryFragmentIsClicked()
    {
        Load("Room1");
        Run(0.05f);
        Player.position = new Vector3(3, -3);
        Do("mouse 168 90", "wait 0.1", "click");
        var music = Get<AudioSource>("Terminal");
        var cursor = Get<Animator>("Cursor");
        Assert.True(music.isPlaying);
        Assert.Equal((true, "hourglass"), (cursor.enabled, cursor.state));
        Named("Terminal").SetActive(false);
        Assert.Equal(1, PlayerMovement.HaltPlayer);
        Run(1);
        Assert.True(Named("GameScreen").activeSelf);
        Assert.True(StartCodeGame.GameStarted);
        Assert.All(CursorSprite.masks, mask => Assert.True(mask.IsEnabled > 0));
        Run(2.5f);
        Assert.False(cursor.enabled);
        Named("Terminal").SetActive(true);
        Assert.False(Get<AudioSource>("Ambience").isPlaying);
        music.time = 19.5f;
        Run(0.02f);
        Assert.InRange(music.time, 5, 5.1f);
        foreach (var strip in Engine.Objects.Select(go => go.GetComponent<ScrollGame>()).Where(strip => strip?.pair != null))
        {
            Assert.Equal((strip.scrollSpeed, strip.scrollDirection), (strip.pair.scrollSpeed, strip.pair.scrollDirection));
            Assert.InRange(strip.scrollSpeed, 10.5f, 14.5f);
        }
        Do("scroll 2");
        Assert.Equal(6, Get<RectTransform>("View").anchoredPosition.y);
        var fragments = Engine.Objects.Where(go => go.name == "Corrupt").Select(go => go.GetComponent<CorruptClick>()).ToArray();
        for (var i = 0; i < 120 && fragments.Any(fragment => !fragment.gameObject.activeSelf); i++)
        {
            Do("arrow", "wait 1");
        }
        TalkThrough();
        fragments[0].CursorClick(null);
        fragments[0].CursorClick(null);
        Run(2);
        Assert.Equal(1, CorruptClick.CodeScore);
        Assert.Equal("One down.", Said());
        TalkThrough();
        fragments[1].CursorClick(null);
        Run(2);
        Assert.Equal("Only one left.", Said());
        TalkThrough();
        fragments[2].CursorClick(null);
        Run(1.5f);
        Assert.False(CodeGameManager.FinishedGame);
        Run(2.5f);
        Assert.True(CodeGameManager.FinishedGame);
        Assert.False(StartCodeGame.GameStarted);
        Assert.Equal(1, CodeGameManager.finishedgames);
        Assert.False(Named("GameScreen").activeSelf);
        Assert.False(music.isPlaying);
        Assert.True(Get<AudioSource>("Ambience").isPlaying);
        Assert.Equal(0, PlayerMovement.HaltPlayer);
        Assert.Equal(0, Get<CursorSprite>("Door").IsEnabled);
    }
}
