/*
 * Scripts a scene intro. It halts the player, plays the attached sound at 3.5 s, enables the In
 * animator and restarts ambience at 8 s, and frees the player at 9.5 s. It then runs the dialogue
 * and lets the door be clicked only after it ends.
 */
using System.Collections;
using UnityEngine;

public class CryoAgain : MonoBehaviour
{  
    [SerializeField] 
    private Animator In;
    
    private AudioSource source;

    [SerializeField]
    private Speech dialogue;

    [SerializeField] 
    private Door door;
    
    void Start()
    {
        source = GetComponent<AudioSource>();
        StartCoroutine(StartScene());
    }

    void Update()
    {
        
    }

    private IEnumerator StartScene()
    {
        // HaltPlayer is a shared counter, so this +1 must be paired with the -1 below.
        PlayerMovement.HaltPlayer += 1;
        yield return new WaitForSeconds(3.5f);
        source.Play();
        yield return new WaitForSeconds(4.5f);
        In.enabled = true;
        SoundManger.Instance.StartCoroutine(SoundManger.Instance.StartAmbience());
        
        yield return new WaitForSeconds(1.5f);
        PlayerMovement.HaltPlayer -= 1;
        yield return DialogueManager.Instance.StartDialogue(dialogue);

        // The door waits both for the dialogue routine and for the IsInDialogue flag to clear.
        yield return new WaitUntil(() => DialogueManager.IsInDialogue == false);
        door.Canclick = true;
    }
}
