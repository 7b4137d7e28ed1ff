/*
 * Plays a dialogue one sentence at a time: ShowText opens the panel and types sentenceList[turn].
 * Each ContinueButton moves on to the next sentence; once the list ends, controls come back and
 * turn resets to 0. skipBtn raises a flag that PlayText reads to show the whole sentence at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuidController : MonoBehaviour {
	public string[] sentenceList;
	public Text sentence;
	public int turn;
	public GameObject guidPannel;
	public GameObject mainControl;
	public GameObject player;
	public GameObject btnContinue;
	public GameObject btnSkip;
	public GameObject dailougeCamera;
	bool isSkip;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
	}

	public void ShowText(){
		guidPannel.SetActive (true);
		mainControl.SetActive (false);
		StartCoroutine (PlayText(sentenceList[turn]));
	}
	public void ContinueButton(){
		btnContinue.SetActive (false);
		turn++;
		print (turn);
		if (turn <= sentenceList.Length - 1) {
			StopCoroutine ("PlayText");
			sentence.text = string.Empty;
			StartCoroutine (PlayText(sentenceList[turn]));
			btnSkip.SetActive (true);
		} else {
			if(dailougeCamera != null) {
				dailougeCamera.SetActive (false);
				GameController.Instance.mainCamera.enabled = true;
			}
			mainControl.SetActive (true);
			guidPannel.SetActive (false);
			// The player was found in Start by the Player tag and must carry a Rigidbody for this
			// line.
			player.GetComponent<Rigidbody> ().isKinematic = false;
			GlobalConstant.isguide = false;
			turn = 0;

		}
	}

	public void skipBtn(){
		isSkip = true;
	}
	public void ExitButton(){
		// Setting turn to the last index makes ContinueButton step past the end and close the
		// dialogue; with 3 sentences, turn 2 becomes 3, which exceeds the last index 2.
		turn = sentenceList.Length - 1;
		ContinueButton ();
	}

	IEnumerator PlayText(string story)
	{
		sentence.text = string.Empty;
		foreach (char c in story) {
			if (!isSkip) {
				sentence.text += c;
				yield return new WaitForSeconds (0.01f);

			} else {
				isSkip = false;
				sentence.text = sentenceList [turn];
				btnSkip.SetActive (false);
				btnContinue.SetActive (true);
				break;
			}
		}

		btnSkip.SetActive (false);
		btnContinue.SetActive (true);
	}
}
