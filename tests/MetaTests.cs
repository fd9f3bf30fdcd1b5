/*
 * Drives the end-of-game, review, debug-menu, permission-dialog, text-spawning and camera scripts
 * through the simulated Host frame loop and checks what they leave behind. Each test starts a
 * scene with Host.NewWorld, builds bare GameObjects and fills the fields the script under test
 * reads, then advances with Host.Frame, Host.Run, Tap or Hold. PlayerPrefs values are set before
 * the first frame so the scripts find them when they start. Assertions read component state and
 * what Host recorded: opened URLs, quit, loaded scenes and errors. Every test ends by requiring
 * Host.Errors to be empty.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MetaTests
{
    /// <summary>
    /// Only the prefix is checked, so the app id appended after it is not pinned by any test.
    /// </summary>
    const string StorePage = "https://play.google.com/store/apps/details?id=";

    /// <summary>
    /// Gives each text slot of LastSceneScript its own GameObject, so the labels never share state;
    /// the default text is empty.
    /// </summary>
    static Text Label(string text = "")
    {
        var t = new GameObject().AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The press and the release each get their own frame, so the touch is seen beginning in one
    /// frame and ending in the next; p is in screen pixels measured from the bottom-left.
    /// </summary>
    static void Tap(Vector2 p)
    {
        Host.Touch(0, p);
        Host.Frame();
        Host.Release(0);
        Host.Frame();
    }

    /// <summary>
    /// The key is down for exactly `frames` frames and released without a further frame, so the
    /// next Hold starts with it up; at 1 degree a frame, Hold(W, 30) turns 30 degrees.
    /// </summary>
    static void Hold(KeyCode key, int frames)
    {
        Host.Key(key, true);
        for (int i = 0; i < frames; i++) Host.Frame();
        Host.Key(key, false);
    }

    [Fact]
    public void EndingScene_ReplayReviewQuitAndReviewSceneResume()
    {
        Host.NewWorld("Ending_Scene");
        // The bad ending picks the "still missing" title; playLastRoom must reset this flag to 0.
        PlayerPrefs.SetInt("BadEnd", 1);
        // 3725.9 s = 3600 + 120 + 5.9, shown as 1 hour 2 minutes 5 seconds, so the fraction is
        // dropped rather than rounded.
        PlayerPrefs.SetFloat("TimePlayed", 3725.9f);
        var end = new GameObject().AddComponent<LastSceneScript>();
        end.totalTimeText = Label();
        end.mainTitle = Label("title");
        end.mainText1 = Label();
        end.mainText2 = Label();
        end.sub1 = Label();
        end.sub2 = Label();
        end.sub3 = Label();
        end.sub4 = Label();
        var fade = new GameObject();
        end.fader = fade.AddComponent<FadeInVignette>();
        end.fader.myrend = fade.AddComponent<Image>();
        // Starting inactive lets the later activeSelf check prove that playLastRoom switched the
        // fade on.
        fade.SetActive(false);
        var title = new GameObject().AddComponent<RectTransform>();
        title.gameObject.AddComponent<StartEndingSceneRot>();
        Host.Frame();
        Assert.Equal("Total time played: 1 hours 2 minutes 5 seconds", end.totalTimeText.text);
        Assert.Equal("SISTER AND BROTHER STILL MISSING", end.mainTitle.text);
        Assert.Equal(24.9f, title.localScale.x, 3); // 25 times, then 0.1 a frame smaller
        // Shrinking from 24.9 to 1 at 0.1 a frame takes about 240 frames, about 4 s at 60 frames a
        // second, so 4.1 s lets the title settle.
        Host.Run(4.1f);
        Assert.Equal(new Vector3(1, 1, 1), title.localScale);
        Assert.Equal(Quaternion.identity, title.rotation);

        // Assert.Single also proves exactly one URL was opened.
        end.reviewTheGame();
        Assert.StartsWith(StorePage, Assert.Single(Host.OpenedUrls));
        end.quitTheGame();
        Assert.True(Host.QuitCalled);
        end.playLastRoom();
        Assert.Equal(0, PlayerPrefs.GetInt("BadEnd"));
        Assert.True(fade.activeSelf);
        // The load lands between 1.4 and 1.6 s after playLastRoom, so the scene change waits for
        // the fade.
        Host.Run(1.4f);
        Assert.Null(Host.LoadedScene);
        Host.Run(0.2f);
        Assert.Equal("Room_24", Host.LoadedScene);

        // The review scene: the store page, then resume at the saved build index and start point (issue 18: the
        // room saved start point 2 though it was entered at 1).
        Host.NewWorld("ReviewGame");
        // StartRoom is the saved build index: 2 loads ThirdRoom, and the saved start point must
        // overwrite WhatPosition.
        PlayerPrefs.SetInt("SaveInstance_StartRoom", 2);
        PlayerPrefs.SetInt("SaveInstance_StartPosition", 2);
        PlayerPrefs.SetInt("WhatPosition", 1);
        var review = new GameObject().AddComponent<LoadSceneReview>();
        review.pressedReview();
        Assert.StartsWith(StorePage, Assert.Single(Host.OpenedUrls));
        review.pressedResume();
        // The load is only recorded once a frame has run.
        Host.Frame();
        Assert.Equal("ThirdRoom", Host.LoadedScene);
        Assert.Equal(2, PlayerPrefs.GetInt("WhatPosition"));
        // No save yet: build index 0, the menu.
        Host.NewWorld("ReviewGame");
        // This relies on the fresh world having no saved start room, so the index falls back to 0.
        new GameObject().AddComponent<LoadSceneReview>().pressedResume();
        Host.Frame();
        Assert.Equal("Menu", Host.LoadedScene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DebugMenu_ShowsJumpButtonsAndEachLoadsItsRoom()
    {
        Host.NewWorld("Room_5");
        var d = new GameObject().AddComponent<DebuggerScript>();
        // Every public field is taken to be a button whose name is a six-character prefix followed
        // by a room number; the empty GameObjects stand in for them.
        var buttons = typeof(DebuggerScript).GetFields();
        foreach (var f in buttons) f.SetValue(d, new GameObject { name = f.Name });
        GameObject B(System.Reflection.FieldInfo f) => (GameObject)f.GetValue(d);
        Host.Frame();
        // After the first frame every button is hidden, and debugPress toggles them all together.
        Assert.All(buttons, f => Assert.False(B(f).activeSelf));
        d.debugPress();
        Assert.All(buttons, f => Assert.True(B(f).activeSelf));
        d.debugPress();
        Assert.All(buttons, f => Assert.False(B(f).activeSelf));

        foreach (var f in buttons)
        {
            // The room number is whatever follows the first six characters of the field name.
            int n = int.Parse(f.Name.Substring(6));
            // The handler is found by name, the field name plus "Press", so a button without one
            // throws here.
            typeof(DebuggerScript).GetMethod(f.Name + "Press").Invoke(d, null);
            Host.Frame();
            // Rooms 2, 3, 4 and 25 have their own scene names; every other number loads "Room_"
            // plus the number.
            string room = n == 2 ? "Second_MiddleRoom_Scene" : n == 3 ? "ThirdRoom" : n == 4 ? "FourthScene"
                : n == 25 ? "Ending_Scene" : "Room_" + n;
            Assert.Equal(room, Host.LoadedScene);
        }
        // 23 loads means one per button field, with no handler loading twice.
        Assert.Equal(23, Host.LoadedScenes.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PermissionDialog_YesClosesItNoLeavesItOpen()
    {
        Host.NewWorld("Menu");
        new GameObject().AddComponent<PermissionsRationaleDialog>();
        Host.Frame();
        // GUI.shown holds the strings drawn in the last frame: title, message and both button
        // captions.
        Assert.Equal(new[] { "Permissions Request Dialog",
            "The game needs access to external storage in order to access the game files.", "No", "Yes" }, GUI.shown);
        // The 300x100 window is centred: top-left (810, 490) from the screen's top-left; its
        // buttons are 70 below that, so at y = 1080 - 570 from the bottom.
        Tap(new Vector2(870, 510)); // "No"
        // The dialog redraws only on the next frame, so the check needs it.
        Host.Frame();
        Assert.Contains("Yes", GUI.shown);
        Tap(new Vector2(1050, 510)); // "Yes"
        Host.Frame();
        Assert.Empty(GUI.shown);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TextLabels_SpawnTextMeshProOrLegacyLabels()
    {
        Host.NewWorld("Menu");
        new GameObject().AddComponent<TMPro.Examples.Benchmark03>(); // 12 TextMesh Pro labels
        Host.Frame();
        var pro = Host.objects.Select(o => o.GetComponent<TextMeshPro>()).Where(t => t != null).ToList();
        Assert.Equal(12, pro.Count);
        Assert.All(pro, t =>
        {
            Assert.Equal("@", t.text);
            Assert.Equal(96f, t.fontSize);
            Assert.Equal(TextAlignmentOptions.Center, t.alignment);
            Assert.Equal(new Color(1, 1, 0, 1), t.color);
            Assert.Equal(Vector3.zero, t.transform.position);
        });

        Host.NewWorld("Menu");
        var legacy = new GameObject().AddComponent<TMPro.Examples.Benchmark03>();
        // SpawnType 1 switches to legacy TextMesh labels, and NumberOfNPC sets how many are made.
        legacy.SpawnType = 1;
        legacy.NumberOfNPC = 3;
        legacy.TheFont = new Font();
        Host.Frame();
        var meshes = Host.objects.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null).ToList();
        Assert.Equal(3, meshes.Count);
        Assert.All(meshes, t =>
        {
            Assert.Equal("@", t.text);
            Assert.Same(legacy.TheFont, t.font);
            // Each label's renderer must share the font's own material object, not a copy.
            Assert.Same(legacy.TheFont.material, t.GetComponent<Renderer>().sharedMaterial);
            Assert.Equal(TextAnchor.MiddleCenter, t.anchor);
        });
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RecordingCameraAndMouseLook_TurnTheView()
    {
        Host.NewWorld("Room_5");
        var cam = new GameObject().AddComponent<RecordinCamera>();
        cam.rSpeed = 1;
        cam.mSpeed = 2;
        cam.finalPosition = new GameObject().transform;
        cam.finalPosition.position = new Vector3(0, 0, 10);
        var t = cam.transform;
        Hold(KeyCode.W, 30); // 1 degree a frame
        // W pitches up, a negative angle about x; a 0.5-degree tolerance absorbs per-frame
        // rounding.
        Assert.True(Quaternion.Angle(Quaternion.Euler(-30, 0, 0), t.rotation) < 0.5f);
        Hold(KeyCode.S, 30);
        // S has undone the pitch, so D yaws from level.
        Hold(KeyCode.D, 45);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 45, 0), t.rotation) < 0.5f);
        // The roll is about the camera's own forward after the 45-degree yaw, which gives Euler(0,
        // 45, 20).
        Hold(KeyCode.Q, 20); // rolls about its own forward
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 45, 20), t.rotation) < 0.5f);
        Hold(KeyCode.E, 20);
        Hold(KeyCode.A, 45);
        Assert.True(Quaternion.Angle(Quaternion.identity, t.rotation) < 0.5f);
        Assert.Equal(Vector3.zero, t.position);
        // A single frame of Space starts travel toward finalPosition at mSpeed 2 units a second,
        // so after 2 s z is about 4.
        Hold(KeyCode.Space, 1); // one press: it travels on at 2 u/s
        Host.Run(2);
        Assert.InRange(t.position.z, 3.9f, 4.2f);
        // The 10 units need 5 s; after 6 s the camera rests exactly on the final position.
        Host.Run(4);
        Assert.Equal(new Vector3(0, 0, 10), t.position);

        var look = new GameObject();
        // The Rigidbody lets MouseLook show that it freezes physics rotation.
        var body = look.AddComponent<Rigidbody>();
        look.AddComponent<MouseLook>();
        // One frame of Mouse X at 1 turns the object 15 degrees about y.
        Host.Axis("Mouse X", 1);
        Host.Frame();
        Host.Axis("Mouse X", 0);
        Assert.True(body.freezeRotation);
        Assert.Equal(15f, look.transform.localEulerAngles.y, 3);
        Host.Axis("Mouse Y", 1);
        Host.Run(0.1f); // 6 x 15 = 90, clamped to 60
        // Pitch clamps at -60, which localEulerAngles reports as 300.
        Assert.Equal(300f, look.transform.localEulerAngles.x, 3);
        Host.Axis("Mouse Y", -1);
        // Twelve frames at -1 swing from -60 past +60, which clamps at 60 while yaw stays 15.
        Host.Run(0.2f);
        Assert.Equal(60f, look.transform.localEulerAngles.x, 3);
        Assert.Equal(15f, look.transform.localEulerAngles.y, 3);
        Assert.Empty(Host.Errors);
    }
}
