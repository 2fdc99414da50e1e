using TMPro;
using UnityEngine;

public class BallCount : MonoBehaviour {

    // Point count
    public int ballCount;

    // Point count in text form - obviously
    public TextMeshProUGUI ballText;
    // Points are hidden until first game over
    public GameObject hideBallCount;

    // String equivalent to point count - updates where everything is needed.
    public string ballCountString = "ballCount";
    public string firstplay = "1stPlay";
    

    /// <summary>
    /// Any flag value other than 2, including a missing key, becomes 1 and then 2 with 200 balls
    /// saved. So only the first launch is filled, and later launches keep the stored count.
    /// </summary>
    void Start () {
        //Replaced all the tutorial functions with this neater string
        if (PlayerPrefs.GetInt(firstplay) != 2)
        {
            PlayerPrefs.SetInt(firstplay, 1);
        }
        if (PlayerPrefs.GetInt(firstplay) == 1)
        {
            PlayerPrefs.SetInt(firstplay, 2);
            PlayerPrefs.SetInt(ballCountString, 200);
        }

        // The text is taken from this object, replacing any reference set in the inspector.
        ballText = GetComponent<TextMeshProUGUI>();
        //Reference the playerpref count held in ballCountString
        ballCount = PlayerPrefs.GetInt(ballCountString);
        //Support for pt issues. Visual UI bug
        ballText.text = ballCount.ToString();
        // The loaded count is clamped to 0..200, and the clamped value is written back.
        if (ballCount >= 200)
        {
            Debug.Log("ball count over 200!");
            Debug.Log("ball count is " + ballCount);
            PlayerPrefs.SetInt(ballCountString, 200);
            ballCount = PlayerPrefs.GetInt(ballCountString);
            ballText.text = ballCount.ToString();
        }
        if (ballCount < 0)
        {
            Debug.Log("ball count under 0!");
            Debug.Log("ball count is " + ballCount);

            PlayerPrefs.SetInt(ballCountString, 0);
            ballCount = PlayerPrefs.GetInt(ballCountString);
            ballText.text = ballCount.ToString();
        }
    }
}
