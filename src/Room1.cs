/*
 * Sequences the first room. After 1.5 s it plays the opening dialogue and waits for
 * StartCodeGame.GameStarted. Two seconds later it plays the code dialogue, then waits for
 * CodeGameManager.FinishedGame. Finally, after 1.5 s, it plays the finish dialogue and unlocks the
 * door.
 */
using System.Collections;
using UnityEngine;

public class Room1 : MonoBehaviour
{
    
    [SerializeField]
    private Door door;
    
    [SerializeField]
    private Speech Startdialogue;
    
    [SerializeField]
    private Speech codedialogue;
    
    [SerializeField]
    private Speech finishialogue;

    void Start()
    {
        StartCoroutine(SceneStart());
    }

    void Update()
    {
        
    }

    private IEnumerator SceneStart()
    {
        yield return new WaitForSeconds(1.5f);

        yield return DialogueManager.Instance.StartDialogue(Startdialogue);
        
        yield return new WaitUntil(() => StartCodeGame.GameStarted == true);
        yield return new WaitForSeconds(2f);

        yield return DialogueManager.Instance.StartDialogue(codedialogue);

        // StartCodeGame clears FinishedGame when the game begins, so this wait needs the new game
        // to finish.
        yield return new WaitUntil(() => CodeGameManager.FinishedGame == true);
        
        yield return new WaitForSeconds(1.5f);

        yield return DialogueManager.Instance.StartDialogue(finishialogue);

        door.Canclick = true;
    }
    
}
