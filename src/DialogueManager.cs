/*
 * Shows a named dialogue one sentence at a time. StartDialogue queues the sentences and shows the
 * first, each DisplayNextSentence shows the next, and the box closes once the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI nameText;
    public GameObject DialogueNext;
    public GameObject DialogueBox;

    private Queue<string> sentences;

    // Start is called before the first frame update
    void Start()
    {
        sentences = new Queue<string>();
    }

    public void StartDialogue(string name, string[] sentences)
    {
        nameText.text = name;

        // The parameter shadows the field, so this.sentences is the queue; clearing it drops lines
        // left over from an earlier dialogue.
        this.sentences.Clear();

        foreach (string sentence in sentences)
        {
            this.sentences.Enqueue(sentence);
        }

        DialogueBox.SetActive(true);
        DialogueNext.SetActive(true);
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        StartCoroutine(TypeSentence(sentence));
    }

    /// <summary>
    /// Sets the whole sentence at once, then ends after one frame.
    /// </summary>
    private IEnumerator TypeSentence(string sentence)
    {
        dialogueText.text = sentence;
        yield return null;
    }

    public void EndDialogue()
    {
        StopAllCoroutines();
        DialogueBox.SetActive(false);
        DialogueNext.SetActive(false);
    }
}
