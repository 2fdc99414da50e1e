using TMPro;
using UnityEngine;
using UnityEngine.Monetization;

/// <summary>
/// Runs the rewarded video flow, the failure notice, the review panel and the store links, and
/// keeps three counters in PlayerPrefs.
/// </summary>
public class Admanager : MonoBehaviour {
    /// <summary>
    /// These are PlayerPrefs keys, so renaming one loses the value saved under the old name.
    /// </summary>
    public static string ShowAdCount = "ShowAdCount";
    public static string ShowAllavikAdCount = "ShowAllavikAdCount";
    public static string ShowReviewRequestCount = "ShowReviewRequestCount";

    // Rewarded AD amount
    public int rewardAmount;
    public GameObject rewardAnim;
    // Reward ad text that shows amount of balls rewarded
    public GameObject rewardsText;
    // Play ad text that shows whether or not balls are left to earn
    public GameObject noMoreBallsLeft;
    // Allavik Ad
    // Leads to a link that advertises the game "Allavik"
    public GameObject allavikBannerAds;
    public GameObject reviewRequestAds;
    // Ad Loading Failed Panel
    public GameObject failedToLoadAds;
    public GameObject restorePurchase;
    // Video Rewarded ad vars
    private string rewardedVideo = "rewardedVideo";

    // Reference to TMP text on the reward ad text
    public TextMeshProUGUI awardText;

    // Refenrence to BallCount script
    private BallCount bc;

    // Direct referenece to deactivationTrigger so it can work here.
    private DeactivationTrigger deactivationTrigger;

    // Adshow bool - UNITY ADS
    public bool showRewardAds;
    public bool showVideoAds;
    public bool showAllavikAds;

    // Ad Show counters - count until show ad worked.
    public int showAdCount;
    public int showAllavikAdCount;
    public int showReviewRequestCount;

    // Timer (For UnityAdResultCalls)
    private Timer timer;
    
    private ShowResult result;


    // if successful, these will be true
    private bool showRewardsIfFinished;
    private bool showFailedNotificationPanel;
    private InternetChecker internetChecker;


    void Start () {
        // Initializes BallCount in this script
        bc = FindObjectOfType<BallCount>();
        deactivationTrigger = FindObjectOfType<DeactivationTrigger>();
        timer = FindObjectOfType<Timer>();
        // showAdCount up here
        showAdCount = PlayerPrefs.GetInt(ShowAdCount);
        showAllavikAdCount = PlayerPrefs.GetInt(ShowAllavikAdCount);
        showReviewRequestCount = PlayerPrefs.GetInt(ShowReviewRequestCount);

        internetChecker = FindObjectOfType<InternetChecker>();
        }

    private void Update()
    {
        // On Android the restore-purchase object is switched off on any frame where it is active.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (restorePurchase.gameObject.activeSelf == true)
            {
                Debug.Log("Why is this not working?!");
                restorePurchase.gameObject.SetActive(false);
            }
        }
        // AdResult only raises flags, and the work happens here. Each flag is cleared after one
        // use. Because of the else, a failure waits a frame if a finish is pending.
        if (showRewardsIfFinished == true)
        {
            // The ad was watched to the end: hand out the reward
            ResultCallsIfFinished();
            showRewardsIfFinished = false;
        }

