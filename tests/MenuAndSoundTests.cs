using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuAndSoundTests
{
    // The music player kept from an earlier scene: started a frame before the Menu scene, whose own
    // copy then finds it and removes itself.
    static MusicScript Music(float volume, float length)
    {
        var go = new GameObject { name = "Music kept", tag = "Music" };
        var m = go.AddComponent<MusicScript>();
        m.mySource = go.AddComponent<AudioSource>();
        m.mySource.volume = volume;
        m.myMusic = new AudioClip { length = length };
        return m;
    }

    static AmbientSoundsScript Ambient()
    {
        var go = new GameObject { name = "Ambient kept", tag = "Ambient" };
        go.AddComponent<AudioSource>().volume = 0.5f;
        var a = go.AddComponent<AmbientSoundsScript>();
        a.ambientSound = new[] { new AudioClip { length = 20 }, new AudioClip { length = 20 } };
        return a;
    }

    static PlayThisSound Sfx(GameObject go)
    {
        var p = go.AddComponent<PlayThisSound>();
        p.mySource = go.AddComponent<AudioSource>();
        p.mySoundToPlay = new AudioClip { length = 1 };
        return p;
    }

    static FadeInVignette Fader()
    {
        var go = new GameObject { name = "Fader" };
        var f = go.AddComponent<FadeInVignette>();
        f.myrend = go.AddComponent<Image>();
        return f;
    }

    static GameObject Hidden()
    {
        var go = new GameObject();
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void CreditsRoll_ScrollsUpAndBringsMenuBack()
    {
        Host.NewWorld("Menu");
        var menu = MainMenuTests.BuildMenuScene(); // a fresh install: no saved game
        menu.openPressedCredits();
        var rect = menu.credits.GetComponent<RectTransform>();
        Assert.True(menu.credits.activeSelf);
        Assert.False(menu.startNewButton.activeSelf);
        Assert.Equal(-1.5f, rect.anchorMin.y);
        Host.Run(10); // 0.002 a frame for 600 frames
        Assert.InRange(rect.anchorMin.y, -0.31f, -0.29f);
        Host.Run(11);
        Assert.True(menu.credits.activeSelf);
        Host.Run(0.5f); // past 2.55 (1276 frames) the panel hides and the menu comes back
        Assert.False(menu.credits.activeSelf);
        Assert.True(menu.startNewButton.activeSelf);
        Assert.True(menu.optionsButton.activeSelf);
        Assert.False(menu.resumeButton.activeSelf);

        // Credits pressed again while rolling: the panel hides at once and the buttons come back.
        menu.openPressedCredits();
        Host.Run(2);
        menu.openPressedCredits();
        Assert.False(menu.credits.activeSelf);
        Assert.True(menu.startNewButton.activeSelf);
        Assert.False(menu.resumeButton.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BackgroundMusic_FadesInPlaysOnceFadesOutAndRepeats()
    {
        Host.NewWorld("Menu");
        var music = Music(0.02f, 60);
        var src = music.mySource;
        Host.Frame();
        var menu = MainMenuTests.BuildMenuScene(); // t = 0.5
        Assert.Single(Host.objects, o => o.tag == "Music");
        Assert.Empty(src.played);
        Host.Run(0.6f); // after the 1 s wait it starts at volume 0
        Assert.Equal(new[] { music.myMusic }, src.played);
        Assert.InRange(src.volume, 0.00001f, 0.001f);
        Host.Run(4);
        Assert.Equal(0.02f, src.volume);
        Host.Run(54); // t = 59.1: 95 % of the clip has played
        Assert.InRange(src.volume, 0.001f, 0.019f);
        Host.Run(3);
        Assert.Equal(0f, src.volume);
        Host.Run(80); // after a 40-80 s pause it plays again
        Assert.Equal(2, src.played.Count);

        menu.pressedMusic(); // Music OFF stops it
        Assert.False(src.isPlaying);
        Host.Run(100);
        Assert.Equal(2, src.played.Count);
        menu.pressedMusic(); // Music ON: again after a second
        Host.Run(1.1f);
        Assert.Equal(3, src.played.Count);

        // One copy lives on through scene loads; the next scene's copy removes itself.
        SceneManager.LoadScene("Room_1");
        Host.Frame();
        Assert.True(music);
        Assert.False(menu);
        var next = Music(1, 60).gameObject;
        Host.Frame();
        Assert.False(next);
        Assert.Empty(Host.Errors);

        // Issue 18: a clip shorter than the fade-in fades out from where it got and plays again after the pause.
        Host.NewWorld("Menu");
        music = Music(0.02f, 2);
        Host.Run(5);
        Assert.Equal(0f, music.mySource.volume);
        Host.Run(80);
        Assert.Equal(2, music.mySource.played.Count);

        // Music saved OFF: nothing plays.
        Host.NewWorld("Menu");
        PlayerPrefs.SetInt("FirstStarted", 1);
        PlayerPrefs.SetInt("Music", 0);
        music = Music(0.02f, 60);
        Host.Frame();
        menu = MainMenuTests.BuildMenuScene();
        Host.Run(5);
        Assert.Empty(music.mySource.played);
        Assert.Equal("Music OFF", menu.musicButton.GetComponent<Text>().text);
    }

    [Fact]
    public void AmbientSounds_CycleClipsWithFadesAndObeyOption()
    {
        Host.NewWorld("Menu");
        var a = Ambient();
        var src = a.GetComponent<AudioSource>();
        Host.Frame();
        var menu = MainMenuTests.BuildMenuScene(); // t = 0.5; the menu's own copy removes itself
        Assert.Single(Host.objects, o => o.tag == "Ambient");
        Assert.Equal(new[] { a.ambientSound[0] }, src.played);
        Assert.InRange(src.volume, 0.001f, 0.01f);
        Host.Run(11); // x1.01 a frame up to the source's volume
        Assert.Equal(0.5f, src.volume);
        Host.Run(8.5f); // t = 20: past 95 % of the clip, fading out
        Assert.InRange(src.volume, 0.05f, 0.45f);
        Host.Run(4.5f); // past 120 % the next clip starts, and the index wraps
        Assert.Equal(a.ambientSound, src.played);
        Assert.Equal(0, a.whatToPlay);

        menu.pressedAmbient(); // Ambient OFF
        Assert.False(src.isPlaying);
        Host.Run(30);
        Assert.Equal(2, src.played.Count);
        menu.pressedAmbient(); // Ambient ON: the cycle goes on with the first clip
        Assert.Equal(a.ambientSound[0], src.played[2]);
        SceneManager.LoadScene("Room_1");
        Host.Frame();
        Assert.True(a);
        Assert.Empty(Host.Errors);

        // Ambient saved OFF: nothing plays.
        Host.NewWorld("Menu");
        PlayerPrefs.SetInt("FirstStarted", 1);
        PlayerPrefs.SetInt("Ambient", 0);
        a = Ambient();
        Host.Frame();
        menu = MainMenuTests.BuildMenuScene();
        Host.Run(5);
        Assert.Empty(a.GetComponent<AudioSource>().played);
        Assert.Equal("Ambient OFF", menu.ambientButton.GetComponent<Text>().text);
    }

    [Fact]
    public void SoundEffects_PlayOnRequestContactAndIntervals()
    {
        Host.NewWorld("Room_5");
        PlayerPrefs.SetInt("SFX", 1);
        var door = Sfx(new GameObject());
        var box = new GameObject(); // falls 1 unit onto the floor
        box.transform.position = new Vector3(0, 2, 0);
        box.AddComponent<BoxCollider>();
        box.AddComponent<Rigidbody>();
        box.AddComponent<PlayOnContact>();
        var boxSound = Sfx(box);
        new GameObject { name = "Floor" }.AddComponent<BoxCollider>();
        var sparks = new GameObject().AddComponent<ParticleSoundEffect>();
        sparks.myAudioSource = sparks.gameObject.AddComponent<AudioSource>();
        sparks.myAudioClip = new AudioClip { length = 0.5f };
        sparks.pause = 2;
        sparks.pitchVary = true;
        Host.Frame();

        door.playThisSound();
        door.playThisSound(); // still playing: skipped
        Assert.Single(door.mySource.played);
        door.playThisSoundOverRide();
        Assert.Equal(2, door.mySource.played.Count);
        Host.Run(1.1f);
        door.playThisSound();
        Assert.Equal(3, door.mySource.played.Count);
        Assert.Single(boxSound.mySource.played); // landed
        Host.Run(5.5f); // t = 6.6: sparks at about 2, 4 and 6 s
        Assert.Equal(3, sparks.myAudioSource.played.Count);
        Assert.InRange(sparks.myAudioSource.pitch, 0.9f, 1.4f);

        // SFX OFF: a sound effect starting now is muted; one already started keeps its volume.
        PlayerPrefs.SetInt("SFX", 0);
        var muted = Sfx(new GameObject());
        Host.Frame();
        Assert.Equal(0f, muted.mySource.volume);
        Assert.Equal(1f, door.mySource.volume);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InGameSettings_PanelPausesCameraHidesMapAndLoadsMenu()
    {
        Host.NewWorld("Room_5");
        var s = new GameObject().AddComponent<SettingsInGameScript>();
        s.settingsBackGround = Hidden();
        s.menuButton = Hidden();
        s.resumeButton = Hidden();
        s.karta = new GameObject { name = "Map" };
        // Only the camera's CameraScript is read (its enabled flag); it stays paused whenever
        // frames run here, so the rest of the camera rig is not needed.
        s.cam = new GameObject { name = "Camera", tag = "MainCamera" };
        var camScript = s.cam.AddComponent<CameraScript>();

        s.pressedSettings();
        Assert.True(s.settingsBackGround.activeSelf && s.menuButton.activeSelf && s.resumeButton.activeSelf);
        Assert.False(camScript.enabled);
        Assert.False(s.karta.activeSelf);
        s.pressedSettings();
        Assert.False(s.settingsBackGround.activeSelf || s.menuButton.activeSelf || s.resumeButton.activeSelf);
        Assert.True(camScript.enabled);
        Assert.True(s.karta.activeSelf);

        s.pressedSettings();
        s.pressedMenu();
        Host.Frame();
        Assert.Equal("Menu", Host.LoadedScene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PlayTime_AddsUpEvery30SecondsAndOnSave()
    {
        Host.NewWorld("Room_5");
        PlayerPrefs.SetFloat("TimePlayed", 100); // earlier runs
        var h = new GameObject { tag = "HowMuchPlayed" }.AddComponent<HowMuchPlayed>();
        Host.Run(29.9f);
        Assert.Equal(100f, PlayerPrefs.GetFloat("TimePlayed"));
        Host.Run(0.2f);
        Assert.InRange(PlayerPrefs.GetFloat("TimePlayed"), 130f, 130.1f);
        Host.Run(10);
        h.saveTime(); // as a room exit does before loading
        Assert.InRange(PlayerPrefs.GetFloat("TimePlayed"), 140f, 140.2f);

        // A negative stored total is saved as its size.
        Host.NewWorld("Room_5");
        PlayerPrefs.SetFloat("TimePlayed", -50);
        new GameObject().AddComponent<HowMuchPlayed>();
        Host.Run(30.1f);
        Assert.InRange(PlayerPrefs.GetFloat("TimePlayed"), 19.9f, 20f);
    }

    [Fact]
    public void ScreenFade_MenuFadesOutAndFadeInImageThenOut()
    {
        Host.NewWorld("Menu");
        var f = Fader();
        Host.Frame(); // opaque, then 1/90 a frame down
        Assert.Equal(1 - 1 / 90f, f.myrend.material.color.a, 4);
        Host.Run(1.3f);
        Assert.True(f.gameObject.activeSelf);
        Host.Run(0.2f); // hidden below 0.05, alpha put back to 1
        Assert.False(f.gameObject.activeSelf);
        Assert.Equal(1f, f.myrend.material.color.a);

        f.fadeInImage(); // as the menu does before loading
        Assert.True(f.gameObject.activeSelf);
        Assert.Equal(0f, f.myrend.material.color.a);
        Host.Run(0.5f);
        Assert.InRange(f.myrend.material.color.a, 0.45f, 0.55f);
        Host.Run(3);
        Assert.True(f.myrend.material.color.a > 1);
        f.fadeOutImage(); // 1/200 a frame
        Host.Run(3);
        Assert.True(f.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.False(f.gameObject.activeSelf);

        // Room_24: fast fade-in, 2 s hold, then a slow fade-out on its own.
        Host.NewWorld("Room_24");
        f = Fader();
        f.gameObject.SetActive(false);
        f.fadeInImage();
        Host.Run(0.2f);
        Assert.True(f.myrend.material.color.a > 1);
        Host.Run(5);
        Assert.InRange(f.myrend.material.color.a, 0.2f, 0.9f);
        Host.Run(5);
        Assert.False(f.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
