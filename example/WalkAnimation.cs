using UnityEngine;

/// <summary>
/// Stands in for the walk animation's event: calls Footsteps.PlayStep each frame while the
/// Animator's speed is above 0.
/// </summary>
public class WalkAnimation : MonoBehaviour
{
    void Update()
    {
        if (GetComponent<Animator>().GetFloat("speed") > 0)
        {
            GetComponent<Footsteps>().PlayStep();
        }
    }
}
