using System;
using System.Globalization;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// Each test plays the example's scene on a save file of its own, with fresh stand-in state.
public class GameTests : IDisposable {
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own file; Dispose deletes
    /// it.
    /// </summary>
    readonly string save = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    public GameTests() {
        // The file does not exist yet, so this also empties prefs left in memory by an earlier
        // test.
        PlayerPrefs.file = save;
        // Drops the sign-in and best scores that an earlier test left on the shared instance.
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        Advertisement.online = true;
    }

    public void Dispose() {
        File.Delete(save);
    }

    /// <summary>
    /// The culture must be set before new Scene, because systemLanguage reads it when the game
    /// picks a language.
    /// </summary>
    static Scene Play(string culture = "en-US") {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        var scene = new Scene();
        scene.Start();
        return scene;
    }

    // Reads the save file anew, as a second run of the game would.
    void Reload() {
        // Values set but never saved are lost here.
        PlayerPrefs.file = save;
    }

    static string Printed(Scene scene, params string[] commands) {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        Run(scene, commands);
        Console.SetOut(console);
        return output.ToString().Trim();
    }

    static void Run(Scene scene, params string[] commands) {
        foreach (var command in commands) {
            scene.Run(command);
        }
    }

    [Fact]
    public void FreshSaveTakesTheSystemLanguageAndSavesIt() {
        var game = Play("ru-RU").game;
        Assert.Equal("Уровень: 1", game.levelTxt.text);
        Assert.Equal("Опыт: 0 из 50", game.expTxt.text);
        Reload();
        Assert.Equal("rus", PlayerPrefs.GetString("Language"));
    }

    /// <summary>
    /// Expected total 114: 50 to leave level 1, 60 to leave level 2, the saved 3 XP and 1 for the
    /// banner tap.
    /// </summary>
    [Fact]
    public void SavedGameStartsWithItsLanguageColourAndTotal() {
        PlayerPrefs.SetString("Language", "rus");
        PlayerPrefs.SetInt("colorCode", 3);
        PlayerPrefs.SetInt("exp", 3);
        PlayerPrefs.SetInt("level", 3);
        PlayerPrefs.SetInt("nextLvlExp", 80);
        var scene = Play();
        Assert.Equal("Опыт: 3 из 80", scene.game.expTxt.text);
        Assert.Equal(new Color32(232, 201, 204, 255), scene.game.GetComponent<Camera>().backgroundColor);
        Assert.EndsWith(": 114", Printed(scene, "banner", "top"));
    }

    /// <summary>
    /// 115 XP at level 1 minus 50 gives 65 of 60 at level 2 after the first frame; the next frame
    /// takes 60 more, leaving 5 of 80 at level 3, so one level passes per frame.
    /// </summary>
    [Fact]
    public void LevelUpCarriesTheSurplusAndIsSaved() {
        PlayerPrefs.SetInt("exp", 115);
        var scene = Play();
        Assert.Equal("XP: 65 / 60", scene.game.expTxt.text);
        Assert.Equal("Level: 2", scene.game.levelTxt.text);
        scene.Frame();
        Assert.Equal("XP: 5 / 80", scene.game.expTxt.text);
        Assert.Equal("Level: 3", scene.game.levelTxt.text);
        Reload();
        Assert.Equal("XP: 5 / 80", Play().game.expTxt.text);
    }

    /// <summary>
    /// The first tap gives 1 XP; a tap 59 seconds later adds nothing, and one at 60 seconds brings
    /// the total to 2.
    /// </summary>
    [Fact]
    public void BannerTapCountsOnceAMinute() {
        var scene = Play();
        scene.Run("banner");
        Assert.Equal("+ 1 XP for tap on banner.", scene.game.logs.text);
        Run(scene, "wait 59", "banner");
        Assert.Equal("XP: 1 / 50", scene.game.expTxt.text);
        Run(scene, "wait 1", "banner");
        Assert.Equal("XP: 2 / 50", scene.game.expTxt.text);
    }

