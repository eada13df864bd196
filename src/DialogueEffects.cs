/*
 * Public methods that change DialogueManager.Instance. They can start another Speech, set the
 * per-character typing delay, move to the next line without waiting for input, or switch the
 * dialogue font between two assets.
 */
using TMPro;
using UnityEngine;

public class DialogueEffects : MonoBehaviour
{
    [SerializeField] TMP_FontAsset CorruptFont;
    [SerializeField] TMP_FontAsset NormalFont;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartNewDialogue(Speech dialogue)
    {
        StartCoroutine(DialogueManager.Instance.StartDialogue(dialogue));
    }

    public void SetTextSpeed(float speed)
    {
        // The delay is seconds per visible character and is read at each character, so a change
        // applies to the rest of the line being typed.
        DialogueManager.Instance.dialoguespeed = speed;
        Debug.Log("Changing speed");
    }

    public void AutoSkipLine()
    {
        // If this is set before typing finishes, the arrow stays hidden and the loop goes on to
        // the next line without waiting.
        DialogueManager.Instance.Nextline = true;
    }

    public void CorruptText()
    {
        // The font stays changed for later lines until NormalText sets it back.
        DialogueManager.Instance.Dialoguetext.font = CorruptFont;
    }

    public void NormalText()
    {
        DialogueManager.Instance.Dialoguetext.font = NormalFont;
    }

    bool CheckForNextLine()
    {
        return (DialogueManager.Instance.Nextline || DialogueManager.Instance.NewBranch);
    }
}
