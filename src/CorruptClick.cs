/*
 * Handles one corrupt item in the code game. A click disables its collider, plays the shared
 * corrupt sound, starts its animation and adds one to the static CodeScore. The new score then
 * chooses between firing LastOne, firing Completed, or playing this item's own dialogue.
 */
using System.Collections;
using UnityEngine;

public class CorruptClick : CursorEvent
{
    public static int CodeScore;
    private Animator anim;

    private Speech dialogue;
    private CursorSprite sprite;
    private GameObject csr;
    
    private bool clicked = false;
    
    void Start()
    {
        anim = GetComponentInChildren<Animator>();
        dialogue = GetComponent<Speech>();
        sprite = GetComponent<CursorSprite>();
    }
    
    void Update()
    {
        
    }

    public override void CursorClick(GameObject Cursor)
    {
        csr = Cursor;
      
        // Blocks a second Click coroutine until the running one reaches its end.
        if (!clicked)
        {
        
            StartCoroutine(Click());
        }
     
    }

    private IEnumerator Click()
    {
        clicked = true;
        yield return new WaitForSeconds(0.05f);
        GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(0.05f);
        
        CodeGameManager.Instance.corruptsource.Play();
        anim.enabled = true;
        CodeScore++;
        
        // With requiredScore 5, the fourth hit (score 4) fires LastOne, the fifth fires Completed,
        // and any other count plays this item's Speech.
        if (CodeScore == CodeGameManager.Instance.requiredScore - 1)
        {
            // LastOne is skipped outright if a dialogue is open at that moment, not deferred.
            if (DialogueManager.IsInDialogue)
            {
                yield break;
            }
            
            yield return new WaitForSeconds(1.5f);
            CodeGameManager.Instance.LastOne.Invoke();
        }
        else if (CodeScore == CodeGameManager.Instance.requiredScore)
        {
            // Completed instead waits out any open dialogue, so it still fires.
            yield return new WaitUntil(() => DialogueManager.IsInDialogue == false);
            yield return new WaitForSeconds(1.5f);
            CodeGameManager.Instance.Completed.Invoke();
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            if (DialogueManager.IsInDialogue)
            {
                yield break;
            }
            if (dialogue != null)
            {
                StartCoroutine(DialogueManager.Instance.StartDialogue(dialogue));
            }
        }
        
        clicked = false;
    }
}
