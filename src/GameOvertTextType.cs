/*
 * Types the label's starting text back into it one character every 0.2 seconds, then reloads the
 * active scene two seconds after the last character appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOvertTextType : MonoBehaviour {
	public Text txt;
	public string story;
	void Awake () {
		story = txt.text;
		// clear the text
		txt.text = string.Empty;
		StartCoroutine ("PlayText");
	}

	IEnumerator PlayText(){
		foreach (char c in story) {
			txt.text += c;
			yield return new WaitForSeconds (0.2f);
		}

		// reload the current level
		Invoke("LoadLevel" , 2);
	}

	void LoadLevel(){
		Application.LoadLevel(Application.loadedLevel);
	}
}
