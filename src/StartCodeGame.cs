/*
 * Launches the code minigame from a clickable object. A primary click runs StartGame on the
 * DialogueManager object, which stops ambience, plays this object's sound and shows the hourglass
 * cursor for 3 s. It then resets FinishedGame and CodeScore, halts the player and raises each
 * cursor mask's IsEnabled. Finally it swaps transitions, shows GameScreen and sets GameStarted. A
 * secondary click plays its text dialogue unless one is open. CodeGameManager's outro later undoes
 * the halt and the mask raises.
 */
using System.Collections;
using UnityEngine;

public class StartCodeGame : CursorEvent
{
    [SerializeField]
    private GameObject GameScreen;
    
    [SerializeField]
    private GameObject TransitionIn;
    
    [SerializeField]
    private GameObject TransitionOut;

    private AudioSource sound;

    public int requiredScore;

    [SerializeField]
    private Animator cursor;

    public static bool GameStarted = false;

    [SerializeField] private Speech text;
    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // Loops part of the clip: past 19 s playback jumps back to 5 s, so later passes repeat
        // only that range.
        if (sound.time > 19)
        {
            sound.time = 5;
        }
    }

    public override void CursorClick(GameObject Cursor)
    {
        // Run on DialogueManager's instance so the coroutine does not depend on this object
        // staying active.
        DialogueManager.Instance.StartCoroutine(StartGame(Cursor));
        
    }

    public override void SecondaryCursorClick(GameObject Cursor)
    {
        if (DialogueManager.IsInDialogue)
        {
            return;
        }
        if (text != null)
        {
            DialogueManager.Instance.StartCoroutine(DialogueManager.Instance.StartDialogue(text));
        }
    }

    private IEnumerator StartGame(GameObject csr)
    {
        SoundManger.Instance.StartCoroutine(SoundManger.Instance.StopAmbience());
        sound.Play();
        cursor.enabled = true;
        cursor.Play("hourglass", -1, 0);
        DialogueManager.Instance.StartCoroutine(wait());
        CodeGameManager.FinishedGame = false;
        CorruptClick.CodeScore = 0;
        PlayerMovement.HaltPlayer += 1;
        
        yield return new WaitForSeconds(0.05f);
        foreach (var mask in CursorSprite.masks)
        {
        
            mask.IsEnabled += 1;
        }
        // Stops further clicks on this object; this script never turns the collider back on.
        GetComponent<BoxCollider2D>().enabled = false;
        TransitionOut.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        GameScreen.SetActive(true);
        TransitionIn.SetActive(true);
        TransitionOut.SetActive(false);
        yield return new WaitForSeconds(0.05f);
        // Set last, after the screen is shown, so room scripts waiting on it react only once the
        // game is visible.
        GameStarted = true;
    }

    private IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
        cursor.enabled = false;
    }
}
