/*
 * After seven seconds it plays the first dialogue and, once that routine returns, deactivates
 * loop. Separately, a Player-tagged collider entering this trigger starts the second dialogue.
 */
using System.Collections;
using UnityEngine;

public class Hallway1 : MonoBehaviour
{
    [SerializeField]
    private GameObject loop;
    
    [SerializeField]
    private Speech dialogue;
    
    [SerializeField]
    private Speech dialogue2;
    
    
    void Start()
    {

        StartCoroutine(StartScene());
    }

// Update is called once per frame
    void Update()
    {
    }

    private IEnumerator StartScene()
    {
        yield return new WaitForSeconds(7);
        
        yield return DialogueManager.Instance.StartDialogue(dialogue);
        loop.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Runs on every entry, with no check for an open dialogue.
            StartCoroutine(DialogueManager.Instance.StartDialogue(dialogue2));
        }
    }
}
