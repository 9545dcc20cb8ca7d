using UnityEngine;

public class ShowIntHome : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Start runs once per instance, so this fires each time the object loads.
        Iklan.IklanInterstitial();
    }

    
}
