/*
 * Scrolls a UI strip horizontally and wraps it, working in pairs. The instance with decide set
 * picks a random speed and direction, copies them to pair, and places pair 30 units to the
 * opposite side. Both strips then move in step inside a 60-unit loop. When corrupt is assigned,
 * each wrap may arm it, and a later wrap shows it.
 */
using UnityEngine;

public class ScrollGame : MonoBehaviour
{
    public float scrollSpeed;

    public int scrollDirection;

    private RectTransform rect;
    public ScrollGame pair;

    [SerializeField] 
    private bool decide;

    [SerializeField]
    private GameObject corrupt;

    private bool on;

    // Start is called before the first frame update
    void Start()
    {
        rect = GetComponent<RectTransform>();

        if (decide)
        {
            
            // Integer Random.Range excludes its maximum, so this gives 10.5 to 14.5.
            scrollSpeed = Random.Range(10, 15) + 0.5f;
            
            scrollDirection = Random.Range(0, 2) == 0 ? 1 : -1;
            pair.scrollDirection = scrollDirection;
            pair.scrollSpeed = scrollSpeed;
            
            
            // With direction 1 the pair starts at x -30, the point where a wrapped strip
            // reappears.
            pair.GetComponent<RectTransform>().anchoredPosition = new Vector2(-30 * scrollDirection, pair.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }
    
    void FixedUpdate()
    {
        // Moves speed × 0.01 units per physics step, for example 0.125 at speed 12.5.
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x + scrollSpeed * scrollDirection * 0.01f, rect.anchoredPosition.y);
        
        // Past ±30 the strip jumps back 60, for example from x 30.1 to -29.9 when moving right.
        if (Mathf.Abs(rect.anchoredPosition.x) > 30)
        {
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x - 60 * scrollDirection, rect.anchoredPosition.y);
            if (corrupt == null)
            {
                return;
            }

            // Arming is a coin flip per wrap and showing needs a later wrap, so corrupt appears on
            // the second wrap at the earliest.
            if (on)
            {
                corrupt.SetActive(true);
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                {
                    on = true;
                }
            }
        }
    }
}
