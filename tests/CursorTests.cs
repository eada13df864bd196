using UnityEngine;
using Xunit;

public class CursorTests : GameTest
{
    [Fact]
    public void ClickReachesNearAndFarObjectsButNotWhilePaused()
    {
        Load("Room1");
        Do("mouse 192 90", "wait 0.1", "pause", "wait 0.1", "click", "resume", "wait 0.3");
        Assert.False(DialogueManager.IsInDialogue);
        Do("click", "wait 0.5");
        Assert.Equal("A terminal. It hums.", Said());
        Assert.False(StartCodeGame.GameStarted);
        Player.position = new Vector3(2, -3);
        Do("mouse 176 90", "wait 0.1", "click", "wait 1");
        Assert.True(StartCodeGame.GameStarted);
    }

    [Fact]
    public void IconsFollowHoverDistanceAndHideRegions()
    {
        Load("Cryo");
        Run(0.05f);
        var cursor = Get<SpriteRenderer>("Cursor");
        Assert.Equal("arrow", CursorSprite.cursorIcons[0].name);
        Do("mouse 128 90", "wait 0.1");
        Assert.Equal("talk icon", cursor.sprite.name);
        Do("mouse 160 130", "wait 0.1");
        Assert.Equal("look icon", cursor.sprite.name);
        Assert.Equal(2, CursorSprite.cursorIcons.Count);
        Player.position = new Vector3(0, 2.5f);
        Do("mouse 160 110", "wait 0.1");
        Assert.Equal("door icon", cursor.sprite.name);
        Do("mouse 128 70", "wait 0.1", "click", "wait 0.5", "mouse 160 30", "wait 0.1");
        Assert.Equal("A cryo pod, over there.", Said());
        Assert.Equal("arrow", cursor.sprite.name);
        Assert.Equal(1, Get<CursorSprite>("Cryo pod").IsEnabled);
        Do("mouse 128 70", "wait 0.1");
        Assert.Equal("talk icon", cursor.sprite.name);
        Assert.Equal(2, CursorSprite.cursorIcons.Count);
        Named("Cryo pod").transform.position = new Vector3(-1.5f, 5);
        Do("mouse 144 110", "wait 0.1", "mouse 154 110", "wait 0.1", "mouse 164 110", "wait 0.1", "mouse 200 110", "wait 0.1");
        Assert.Equal("arrow", cursor.sprite.name);
        Assert.Single(CursorSprite.cursorIcons);
    }

    [Fact]
    public void DoorOpensAndClosesOnlyWhenClickable()
    {
        Load("Cryo");
        Run(0.05f);
        var door = Get<Door>("Door");
        var solid = Get<BoxCollider2D>("Door frame");
        var audio = Get<AudioSource>("Door");
        door.CursorClick(null);
        Run(1);
        Assert.True(solid.enabled);
        Assert.Empty(audio.played);
        door.Canclick = true;
        door.CursorClick(null);
        Run(0.3f);
        door.CursorClick(null);
        Run(0.3f);
        Assert.False(solid.enabled);
        Assert.Single(audio.played);
        Assert.Equal(("door open", 0.9f, "door open"), (audio.clip.name, audio.pitch, Get<Animator>("Door frame").state));
        door.CursorClick(null);
        Run(0.6f);
        Assert.True(solid.enabled);
        Assert.Equal(("door close", 1f, "DoorClose"), (audio.clip.name, audio.pitch, Get<Animator>("Door frame").state));
        door.Canclick = false;
        door.OpenDoor();
        Run(0.6f);
        Assert.False(solid.enabled);
    }
}
