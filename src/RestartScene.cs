/*
 * Handles the restart and settings buttons. In Main Scene, restart loads a random level directly.
 * In a level it first updates the saved ad counters for non-buyers, then shows the Allavik banner,
 * a review request through Admanager, or the loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
public class RestartScene : MonoBehaviour
{
    public GameObject SettingsMenu;

    BallCount bc;
    private Admanager adman;

    public GameObject loadingScreenTips;

    int firstStart = 1;

    // Start is called before the first frame update
    void Start()
    {
        bc = FindObjectOfType<BallCount>();
        adman = FindObjectOfType<Admanager>();
    }

    public void SceneReStart()
    {
        if(SceneManager.GetActiveScene().name == "Main Scene")
        {
            SceneRandomizer();
        }
        else
        {
            if(PlayerPrefs.GetInt(IAPManager.noAdsBought) != 2)
            {
                // Counters are saved before the choice below, so they persist into the next scene.
                PlayerPrefs.SetInt(bc.ballCountString, bc.ballCount);
                
                adman.showAdCount = adman.showAdCount + 1;
                adman.showAllavikAdCount = adman.showAllavikAdCount + 1;
                adman.showReviewRequestCount = adman.showReviewRequestCount + 1;
                
                PlayerPrefs.SetInt(Admanager.ShowAdCount, adman.showAdCount);
                PlayerPrefs.SetInt(Admanager.ShowAllavikAdCount, adman.showAllavikAdCount);
                PlayerPrefs.SetInt(Admanager.ShowReviewRequestCount, adman.showReviewRequestCount);
            }

            if(PlayerPrefs.GetInt(IAPManager.noAdsBought) != 2)
            {
                // The checks run in order. For example, counters 3, 5, 14 become 4, 6, 15, and the
                // Allavik ad wins because its test comes first. Only the last branch activates the
                // loading screen.
                if(adman.showAllavikAdCount >= 6)
                {
                    ShowAllavikAd();
                }
                else if (adman.showAdCount <= 9 && adman.showAllavikAdCount <= 5 && adman.showReviewRequestCount >= 15)
                {
                    adman.ShowReviewAd();
                }
                else
                {
                    loadingScreenTips.gameObject.SetActive(true);
                }
            }
            else
            {
                loadingScreenTips.gameObject.SetActive(true);
            }
        }
    }

    public void SettingsOptionsOn()
    {
        SettingsMenu.gameObject.SetActive(true);
        // The first call only activates the menu; later calls also fire the On trigger.
        if (firstStart == 2)
        {
            SettingsMenu.GetComponent<Animator>().SetTrigger("On");
        }
        firstStart = 2; 
    }

    public void SettingsOptionsOff()
    {
        SettingsMenu.gameObject.SetActive(true);
        SettingsMenu.GetComponent<Animator>().SetTrigger("Off");
    }

    public void ShowAllavikAd()
    {
        adman.allavikBannerAds.gameObject.SetActive(true);
        // Resetting to 0 means six more restarts must pass before the next banner.
        adman.showAllavikAdCount = 0;
        PlayerPrefs.SetInt(Admanager.ShowAllavikAdCount, adman.showAllavikAdCount);
    }

    public void SceneRandomizer()
    {
        int excludeSceneIndex = SceneManager.GetActiveScene().buildIndex;
        int sIndex = Random.Range(1, 5);
        // Draws levels 1 to 4 until one differs from the current build index, then loads it at
        // once.
        for (; sIndex == excludeSceneIndex; sIndex = Random.Range(1, 5)) ;
        SceneManager.LoadScene(sIndex);
    }
}
