using UnityEngine;

public class IconHide : MonoBehaviour
{

    /// <summary>
    /// Counts the regions the cursor is in; lets CursorSprites enabled later start already hidden.
    /// </summary>
    public static int over;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Cursor"))
        {
            return;
        }
            over++;
            // IsEnabled counts overlapping hide regions, so they stack. An icon shows again only
            // when its count returns to zero.
            foreach(CursorSprite mask in CursorSprite.masks)
            {
                mask.IsEnabled++;
            }
        
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Cursor"))
        {
            return;
        }
                over--;
            foreach (CursorSprite mask in CursorSprite.masks)
            {
                mask.IsEnabled--;
            }
        
    }
}
