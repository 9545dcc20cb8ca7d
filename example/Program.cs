// The start: does the engine's part for one scene, then presses the buttons named on the command line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

var objects = new List<GameObject>();
GameObject Obj(string name, bool shown = true)
{
    var obj = new GameObject(name);
    obj.SetActive(shown);
    objects.Add(obj);
    return obj;
}

// Made first, so its Awake has run before any other script is added.
Obj("DataID").AddComponent<DataID>();

var promo = Obj("Promo", false);
var potrait = Obj("CPPotrait").AddComponent<CPPotrait>();
potrait.promoObj = promo;
potrait.img = promo.AddComponent<Image>();
potrait.appTitle = promo.AddComponent<Text>();

var mini = Obj("_MiniControll").AddComponent<_MiniControll>();
mini.MiniAds = Obj("MiniAds", false);
mini.Rating = Obj("Rating", false);
mini.RewardsButton = Obj("RewardsButton", false);
Obj("_Iconv2Controll").AddComponent<_Iconv2Controll>().IconAds = Obj("IconAds", false);

var privacy = Obj("privacypolicy").AddComponent<privacypolicy>();
privacy.Privacypolicypanel = Obj("Privacypolicypanel", false);
privacy.PrivacyPolicyUrl = "https://www.example.com/privacy-policy";
privacy.showRateAfterGameOver = 3;

Obj("ShowIntHome").AddComponent<ShowIntHome>();

var info = Obj("loaderdata").AddComponent<loaderdata>();
// Each public Text field gets its own object, named after the field.
foreach (var field in typeof(loaderdata).GetFields())
    if (field.FieldType == typeof(Text)) field.SetValue(info, Obj(field.Name).AddComponent<Text>());

// Start is sent only once every field above is wired, and hidden objects get it too.
foreach (var obj in objects.ToArray()) obj.SendMessage("Start");

var buttons = new Dictionary<string, Action>
{
    ["install"] = potrait.BtnInstall, ["privacy"] = privacy.PPbtn, ["accept"] = privacy.accept,
    ["rate"] = privacy.RatingUrlBae, ["store-rate"] = Iklan.Rating,
    ["banner-show"] = Iklan.BannerShow, ["banner-hide"] = Iklan.BannerHide,
};
foreach (var button in args)
{
    // An unknown name throws KeyNotFoundException. That is logged like any other failure, and the
    // remaining buttons still run.
    try { buttons[button](); }
    catch (Exception e) { Debug.LogWarning(button + ": " + e.GetBaseException().Message); }
}

foreach (var obj in objects)
{
    var text = obj.GetComponent<Text>();
    var sprite = obj.GetComponent<Image>()?.sprite;
    Console.WriteLine(obj.name + ": " + (obj.activeSelf ? "shown" : "hidden")
        + (text != null ? " \"" + text.text + "\"" : "")
        + (sprite != null ? " sprite " + sprite.rect.width + "x" + sprite.rect.height : ""));
}
// Prefs reach the file only here, so a run that throws before this line saves nothing.
PlayerPrefs.Save();
