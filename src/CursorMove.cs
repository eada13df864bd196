/*
 * Each frame, moves this object to the mouse's world position, snapped to a 0.125-unit grid. When
 * FollowPlayer is set, the player's position is added on top. The system cursor is hidden at
 * start.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CursorMove : MonoBehaviour
{
    [SerializeField] Transform Player;
    [SerializeField] Camera mousecam;
    [SerializeField] bool FollowPlayer;
    // Start is called before the first frame update
    void Start()
    {
       Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 targetposition = mousecam.ScreenToWorldPoint(Input.mousePosition);
        // Keeps the cursor on the 2D plane, whatever depth the camera conversion gives.
        targetposition.z = 0;
        // Snaps to the nearest 0.125. For example, 1.30 / 0.125 = 10.4, which rounds to 10, giving
        // 1.25.
        targetposition.x = Mathf.Round(targetposition.x / .125f) * .125f;
        targetposition.y =  Mathf.Round(targetposition.y / .125f) * .125f;

            if (FollowPlayer)
        {
            transform.position = targetposition + Player.position;
            
        }
        else
        {
            transform.position = targetposition;
            
        }
    }
}
