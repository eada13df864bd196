/*
 * Ends the code minigame through FinishGame, which runs a timed outro. The outro fades out the
 * game's music, restarts ambience, swaps transition overlays, hides the canvas, and releases the
 * cursor masks and player halt that StartCodeGame raised. Completion is published through static
 * flags (FinishedGame, GameStarted, finishedgames) that room scripts poll. The Instance, Completed
 * and LastOne members are used by CorruptClick. The outro waits for MusicDown to set music before
 * flagging completion, so the fade always ends first.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CodeGameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so the manager that started most recently is the one CorruptClick
    /// reaches.
    /// </summary>
    public static CodeGameManager Instance;
    public static int finishedgames;
    
    public int requiredScore;

    public AudioSource corruptsource;
    
    [SerializeField]
    public UnityEvent Completed;
    
    [SerializeField]
    public UnityEvent LastOne;
    
    [SerializeField]
    private GameObject TransitionIn;
    
    [SerializeField]
    private GameObject TransitionOut;


    [SerializeField] 
    private AudioSource source;
    
    public static bool FinishedGame = false;
    
    private bool music = false;

    void Start()
    {
        Instance = this;
        CorruptClick.CodeScore = 0;
     
    }

    void Update()
    {
        
    }

    public void FinishGame()
    {
        StartCoroutine(FinishCoroutine());
        
    }

    private IEnumerator FinishCoroutine()
    {
        yield return new WaitForSeconds(0.05f);
        StartCoroutine(MusicDown());
        SoundManger.Instance.StartCoroutine(SoundManger.Instance.StartAmbience());
        TransitionOut.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        GetComponent<Canvas>().enabled = false;
        TransitionIn.SetActive(true);
        TransitionOut.SetActive(false);
        yield return new WaitForSeconds(0.05f);
        
        foreach (var mask in CursorSprite.masks)
        {
            // Subtracts rather than resets, so holds from other sources such as pause stay
            // counted.
            mask.IsEnabled -= 1;
        }
        PlayerMovement.HaltPlayer -= 1;
        
        // MusicDown takes about 1.5 s of real time, longer than the 0.9 s of transitions above, so
        // this usually waits.
        yield return new WaitUntil(() => music == true);
        music = false;
        
        FinishedGame = true;
        StartCodeGame.GameStarted = false;
        finishedgames++;
        gameObject.SetActive(false);
    }

    private IEnumerator MusicDown()
    {
        Debug.Log("stop music");
        // 25 steps of 0.04 take a full volume of 1.0 down to 0 over 25 × 0.06 = 1.5 s.
        for (var i = 0; i < 25; i++)
        {
            source.volume -= 0.04f;
            yield return new WaitForSecondsRealtime(0.06f);
        }
        source.Stop();
       
            
        music = true;
    }
}
