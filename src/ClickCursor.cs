/*
 * Tracks the CursorEvent targets that the cursor's trigger overlaps, using the 2D trigger enter
 * and exit callbacks. On each InputManager.Mousepressed event it sends a click to every target it
 * can. A target can be clicked if it has no CursorSprite, or if its CursorSprite.IsEnabled is 0.
 * The player's distance to the target decides which call it gets: CursorClick when near and
 * SecondaryCursorClick when far.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClickCursor : MonoBehaviour
{
    [SerializeField] Transform Player;
    /// <summary>
    /// Targets currently under the cursor, in the order they entered.
    /// </summary>
    private List<CursorEvent> Event = new List<CursorEvent>();
    void OnEnable()
    {
        InputManager.Mousepressed += MouseClick;
    }

    private void OnDisable()
    {
        InputManager.Mousepressed -= MouseClick;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.TryGetComponent(out CursorEvent e))
        {
                Event.Add(e);
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.TryGetComponent(out CursorEvent e))
        {
            Event.Remove(e);
        }
    }

    public void MouseClick()
    {
        // Clicks are ignored while the game is paused.
        if (Event == null || PauseGame.GamePaused)
        {
            return;
        }
        foreach (var i in Event)
        {
            // A target with a CursorSprite only takes clicks while no IconHide region is counted
            // against it (IsEnabled == 0).
            if (!i.gameObject.TryGetComponent(out CursorSprite sp) ||sp.IsEnabled == 0 )
            {
                float Distance = Vector3.Distance(Player.position, i.transform.position);
                Debug.Log(Distance);
                // With InteractDistance 30: distance 12 calls CursorClick, and 45 calls
                // SecondaryCursorClick. A distance of exactly 30 calls neither.
                if (Distance < i.InteractDistance)
                {
                    i.CursorClick(gameObject);
                }
                else if (Distance > i.InteractDistance)
                {
                    i.SecondaryCursorClick(gameObject);
                }
            }
        }
    }
}
