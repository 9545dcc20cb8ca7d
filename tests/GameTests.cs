using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    const string StorePage = "OpenURL: https://play.google.com/store/apps/details?id=com.example.game";

    static GameTests()
    {
        // On Linux, ApplicationData follows XDG_CONFIG_HOME, so prefs.json lands under the temp
        // folder and not the user's real settings.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "game-tests"));
        // Made once for the whole class. Tests read and swap DataID.instance.
        new GameObject("DataID").AddComponent<DataID>();
    }

    /// <summary>
    /// xUnit builds a new instance per test, so each test starts with empty prefs.
    /// </summary>
    public GameTests() => PlayerPrefs.DeleteAll();

    // As the engine loads a scene: wake the component, wire its fields, send Start.
    static T Start<T>(Action<T> wire) where T : MonoBehaviour, new()
    {
        var obj = new GameObject(typeof(T).Name);
        var component = obj.AddComponent<T>();
        wire(component);
        obj.SendMessage("Start");
        return component;
    }

    static GameObject Hidden()
    {
        var obj = new GameObject("hidden");
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// Each start is a fresh object. Only PlayerPrefs carries the count from one start to the next.
    /// </summary>
    static T[] Starts<T>(int count, Func<T> start) => Enumerable.Range(0, count).Select(_ => start()).ToArray();

    static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // The console is restored even when the action throws, so later output is not swallowed.
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString().Trim();
    }

    static int MiniShown()
    {
        var mini = Start<_MiniControll>(m => { m.MiniAds = Hidden(); m.Rating = Hidden(); m.RewardsButton = Hidden(); });
        return new[] { mini.MiniAds, mini.Rating, mini.RewardsButton }.Count(obj => obj.activeSelf);
    }

    static int IconShown() => Start<_Iconv2Controll>(i => i.IconAds = Hidden()).IconAds.activeSelf ? 1 : 0;

    [Fact]
    public void MiniAdsShowAfterSevenStartsUnlessTurnedOff()
    {
        // Nothing shows for the first seven starts. All three show on the eighth and ninth.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 3, 3 }, Starts(9, MiniShown));
        // Clears the start count, so the turn-off flag is tested from zero starts.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("CPMiniAds", 1);
        Assert.Equal(new int[9], Starts(9, MiniShown));
    }

    [Fact]
    public void IconAdsShowAfterFiveStartsUnlessTurnedOff()
    {
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 1 }, Starts(7, IconShown));
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("CPiconAdsV2", 1);
        Assert.Equal(new int[7], Starts(7, IconShown));
    }

    [Fact]
    public void PrivacyPanelShowsEveryFourthStartUntilAccepted()
    {
        privacypolicy Launch() => Start<privacypolicy>(p =>
        {
            p.Privacypolicypanel = Hidden();
            p.showRateAfterGameOver = 3;
            p.PrivacyPolicyUrl = "https://policy.example/";
        });
        var launches = Starts(8, Launch);
        // With showRateAfterGameOver at 3, the panel shows on the fourth and eighth start.
        Assert.Equal(new[] { false, false, false, true, false, false, false, true },
            launches.Select(p => p.Privacypolicypanel.activeSelf));

        launches[7].accept();
        Assert.False(launches[7].Privacypolicypanel.activeSelf);
        // After accepting, none of the next eight starts shows the panel.
        Assert.DoesNotContain(Starts(8, Launch), p => p.Privacypolicypanel.activeSelf);
        Assert.Equal("OpenURL: https://policy.example/", Output(launches[0].PPbtn));
    }

    [Fact]
    public void RatingAndInstallOpenTheirStorePages()
    {
        Assert.Equal(StorePage, Output(Iklan.Rating));
        Assert.Equal(StorePage, Output(new GameObject("privacy").AddComponent<privacypolicy>().RatingUrlBae));

        var potrait = new GameObject("CPPotrait").AddComponent<CPPotrait>();
        // With no "Link" pref, install opens nothing.
        Assert.Empty(Output(potrait.BtnInstall));
        PlayerPrefs.SetString("Link", "https://store.example/promoted");
        Assert.Equal("OpenURL: https://store.example/promoted", Output(potrait.BtnInstall));
    }

    [Fact]
    public void PromoShowsWhatTheApiHoldsForThisApp()
    {
        CPPotrait Launch() => Start<CPPotrait>(c =>
        {
            c.promoObj = Hidden();
            c.img = c.promoObj.AddComponent<Image>();
            c.appTitle = c.promoObj.AddComponent<Text>();
        });
        var potrait = Launch();
        Assert.True(potrait.promoObj.activeSelf);
        Assert.Equal("Example Puzzle", potrait.appTitle.text);
        Assert.Equal((320f, 480f), (potrait.img.sprite.rect.width, potrait.img.sprite.rect.height));
        Assert.Equal("Example Puzzle", PlayerPrefs.GetString("Title"));
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.puzzle", PlayerPrefs.GetString("Link"));

        potrait.promoObj.SetActive(false);
        PlayerPrefs.SetString("IsEnabled", "false");
        potrait.Show();
        Assert.False(potrait.promoObj.activeSelf);

        PlayerPrefs.DeleteAll();
        // DataID is shared by all tests, so its Api is put back in the finally block.
        var api = DataID.instance.Api;
        DataID.instance.Api = "http://api.unknown.example";
        // A failed API call leaves the promo hidden and prints only the error line.
        try { Assert.Equal("ERROR: 404 Not Found", Output(() => Assert.False(Launch().promoObj.activeSelf))); }
        finally { DataID.instance.Api = api; }
    }

    [Fact]
    public void InfoScreenFillsAndReportsToTheDashboard()
    {
        loaderdata Launch() => Start<loaderdata>(l =>
        {
            foreach (var field in typeof(loaderdata).GetFields())
                if (field.FieldType == typeof(Text)) field.SetValue(l, new GameObject(field.Name).AddComponent<Text>());
        });
        var info = Launch();
        Assert.Contains("127.0.0.1", info.Ip.text);
        Assert.Contains("BANDUNG", info.City.text);
        Assert.Equal(Environment.MachineName.ToUpper(), info.Device.text);
        Assert.Equal("COM.EXAMPLE.GAME", info.PackageName.text);

        // The last line of the host's reply is expected to be the report just sent.
        var report = new WWW("http://promo-host.example/").text.Split('\n').Last();
        Assert.StartsWith("ip=127.0.0.1&", report);
        Assert.Contains("&package_name=com.example.game&", report);
        // ParseQueryString splits on '&'. If the ISP's '&' were not escaped in the report, this
        // value would end at "AS0 Example Net ".
        Assert.Equal("AS0 Example Net & Co", HttpUtility.ParseQueryString(report)["isp"]);

        // Offline, the device part still shows.
        var client = typeof(WWW).GetField("client", BindingFlags.NonPublic | BindingFlags.Static);
        var online = client.GetValue(null);
        // Every connect throws, so each WWW fails as if offline. The field is static and shared by
        // all WWW, hence the restore in the finally block.
        client.SetValue(null, new HttpClient(new SocketsHttpHandler { ConnectCallback = (_, _) => throw new IOException("offline") }));
        try { Assert.Equal(Environment.MachineName.ToUpper(), Launch().Device.text); }
        finally { client.SetValue(null, online); }
    }

    [Fact]
    public void AdsAreAskedOfTheAppsActivity()
    {
        var activity = com.example.game.UnityPlayerActivity.currentActivity;
        var interstitials = activity.interstitials;
        Start<ShowIntHome>(_ => { });
        // The activity is static and other tests may show ads too, so the count is compared
        // against its value from before.
        Assert.Equal(interstitials + 1, activity.interstitials);

        Iklan.BannerShow();
        Assert.True(activity.bannerShown);
        Iklan.BannerHide();
        Assert.False(activity.bannerShown);
    }
}
