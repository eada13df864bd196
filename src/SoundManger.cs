using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the scene's ambience and the cursor click sounds; the ambience fades run as coroutines on
/// this object, so they outlive the caller.
/// </summary>
public class SoundManger : MonoBehaviour
{
    public static SoundManger Instance;

    [SerializeField]
    private AudioSource ambience;

    public AudioSource click;

    public AudioClip Down;

    public AudioClip Up;

    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// 25 steps of 0.04 take volume up to 1 over about 1.5 real seconds, unaffected by timeScale.
    /// </summary>
    public IEnumerator StartAmbience()
    {
        ambience.Play();
        for (var i = 0; i < 25; i++)
        {
            ambience.volume += 0.04f;
            yield return new WaitForSecondsRealtime(0.06f);
        }
    }

    /// <summary>
    /// Fades down to 0 the same way, then stops the source.
    /// </summary>
    public IEnumerator StopAmbience()
    {
        for (var i = 0; i < 25; i++)
        {
            ambience.volume -= 0.04f;
            yield return new WaitForSecondsRealtime(0.06f);
        }
        ambience.Stop();
    }
}
