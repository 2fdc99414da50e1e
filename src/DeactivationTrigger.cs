/*
 * Lowers the player's saved ball supply each time a tagged ball leaves the trigger, unless the
 * no-ads flag is 2, and passes the ball on to its timed deactivation. The count lives on BallCount
 * and is written to PlayerPrefs after every shot, so the ad button and the out-of-balls screen
 * follow the stored value.
 */
using UnityEngine;

public class DeactivationTrigger : MonoBehaviour
{

    public GameObject parent;
    public bool trial;
    public GameObject noMoreBallsLeft;
    public GameObject basketBalls;
    public GameObject adsButtonWhenBelow50;

    public bool infiniteBalls;

    private BallCount bc;

    // Start is called before the first frame update
    void Start()
    {
        bc = FindObjectOfType<BallCount>();
        // Buyers skip ball counting. For everyone else the ad button check runs one second after
        // Start.
        if (PlayerPrefs.GetInt(IAPManager.noAdsBought) != 2)
        {
                Invoke("ShowAdsButtonWhenNotEnoughBalls", 1f);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "bBall")
        {
            if(PlayerPrefs.GetInt(IAPManager.noAdsBought) != 2)
            {
                    bc.ballCount = bc.ballCount - 1;
                    bc.ballText.text = bc.ballCount.ToString();
                    PlayerPrefs.SetInt(bc.ballCountString, bc.ballCount);
                    BallCountCheck();
                    ShowAdsButtonWhenNotEnoughBalls();
            }

            // Every tagged ball, bought or not, is put under parent and marked in the air until
            // Destroy's delayed Deactivate moves it back.
            ShotBall sb = other.GetComponent<ShotBall>();
            sb.ChangeActive();
            other.GetComponent<Destroy>().invokeDeactivation();
            other.gameObject.transform.parent = parent.transform;
            other.GetComponent<Destroy>().inAir = true;
        }
    }

    private void BallCountCheck()
    {
        if (bc.ballCount <= 0)
        {
            noMoreBallsLeft.gameObject.SetActive(true);
            basketBalls.gameObject.SetActive(false);
        }
    }

    public void ShowAdsButtonWhenNotEnoughBalls()
    {
        // At exactly 50 the first branch wins and the button shows; it hides only above 50.
        if(bc.ballCount <= 50)
        {
            Debug.Log("Ball Count below 50");
            adsButtonWhenBelow50.gameObject.SetActive(true);
        }
        else if (bc.ballCount >= 50)
        {
            adsButtonWhenBelow50.gameObject.SetActive(false);
        }
    }
}
