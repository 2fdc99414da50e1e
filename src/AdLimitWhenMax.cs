using UnityEngine;

public class AdLimitWhenMax : MonoBehaviour
{
    // Variables to reference AdManager and BallCount
    private Admanager adman;
    private BallCount bc;

    void Start()
    {
        // Find where adManager and BallCount objects are to use their variables
        adman = FindObjectOfType<Admanager>();
        bc = FindObjectOfType<BallCount>();

        // At the 200 cap a reward adds nothing, so the reward text is hidden.
        if (bc.ballCount == 200)
        {
            // Hide this ad reward panel
            adman.rewardsText.gameObject.SetActive(false);

        }
    }
}
