/*
 * While Timer reports a started game, shows the seconds elapsed within the current minute, to two
 * decimals, on a Text component; from 180 seconds on it shows 00.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DestroyTimerText : MonoBehaviour
{
    private float startTime;
    private Timer timer;
    private float show_time;

    private string minutes;
    private string seconds;

    private Text textMesh;

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        timer = FindObjectOfType<Timer>();
        textMesh = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Elapsed time counts from this object's Start, not from when the game started; 75.456
        // seconds shows as 15.46.
        float t = Time.time - startTime;

        if (timer.startGame == true)
        {
            show_time = t;

            if (show_time <= 60)
            {
                seconds = (t % 60).ToString("f2");
            }

            if (show_time >= 60 && t <= 120)
            {
                seconds = (t % 60).ToString("f2");
            }

            if (show_time >= 120 && t <= 180)
            {
                seconds = (t % 60).ToString("f2");
            }
            
            if (show_time >= 180)
            {
                seconds = "00";
            }
        }
        
        // The text is set every frame, so before the game starts it shows whatever seconds last
        // held.
        textMesh.text =  seconds;
    }
}