    /// <summary>
    /// A finished ad gives 10 and a skipped one 1, so the reported best is 11.
    /// </summary>
    [Fact]
    public void WatchedAndSkippedAdsAreCountedAndReported() {
        var scene = Play();
        Run(scene, "ad", "finish");
        Assert.Equal("+ 10 XP for watching ad.", scene.game.logs.text);
        Run(scene, "ad", "skip");
        Assert.Equal("+ 1 XP.", scene.game.logs.text);
        Assert.Equal("XP: 11 / 50", scene.game.expTxt.text);
        Assert.EndsWith(": 11", Printed(scene, "top"));
    }

    /// <summary>
    /// Failing offline leaves the loading message; asking again while offline reports the failure,
    /// and going online shows the ready message after that command's frame.
    /// </summary>
    [Fact]
    public void FailedAdWaitsForTheNextReadyAd() {
        var scene = Play();
        Run(scene, "ad", "offline", "fail");
        Assert.Equal("Ad is loading... please wait.", scene.game.logs.text);
        scene.Run("ad");
        Assert.Equal("Failed to load ad.", scene.game.logs.text);
        scene.Run("online");
        Assert.Equal("Time to watch some ads!", scene.game.logs.text);
        Run(scene, "ad", "finish");
        Assert.Equal("+ 10 XP for watching ad.", scene.game.logs.text);
    }

    [Fact]
    public void SettingsTogglesWithThePlayAdButton() {
        var scene = Play();
        scene.Run("settings");
        Assert.False(scene.game.playAdBtn.active);
        Assert.True(scene.game.settingsMenu.active);
        scene.Run("settings");
        Assert.True(scene.game.playAdBtn.active);
        Assert.False(scene.game.settingsMenu.active);
    }

    [Fact]
    public void ClearAllInfoAsksFirstAndKeepsTheLanguage() {
        PlayerPrefs.SetString("Language", "eng");
        PlayerPrefs.SetInt("level", 2);
        var scene = Play("ru-RU");
        Run(scene, "clear", "no");
        Assert.False(scene.game.confirmMenu.active);
        Assert.Equal("Level: 2", scene.game.levelTxt.text);
        Run(scene, "clear", "yes");
        Assert.Equal("Information was deleted.", scene.game.logs.text);
        Assert.Equal("Level: 1", scene.game.levelTxt.text);
        Assert.Equal("XP: 0 / 50", scene.game.expTxt.text);
        Reload();
        Assert.Equal("eng", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void LanguageButtonsSwitchTheTextsAndSaveTheChoice() {
        var scene = Play();
        scene.Run("rus");
        Assert.Equal("Вы уверены?", scene.game.sure.text);
        Reload();
        Assert.Equal("rus", PlayerPrefs.GetString("Language"));
        scene.Run("eng");
        Assert.Equal("Are You sure?", scene.game.sure.text);
        Reload();
        Assert.Equal("eng", PlayerPrefs.GetString("Language"));
    }

    /// <summary>
    /// Swatch 2 sets the background to its own colour and the button to a different one, and
    /// colorCode 2 is saved.
    /// </summary>
    [Fact]
    public void SwatchColoursTheBackgroundThenTheButton() {
        var scene = Play();
        scene.Run("color 2");
        Assert.Equal(new Color32(201, 215, 232, 255), scene.game.GetComponent<Camera>().backgroundColor);
        Assert.Equal(new Color32(149, 187, 230, 255), scene.game.playAdBtn.GetComponent<Image>().color);
        Reload();
        Assert.Equal(2, PlayerPrefs.GetInt("colorCode"));
    }

    [Fact]
    public void SignInThenLeaderboardShowsTheBestTotal() {
        var scene = Play();
        // Signs out first, because starting the scene may already have signed in, so the "signin"
        // command is what is being tested.
        PlayGamesPlatform.Instance.SignOut();
        scene.Run("signin");
        Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
        Run(scene, "ad", "finish");
        // The finished ad's 10 XP is reported only because the platform is signed in.
        Assert.Equal("Leaderboard " + GPGSIds.leaderboard_most_experienced + ": 10", Printed(scene, "top"));
    }
}
