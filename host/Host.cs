/*
 * Drives one headless run of the game through text commands. The constructor resets the engine,
 * points persistent data at the given folder, registers the scenes and settles into Start. Run
 * parses a command, acts on it, runs Settle so any scene change completes, and returns Describe's
 * snapshot. Describe lists the open panels with their texts, and reports only the URLs and shown
 * lists that appeared since its previous call, which urlsSeen and listsSeen track.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for one run of the game: loads the Start scene, runs frames, delivers the
/// player's commands and tells what the screen shows.
/// </summary>
public class Host
{
    /// <summary>
    /// Length of one simulated frame; at 0.05, Wait(1) steps about 20 frames.
    /// </summary>
    public float frameSeconds = 0.05f;
    /// <summary>
    /// How many openedURLs and shownLists entries Describe has already reported.
    /// </summary>
    int urlsSeen, listsSeen;

    /// <summary>
    /// Type names Describe reports as panels; OpenPanels matches Marketing by its type instead.
    /// </summary>
    static readonly string[] Panels =
    {
        "HeaderPanel", "GoldPanel", "CoinPanel", "FuelPanel", "TrucksPanel", "RewardPanel", "DailyMission",
        "SettingPanel", "FBFriendsPanel", "ExitPanel", "FreeCoins", "SelectMission", "RateUS", "StartPanel",
        "PlayMenuPanel", "PausePanel", "SurvivePanel", "CompletePanel", "FailedPanel", "UtilityMessagePanel",
    };

    /// <summary>Starts the game as a fresh process would, keeping its files in dataPath, on a device
    /// that is online or not.</summary>
    public Host(string dataPath, bool offline = false)
    {
        Engine.Reset();
        if (offline) Application.internetReachability = NetworkReachability.NotReachable;
        Application.persistentDataPath = dataPath;
        Directory.CreateDirectory(dataPath);
        // Statics outlive scenes, so they are cleared here, or an earlier run in the same process
        // would leave them set.
        PlayAreaManager.gamestart = false;
        PlayAreaManager.Skidonoff = false;
        AndroidInAppPurchaseManager.Client.PayForPurchases(false);
        AdNetwork.HideBanner();
        Scenes.Register();
        // Settle lets Start run its first frame and follows any move through Loading.
        Engine.LoadNow("Start");
        Settle();
    }

    public string Scene { get { return Engine.ActiveScene; } }

    public void Frame() { Engine.Step(frameSeconds); }

    public void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += frameSeconds) Frame();
    }

    /// <summary>One frame, then on through the Loading scene.</summary>
    void Settle()
    {
        // Loading gets up to ten frames; if the scene changed at all, one more frame lets the new
        // scene run before Describe reads it.
        string before = Scene;
        Frame();
        for (int i = 0; i < 10 && Engine.ActiveScene == "Loading"; i++) Frame();
        if (Scene != before) Frame();
    }

    public T Find<T>() where T : Component
    {
        // Prefers a component on an active object but falls back to an inactive one; returns null
        // when none exists.
        return Engine.LiveComponents<T>().OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    public GameObject FindObject(string tagOrName)
    {
        // Matches active colliders by tag or name, skips the player car's own children and picks
        // the one nearest the car along z; with no car it takes the first match.
        var car = PlayerCar.instance;
        return Engine.LiveComponents<Collider>()
            .Where(c => c.gameObject.activeInHierarchy && (c.tag == tagOrName || c.name == tagOrName))
            .Where(c => car == null || !c.transform.IsChildOf(car.transform))
            .OrderBy(c => car == null ? 0 : Math.Abs(c.transform.position.z - car.transform.position.z))
            .Select(c => c.gameObject).FirstOrDefault();
    }

    /// <summary>Runs one command line and returns what the screen then shows.</summary>
    public string Run(string line)
    {
        // Splits into at most three words, and the third keeps any spaces, so "press
        // DailyMission.ClaimChallenge 2" gives the handler key and the argument "2".
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Describe();
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "press":
                if (!Scenes.Buttons.ContainsKey(arg) && !Scenes.SliderHandlers.ContainsKey(arg)) return "no button " + arg + "\n" + Describe();
                Press(arg, words.Length > 2 ? words[2] : null);
                break;
            case "tap":
                var target = Engine.LiveComponents().Where(c => c is Transform && c.gameObject.activeInHierarchy && c.name == arg).Select(c => c.gameObject).FirstOrDefault();
                if (target == null) return "no object named " + arg + "\n" + Describe();
                Input.Tap(target);
                break;
            case "key": Input.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
            case "touch":
                var thing = FindObject(arg);
                if (thing == null || PlayerCar.instance == null) return "nothing to touch named " + arg + "\n" + Describe();
                Physics.Contact(PlayerCar.instance.GetComponent<Collider>(), thing.GetComponent<Collider>());
                break;
            // Wait and screen return without Settle, since they deliver no command.
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return Describe();
            case "screen": return Describe();
            default: return "unknown command: " + words[0] + "\n" + Describe();
        }
        Settle();
        return Describe();
    }

    /// <summary>Presses a button (Component.method [argument]) or moves a slider (Component.slider value).
    /// As in Unity, a button that is switched off, hidden or on an inactive object does nothing.</summary>
    void Press(string target, string argument)
    {
        // parts[0] is a script's type name and parts[1] a field or method on it; when only an
        // inactive instance exists, the press does nothing.
        var parts = target.Split('.');
        var component = Engine.LiveComponents().Where(c => c.GetType().Name == parts[0])
            .OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (component == null) throw new ArgumentException("no " + parts[0] + " in scene " + Scene);
        if (!component.gameObject.activeInHierarchy) return;
        var field = component.GetType().GetField(parts[1]);
        if (field != null && field.FieldType == typeof(Slider))
        {
            ((Slider)field.GetValue(component)).value = float.Parse(argument, CultureInfo.InvariantCulture);
            Scenes.SliderHandlers.TryGetValue(target, out var handler);
            Engine.Send(component, handler);
            return;
        }
        var method = component.GetType().GetMethod(parts[1]);
        var p = method.GetParameters();
        // The argument is converted to the method's first parameter type, so "2" becomes int 2 for
        // SelectLevel.
        object[] args = p.Length == 0 ? null : new[] { Convert.ChangeType(argument, p[0].ParameterType, CultureInfo.InvariantCulture) };
        // The holder looks up the gating button; for SelectMission.SelectLevel 2 it returns
        // missionButtons[1].
        var button = Scenes.Buttons[target](component, args == null ? 0 : (int)args[0]);
        var held = button as GameObject ?? (button as Component)?.gameObject;
        // && binds tighter than ||, so either an inactive held object or a disabled or
        // non-interactable Button blocks the call.
        if (held != null && !held.activeInHierarchy || button is Button b && (!b.enabled || !b.interactable)) return;
        // Unwraps the reflection wrapper so callers see the game's own exception.
        try { method.Invoke(component, args); }
        catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
    }

    public bool IsOpen(Component panel)
    {
        if (panel is Marketing m) return Wiring.IsOpen(m.bg.transform);
        // Animated panels report through Wiring.IsOpen on their transform; others count as open
        // while active in the hierarchy.
        return panel.GetComponent<Animation>() != null ? Wiring.IsOpen(panel.transform) : panel.gameObject.activeInHierarchy;
    }

    public IEnumerable<Component> OpenPanels()
    {
        return Engine.LiveComponents().Where(c => (Panels.Contains(c.GetType().Name) || c is Marketing) && IsOpen(c));
    }

    public string Describe()
    {
        var s = new StringBuilder();
        s.AppendLine("scene: " + Scene + (AdNetwork.bannerShown ? "  [banner]" : ""));
        foreach (var panel in OpenPanels())
        {
            s.AppendLine("[" + panel.GetType().Name + "]");
            var texts = panel.GetComponentsInChildren<Text>().Where(t => t.enabled && t.text.Length > 0).Select(t => t.name + ": " + t.text.Replace("\n", " "));
            if (texts.Any()) s.AppendLine("  " + string.Join(" | ", texts));
            var shown = panel.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.EndsWith("Obj")).Select(t => t.name);
            if (shown.Any()) s.AppendLine("  shown: " + string.Join(", ", shown));
            if (panel is CompletePanel complete) s.AppendLine("  stars: " + complete.stars.Count(a => Wiring.IsOpen(a.transform)));
        }
        foreach (var label in GUI.labels) s.AppendLine("gui: " + label);
        // Skips the entries already shown, then moves the counters up so the next Describe reports
        // only newer ones.
        foreach (var url in Application.openedURLs.Skip(urlsSeen)) s.AppendLine("opened: " + url);
        foreach (var list in Social.shownLists.Skip(listsSeen)) s.AppendLine("shows " + list);
        urlsSeen = Application.openedURLs.Count;
        listsSeen = Social.shownLists.Count;
        if (Application.quitRequested) s.AppendLine("the game quits");
        return s.ToString();
    }
}
