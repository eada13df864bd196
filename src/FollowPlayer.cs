using UnityEngine;
using UnityEngine.Rendering;

public class FollowPlayer : MonoBehaviour
{
    [SerializeField] Transform Player; 
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // z -10 keeps the camera in front of the 2D scene. x and y snap to the same 0.125 grid as
        // the cursor.
        Vector3 targetposition = new Vector3(Player.position.x,Player.position.y,-10);
        targetposition.x = Mathf.Round(targetposition.x / .125f) * .125f;
        targetposition.y = Mathf.Round(targetposition.y / .125f) * .125f;
        transform.position = targetposition;
    }
}
