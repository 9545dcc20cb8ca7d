using UnityEngine;

public class DataID : MonoBehaviour
{
    public static DataID instance = null;
    public int PrefBig = 1, PrefMini = 7, PrefCPiconInGame = 5;
    public string Api = "http://api.promo-host.example";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
}
