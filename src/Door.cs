/*
 * A clickable door that toggles between open and closed with an animation and a sound. Clicks are
 * ignored while it is moving or while Canclick is false, but OpenDoor and CloseDoor start the same
 * sequences without those checks. Each sequence waits 0.05 s, enables the parent's Animator, plays
 * a state and a clip, and waits 0.5 s. It then records the new state, sets the parent's
 * BoxCollider2D (off when open, on when closed), and disables the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Door : CursorEvent
{
    Animator anim;
    AudioSource audioS;
    bool closed = true;
    bool moving;
    public bool Canclick;
    [SerializeField] AudioClip open;
    [SerializeField] AudioClip close;
    // Start is called before the first frame update
    void Start()
    {
        // The Animator and the blocking collider sit on the parent; this object is the click
        // target.
        anim = transform.parent.gameObject.GetComponent<Animator>();
        audioS = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    public override void CursorClick(GameObject Cursor)
    {
        // moving is set during each half-second animation.
        if (moving || !Canclick)
        {
            return;
        }
        if (closed)
        {
            StartCoroutine(OpenDoorC());
        } else
        {
            StartCoroutine(CloseDoorC());
        }
    }

    public void OpenDoor()
    {
        StartCoroutine(OpenDoorC());
    }
    IEnumerator OpenDoorC()
    {
        yield return new WaitForSeconds(0.05f);
        anim.enabled = true;
        audioS.clip = open;
        // Opening plays at pitch .9 and closing at pitch 1, so the two sounds differ.
        audioS.pitch = .9f;
        audioS.Play();
        anim.Play("door open");
        moving = true;
        yield return new WaitForSeconds(.5f);
        moving = false;
        closed = false;
        // The parent's collider is off while the door is open and comes back on when it closes.
        transform.parent.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        anim.enabled = false;

    }

    public void CloseDoor()
    {
        StartCoroutine(CloseDoorC());
    }

    IEnumerator CloseDoorC()
    {
        yield return new WaitForSeconds(0.05f);
        anim.enabled = true;
        audioS.clip = close;
        audioS.pitch = 1;
        audioS.Play();
        anim.Play("DoorClose");
        moving = true;
        yield return new WaitForSeconds(.5f);
        moving = false;
        closed = true;
        transform.parent.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        anim.enabled = false;
        
    }
}
