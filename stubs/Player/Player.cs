// Stand-in for the Unity player: a console program that registers the scenes in build order, loads
// scene 0 and runs frames on typed commands (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>What the device's touch screen sends to an object: pointer down, up and exit, as the scene wires them.</summary>
public class Pointer : MonoBehaviour
{
    public UnityEvent down = new UnityEvent(), up = new UnityEvent(), exit = new UnityEvent();
}

public static class Player
{
    public static void Main()
    {
        Launch();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            if (!Command(line)) break;
    }

    /// <summary>A start of the player: every object and timer of an earlier run is gone, scene 0 loads.</summary>
    public static void Launch()
    {
        Engine.Reset();
        BannerView.Showing = false;
        if (Engine.scenes.Count == 0) Scenes.Register();
        Engine.LoadScene(0);
    }

    public static void Wait(double seconds)
    {
        for (int i = (int)Math.Round(seconds / Engine.deltaTime); i > 0 && !Engine.quit; i--) Engine.Frame();
    }

    /// <summary>Runs one command line; false on quit.</summary>
    public static bool Command(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string rest = words.Length > 2 ? string.Join(' ', words.Skip(2)) : "";
        switch (words[0])
        {
            case "wait":
                Wait(double.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "show":
                Show();
                return true;
            case "quit":
                return false;
            case "load":
                int index = Engine.scenes.FindIndex(s => s.name == line.Trim().Substring(5));
                if (index < 0) Engine.Print("player: no scene " + line.Trim().Substring(5));
                else Engine.LoadScene(index);
                return true;
            case "key":
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "touch":
                Input.touches.Add(new Touch { position = Point(words[1], words[2]), phase = TouchPhase.Began });
                break;
            case "shake":
                Input.acceleration = new Vector3(3f, 0f, -1f);
                break;
            case "pick":
                if (!Android.pickerOpen) { Engine.Print("player: no picker is open"); return true; }
                Android.pickerOpen = false;
                Engine.Broadcast("GetCropImgPath", words.Length > 1 ? line.Trim().Substring(5) : "");
                break;
            default:
                var target = Find(words.Length > 1 ? words[1] : "");
                if (target == null) { Engine.Print("player: no active object " + (words.Length > 1 ? words[1] : "")); return true; }
                try { Act(words[0], target, words, rest); }
                catch (Exception e) { Engine.LogException(e); }
                break;
        }
        Engine.Frame();
        return true;
    }

    static void Act(string verb, GameObject target, string[] words, string rest)
    {
        var pointer = target.GetComponent<Pointer>();
        switch (verb)
        {
            case "click":
                var button = target.GetComponent<Button>();
                if (button != null && button.interactable && button.enabled) { button.onClick.Invoke(); return; }
                if (words.Length > 3) Input.mousePosition = Point(words[2], words[3]);
                foreach (var mb in target.components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, "OnMouseDown");
                return;
            case "type":
                var field = target.GetComponent<InputField>();
                InputField.focused = field;
                field.text = rest;
                InputField.focused = null;
                field.onEndEdit.Invoke(field.text);
                return;
            case "press": pointer?.down.Invoke(); return;
            case "release": pointer?.up.Invoke(); return;
            case "leave": pointer?.exit.Invoke(); return;
            default: Engine.Print("player: unknown command " + verb); return;
        }
    }

    static Vector2 Point(string x, string y) =>
        new Vector2(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture));

    /// <summary>An active object by name; NAME#N is the N-th active one of that name.</summary>
    public static GameObject Find(string name)
    {
        int n = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        return Engine.live.Where(g => g.name == name && g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    /// <summary>Prints the screen: the scene, the banner, and each active object that shows something.</summary>
    public static void Show()
    {
        Engine.Print("scene: " + Engine.sceneName);
        Engine.Print("banner: " + (BannerView.Showing ? "shown" : "hidden"));
        foreach (var go in Engine.live.Where(g => g.activeInHierarchy))
        {
            var shown = new List<string>();
            foreach (var c in go.components)
                switch (c)
                {
                    case Text t: shown.Add($"text \"{t.text}\""); break;
                    case InputField f: shown.Add($"input \"{f.text}\"" + (f.isFocused ? " focused" : "")); break;
                    case Button b: shown.Add(b.interactable ? "button" : "button (not interactable)"); break;
                    case Image i when i.sprite != null || i.fillAmount < 1f:
                        var size = i.sprite?.texture != null ? $" {i.sprite.texture.width}x{i.sprite.texture.height}" : "";
                        shown.Add($"image {(i.sprite?.name == "" ? "picture" : i.sprite?.name)}{size}".TrimEnd()
                            + (i.fillAmount < 1f ? $" fill {i.fillAmount:0.00}" : "")
                            + (i.color.Equals(Color.white) ? "" : $" color {i.color}"));
                        break;
                    case AudioSource a when a.isPlaying || a.clip?.data.Length > 0:
                        shown.Add("audio" + (a.clip?.data.Length > 0 ? $" clip {a.clip.data.Length} bytes" : "")
                            + (a.isPlaying ? " playing" : "") + (a.mute ? " muted" : ""));
                        break;
                }
            if (shown.Count > 0) Engine.Print($"  {Path(go.transform)}  {string.Join("; ", shown)}");
        }
    }
}
