// The one short example: plays the engine's part for the first scene, "Menu". It builds the objects that
// scene holds for MainMenuScript, runs frames, and presses the buttons named on the command line in turn.
// Usage: dotnet run --project example -- options music back new start
// PlayerPrefs are kept in PLAYERPREFS_FILE (default: playerprefs.txt in the current folder).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Creates a named object at the given active state. The object starts active and SetActive
    /// only acts on a change, so true leaves it untouched and false just hides it without calling
    /// anything.
    /// </summary>
    static GameObject Make(string name, bool active = true)
    {
        var go = new GameObject { name = name };
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every menu entry carries a Text because Report reads each label through
    /// GetComponent&lt;Text&gt;. An object in the shown list without one would throw there.
    /// </summary>
    static GameObject Button(string name, string text, bool active)
    {
        var go = Make(name, active);
        go.AddComponent<Text>().text = text;
        return go;
    }

    static int Main(string[] args)
    {
        // A file named by the environment, read into PrefsFile, wins. The fallback has to be set
        // before NewWorld, because NewWorld loads PlayerPrefs from this file.
        Host.PrefsFile ??= "playerprefs.txt";
        Host.NewWorld("Menu");

        // Music and ambience survive scene loads; built inactive so their Awake sees the tag.
        var music = Make("Music", false);
        music.tag = "Music";
        var musicScript = music.AddComponent<MusicScript>();
        musicScript.mySource = music.AddComponent<AudioSource>();
        musicScript.myMusic = new AudioClip { name = "theme", length = 120 };
        // AddComponent runs no Awake on an inactive object, so switching the object on is what
        // wakes its scripts, after the source, clip and tag are already set.
        music.SetActive(true);

        var ambient = Make("Ambient", false);
        ambient.tag = "Ambient";
        ambient.AddComponent<AudioSource>();
        ambient.AddComponent<AmbientSoundsScript>().ambientSound = new[] { new AudioClip { name = "wind", length = 30 }, new AudioClip { name = "drips", length = 20 } };
        // As with the music, the tag and clips are set first, and then activation triggers Awake.
        ambient.SetActive(true);

        var fader = Make("Fader");
        var vignette = fader.AddComponent<FadeInVignette>();
        vignette.myrend = fader.AddComponent<Image>();

        var canvas = Make("Menu");
        var menu = canvas.AddComponent<MainMenuScript>();
        menu.fader = vignette;
        // Only these four entries are built visible; the rest start hidden.
        menu.startNewButton = Button("StartNew", "Start new", true);
        menu.resumeButton = Button("Resume", "Resume", true);
        menu.optionsButton = Button("Options", "Options", true);
        menu.creditsButton = Button("Credits", "Credits", true);
        menu.musicButton = Button("Music", "", false);
        menu.sfxButton = Button("SFX", "", false);
        menu.ambientButton = Button("Ambient", "", false);
        menu.swooshButton = Button("Swoosh", "", false);
        menu.hintbutton = Button("Hints", "", false);
        menu.backButton = Button("Back", "Back", false);
        menu.areyousureText = Button("AreYouSure", "Are you sure? Your progress will be lost.", false);
        menu.yesiamsure = Button("Yes", "Yes", false);
        menu.noiamnotsure = Button("No", "No", false);
        menu.introText = Button("Intro", "A letter from the expedition...", false);
        menu.startbutton = Button("Start", "Start", false);
        menu.tidningBack = Make("NewspaperBack", false);
        menu.jalrivo = Make("Jalrivo", false);

        var credits = Make("CreditsPanel", false);
        credits.AddComponent<RectTransform>();
        credits.AddComponent<Credits>().main = canvas;
        menu.credits = credits;

        // Command-line words are matched exactly and case-sensitively against these keys, and each
        // one maps to a handler on the menu script.
        var handlers = new Dictionary<string, System.Action>
        {
            ["options"] = menu.pressedOptionButton, ["music"] = menu.pressedMusic, ["ambient"] = menu.pressedAmbient,
            ["sfx"] = menu.pressedSFX, ["swoosh"] = menu.pressedSwoosh, ["hints"] = menu.hintsPress, ["back"] = menu.pressedBack,
            ["new"] = menu.startNewGame, ["yes"] = menu.pressedyes, ["no"] = menu.pressedno, ["start"] = menu.LoadNewGame,
            ["resume"] = menu.resumeGame, ["credits"] = menu.openPressedCredits,
        };
        // The array order is the order in which labels print in each report. Report skips entries
        // that are hidden or destroyed.
        var shown = new[] { menu.startNewButton, menu.resumeButton, menu.optionsButton, menu.creditsButton, menu.musicButton, menu.sfxButton,
            menu.ambientButton, menu.swooshButton, menu.hintbutton, menu.backButton, menu.areyousureText, menu.yesiamsure, menu.noiamnotsure,
            menu.introText, menu.startbutton };

        // Three seconds at the host's 1/60 s frame time is 180 frames. So Start has run, and
        // timers due within that span have fired, before the first report.
        Host.Run(3f);
        Report("start-up", shown);
        foreach (var arg in args)
        {
            // An unknown word ends the run with exit code 2, skipping any later presses and the
            // final prefs save.
            if (!handlers.TryGetValue(arg, out var press))
            {
                System.Console.Error.WriteLine($"unknown button '{arg}'; known: {string.Join(", ", handlers.Keys)}");
                return 2;
            }
            press();
            Host.Run(3f);
            Report(arg, shown);
            // A scene load at the end of a frame destroys the menu objects not kept on load, so
            // pressing stops once LoadedScene is set.
            if (Host.LoadedScene != null) break;
        }
        // Stores PlayerPrefs to the file, so settings toggled by the presses carry over to the
        // next run.
        Host.SavePrefs();
        return 0;
    }

    static void Report(string pressed, GameObject[] shown)
    {
        System.Console.WriteLine($"== {pressed}");
        // Hidden entries drop out through activeSelf, and destroyed ones through Object's bool
        // conversion, which turns false once destroyed.
        System.Console.WriteLine("   visible: " + string.Join(" | ", shown.Where(b => b && b.activeSelf).Select(b => b.GetComponent<Text>().text)));
        // Each key prints 0 when it was never set or was stored as something other than an int.
        System.Console.WriteLine("   saved:   " + string.Join(" ", new[] { "Music", "Ambient", "SFX", "Swoosh", "Hints", "GameExists" }
            .Select(k => $"{k}={PlayerPrefs.GetInt(k)}")));
        if (Host.LoadedScene != null) System.Console.WriteLine("   scene loaded: " + Host.LoadedScene);
        // OpenedUrls is cleared only by NewWorld, so every later report repeats URLs opened
        // earlier.
        foreach (var url in Host.OpenedUrls) System.Console.WriteLine("   url opened: " + url);
    }
}
