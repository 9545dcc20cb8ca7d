using UnityEngine;

public class _MiniControll : MonoBehaviour
{
    public GameObject MiniAds;
    public GameObject Rating;
    public GameObject RewardsButton;
    int CPminiAds, miniPlayed;

    void Start()
    {
        Mini();
    }
    public void Mini()
    {
        CPminiAds = PlayerPrefs.GetInt("CPMiniAds");
        miniPlayed = PlayerPrefs.GetInt("MiniPlayed");

        if (CPminiAds == 0)
        {
            miniPlayed += 1;
            if (miniPlayed > DataID.instance.PrefMini)
            {
                Rating.SetActive(true);
                MiniAds.SetActive(true);
                RewardsButton.SetActive(true);

            }

            PlayerPrefs.SetInt("MiniPlayed", miniPlayed);
        }
    }
}
