/*
 * Types out a list of lines one character every speakDelta seconds, then shows nextButton so the
 * player can move on. Once the last line is done, a further press invokes SpeakOver instead of
 * typing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Game0Speak : MonoBehaviour
{
    public float speakDelta=0.2f;
    public string[] infos;
    public Text text;
    public Button nextButton;
    int index=0;
    public UnityEvent SpeakOver; 
    // Start is called before the first frame update
    void Start()
    {
        nextButton.gameObject.SetActive(false);
        nextButton.onClick.AddListener(() => Next());
        Next();
    }
    public void Next()
    {
        StartCoroutine(NextProcess());
    }
    IEnumerator NextProcess()
    {
        // Hiding the button while a line types keeps presses from starting overlapping coroutines.
        nextButton.gameObject.SetActive(false);
        if (index>=infos.Length)
        {
            SpeakOver.Invoke();
            yield break;
        }
        var info = infos[index];
        index++;
        // The loop runs up to info.Length inclusive, so the last step shows the whole line; an
        // empty line takes one step.
        for (int i = 0; i < info.Length+1; i++)
        {
            text.text = info.Substring(0, i);
            yield return new WaitForSeconds(speakDelta);
        }
        nextButton.gameObject.SetActive(true);
    }
}
