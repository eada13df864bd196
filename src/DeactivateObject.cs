using UnityEngine;

public class DeactivateObject : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hides the whole object; public so a UnityEvent can call it.
    /// </summary>
    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
