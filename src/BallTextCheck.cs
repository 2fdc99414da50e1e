using UnityEngine;
using TMPro;

public class BallTextCheck : MonoBehaviour
{
    public GameObject text1;
    public GameObject text2;
    // Refenrence to BallCount script
    private BallCount bc;

    void Start()
    {
        // Initializes BallCount in this script
        bc = FindObjectOfType<BallCount>();
        //if no ads is bought then do the following.
        if (PlayerPrefs.GetInt(IAPManager.noAdsBought) == 2)
        {
            text1.gameObject.SetActive(false);
            text2.gameObject.SetActive(false);
            //ball count set to max value so no need to buy 
            bc.ballCount = 200;
        }
        else
        {
            text1.gameObject.SetActive(true);
            text2.gameObject.SetActive(true);
        }
    }
}
