using UnityEngine;

public class DefaultSprite : MonoBehaviour
{
    public static DefaultSprite Instance;
    public Sprite DefaultIcon;
    
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        // Added first so slot 0 of the shared stack holds the default icon.
        CursorSprite.cursorIcons.Add(DefaultIcon);
    }

    private void OnDisable()
    {
        // Statics outlive the scene. Clearing them lets the next load start from an empty stack
        // and index 0.
        CursorSprite.masks.Clear();
        CursorSprite.cursorIcons.Clear();
        CursorSprite.index = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
