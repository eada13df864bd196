using UnityEngine;
using Xunit;

public class DoorTests : GameTest
{
    /// <summary>
    /// The door's object carries a trigger and an AudioSource; its parent, the Animator and the
    /// solid collider. The scene is built inactive and then loaded, as the engine loads one.
    /// </summary>
    private static Door Scene(bool canClick)
    {
        var frame = new GameObject("door frame");
        frame.SetActive(false);
        frame.AddComponent<Animator>();
        frame.AddComponent<BoxCollider2D>();
        var go = new GameObject("door");
        go.transform.parent = frame.transform;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<AudioSource>();
        var door = go.AddComponent<Door>();
        door.Canclick = canClick;
        Set(door, "open", new AudioClip("open", 1));
        Set(door, "close", new AudioClip("close", 1));
        frame.SetActive(true);
        Engine.Run(0.01f);
        return door;
    }

    [Fact]
    public void ClickOpensAndClosesTheDoor()
    {
        var door = Scene(true);
        var solid = door.transform.parent.GetComponent<BoxCollider2D>();
        door.CursorClick(null);
        Engine.Run(0.54f);
        Assert.True(solid.enabled);
        Engine.Run(0.01f);
        Assert.False(solid.enabled);
        door.CursorClick(null);
        Engine.Run(0.55f);
        Assert.True(solid.enabled);
    }

    [Fact]
    public void ClickIsIgnoredUnlessCanclick()
    {
        var door = Scene(false);
        door.CursorClick(null);
        Engine.Run(1);
        Assert.True(door.transform.parent.GetComponent<BoxCollider2D>().enabled);
    }
}
