/*
 * Shows a privacy policy panel at startup, but only every few launches, until the player accepts
 * it. Launches are counted in PlayerPrefs, and accepting stores a flag that stops further
 * counting.
 */
using UnityEngine;

public class privacypolicy : MonoBehaviour
{
    public GameObject Privacypolicypanel;
    public int showRateAfterGameOver;
    public string PrivacyPolicyUrl;
    private int PPpanel;
    private int gamesPlayed;
   void Start()
    {
           PPpanel = PlayerPrefs.GetInt("PPPanel");
           gamesPlayed = PlayerPrefs.GetInt("GamesPlayed");
           if(PPpanel==0){
           gamesPlayed ++;
           // With showRateAfterGameOver at 2, stored counts 0 and 1 become 1 and 2 with no panel,
           // and a stored 2 becomes 3, which shows the panel and saves 0.
           if (gamesPlayed > showRateAfterGameOver)
           {
              gamesPlayed = 0;
              Privacypolicypanel.SetActive(true);
            }
            PlayerPrefs.SetInt("GamesPlayed", gamesPlayed);

            }
     }
//On button PP Url
public void PPbtn()
{
    Application.OpenURL( PrivacyPolicyUrl );
}
//On button Accept
    public void accept()
    {
        PPpanel = 1;
        PlayerPrefs.SetInt("PPPanel",PPpanel);
        Privacypolicypanel.SetActive(false);
    }

    public void RatingUrlBae()
    {
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    
}
