/*
 * Toggles pause each time InputManager.PausePressed fires. After a short real-time delay it flips
 * GamePaused, shows or hides the pause panel, dither and pause button, and sets timeScale to 0 or
 * 1. It also raises or lowers each cursor mask's IsEnabled and the player halt counter by one.
 * leaveGame fades out on real-time waits and resets timeScale, halt count and pause flag before
 * loading the title screen, since those statics outlive the scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseGame : MonoBehaviour
{
    [SerializeField]
    private GameObject Pause;
    
    [SerializeField]
    private GameObject Dither;
    
    [SerializeField]
    private GameObject PauseButton;
    
    [SerializeField]
    private GameObject Out;

    public static bool GamePaused;

    public void OnEnable()
    {
        // Listens only while enabled; OnDisable removes the same handler.
        InputManager.PausePressed += Pausefunc;
    }
    
    public void OnDisable()
    {
        InputManager.PausePressed -= Pausefunc;
    }

    public void Pausefunc()
    {
        StartCoroutine(delaypause());
    }

    private IEnumerator delaypause()
    {
        // Realtime wait, because scaled time stops once timeScale is zero. Waiting before the state
        // is read lets a second press within it undo the first.
        yield return new WaitForSecondsRealtime(0.06f);

        if (GamePaused)
        {
            // The flag is still the old value here, so this branch runs when unpausing and removes
            // the +1 added when pausing.
            foreach (var mask in CursorSprite.masks)
            {
                mask.IsEnabled -= 1;
            }

        }
        else
        {
            foreach (var mask in CursorSprite.masks)
            {
                mask.IsEnabled += 1;
            }
        }
        
        GamePaused = !GamePaused;
        Pause.SetActive(GamePaused);
        Dither.SetActive(GamePaused);
        PauseButton.SetActive(!GamePaused);
        if (GamePaused)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

        if (GamePaused)
        {
            PlayerMovement.HaltPlayer += 1;
        }
        else
        {
            PlayerMovement.HaltPlayer -= 1;
        }
    }
    
    public void leaveGame()
    {
        StartCoroutine(LeaveGameC());
    }

    private IEnumerator LeaveGameC()
    {
        // Realtime waits, since timeScale is zero while the pause menu is up.
        yield return new WaitForSecondsRealtime(0.03f);
        Out.SetActive(true);
        yield return new WaitForSecondsRealtime(0.8f);
        Time.timeScale = 1;
        // Assigns zero rather than subtracting, which also clears holds from cutscenes or the code
        // game.
        PlayerMovement.HaltPlayer = 0;
        GamePaused = false;
        SceneManager.LoadScene("Title screen");
    }
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
