/*
 * A CursorSprite whose pushed icon depends on the player's distance: icon within SwapDistance,
 * FarIcon beyond it. While the cursor stays over it, the stored entry is replaced in place
 * whenever the player crosses SwapDistance. On exit, it removes the slot found by looking up
 * whichever icon close says is stored. These trigger methods hide the base class's versions.
 */
using UnityEngine;

public class DistanceSprite : CursorSprite
{
    [SerializeField] Sprite FarIcon;
    [SerializeField] Transform Player;
    [SerializeField] float SwapDistance;
    /// <summary>
    /// Slot of this object's entry in cursorIcons, looked up again before each use.
    /// </summary>
    int i;
    /// <summary>
    /// Which of the two icons this object currently has on the stack.
    /// </summary>
    bool close;
    // Start is called before the first frame update
    void Start()
    {
        // Registers with masks so that IconHide counts reach this object.
        masks.Add(this);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public new void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Cursor") && IsEnabled == 0)
        {
            entered = true;
            float Distance = Vector3.Distance(Player.position, this.transform.position);
            // With SwapDistance 5, a distance of 3 pushes icon and a distance of 8 pushes FarIcon.
            if (Distance < SwapDistance)
            {
                cursorIcons.Add(icon);
                close = true;
            } else if (Distance > SwapDistance)
            {
                cursorIcons.Add(FarIcon);
                close = false;
            }
            index++;
            other.GetComponent<SpriteRenderer>().sprite = cursorIcons[index];
        }
    }

    public new void OnTriggerExit2D(Collider2D other)
    {
        // Looks its slot up by the stored icon, since entries below it may leave the stack first.
        i = cursorIcons.IndexOf(close ? icon : FarIcon);
        if (IsEnabled != 0 && entered)
        {
            if (other.CompareTag("Cursor"))
            {
                entered = false;
                // Removes the slot that holds whichever icon close says is stored.
                cursorIcons.RemoveAt(i);
                index--;
                // After removal, the cursor shows the new top of the stack.
                other.GetComponent<SpriteRenderer>().sprite = cursorIcons[index];
            }
        }
        else if (other.CompareTag("Cursor") && IsEnabled == 0 && entered)
        {
            entered = false;
            cursorIcons.RemoveAt(i);
            index--;
            other.GetComponent<SpriteRenderer>().sprite = cursorIcons[index];
        }
    }

    public new void OnTriggerStay2D(Collider2D other)
    {
        // Brings the stack back in line with IsEnabled, as the base class does.
        if (!entered && IsEnabled == 0)
        {
            OnTriggerEnter2D(other);
        }
        else if (entered && IsEnabled != 0)
        {
            OnTriggerExit2D(other);
        }
        // Swaps only while the icon is shown and pushed.
        if (other.CompareTag("Cursor") && IsEnabled == 0 && entered)
        {
            i = cursorIcons.IndexOf(close ? icon : FarIcon);
            float Distance = Vector3.Distance(Player.position, transform.position);
            // With SwapDistance 5 and close false, moving to 4 replaces the slot with icon and
            // sets close to true. Insert at the same i keeps the stack order.
            if (Distance < SwapDistance && close == false)
            {
                cursorIcons.RemoveAt(i);
                cursorIcons.Insert(i, icon);
                // Sets the cursor sprite directly instead of reading the top of the stack.
                other.GetComponent<SpriteRenderer>().sprite = icon;
                close = !close;
            } else if (Distance > SwapDistance && close == true)
            {
                cursorIcons.RemoveAt(i);
                cursorIcons.Insert(i,FarIcon);
                other.GetComponent<SpriteRenderer>().sprite = FarIcon;
                close = !close;
            }
        }
    }


}
