/*
 * Counts down a UI label once per second and then enables the listed AI cars. It shows GO, and
 * half a second later plays a sound, hides the label and releases the main player's Rigidbody from
 * kinematic mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RaceStartCounter : MonoBehaviour
{
    public Text CounterText;

    public AIVehicle[] aiCars;
    public float timeCounter = 3f;
    public AudioSource goSound;
    // Start is called before the first frame update


    void Start()
    {
        // The argument 3 overwrites whatever timeCounter was set to in the inspector.
        StartCoroutine(Countdown(3));
    }

    IEnumerator Countdown(int seconds)
    {
        timeCounter = seconds;

        while (timeCounter > 0)
        {
            // The text updates after each wait. Starting from 3 it shows 2, then 1, then 0, so
            // three seconds pass before StartGame runs.
            yield return new WaitForSeconds(1f);
            timeCounter--;
            CounterText.text = "" + timeCounter;
        }


        StartGame();
    }
    void StartGame()
    {
        for (int i = 0; i < aiCars.Length; i++)
        {
            aiCars[i].enabled = true;
        }
        CounterText.text = "GO";
        // Invoke looks the method up by its string name, so renaming Go breaks this call without a
        // compile error.
        Invoke("Go", 0.5f);

    }
    void Go()
    {
        goSound.Play();
        CounterText.enabled = false;
        GameController.Instance.MainPlayer.GetComponent<Rigidbody>().isKinematic = false;
    }
}
