/*
 * Each time the object is enabled, waits Delay seconds and then starts Dialogue through
 * DialogueManager.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayDialogue : MonoBehaviour
{
    [SerializeField] Speech Dialogue;
    [SerializeField] float Delay;

    private void OnEnable()
    {
        StartCoroutine(delay());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator delay()
    {
        yield return new WaitForSeconds(Delay);
        // Started on DialogueManager, so after the delay the conversation does not depend on this
        // object staying active.
        DialogueManager.Instance.StartCoroutine(DialogueManager.Instance.StartDialogue(Dialogue));
    }
}
