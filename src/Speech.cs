/*
 * Inspector-edited data for one conversation. It holds an ordered array of lines and a LastAction
 * that DialogueManager runs through EndDialogue. Each line has a speaker, text, an action run when
 * the line starts, and optional choices. Each choice points to another Speech or to an action.
 */
using UnityEngine;

public class Speech : MonoBehaviour
{
    public Dialogue[] conversation;
    [Header("Only played on last line")]
    [SerializeField] public UnityEngine.Events.UnityEvent LastAction;
    [System.Serializable]
    [HideInInspector]
    public struct Dialogue
    {
        public names name;
        [TextArea(4, 10)]
        public string maintext;
        [Header("Action (always performed)")]
        [SerializeField] public UnityEngine.Events.UnityEvent Method;
        /// <summary>
        /// When this array is non-empty, DialogueManager shows choices[0] and choices[1].
        /// </summary>
        [Header("Choices")]
        public choice[] choices;
  
    }

    [System.Serializable]
    public struct choice
    {
        [Header("Text")]
        public string option;
        [Header("Dialogue pointer")]
        public Speech speechpointer;
        [Header("Function")]
        [SerializeField] public UnityEngine.Events.UnityEvent action;
    }

    /// <summary>
    /// nothing hides the name plate, and the line is voiced at pitch .65.
    /// </summary>
    [System.Serializable]
    public enum names { TALOS, Campbell, nothing};
}
