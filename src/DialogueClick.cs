/*
 * Starts a conversation when clicked. Near clicks play dialogue and far clicks play farDialogue.
 * Either click is ignored while a conversation is already running.
 */
using UnityEngine;

public class DialogueClick : CursorEvent
{
    public Speech dialogue;
    public Speech farDialogue;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public override void CursorClick(GameObject csr)
    {
        if (DialogueManager.IsInDialogue)
        {
            return;
        }
        // Only the waiting wrapper runs on this object; StartDialogue starts the conversation
        // itself on the manager.
        StartCoroutine(DialogueManager.Instance.StartDialogue(dialogue));
    }

    public override void SecondaryCursorClick(GameObject Cursor)
    {
        if (DialogueManager.IsInDialogue)
        {
            return;
        }
        StartCoroutine(DialogueManager.Instance.StartDialogue(farDialogue));
    }
}
