/*
 * Runs conversations from Speech objects as coroutines. StartDialogue stops any running
 * conversation, starts the new one, and waits until IsInDialogue clears. For each line, the
 * conversation invokes its Method, sets the name plate and voice pitch, resizes the box, and types
 * the text one visible character at a time with blips and punctuation pauses. It then waits for
 * Nextline. A line with choices shows two buttons and waits for ButtonOne or ButtonTwo. It then
 * either starts the chosen Speech as a new branch, or ends the dialogue and runs the choice's
 * action. Instance, IsInDialogue and Enumerator are static and read by other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager Instance;
    [SerializeField] RectTransform Namebox;
    [SerializeField] GameObject DialogueBox;
    [SerializeField] GameObject Arrow;
    public TMP_Text Dialoguetext;
    [SerializeField] TMP_Text Nametext;
    /// <summary>
    /// Seconds waited before each character becomes visible.
    /// </summary>
    public float dialoguespeed = .005f;
    AudioSource source;
    Speech speech;
    /// <summary>
    /// Set true when a conversation starts; set false only at the end of EndDialogue.
    /// </summary>
    public static bool IsInDialogue;
    /// <summary>
    /// The running conversation coroutine, kept so the next StartDialogue can stop it.
    /// </summary>
    public static Coroutine Enumerator;
    /// <summary>
    /// Set by ArrowFunction or AutoSkipLine; cleared at the end of each line.
    /// </summary>
    public bool Nextline;
    /// <summary>
    /// True after a choice hands off to another Speech, so the finished conversation skips
    /// EndDialogue and the box stays open.
    /// </summary>
    public bool NewBranch;
    /// <summary>
    /// 1 while a name plate shows, adding one row to the box height.
    /// </summary>
    int nameheight;
    float characterpitch;
    /// <summary>
    /// True between '&lt;' and '&gt;', so tag characters make no sound, no wait and no
    /// visible-count step.
    /// </summary>
    bool RichText;
    //Choice Stuff
    [SerializeField] GameObject ChoicesParent;
    [SerializeField] GameObject DitherUnder;
    /// <summary>
    /// 0 while waiting for a choice; the buttons set it to 1 or 2.
    /// </summary>
    int Selection;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Starts the dialogue
    public IEnumerator StartDialogue(Speech speechObject)
    {
        if (Enumerator != null)
        {
            // Stops the previous conversation coroutine, not any wrapper still waiting on it.
            StopCoroutine(Enumerator);
        }
        Enumerator = StartCoroutine(ActuallyStartDialogue(speechObject));
        // A caller that yields on this resumes only when the conversation has ended.
        yield return new WaitUntil(() => !IsInDialogue);
    }

    IEnumerator ActuallyStartDialogue(Speech speechObject)
    {
        IsInDialogue = true;

        speech = speechObject;
        yield return SetupDialogue();
        yield return LoopDialogue();
        // When NewBranch is set, a choice has already handed off to another conversation, which
        // ends itself. Calling EndDialogue here would close the box under it.
        if (!NewBranch)
        {
            yield return EndDialogue();
        }

    }
    //Dialogue Intro
    IEnumerator SetupDialogue()
    {
        Debug.Log(speech);
        if (speech.conversation[0].name != Speech.names.nothing)
        {
            nameheight = 1;
            Namebox.gameObject.SetActive(true);
            if (speech.conversation[0].name == Speech.names.Campbell)
            {
                Nametext.text = "Dr. Campbell";
            }
            else if (speech.conversation[0].name == Speech.names.TALOS)
            {
                Nametext.text = "TAL-OS";
            }
            // Width is the name length plus two; for example, "TAL-OS" gives 8 units.
            Namebox.sizeDelta = new Vector2(Nametext.text.Length + 2, Namebox.sizeDelta.y);
            Dialoguetext.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -3);
        }
        else
        {
            Namebox.gameObject.SetActive(false);
            Nametext.text = "";
            nameheight = 0;
            Dialoguetext.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -2);
        }
        Dialoguetext.text = speech.conversation[0].maintext;
        Dialoguetext.ForceMeshUpdate();
        //Gets how many lines of text are going to be present in the dialogue box
        float lines = Dialoguetext.textInfo.lineCount;
        Dialoguetext.maxVisibleCharacters = 0;
        // lines + 5 matches the loop's lines + 4 + nameheight when a name shows. For example, 2
        // lines gives 7.
        DialogueBox.GetComponent<RectTransform>().sizeDelta = new Vector2(DialogueBox.GetComponent<RectTransform>().sizeDelta.x, (lines + 5));
        DialogueBox.GetComponentInChildren<BoxCollider2D>().size = new Vector2(DialogueBox.GetComponent<RectTransform>().sizeDelta.x, (lines + 6));
        // Real-time wait, so it is not slowed or stopped by Time.timeScale.
        yield return new WaitForSecondsRealtime(0.03f);
        DialogueBox.SetActive(true);
        Arrow.SetActive(false);
    }

    IEnumerator LoopDialogue()
    {
        for (int i = 0; i <= speech.conversation.Length - 1; i++)
        {
            Debug.Log(i);
            var Currentline = speech.conversation[i];
            // Runs before the text is set, so effects such as a font change already apply to this
            // line.
            Currentline.Method.Invoke();
            if (Currentline.name != Speech.names.nothing)
            {
                nameheight = 1;
                Namebox.gameObject.SetActive(true);
                if (Currentline.name == Speech.names.Campbell)
                {
                    Nametext.text = "Dr. Campbell";
                    // Base voice pitch per speaker. Unnamed lines use .65.
                    characterpitch = .775f;
                }
                else if (Currentline.name == Speech.names.TALOS)
                {
                    Nametext.text = "TAL-OS";
                    characterpitch = .625f;
                }

                Namebox.sizeDelta = new Vector2(Nametext.text.Length + 2, Namebox.sizeDelta.y);
                Dialoguetext.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -3);
            }
            else
            {
                Namebox.gameObject.SetActive(false);
                nameheight = 0;
                Nametext.text = "";
                characterpitch = .65f;
                Dialoguetext.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -2);
            }
            Dialoguetext.text = Currentline.maintext;
            Dialoguetext.ForceMeshUpdate();
            //Gets how many lines of text are going to be present in the dialogue box
            float lines = Dialoguetext.textInfo.lineCount;
            Dialoguetext.maxVisibleCharacters = 0;
            // Example: 3 lines with a name gives a box height of 3 + 4 + 1 = 8 and a collider
            // height of 9.
            DialogueBox.GetComponent<RectTransform>().sizeDelta = new Vector2(DialogueBox.GetComponent<RectTransform>().sizeDelta.x, (lines + 4 + nameheight));
            DialogueBox.GetComponentInChildren<BoxCollider2D>().size = new Vector2(DialogueBox.GetComponent<RectTransform>().sizeDelta.x, (lines + 5 + nameheight));

            //Type effect for text
            bool checkforpause = false;
            foreach (char letter in Currentline.maintext.ToCharArray())
            {
                float speed = dialoguespeed;
                // After '.', '!' or '?', the next space waits .075 s instead of dialoguespeed and
                // clears the flag. In "Hi. There", the space waits .075 s. In "...", the second
                // and third periods each wait .075 s.
                if (checkforpause)
                {
                    if (letter == ' ')
                    {
                        speed = .075f;
                        checkforpause = false;
                    }
                    else if(letter == '.')
                    {
                        speed = .075f;
                    }
                }
                else if(letter == '.' || letter == '!' || letter == '?')
                {
                    checkforpause = true;
                }

                // '<' starts a tag. '>' ends it and skips the rest of the step, so the closing
                // bracket also adds no wait or count.
                if (letter == '<')
                {
                    RichText = true;
                } else if (letter == '>')
                {
                    RichText = false;
                    continue;
                }


                // A blip plays when the visible count is 0, 3, 6 and so on, but not for periods,
                // quotes or tag characters. Its pitch varies by ±0.07 around the speaker's pitch.
                if (Dialoguetext.maxVisibleCharacters % 3 == 0 && letter != '.' && letter != '\"' && !RichText)
                {
                    source.pitch = characterpitch + Random.Range(-.07f, .07f);
                    source.PlayOneShot(source.clip);
                }
                if (!RichText)
                {
                    yield return new WaitForSeconds(speed);
                    Dialoguetext.maxVisibleCharacters++;
                    // Typing halts while the game is paused.
                    yield return new WaitUntil(() => !PauseGame.GamePaused);
                }
            }
            NewBranch = false;
            if (Currentline.choices.Length != 0)
            {
                // HandleChoice returns after starting a branch or ending the dialogue. The break
                // skips the remaining lines of this Speech.
                yield return HandleChoice(i);
                NewBranch = true;
                break;
            }
            else
            {
                if (!Nextline)
                {
                    Arrow.SetActive(true);
                }
            }
            // If Nextline was already set during typing, there is no arrow and no wait.
            if (!Nextline)
            {
                yield return new WaitUntil(() => Nextline);
                yield return new WaitForSeconds(.03f);
            }
            Nextline = false;
            // Cleared so that each line needs its own input.
            Arrow.SetActive(false);
        }
    }

    public void ArrowFunction()
    {
        Nextline = true;
    }

    IEnumerator EndDialogue()
    {
        // Invoked once, before the box hides.
        speech.LastAction?.Invoke();
        Arrow.gameObject.SetActive(false);
        DialogueBox.gameObject.SetActive(false);
        yield return new WaitForSeconds(.03f);
        // Cleared last, which releases StartDialogue's wait.
        IsInDialogue = false;
        NewBranch = false;
    }

    IEnumerator HandleChoice(int index)
    {
        yield return new WaitForSeconds(.5f);
        // Raised here and lowered at the end, so the two changes pair up while the choices show.
        PlayerMovement.HaltPlayer++;
        yield return new WaitForSeconds(.25f);
        Selection = 0;
        DitherUnder.SetActive(true);
        yield return new WaitForSeconds(.25f);
        ChoicesParent.SetActive(true);
        // Fills exactly two buttons from choices[0] and choices[1], so a choice line needs at
        // least two choices and ChoicesParent needs at least two children.
        for (int i = 0; i <= 1; i++)
        {
            GameObject child = ChoicesParent.transform.GetChild(i).gameObject;
            child.GetComponentInChildren<TMP_Text>().text = speech.conversation[index].choices[i].option;
            child.GetComponentInChildren<TMP_Text>().ForceMeshUpdate();
            float lines = child.GetComponentInChildren<TMP_Text>().textInfo.lineCount;
            // Each button is its text's line count plus two rows tall.
            child.GetComponent<RectTransform>().sizeDelta = new Vector2(child.GetComponent<RectTransform>().sizeDelta.x, (lines + 2));
            child.GetComponentInChildren<BoxCollider2D>().size = new Vector2(child.GetComponent<RectTransform>().sizeDelta.x, (lines + 2));
        }
        yield return new WaitUntil(() => Selection != 0);
        yield return new WaitForSeconds(.05f);
        
        // Selection - 1 maps button 1 or 2 to choice index 0 or 1.
        if (speech.conversation[index].choices[Selection - 1].speechpointer != null)
        {
            StartCoroutine(StartDialogue(speech.conversation[index].choices[Selection - 1].speechpointer));
        }
        else
        {
            // Not awaited: the choice's action runs at once while the box closes.
            StartCoroutine(EndDialogue());
            speech.conversation[index].choices[Selection - 1].action.Invoke();
        }
        DitherUnder.SetActive(false);
        ChoicesParent.SetActive(false);
        PlayerMovement.HaltPlayer--;
    }

    public void ButtonOne()
    {
        
        Selection = 1;
    }
    
    public void ButtonTwo()
    {
        
        Selection = 2;
    }

}
