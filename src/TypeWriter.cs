/*
 * Takes the Text's starting content as the story, clears it, and types it back one character every
 * 0.06 s, starting from Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeWriter : MonoBehaviour
{

    public Text txt;
    public string story;

    void Awake()
    {
        story = txt.text;
        txt.text = string.Empty;
        StartCoroutine("PlayText");
    }

    IEnumerator PlayText()
    {
        foreach (char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(0.06f);
        }



    }
}
