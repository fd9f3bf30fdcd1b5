/*
 * Checks the main menu's option toggles, the confirmation before a new game and the resume path.
 * Each test builds the Menu scene's objects directly, then calls the menu's button handlers
 * between timed Host.Run steps and checks the visible buttons, their labels, PlayerPrefs and the
 * loaded scene. Parallelization is off for the whole assembly, so no two tests step the world at
 * the same time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainMenuTests
{
    MainMenuScript menu;

    /// <summary>
    /// A menu button here is a named GameObject with a Text holding its label and the given active
    /// state. The hidden ones start with empty text, which the menu fills in, for example "Music
    /// ON".
    /// </summary>
    static GameObject Button(string text, bool active)
    {
        var go = new GameObject { name = text };
        go.SetActive(active);
        go.AddComponent<Text>().text = text;
        return go;
    }

    void BuildMenu() => menu = BuildMenuScene();

    // The Menu scene as it holds MainMenuScript: its buttons, the fader, the prompts, music and ambience.
    internal static MainMenuScript BuildMenuScene()
    {
        var music = new GameObject { name = "Music", tag = "Music" };
        var ms = music.AddComponent<MusicScript>();
        ms.mySource = music.AddComponent<AudioSource>();
        ms.myMusic = new AudioClip { length = 60 };
        var ambient = new GameObject { name = "Ambient", tag = "Ambient" };
        ambient.AddComponent<AudioSource>();
        ambient.AddComponent<AmbientSoundsScript>().ambientSound = new[] { new AudioClip { length = 10 } };
        var fader = new GameObject();
        var vignette = fader.AddComponent<FadeInVignette>();
        vignette.myrend = fader.AddComponent<Image>();
        var menu = new GameObject().AddComponent<MainMenuScript>();
        menu.fader = vignette;
        menu.startNewButton = Button("new", true);
        menu.resumeButton = Button("resume", true);
        menu.optionsButton = Button("options", true);
        menu.creditsButton = Button("credits", true);
        menu.musicButton = Button("", false);
        menu.sfxButton = Button("", false);
        menu.ambientButton = Button("", false);
        menu.swooshButton = Button("", false);
        menu.hintbutton = Button("", false);
        menu.backButton = Button("back", false);
        menu.areyousureText = Button("sure?", false);
        menu.yesiamsure = Button("yes", false);
        menu.noiamnotsure = Button("no", false);
        menu.introText = Button("intro", false);
        menu.startbutton = Button("start", false);
        menu.tidningBack = Button("paper", false);
        menu.jalrivo = Button("jalrivo", false);
        var credits = Button("credits panel", false);
        credits.AddComponent<Credits>().main = menu.gameObject;
        menu.credits = credits;
        // Runs 0.5 s so the built components have had their first updates before the test inspects
        // them.
        Host.Run(0.5f);
        return menu;
    }

    [Fact]
    public void MainMenu_OptionsNewGameAndResume()
    {
        Host.NewWorld("Menu");
        // Level_5_done is set before the build so that pressedyes can later be seen clearing level
        // progress.
        PlayerPrefs.SetInt("Level_5_done", 1);
        BuildMenu();
        // Building the menu saves default options, Music 1 and Hints 0. Resume stays hidden
        // because no GameExists flag is set yet.
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Hints"));
        Assert.False(menu.resumeButton.activeSelf);
        Assert.Equal("Music ON", menu.musicButton.GetComponent<Text>().text);

        // Options: the main buttons turn away and the option buttons turn in; toggles change text and save.
        menu.pressedOptionButton();
        Host.Run(0.5f);
        menu.pressedOptionButton(); // a second press while the buttons still turn changes nothing
        Host.Run(1.5f);
        Assert.True(menu.musicButton.activeSelf);
        Assert.False(menu.startNewButton.activeSelf);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, menu.musicButton.transform.rotation), 2);
        // Each press flips its saved value and the button's label.
        menu.pressedMusic();
        menu.pressedSFX();
        Assert.Equal("Music OFF", menu.musicButton.GetComponent<Text>().text);
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal("CameraSwoosh OFF", menu.swooshButton.GetComponent<Text>().text);
        Assert.Equal(0, PlayerPrefs.GetInt("Swoosh"));
        menu.pressedBack();
        Host.Run(2f);
        Assert.True(menu.startNewButton.activeSelf);
        Assert.False(menu.musicButton.activeSelf);

        // A new game over an existing save asks first; yes wipes progress but keeps the options.
        PlayerPrefs.SetInt("GameExists", 1);
        menu.startNewGame();
        Assert.True(menu.yesiamsure.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level_5_done"));
        menu.pressedyes();
        // Yes clears level progress but leaves Music at the 0 chosen earlier. The collected items
        // and notes are reset to fixed strings.
        Assert.Equal(0, PlayerPrefs.GetInt("Level_5_done"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal("X11000000000000000000000000000000000000000000000000", PlayerPrefs.GetString("CollectedItems"));
        Assert.Equal("X10000000000000", PlayerPrefs.GetString("collectedNotes"));
        Host.Run(2.1f);
        // After 2.1 s the intro text shows.
        Assert.True(menu.introText.activeSelf);

        // Start loads Room_1 after the 2-second fade.
        menu.LoadNewGame();
        Host.Run(1.9f);
        Assert.Null(Host.LoadedScene);
        Host.Run(0.2f);
        Assert.Equal("Room_1", Host.LoadedScene);

        // Resume, with a game saved in a room, loads that room's build index.
        Host.NewWorld("Menu");
        PlayerPrefs.SetInt("GameExists", 1);
        PlayerPrefs.SetInt("SaveInstance_StartRoom", 2);
        PlayerPrefs.SetInt("SaveInstance_StartPosition", 3);
        BuildMenu();
        Assert.True(menu.resumeButton.activeSelf);
        menu.resumeGame();
        // resumeGame copies the saved start position into WhatPosition at once. The room, saved as
        // build index 2, loads as ThirdRoom after the fade.
        Assert.Equal(3, PlayerPrefs.GetInt("WhatPosition"));
        Host.Run(2.1f);
        Assert.Equal("ThirdRoom", Host.LoadedScene);
    }
}
