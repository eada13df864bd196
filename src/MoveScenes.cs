/*
 * Acts as a scene exit trigger. When a Player-tagged collider enters, it halts the player, shows
 * the Out transition, and after 0.8 s loads the scene named in Scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveScenes : MonoBehaviour
{
    [SerializeField]
    private GameObject Out;
    
    [SerializeField] 
    private string Scene;

    void Start()
    {
        
    }

    void Update()
    {
        
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
        {
            return;
        }
        
        StartCoroutine(leave());
    }

    private IEnumerator leave()
    {
        PlayerMovement.HaltPlayer += 1;
        Out.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        // Released before loading because the static counter outlives the scene.
        PlayerMovement.HaltPlayer -= 1;
        SceneManager.LoadScene(Scene);
    }
}
