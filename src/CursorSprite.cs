/*
 * Changes the cursor's sprite while the cursor overlaps this object, using a shared static stack
 * of icons. Entering pushes icon onto cursorIcons and raises index. Exiting removes the icon and
 * lowers index, and the cursor is set to cursorIcons[index], so the most recently entered object
 * wins. IsEnabled counts hide requests from IconHide. While it is nonzero, the icon cannot be
 * pushed. OnTriggerStay2D removes an already-pushed icon when the count becomes nonzero, and
 * pushes it again when the count returns to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class CursorSprite : MonoBehaviour
{

    /// <summary>
    /// Every registered instance; IconHide walks this list to change the hide counts.
    /// </summary>
    public static List<CursorSprite> masks = new List<CursorSprite>();
    public static List<Sprite> cursorIcons = new List<Sprite>();
    public Sprite icon;
    /// <summary>
    /// 0 means the icon may show; any other value hides it.
    /// </summary>
    public int IsEnabled;
    /// <summary>
    /// Top slot of cursorIcons. Slot 0 holds DefaultSprite's default icon, so index equals the
    /// number of pushed icons.
    /// </summary>
    public static int index;
    /// <summary>
    /// True while this object has an icon on the stack.
    /// </summary>
    public bool entered;

    private void OnEnable()
    {
        // Stays registered while disabled, so its count is already current when re-enabled.
        if (masks.Contains(this))
        {
            return;
        }
        // Enabled inside IconHide regions, so it starts with the hide counts the existing masks
        // already received.
        IsEnabled += IconHide.over;
        masks.Add(this);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Cursor") && IsEnabled == 0)
        {
            entered = true;
            cursorIcons.Add(icon);
            index++;
            // Example: the default is at 0 and one icon was pushed earlier. This push makes index
            // 2, and the cursor shows this object's icon.
            collision.GetComponent<SpriteRenderer>().sprite = cursorIcons[index];
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        // Both branches remove the icon only when this object pushed one and the collider is the
        // cursor, whatever the hide count is.
        if (IsEnabled != 0 && entered)
        {
            if (collision.CompareTag("Cursor"))
            {
                entered = false;
                // Remove takes out the first entry equal to icon.
                cursorIcons.Remove(icon);
                index--;
                collision.GetComponent<SpriteRenderer>().sprite = cursorIcons[index];
            }
        }
        else if (collision.CompareTag("Cursor") && IsEnabled == 0 && entered)
        {
            entered = false;
            cursorIcons.Remove(icon);
            index--;
            collision.GetComponent<SpriteRenderer>().sprite = cursorIcons[index];
        }
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (!collision.CompareTag("Cursor"))
        {
            return;
        }
        // Stay brings the icon back in line with IsEnabled after the count changes while the
        // cursor has not moved.
        if (!entered && IsEnabled == 0)
        {
            OnTriggerEnter2D(collision);
        }
        else if (entered && IsEnabled != 0)
        {
            OnTriggerExit2D(collision);
        }
    }
}
