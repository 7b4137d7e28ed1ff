/*
 * Counts totalTime, taken from the global setting at start, down by frame time and shows it as
 * mm:ss. It sets the global game-over flag once when the time reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCountDown : MonoBehaviour
{
    public Text timerText;
    public float totalTime;

    bool timeOut;


    void Start()
    {
        totalTime = GlobalConstant.totalTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (totalTime > 0)
        {
            totalTime -= Time.deltaTime;
            UpdateLevelTimer(Mathf.Max(totalTime, 0));
        }
        else
        {
            if (!timeOut)
            {
                timeOut = true;
                GlobalConstant.isGameOver = true;
            }

        }


    }

    public void UpdateLevelTimer(float totalSeconds)
    {
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        // Seconds are rounded, so a remainder such as 59.6 rolls over to the next minute; for
        // example, 119.6 s shows 02:00.
        int seconds = Mathf.RoundToInt(totalSeconds % 60f);
        if (seconds == 60)
        {
            seconds = 0;
            minutes += 1;
        }
        timerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }

}
