/*
 * When a Player-tagged collider enters this trigger, it starts StopAmbience on the SoundManger
 * object, where the coroutine runs.
 */
using UnityEngine;

public class Mutecollide : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
        {
            return;
        }
        SoundManger.Instance.StartCoroutine(SoundManger.Instance.StopAmbience());
    }
}
