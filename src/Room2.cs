/*
 * Sequences the second room around two code-game starts. After its opening dialogue it waits for
 * GameStarted, clears it, and waits again, so the scene advances on the second start. It then
 * waits for FinishedGame, plays dialogue2, unlocks the door and deactivates block.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class Room2 : MonoBehaviour
{
    [SerializeField]
    private Speech dialogue;
    
    [SerializeField]
    private Speech dialogue1;
    
    [SerializeField]
    private Speech dialogue2;

    [SerializeField] 
    private Door door;

    [SerializeField] 
    private GameObject block;

    private void Start()
    {
        StartCoroutine(Scene());
    }

    private void Update()
    {
    }

    private IEnumerator Scene()
    {
        yield return new WaitForSeconds(1.5f);

        yield return DialogueManager.Instance.StartDialogue(dialogue);
        
        yield return new WaitUntil(() => StartCodeGame.GameStarted == true);
        
        // Clearing the flag makes the next wait require another run of StartCodeGame.StartGame to
        // set it.
        StartCodeGame.GameStarted = false;

        yield return new WaitForSeconds(2f);
        
        yield return new WaitUntil(() => StartCodeGame.GameStarted == true);

        // Cleared here so a FinishedGame left true by an earlier game cannot end the wait early.
        CodeGameManager.FinishedGame = false;
        yield return new WaitUntil(() => CodeGameManager.FinishedGame == true);

        yield return new WaitForSeconds(1.5f);

        yield return DialogueManager.Instance.StartDialogue(dialogue2);

        door.Canclick = true;
        block.SetActive(false);
    }
}
