/*
 * Builds a camera object carrying Base, gives each public Text field of Base its own Text, and
 * adds three panels and four colour swatches wired to the camera. The shown map holds a getter for
 * each name, and Changes compares its current values with printed. The expected order is the
 * constructor, Start once, then Run per command; each Run ends in a frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// Does Unity's part, for the example and the tests alike: makes the objects of the game's scene,
// starts them, runs frames and passes each command to its handler.
public class Scene {
    public readonly Base game;
    /// <summary>
    /// Only these objects get Start and Update: the camera, the swatches and playAdBtn, which is
    /// added by hand because Panel does not add to this list.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Index order matches colorCode, so "color 2" reaches the swatch whose colorCode is 2.
    /// </summary>
    readonly List<GameObject> swatches = new List<GameObject>();
    /// <summary>
    /// Getters are read at each Changes call, so they report live state rather than a copy.
    /// </summary>
    readonly Dictionary<string, Func<string>> shown = new Dictionary<string, Func<string>>();
    /// <summary>
    /// Empty until the first Changes, so that first call reports every entry once.
    /// </summary>
    readonly Dictionary<string, string> printed = new Dictionary<string, string>();

    public Scene() {
        var cam = NewObject();
        cam.AddComponent<Camera>();
        game = cam.AddComponent<Base>();
        // Each Text sits on its own object outside objects, so it never gets messages; its key in
        // shown is the field name, such as levelTxt.
        foreach (var field in typeof(Base).GetFields().Where(f => f.FieldType == typeof(Text))) {
            var text = new GameObject().AddComponent<Text>();
            field.SetValue(game, text);
            // text is declared inside the loop body, so each closure reads its own Text rather
            // than the last one.
            shown[field.Name] = () => text.text;
        }
        game.playAdBtn = Panel("playAdBtn", true);
        game.settingsMenu = Panel("settingsMenu", false);
        game.confirmMenu = Panel("confirmMenu", false);
        game.playAdBtn.AddComponent<Image>();
        game.playAdBtn.AddComponent<ColorForButtons>().cam = cam;
        objects.Add(game.playAdBtn);
        shown["background"] = () => cam.GetComponent<Camera>().backgroundColor.ToString();
        shown["button"] = () => game.playAdBtn.GetComponent<Image>().color.ToString();
        // The index here is the colorCode; for example, swatch 2 holds (201, 215, 232).
        var colors = new[] { new Color32(229, 232, 201, 255), new Color32(207, 232, 201, 255), new Color32(201, 215, 232, 255), new Color32(232, 201, 204, 255) };
        for (int i = 0; i < colors.Length; i++) {
            var swatch = NewObject().AddComponent<ChangeColor>();
            swatch.gameObject.AddComponent<Image>().color = colors[i];
            swatch.colorCode = i;
            swatch.cam = cam;
            swatches.Add(swatch.gameObject);
        }
    }

    GameObject NewObject() {
        var obj = new GameObject();
        objects.Add(obj);
        return obj;
    }

    GameObject Panel(string name, bool active) {
        var panel = new GameObject();
        panel.SetActive(active);
        shown[name] = () => panel.active ? "shown" : "hidden";
        return panel;
    }

    // Unity's first frame: Start on each object, then Update.
    public void Start() {
        objects.ForEach(o => o.SendMessage("Start"));
        Frame();
    }

    public void Frame() {
        objects.ForEach(o => o.SendMessage("Update"));
    }

    /// <summary>
    /// An unknown first word does nothing but still runs a frame; "wait" and "color" need a second
    /// word, and without one Split leaves words[1] out of range.
    /// </summary>
    public void Run(string command) {
        var words = command.Split(' ');
        switch (words[0]) {
            case "ad": game.PlayAdBtn(); break;
            // These three end whichever ad Show last started, through its result callback.
            case "finish": Advertisement.End(ShowResult.Finished); break;
            case "skip": Advertisement.End(ShowResult.Skipped); break;
            case "fail": Advertisement.End(ShowResult.Failed); break;
            case "offline": Advertisement.online = false; break;
            case "online": Advertisement.online = true; break;
            case "banner": game.bannerView.Tap(); break;
            // Moves the shared coroutine clock on; "wait 59" then "wait 1" wakes a routine that
            // waits 60 seconds.
            case "wait": MonoBehaviour.Wait(float.Parse(words[1])); break;
            case "settings": game.SettingsBtn(); break;
            case "clear": game.DeleteAllInfo(); break;
            case "yes": game.YesBtn(); break;
            case "no": game.NoBtn(); break;
            case "rus": game.RusBtn(); break;
            case "eng": game.EngBtn(); break;
            case "signin": game.SignInGPS(); break;
            case "top": game.ShowLeaderboard(); break;
            case "color": swatches[int.Parse(words[1])].SendMessage("OnMouseDown"); break;
        }
        Frame();
    }

    // Each text, colour and panel whose value changed since the last call, as "name: value".
    public List<string> Changes() {
        var lines = new List<string>();
        foreach (var entry in shown) {
            // A null text counts as empty, so it compares equal to the "" stored before.
            var value = entry.Value() ?? "";
            if (!printed.TryGetValue(entry.Key, out var old) || old != value) {
                printed[entry.Key] = value;
                lines.Add(entry.Key + ": " + value);
            }
        }
        return lines;
    }
}
