/*
 * Gives a UI button a pressed look. A cursor click lowers its label by 0.125 units, and the next
 * MouseCanceled event from InputManager raises it again.
 */
using UnityEngine;

public class ButtonPress : CursorEvent
{
    [SerializeField] RectTransform text;
    /// <summary>
    /// True only between a click and the next release. A release with no click before it leaves the
    /// label where it is, so the label cannot drift upward.
    /// </summary>
    bool clicked;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        // The button listens for releases only while it is enabled, and unsubscribes when
        // disabled.
        InputManager.MouseCanceled += Mouseup;
    }

    private void OnDisable()
    {
        InputManager.MouseCanceled -= Mouseup;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void CursorClick(GameObject Cursor)
    {
        text.anchoredPosition = new Vector2(text.anchoredPosition.x,text.anchoredPosition.y - .125f);
        clicked = true;
    }

    public void Mouseup()
    {
        if (!clicked)
        {
            return;
        }
        text.anchoredPosition =  new Vector2(text.anchoredPosition.x,text.anchoredPosition.y + .125f);
        clicked = false;
    }
}
