/*
 * Scripts a scene intro. It halts the player, plays the attached sound at 2 s, and restarts
 * ambience and enables the In animator at 6.5 s. It frees the player at 8 s, runs the dialogue,
 * and makes the door clickable only after the dialogue has ended.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Openingscene : MonoBehaviour
{

    [SerializeField] private Animator In;
    
    private AudioSource source;
    
    [SerializeField]
    private Speech dialogue;

    [SerializeField] private Door door;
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
        // Paired with the -1 below, since HaltPlayer counts holds.
        PlayerMovement.HaltPlayer += 1;
        yield return new WaitForSeconds(2);
        source.Play();
        yield return new WaitForSeconds(4.5f);
        SoundManger.Instance.StartCoroutine(SoundManger.Instance.StartAmbience());
        In.enabled = true;
        
        yield return new WaitForSeconds(1.5f);
        PlayerMovement.HaltPlayer -= 1;
        yield return DialogueManager.Instance.StartDialogue(dialogue);
        // Waits for the IsInDialogue flag as well as the dialogue routine before unlocking.
        yield return new WaitUntil(() => DialogueManager.IsInDialogue == false);
        door.Canclick = true;
        
    }
}
