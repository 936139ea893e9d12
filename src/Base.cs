/*
 * Runs a tap-and-watch ad game on the camera. Players earn XP by opening an AdMob banner, worth 1
 * XP at most once per 60 seconds, or by watching Unity Ads videos, worth 10 XP if finished and 1
 * if skipped. Start loads saved progress from PlayerPrefs before it uses the localized strings and
 * the background, then sets up the ad SDKs and rebuilds the lifetime XP total. Each reward raises
 * exp and totalExp, posts totalExp to the Play Games leaderboard and saves exp, while Update later
 * turns surplus exp into levels and saves the level state. UI buttons call the public methods to
 * switch settings, change language and reset data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;

public class Base : MonoBehaviour {

    /// <summary>
    /// Gate for banner rewards: HandleOnAdOpened clears it on a reward, and BannerTapCoolDown sets
    /// it again after 60 seconds.
    /// </summary>
    private bool isBannerReady = true;
    const string leaderboardExp = GPGSIds.leaderboard_most_experienced;
    private const string appId = "YOUR_ADMOB_APP_ID";
    private const string bannerId = "YOUR_ADMOB_BANNER_ID";
    public Text logs, bannerTapsTxt, expTxt, levelTxt, nextLvlTxt;
    public GameObject playAdBtn, settingsMenu, confirmMenu;
    /// <summary>
    /// colorCode selects one of four backgrounds, 0 to 3. exp is progress inside the current level,
    /// nextLvlExp is the XP needed to finish that level, and totalExp is the lifetime sum sent to
    /// the leaderboard.
    /// </summary>
    public int bannerTaps, exp, totalExp, nextLvlExp, level, colorCode;
    public Text colorBG, deleteInfo, newspaper, signIn, top, yes, no, sure;
    public string lang;
    string adSkipStr, bannerTapStr, adWatchedStr, adReady, deletedStr, ad, adLoad;
    /// <summary>
    /// Set when an ad fails to show, so that Update can post the ready message once an ad becomes
    /// available.
    /// </summary>
    bool isPressed = false;
    public BannerView bannerView;

    void Start() {
        PlayGamesPlatform.Activate();
        MobileAds.Initialize(appId);
        if (!PlayGamesPlatform.Instance.IsAuthenticated()) {
            Social.localUser.Authenticate((bool success) => {
            });
        }
        // Must run before the lines below, which read colorCode, lang and the strings that
        // LanguageChange fills in.
        LoadAllPrefs();
        // A colorCode outside 0 to 3 leaves the camera's background unchanged.
        switch (colorCode) {
            case 0:
                GetComponent<Camera>().backgroundColor = new Color32(229, 232, 201, 255);
                break;
            case 1:
                GetComponent<Camera>().backgroundColor = new Color32(207, 232, 201, 255);
                break;
            case 2:
                GetComponent<Camera>().backgroundColor = new Color32(201, 215, 232, 255);
                break;
            case 3:
                GetComponent<Camera>().backgroundColor = new Color32(232, 201, 204, 255);
                break;
        }
        if (lang == "rus") {
            newspaper.text = ad;
            logs.text = adReady;
        } else {
            newspaper.text = ad;
            logs.text = adReady;
        }
        if (Advertisement.isSupported) {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        BannerRequest();
        // totalExp is never saved; it is rebuilt here as exp plus the cost of every finished
        // level, added onto the field's current value.
        totalExp = totalExp + exp;
        // Finishing level k costs 50 + k(k-1)*5, which matches Update's increments. For example,
        // at level 3 the loop adds 60 for lvl 3 and 50 for lvl 2, so totalExp = exp + 110.
        for (int lvl = level; lvl >= 1; lvl--) {
            if (lvl != 1) {
                totalExp = totalExp + 50 + (lvl-1)*(lvl-2)*5;
            }
        }
	}
	
	void Update () {
        // Only one level is gained per frame; if exp covers several thresholds, later frames
        // finish them. Example: level 1 with exp 55 and nextLvlExp 50 becomes exp 5, nextLvlExp
        // 60, level 2.
        if (exp >= nextLvlExp) {
            exp -= nextLvlExp;
            nextLvlExp += 10 * level;
            level++;
            if (lang == "rus") {
                expTxt.text = "Опыт: " + exp.ToString() + " из " + nextLvlExp.ToString();
                levelTxt.text = "Уровень: " + level.ToString();
            } else {
                expTxt.text = "XP: " + exp.ToString() + " / " + nextLvlExp.ToString();
                levelTxt.text = "Level: " + level.ToString();
            }
            PlayerPrefs.SetInt("exp", exp);
            PlayerPrefs.SetInt("level", level);
            PlayerPrefs.SetInt("nextLvlExp", nextLvlExp);
            PlayerPrefs.Save();
        }
        if (Advertisement.IsReady() && isPressed) {
            logs.text = adReady;
            isPressed = false;
        }
	}

    private void BannerRequest() {
        // Opening the banner, which is a tap, raises OnAdOpening, and that event grants the
        // reward.
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdOpening += HandleOnAdOpened;
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    /// <summary>
    /// Grants 1 XP only while isBannerReady is true, then starts the 60-second cooldown. Any
    /// level-up caused by this gain happens in the next Update.
    /// </summary>
    public void HandleOnAdOpened(object sender, System.EventArgs args) {
        if (isBannerReady) {
            logs.text = bannerTapStr;
            exp++;
            totalExp++;
            // Reports the cumulative total rather than the per-level exp; the empty callback
            // ignores whether the report succeeded.
            Social.ReportScore(totalExp, leaderboardExp, (bool success) => {
            });
            if (lang == "rus") {
                expTxt.text = "Опыт: " + exp.ToString() + " из " + nextLvlExp.ToString();
            } else {
                expTxt.text = "XP: " + exp.ToString() + " / " + nextLvlExp.ToString();
            }
            PlayerPrefs.SetInt("exp", exp);
            PlayerPrefs.Save();
            isBannerReady = false;
            StartCoroutine(BannerTapCoolDown());
        }
    }

    IEnumerator BannerTapCoolDown() {
        yield return new WaitForSeconds(60);
        isBannerReady = true;
    }

    /// <summary>
    /// Shows a video only when Unity Ads reports one ready; otherwise it prints a failure message
    /// in the current language.
    /// </summary>
    public void PlayAdBtn() {
        if (Advertisement.IsReady()) {
            // HandleShowResult receives how the video ended.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(options);
        } else if (!Advertisement.IsReady()) {
            if (lang == "rus") {
                logs.text = "Не удалось загрузить рекламу.";
            } else {
                logs.text = "Failed to load ad.";
            }
        }
    }

    /// <summary>
    /// Finished gives 10 XP, Skipped gives 1, and Failed gives nothing. exp is saved in every case,
    /// and any level change is left to Update.
    /// </summary>
    void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                logs.text = adWatchedStr;
                exp = exp + 10;
                totalExp += 10;
                Social.ReportScore(totalExp, leaderboardExp, (bool success) => {
                });
                break;
            case ShowResult.Skipped:
                logs.text = adSkipStr;
                exp++;
                totalExp++;
                Social.ReportScore(totalExp, leaderboardExp, (bool success) => {
                });
                break;
            case ShowResult.Failed:
                // After this, Update shows adReady once an ad becomes ready.
                isPressed = true;
                logs.text = adLoad;
                break;
        }
        PlayerPrefs.SetInt("exp", exp);
        PlayerPrefs.Save();
        if (lang == "rus") {
            expTxt.text = "Опыт: " + exp.ToString() + " из " + nextLvlExp.ToString();
        } else {
            expTxt.text = "XP: " + exp.ToString() + " / " + nextLvlExp.ToString();
        }
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for missing keys, so a first run yields exp 0, and the zero
    /// checks below then give level 1 and nextLvlExp 50.
    /// </summary>
    private void LoadAllPrefs() {
        exp = PlayerPrefs.GetInt("exp");
        level = PlayerPrefs.GetInt("level");
        nextLvlExp = PlayerPrefs.GetInt("nextLvlExp");
        colorCode = PlayerPrefs.GetInt("colorCode");
        lang = PlayerPrefs.GetString("Language");
        // Any stored value other than rus or eng is replaced by a choice based on the device
        // language, and that choice is saved.
        if (lang != "rus" && lang != "eng") {
            if (Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian) {
                lang = "rus";
            } else {
                lang = "eng";
            }
            PlayerPrefs.SetString("Language", lang);
            PlayerPrefs.Save();
        }
        if (level == 0) {
            level = 1;
        }
        if (nextLvlExp == 0) {
            nextLvlExp = 50;
        }
        if (lang == "rus") {
            expTxt.text = "Опыт: " + exp.ToString() + " из " + nextLvlExp.ToString();
            levelTxt.text = "Уровень: " + level.ToString();
        } else {
            expTxt.text = "XP: " + exp.ToString() + " / " + nextLvlExp.ToString();
            levelTxt.text = "Level: " + level.ToString();
        }
        // Fills the cached strings, such as ad and adReady, that Start, the reward handlers and
        // YesBtn display.
        LanguageChange();
    }

    /// <summary>
    /// Sets the cached message strings and relabels the on-screen texts for lang; any value other
    /// than rus gets English.
    /// </summary>
    private void LanguageChange() {
        if (lang == "rus") {
            ad = "РЕКЛАМА";
            deletedStr = "Данные очищены.";
            adSkipStr = "+ 1 единица опыта.";
            adWatchedStr = "+ 10 опыта за просмотр рекламы.";
            bannerTapStr = "+ 1 единца опыта за клик по баннеру.";
            adReady = "Пора смотреть рекламу!";
            adLoad = "Реклама загружается... пожлауйста, подождите";
            colorBG.text = "Цвет фона:";
            deleteInfo.text = "Очистить данные";
            expTxt.text = "Опыт: " + exp.ToString() + " из " + nextLvlExp.ToString();
            levelTxt.text = "Уровень: " + level.ToString();
            signIn.text = "Войти в Google Play";
            top.text = "Список лучших";
            newspaper.text = "РЕКЛАМА";
            no.text = "Нет";
            yes.text = "Да";
            sure.text = "Вы уверены?";
        } else {
            ad = "AD";
            deletedStr = "Information was deleted.";
            adSkipStr = "+ 1 XP.";
            adWatchedStr = "+ 10 XP for watching ad.";
            bannerTapStr = "+ 1 XP for tap on banner.";
            adReady = "Time to watch some ads!";
            adLoad = "Ad is loading... please wait.";
            levelTxt.text = "Level: " + level.ToString();
            colorBG.text = "Background color:";
            deleteInfo.text = "Clear all info";
            expTxt.text = "XP: " + exp.ToString() + " / " + nextLvlExp.ToString();
            signIn.text = "Sign in Google Play";
            top.text = "Top rated";
            // Start later overwrites newspaper.text with the ad string set above.
            newspaper.text = "ADS";
            no.text = "No";
            yes.text = "Yes";
            sure.text = "Are You sure?";
        }
    }

    public void SettingsBtn() {
        // playAdBtn's active state shows which view is open: if it is active, the main view is
        // showing and the call opens settings; otherwise the call returns to the main view.
        if (playAdBtn.active) {
            playAdBtn.SetActive(false);
            settingsMenu.SetActive(true);
            LanguageChange();
            logs.text = string.Empty;
        } else if (!playAdBtn.active) {
            playAdBtn.SetActive(true);
            settingsMenu.SetActive(false);
            if (lang == "rus") {
                logs.text = "Пора смотреть рекламу!";
            } else {
                logs.text = "Time to watch some ads!";
            }
        }
    }

    public void DeleteAllInfo() {
        confirmMenu.SetActive(true);
    }

    public void SignInGPS() {
        // Signing out first makes Authenticate run a fresh sign-in.
        PlayGamesPlatform.Instance.SignOut();
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {
        });
    }

    public void ShowLeaderboard() {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardExp);
    }

    /// <summary>
    /// Clears all saved data but writes the current language back. LoadAllPrefs then sets exp to 0,
    /// level to 1, nextLvlExp to 50 and colorCode to 0, and the camera gets the colorCode 0
    /// background.
    /// </summary>
    public void YesBtn() {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("Language", lang);
        PlayerPrefs.Save();
        LoadAllPrefs();
        GetComponent<Camera>().backgroundColor = new Color32(229, 232, 201, 255);
        logs.text = deletedStr;
        confirmMenu.SetActive(false);
        playAdBtn.SetActive(true);
        settingsMenu.SetActive(false);
    }

    public void NoBtn() {
        confirmMenu.SetActive(false);
    }

    public void RusBtn() {
        lang = "rus";
        PlayerPrefs.SetString("Language", lang);
        PlayerPrefs.Save();
        LanguageChange();
    }

    public void EngBtn() {
        lang = "eng";
        PlayerPrefs.SetString("Language", lang);
        PlayerPrefs.Save();
        LanguageChange();
    }
}
