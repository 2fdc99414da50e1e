/*
 * Picks one of four banner images at random when the object starts and activates it, taking it
 * from BannerAds on Android and in the Windows editor and from iPhoneBannerAds on iOS; on other
 * platforms nothing is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllavikBannerAds : MonoBehaviour
{
    public Image[] BannerAds;
    public Image[] iPhoneBannerAds;
    public Image img;


    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<Image>();
        SetRandomBannerAds();
    }
    private void SetRandomBannerAds()
    { 
        int advertisementTmp;
        int banner = Random.Range(0, 4);
        // Draws again until the index differs from the first draw, so a first draw of 2 ends as 0,
        // 1 or 3; each array needs four entries.
        for (advertisementTmp = banner; banner == advertisementTmp; banner = Random.Range(0, 4)) ;
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            img = BannerAds[banner];
            img.gameObject.SetActive(true);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            img = iPhoneBannerAds[banner];
            img.gameObject.SetActive(true);
        }
    }
}
