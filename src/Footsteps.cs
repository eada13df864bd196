using UnityEngine;

public class Footsteps : MonoBehaviour
{
    [SerializeField] AudioClip[] clips;
    AudioSource source;
    float pitch = .07f;
    float time = .25f;
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;
    }

    public void PlayStep()
    {
        // Steps less than 0.25 s apart are dropped.
        if(time > 0)
        {
            return;
        }
        int i = Random.Range(0, clips.Length);

        source.clip = clips[i];
        // The sign flips each step, so pitch alternates near 1.07 and 0.93, plus ±0.05 jitter.
        pitch *= -1;

        source.pitch = 1 + pitch + Random.Range(-.05f, .05f);

        source.Play();
        time = .25f;
    }
}
