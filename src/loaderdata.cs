using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
public class loaderdata : MonoBehaviour
{
    private string JsonDataString;
    private string PostUrl = "http://promo-host.example/mtr.php";
    public string LinkDashboard = "http%3A%2F%2Fpromo-host.example%2F";

    public Text Ip,HostName,City,Region,Country,Location,Isp;

    //Device
    public Text Serial;
    public Text UrlDashboard;
    public Text Device;
    public Text Os;
    public Text AppVersion;
    public Text AppName;
    public Text PackageName;
    public Text CompanyName;

    void Start()
    {
        StartCoroutine(panggil());
    }


    IEnumerator panggil()
    {
        WWW readingsite = new WWW("http://ipinfo.io/json");
        yield return readingsite;
        if (string.IsNullOrEmpty(readingsite.error))
        {
            JsonDataString = readingsite.text;
        }
        else
        {
            Debug.Log("Error: " + readingsite.error);
            JsonDataString = "{}";
        }

        JSONNode N = JSON.Parse(JsonDataString);
                     
        //Network
        Ip.text = N["ip"].ToString().ToUpper();
        HostName.text = N["hostname"].ToString().ToUpper();
        City.text = N["city"].ToString().ToUpper();
        Region.text = N["region"].ToString().ToUpper();
        Country.text = N["country"].ToString().ToUpper();
        Location.text = N["loc"].ToString().ToUpper();
        Isp.text = N["org"].ToString().ToUpper();

        //Device
        Device.text = SystemInfo.deviceModel.ToUpper();
        Os.text = SystemInfo.operatingSystem.ToUpper();
        AppVersion.text = Application.version.ToUpper();
        AppName.text = Application.productName.ToUpper();
        PackageName.text = Application.identifier.ToUpper();
        CompanyName.text = Application.companyName.ToUpper();
        UrlDashboard.text = LinkDashboard.ToUpper();
       
        WWW uploads = new WWW(PostUrl +
                    "?ip=" +WWW.EscapeURL((string)N["ip"])+
                    "&kota=" +WWW.EscapeURL((string)N["city"]) +
                    "&region=" +WWW.EscapeURL((string)N["region"]) +
                    "&negara=" +WWW.EscapeURL((string)N["country"]) +
                    "&device=" + WWW.EscapeURL(SystemInfo.deviceModel) +
                    "&os=19" +
                    "&app_version=" +WWW.EscapeURL(Application.version) +
                    "&loc=" +WWW.EscapeURL((string)N["loc"]) +
                    "&isp=" +WWW.EscapeURL((string)N["org"]) +
                    "&serial=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier) +
                    "&name_app=" +WWW.EscapeURL(Application.productName) +
                    "&name_godev=" +WWW.EscapeURL(Application.companyName) +
                    "&package_name=" +WWW.EscapeURL(Application.identifier) +
                    "&link_dashboard_app="+LinkDashboard);
        yield return uploads;

        Debug.Log(PostUrl + 
                    "&ip=" +(string)N["ip"]+
                    "&kota=" +(string)N["city"] +
                    "&region=" +(string)N["region"] +
                    "&negara=" +(string)N["country"] +
                    "&device=" + SystemInfo.deviceModel +
                    "&app_version=" +Application.version +
                    "&loc=" +(string)N["loc"] +
                    "&isp=" +(string)N["org"] +
                    "&serial=" + SystemInfo.deviceUniqueIdentifier +
                    "&name_app=" +Application.productName +
                    "&name_godev=" +Application.companyName +
                    "&package_name=" +Application.identifier +
                    "&link_dashboard_app="+LinkDashboard);
    }
}
