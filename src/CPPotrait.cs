using System;
using System.Collections;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class CPPotrait : MonoBehaviour
{
    public string isEnabled;
    private string Title, imgUrl, appLink;
    public Image img;
    public Text appTitle;
    public GameObject promoObj;
    public static bool adShown;
    private Texture2D Texture;
   
    //On appClick button
    public void BtnInstall()
    {
        if (PlayerPrefs.HasKey("Link"))
        {
            Application.OpenURL(PlayerPrefs.GetString("Link"));
        }
    }
    private IEnumerator CheckLink(string URL)
    {
        var www = new WWW(URL);
        yield return www;
        if (www.error == null)
        {
            Application.OpenURL(URL);
        }
        else
        {
            Debug.Log("Link Wrroe: " + www.error);
        }
    }
    void Start()
    {
        adShown = false;
        StartCoroutine(jsonReader());
    }

    IEnumerator jsonReader()
    {
        WWW www = new WWW(DataID.instance.Api + "/index.php?id=" + Application.identifier);
        yield return www;
        if (www.error == null)
        {
            Processjson(www.text);
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    private void Processjson(string jsonString)
    {
        JsonData jsonvale = JsonMapper.ToObject(jsonString);
        isEnabled = jsonvale["IsEnabled"].ToString().ToLower();
        Title = jsonvale["Android"]["AppTitle"].ToString();
        imgUrl = jsonvale["Android"]["PotraitUrl"].ToString();
        appLink = jsonvale["Android"]["Id"].ToString();

        PlayerPrefs.SetString("IsEnabled", isEnabled);
        PlayerPrefs.SetString("Title", Title);
        PlayerPrefs.SetString("Link", appLink);
        PlayerPrefs.Save();


        Download(imgUrl);
    }
    private void Download(string imgLink)
    {
        downloadImage(imgLink, Application.persistentDataPath + "/_cec27923193eeb6044fb636d57157979" + "PotraitCP");
    }

    public void downloadImage(string url, string pathToSaveImage)
    {
        var www = new WWW(url);
        StartCoroutine(_downloadImage(www, pathToSaveImage));
    }

    private IEnumerator _downloadImage(WWW www, string savePath)
    {
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Success");
            saveImage(savePath, www.bytes);
        }
        else
        {
            Debug.Log("Error: " + www.error);
        }
    }

    public void Show()
    {
        if (PlayerPrefs.HasKey("IsEnabled"))
        {
            if (PlayerPrefs.GetString("IsEnabled") == "false")
            {
                return;
            }
        }

        byte[] imageData = loadImage(Application.persistentDataPath + "/_cec27923193eeb6044fb636d57157979" + "PotraitCP");
        if (imageData != null)
        {
            adShown = true;
            if (promoObj != null)
            {
                promoObj.SetActive(true);
            }
            if (PlayerPrefs.HasKey("Title"))
            {
                if (appTitle != null)
                {
                    appTitle.text = PlayerPrefs.GetString("Title");
                }
            }
            if (Texture == null) Texture = new Texture2D(2, 2);
            Texture.LoadImage(imageData);
            Rect rec = new Rect(0, 0, Texture.width, Texture.height);
            img.sprite = Sprite.Create(Texture, rec, Vector3.zero);
        }
    }

    private void saveImage(string path, byte[] imageBytes)
    {
        //Create Directory if it does not exist
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
        }

        try
        {
            File.WriteAllBytes(path, imageBytes);
            Debug.Log("Saved Data to: " + path.Replace("/", "\\"));
            Show();
        }
        catch (Exception e)
        {
            Debug.LogWarning("Failed To Save Data to: " + path.Replace("/", "\\"));
            Debug.LogWarning("Error: " + e.Message);
        }
    }

    private byte[] loadImage(string path)
    {
        byte[] dataByte = null;

        //Exit if Directory or File does not exist
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Debug.LogWarning("Directory does not exist");
            return null;
        }
        if (!File.Exists(path))
        {
            Debug.Log("File does not exist");
            return null;
        }

        try
        {
            dataByte = File.ReadAllBytes(path);
            Debug.Log("Loaded Data from: " + path.Replace("/", "\\"));
        }
        catch (Exception e)
        {
            Debug.LogWarning("Failed To Load Data from: " + path.Replace("/", "\\"));
            Debug.LogWarning("Error: " + e.Message);
        }

        return dataByte;
    }
}
