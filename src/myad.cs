/*
 * Polls integer flags in PlayerPrefs every frame and turns each set flag into a banner,
 * interstitial or Unity ad call. Most flags are then written back, so each request fires once
 * rather than every frame.
 */
using UnityEngine;

public class myad : MonoBehaviour
{
    public AdManager UnityAds;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // GetInt returns 0 for a missing key, so on the very first run the banner is hidden once
        // and this branch is skipped from then on.
        if (PlayerPrefs.GetInt("bannerHide") == 0)
        {
           
            AdsManager.HideBanner();
            PlayerPrefs.SetInt("bannerHide", 1);
        }
        else
        {
            if (PlayerPrefs.GetInt("banner") == 1)
            {
                AdsManager.ShowBanner();
            }
            // Cleared on every frame of this branch, so the banner is shown only on frames where
            // the flag was 1.
            PlayerPrefs.SetInt("banner", 0);
        }

        // Fires once while the key is missing or 0; it is set to 1 and never reset here.
        if (PlayerPrefs.GetInt("ad") == 0)
        {
            
            AdsManager.ShowAdmobInterstitial();
            PlayerPrefs.SetInt("ad", 1);
        }


        if (PlayerPrefs.GetInt("pause") == 1)
        {
            
            print("agaya");

            AdsManager.ShowAdmobInterstitial();
            PlayerPrefs.SetInt("pause", 0);


        }




        if (PlayerPrefs.GetInt("fail") == 1)
        {
            AdsManager.ShowAdmobInterstitial();
            PlayerPrefs.SetInt("fail", 0);
        }

        if (PlayerPrefs.GetInt("complete") == 1)
        {
            AdsManager.ShowAdmobInterstitial();
            PlayerPrefs.SetInt("complete", 0);
        }

        if (PlayerPrefs.GetInt("unity") == 1)
        {
            // Goes through the UnityAds instance field, not the static AdsManager used above.
            UnityAds.ShowAd(string.Empty);
            PlayerPrefs.SetInt("unity", 0);
        }
    }
}
