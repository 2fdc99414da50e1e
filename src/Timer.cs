/*
 * Runs the one-minute round clock. After StartGame it shows elapsed time as minutes:seconds, and
 * from 60 seconds on it shows 01:00, hides the basket balls and shows the score card.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class Timer : MonoBehaviour
{

    public TextMeshProUGUI textMesh;
    public bool startGame;
    public GameObject panel;
    public GameObject restartButton;
    public GameObject scoreCard;
    public GameObject basketBalls;
    public GameObject adFreeButton;
    public GameObject settings;

    private float startTime;

    private string minutes;
    private string seconds;

    private float t;

    private float show_time;

    Shooter shooter;

 
    
    private Admanager adman;

    // Start is called before the first frame update
    void Start()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
        adman = FindObjectOfType<Admanager>();
        startTime = Time.time;
        shooter = FindObjectOfType<Shooter>();
    }

    // Update is called once per frame
    void Update()
    {
        // Time.time is scaled, so elapsed time is measured from Start but any span at timeScale 0
        // does not count; 42.37 seconds reads as 0:42.4.
        t = Time.time - startTime;
        
        
        
        show_time = t;

        if (startGame == true)
        {
            if (show_time <= 60)
            {
                minutes = "0";
                seconds = (t % 60).ToString("f1");
            }

            // At exactly 60 both blocks run and this one wins. Beyond 120 neither runs, so the
            // text keeps its last value.
            if (show_time >= 60 && t <= 120)
            {
                minutes = "01";
                seconds = "00";
                basketBalls.gameObject.SetActive(false);
                scoreCard.gameObject.SetActive(true);

            }

        }

        textMesh.text =  minutes + ":" + seconds;


    }

    public void StartGame()
    {
        startGame = true; 
        panel.gameObject.SetActive(false);
        shooter.startGame = true;
        // Sets timeScale to 1 so that Time.time and physics advance.
        Time.timeScale = 1f;
        restartButton.gameObject.SetActive(true);
        settings.gameObject.SetActive(true);
    }

    public void ShowVideoAds()
    {
        
    }

    
}
