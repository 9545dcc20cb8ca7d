using UnityEngine;


public class _Iconv2Controll : MonoBehaviour
{
    public GameObject IconAds;
    int CPiconAdsv2, iconPlayedv2;

    void Start()
    {
        CPicon();
    }

    public void CPicon()
    {
        CPiconAdsv2 = PlayerPrefs.GetInt("CPiconAdsV2");
        iconPlayedv2 = PlayerPrefs.GetInt("IconPlayedV2");

        if (CPiconAdsv2 == 0)
        {
            iconPlayedv2 += 1;
            if (iconPlayedv2 > DataID.instance.PrefCPiconInGame)
            {
                IconAds.SetActive(true);

            }

            PlayerPrefs.SetInt("IconPlayedV2", iconPlayedv2);
        }
    }
}