        //If showFailedNotificationPanel is set to true:
        else if (showFailedNotificationPanel == true)
        {
            ResultCallsIfFailed();
            showFailedNotificationPanel = false;
        }
    }

    public void ShowRewardAd()
    {
        Debug.Log("Reward button pressed!");
        // With no connection the failure notice shows without asking the ad service. If connected
        // but no ad is ready, nothing happens.
        if (internetChecker.internetConnectBool == false)
            {
                //Then show the failed panel because the phone is not connected to the internet
                ResultCallsIfFailed();
            }

        //If internetConnect is true then show the ad coz there is a bit of an internet connection
        else if (Monetization.IsReady(rewardedVideo))
        {
            // This marks the ad as started by the reward button, and results are ignored without
            // it.
            showRewardAds = true;
            ShowAdPlacementContent ad = Monetization.GetPlacementContent(rewardedVideo) as ShowAdPlacementContent;

            if (ad != null)
            {
                // Reward is shown when AdResult is called and is explained below
                ad.Show(AdResult);
            }
        }
    }

    /// <summary>
    /// Skipped results raise neither flag, so nothing is rewarded or shown.
    /// </summary>
    private void AdResult(ShowResult result)
    {
        //if the ad has run through to the end
        if (result == ShowResult.Finished && showRewardAds == true)
        {
            //Then give the player extra points bc they played a whole one:
            showRewardsIfFinished = true;
        }

        //Do nothing if ads are skipped
        if (result == ShowResult.Failed && showRewardAds == true)
        {
            showFailedNotificationPanel = true;
        }
    }

    private void ResultCallsIfFinished()
    {
        Debug.Log("Finished showing reward ad");
        if (showRewardAds == true)
        {
            rewardsText.gameObject.SetActive(false);
            noMoreBallsLeft.gameObject.SetActive(false);
            // Example: at 60 balls the reward is 100, giving 160. At 150 it is 200 - 150 = 50,
            // giving 200. At exactly 100 the first branch runs.
            if (bc.ballCount <= 100)
            {
                rewardAmount = 100;
                //Award points after a successful ad watch/listen process
                AwardAmount();
            }
            else if (bc.ballCount >= 100)
            {
                rewardAmount = 200 - bc.ballCount;
                AwardAmount();
            }
            // Clamps the new total to 0..200 in memory, PlayerPrefs and the text.
            BallCountCheck();
            deactivationTrigger.ShowAdsButtonWhenNotEnoughBalls();

            rewardAnim.gameObject.SetActive(true);
            // Invoke finds the method by its name string, so renaming RewardAnimDeactivation stops
            // the animation from being hidden after 4 seconds.
            Invoke("RewardAnimDeactivation", 4);
            // Cleared so a later result cannot pay out this ad again.
            showRewardAds = false;
        }
    }

    private void ResultCallsIfFailed()
    {
        //show general panel that says: Failed to show ad.
        Debug.Log("Device failed to lauch the ad? No internet?");
        failedToLoadAds.gameObject.SetActive(true);
        // The notice hides itself after 2 seconds.
        Invoke("DeactivateFailedAdNotification", 2f);
    }

    private void BallCountCheck()
    {
        if (bc.ballCount >= 200)
        {
            PlayerPrefs.SetInt(bc.ballCountString, 200);
            bc.ballCount = PlayerPrefs.GetInt(bc.ballCountString);
            bc.ballText.text = bc.ballCount.ToString();
        }
        if (bc.ballCount < 0)
        {
            PlayerPrefs.SetInt(bc.ballCountString, 0);
            bc.ballCount = PlayerPrefs.GetInt(bc.ballCountString);
            bc.ballText.text = bc.ballCount.ToString();
        }
    }

    private void RewardAnimDeactivation()
    {
        rewardAnim.gameObject.SetActive(false);
    }

    // Gives the player an amount of points and updates it on the TMP_text thingy
    private void AwardAmount()
    {
        // Gives reward bellz
        bc.ballCount = bc.ballCount + rewardAmount;
        // Saved right away, so the reward survives a restart.
        PlayerPrefs.SetInt(bc.ballCountString, bc.ballCount);
        bc.ballText.text = bc.ballCount.ToString();
        // Shows the amount added, for example "+50".
        awardText.text = "+" + rewardAmount;
    }

    /// <summary>
    /// Opens the other game's store page on Android or iOS. Other platforms do nothing.
    /// </summary>
    public void ShowAllavikBannerAds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.ZenmeRio.Allavik");
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) 
        {
            Application.OpenURL("https://itunes.apple.com/app/allavik/id1436852071?mt=8");

        }
    }

    public void ShowReviewAd()
    {
        reviewRequestAds.gameObject.SetActive(true);
        // Showing the review panel restarts its counter at 0 and saves it.
        showReviewRequestCount = 0;
        PlayerPrefs.SetInt(ShowReviewRequestCount, showReviewRequestCount);
    }


    public void ShowReviewButton()
    {
    }

    public void DeactivateFailedAdNotification()
    {
        failedToLoadAds.gameObject.SetActive(false);
    }
}
