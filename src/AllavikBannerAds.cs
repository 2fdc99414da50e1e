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
        int advertisementTipExclude = Random.Range(0, 4);
        for (advertisementTmp = advertisementTipExclude; advertisementTipExclude == advertisementTmp; advertisementTipExclude = Random.Range(0, 4)) ;
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            img = BannerAds[advertisementTipExclude];
            img.gameObject.SetActive(true);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            img = iPhoneBannerAds[advertisementTipExclude];
            img.gameObject.SetActive(true);
        }
    }
}
