using UnityEngine;

public class ScoreCardAdsCheck : MonoBehaviour
{
    public GameObject rewardsAd;

    private BallCount bc;
    // Start is called before the first frame update
    void Start()
    {
        bc = FindObjectOfType<BallCount>();

        // Checked once in Start: the reward ad shows at 100 balls or fewer.
        if(bc.ballCount <= 100)
        {
            rewardsAd.gameObject.SetActive(true);
        }
        else
        {
            rewardsAd.gameObject.SetActive(false);
        }
    }
}
