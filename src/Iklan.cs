/*
 * Static helpers that ask the Android activity to show or hide ads by calling named Java methods
 * on it, and that open the app's store page. Each ad call disposes its Java handles afterwards.
 */
using UnityEngine;

public static class Iklan
{
    public static void IklanInterstitial(){
		 Debug.Log("Show Iklan Interstitial");
         // The class is looked up under the app identifier's package, so the Java side must define
         // it with an intershow method.
         using (AndroidJavaClass jc = new  AndroidJavaClass(Application.identifier + ".UnityPlayerActivity"))
         using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
         jo.Call("intershow");
}  
     public static void BannerShow(){
		 Debug.Log("Show Ad Banner");
         using (AndroidJavaClass jc = new  AndroidJavaClass(Application.identifier + ".UnityPlayerActivity"))
         using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
         jo.Call("bannershow");
}  

    public static void BannerHide(){
		 Debug.Log("Hide Iklan Banner");
         using (AndroidJavaClass jc = new  AndroidJavaClass(Application.identifier + ".UnityPlayerActivity"))
         using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
         jo.Call("bannerhide");
}  


public static void Rating() 
  {
    Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
 }
}
