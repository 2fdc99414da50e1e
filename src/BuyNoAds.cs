/*
 * Shows or hides every object in adfree based on the saved purchase flag, which holds 2 once the
 * no-ads product is bought, and passes the buy button on to IAPManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BuyNoAds : MonoBehaviour
{
    private Admanager adman;
    public GameObject[] adfree;

    // Start is called before the first frame update
    void Start()
    {
        adman = FindObjectOfType<Admanager>();
        if (PlayerPrefs.GetInt(IAPManager.noAdsBought) == 2)
        {
            DeactivateAds();
            Debug.Log("Paid for this app!");
        }
        else
        {
            Debug.Log("Didn't pay for this app!");
            ActivateAds();
        }
    }

    public void BuyNoAdsButton()
    {
        IAPManager.Instance.BuyNoAds();
    }

    public void DeactivateAds()
    {
        foreach(GameObject o in adfree)
        {
            o.gameObject.SetActive(false);
            Debug.Log("Deactivate Ads");
        }
        
    }
    
    public void ActivateAds()
    {
        foreach (GameObject o in adfree)
        {
            o.gameObject.SetActive(true);
        }

        // Outside Main Scene, adfree[4] stays hidden until the Allavik ad counter passes 5, so it
        // is hidden at 3 and shown at 6; adfree needs at least five entries.
        if (SceneManager.GetActiveScene().name != "Main Scene")
        {
            if (adman.showAllavikAdCount <= 5)
            {
                adfree[4].gameObject.SetActive(false);
            }
        }
    }
}
