using System.Linq;
using DigitalRuby.LightningBolt;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The finale (Room_24: final laser room, final door, final lightning) and the floating orbs.
public class FinaleTests
{
    GameObject cam, standardCanvas, dialogCanvas, vignette;
    CanvasController canvases;
    DialogController dialog;
    FinalPandoras lasers;
    FinalDoorScript doorTrailer;
    OpenFinalDoor door;
    FloatingOrbScript harley, apophis;
    StartFinalLightning lightning;
    AudioClip[] clips = { new AudioClip(), new AudioClip(), new AudioClip() };

    static GameObject Obj(string name, Vector3 pos, bool active = true)
    {
        var go = new GameObject { name = name };
        go.transform.position = pos;
        go.SetActive(active);
        return go;
    }

    static GameObject Obj(string name) => Obj(name, Vector3.zero);

    // Runs frames until game time reaches t (every frame whose Time.time < t has run).
    static void RunTo(double t) { while (Host.time < t - 1e-9) Host.Frame(); }

    static void Near(Vector3 want, Vector3 got, float tol = 1e-3f) => Assert.True((want - got).magnitude < tol, $"want {want}, got {got}");

    static PlayThisSound Sound(GameObject go, params AudioClip[] clips)
    {
        var s = go.AddComponent<PlayThisSound>();
        s.mySource = go.AddComponent<AudioSource>();
        s.mySoundToPlay = clips[0];
        s.myClips = clips;
        return s;
    }

    Button Answer(string name, out Text text)
    {
        var go = Obj(name);
        text = go.AddComponent<Text>();
        go.AddComponent<DialogButtonScript>();
        return go.AddComponent<Button>();
    }

    FloatingOrbScript Orb(string name, Vector3 pos)
    {
        var go = Obj(name, pos);
        go.AddComponent<BoxCollider>();
        Sound(go, clips[0]);
        var orb = go.AddComponent<FloatingOrbScript>();
        orb.finalDoorPosition = Obj(name + " at door", pos + new Vector3(0, 0, 1));
        orb.finalExitPosition = Obj(name + " exit", pos + new Vector3(0, 0, 4));
        orb.door = door.gameObject;
        return orb;
    }

    // What Room_24 holds for the finale, on the room rig (its camera starts at (0,0,-5) looking +z). The door is
    // tapped through CameraScript; the reflector buttons' calls (pressedAButton) are made directly.
    RoomRig BuildRoom24(params string[] keys)
    {
        var rig = RoomRig.Build("Room_24", 0, r => Room24(r, keys));
        cam = rig.Cam;
        canvases.standardCanvas = standardCanvas = rig.Script.myCanvas;
        canvases.camera = cam;
        dialog.field1.onClick.AddListener(dialog.justPressedMe_Field_1);
        dialog.field2.onClick.AddListener(dialog.justPressedMe_Field_2);
        return rig;
    }

    void Room24(RoomRig r, string[] keys)
    {
        foreach (var k in keys) PlayerPrefs.SetInt(k, 1);
        r.Controller.startObjectForCamera[0].transform.position = new Vector3(0, 0, -5);
        var camScript = r.Prefab.GetComponent<CameraScript>();
        vignette = Obj("Vignette", Vector3.zero, false);
        vignette.AddComponent<Image>();
        vignette.AddComponent<FadeInVignette>();
        camScript.fadeVigniette = vignette;
        canvases = Obj("CanvasController").AddComponent<CanvasController>();
        canvases.dialogCanvas = dialogCanvas = Obj("DialogCanvas", Vector3.zero, false);
        camScript.canvasControllerObject = canvases.gameObject;
        var d = Obj("Dialog");
        d.tag = "DialogController";
        dialog = d.AddComponent<DialogController>();
        dialog.enabled = false;
        dialog.HarleyApophisText = d.AddComponent<Text>();
        dialog.field1 = Answer("answer1", out dialog.field1Text);
        dialog.field2 = Answer("answer2", out dialog.field2Text);
        dialog.field3 = Answer("answer3", out dialog.field3Text);
        dialog.chooseAnswerObject = Obj("answers");
        dialog.chooseAnswerObject.AddComponent<RectTransform>();
        dialog.canvasControllerObject = canvases.gameObject;

        var doorGo = RoomRig.Box("FinalDoor", "Interactable", new Vector3(0, 0, 10));
        doorGo.AddComponent<AudioSource>();
        doorTrailer = doorGo.AddComponent<FinalDoorScript>();
        doorTrailer.trailer = Obj("BlueTrailer");
        doorTrailer.trailer.AddComponent<TrailRenderer>();
        doorTrailer.trailerGoal = Obj("TrailerGoal", new Vector3(2, 0, 0));
        door = doorGo.AddComponent<OpenFinalDoor>();
        door.door1 = Obj("door1"); door.door2 = Obj("door2");
        door.absolutBlack = Obj("Black");
        door.rotToThis = Obj("LookAtHarley");
        door.rotToThis.transform.eulerAngles = new Vector3(0, -10, 0);
        door.apophis_SpriteAnimation = Obj("ApophisSprite", Vector3.zero, false);
        door.harley_SpriteAnimation = Obj("HarleySprite", Vector3.zero, false);
        door.camPositionInCorridor = Obj("Corridor", new Vector3(0, 0, 5));
        door.camPositionHarleyFinal = Obj("HarleyFinal", new Vector3(0, 0, 0));
        door.harley = (harley = Orb("HarleyOrb", new Vector3(-2, 1, 6))).gameObject;
        harley.harley = true;
        door.apophis = (apophis = Orb("ApophisOrbPrefab", new Vector3(2, 1, 6))).gameObject;
        apophis.apophis = true;
        apophis.playerPosition = Obj("ApophisAtPlayer", new Vector3(2, 1, 4));
        apophis.ask = Obj("Urn", new Vector3(2, 0, 4));

        var light = Obj("FinalLight");
        light.tag = "FinalLight";
        Sound(light, clips);
        lightning = light.AddComponent<StartFinalLightning>();
        lightning.apophis = apophis.gameObject;
        apophis.finalLightParent = light;
        GameObject Bolt(string name) { var b = Obj(name); b.AddComponent<LightningBoltScript>().EndObject = Obj(name + " end", new Vector3(2, 3, 4)); return b; }
        lightning.smalls = new[] { Bolt("small1"), Bolt("small2"), Bolt("small3"), Bolt("small4") };
        lightning.big1 = Bolt("big1"); lightning.big2 = Bolt("big2"); lightning.big3 = Bolt("big3"); lightning.big4 = Bolt("big4"); lightning.big5 = Bolt("big5");
        lightning.big1end = lightning.big1.GetComponent<LightningBoltScript>().EndObject;
        lightning.big2end = lightning.big2.GetComponent<LightningBoltScript>().EndObject;
        lightning.big3end = lightning.big3.GetComponent<LightningBoltScript>().EndObject;
        lightning.big4end = lightning.big4.GetComponent<LightningBoltScript>().EndObject;
        lightning.big5end = lightning.big5.GetComponent<LightningBoltScript>().EndObject;
        lightning.asken = apophis.ask;
        lightning.particels = Obj("Particles", Vector3.zero, false);
        lightning.electricityAmbient = Obj("Ambient");
        lightning.sounds = Obj("Sparks");
        var sparks = Sound(lightning.sounds, clips);
        sparks.mySoundToPlay2nd = clips[1]; sparks.mySoundToPlay3nd = clips[2];

        var fp = Obj("FinalPandoras");
        Sound(fp, clips[2]);
        lasers = fp.AddComponent<FinalPandoras>();
        lasers.doorLine = Obj("DoorLine"); lasers.pandoraLine = Obj("PandoraLine");
        lasers.blueTrailer = doorGo;
        lasers.reflectorBase = Obj("ReflectorBase"); lasers.reflectorLense = Obj("ReflectorLens");
        lasers.roterarePandoras = Obj("Middle");
        lasers.trailerGame = Obj("Beam");
        lasers.trailerGame.AddComponent<LineRenderer>().SetPosition(3, new Vector3(7.02f, 1, 5));
        lasers.pandoras = Obj("Pandoras", new Vector3(0, 1, 5));
        lasers.pandoras.AddComponent<BoxCollider>();
        lasers.pandorasMidPosition = Obj("PandorasMid", new Vector3(0, 1.5f, 5));
        lasers.moveToThis = Obj("LightningView", new Vector3(0, 1, 0));
        lasers.finalLight = light;
        lightning.finalPandora = fp;
    }

    Vector3 Beam => lasers.trailerGame.GetComponent<LineRenderer>().positions[3];

    // Reflector button 2 sends the beam to the door and starts the trailer; it reaches its goal 2 units away.
    void SendTrailerToDoor()
    {
        lasers.pressedAButton(2);
        double t = Host.time;
        RunTo(t + 1.9);
        Assert.False(doorTrailer.canOpenDoor);
        RunTo(t + 2.1);
        Assert.True(doorTrailer.canOpenDoor);
    }

    [Fact]
    public void FinalLaserRoomAndDoor_GoodAndBadEnd()
    {
        // Good end: Apophis is trapped. The saved laser shows the pandoras line at load.
        var rig = BuildRoom24("FinalLaserActive", "ApophisTrapped", "ThisGameIsDone_ID_2101");
        Assert.True(lasers.pandoraLine.activeSelf);
        Assert.False(lasers.doorLine.activeSelf);
        Assert.False(doorTrailer.trailer.activeSelf);
        rig.Tap(door.transform.position); // a tap before the trailer has reached the door does nothing
        Assert.True(standardCanvas.activeSelf);

        SendTrailerToDoor();
        Assert.True(lasers.doorLine.activeSelf);
        Assert.False(lasers.pandoraLine.activeSelf);
        Assert.Equal(300f, lasers.reflectorBase.transform.eulerAngles.y, 2);
        Assert.Equal(120f, lasers.reflectorLense.transform.eulerAngles.y, 2);
        Near(doorTrailer.trailerGoal.transform.position, doorTrailer.trailer.transform.position);
        rig.Tap(door.transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("BadEnd"));
        Assert.False(standardCanvas.activeSelf);
        Assert.False(rig.Script.enabled);
        Assert.False(doorTrailer.trailer.activeSelf);
        Near(Vector3.zero, doorTrailer.trailer.transform.position);
        Assert.Equal(2, doorTrailer.trailer.GetComponent<TrailRenderer>().clears);

        // At 45 degrees Harley leaves for the door; arriving, he speaks. The doors stop past 105 degrees.
        double opened = Host.time;
        RunTo(opened + 4.4);
        Assert.True(harley.GetComponent<Collider>().enabled);
        RunTo(opened + 4.6);
        Assert.False(harley.GetComponent<Collider>().enabled);
        RunTo(opened + 11);
        Assert.True(dialogCanvas.activeSelf);
        Assert.Equal("You did it, I can finally be free. Thank you sister.", dialog.HarleyApophisText.text);
        Assert.InRange(door.door1.transform.eulerAngles.z, 105f, 105.5f);
        dialog.field1.onClick.Invoke(); // "You go ahead, I'll come after you." sends Harley to the exit
        RunTo(Host.time + 0.6);
        Assert.False(dialogCanvas.activeSelf);
        Assert.False(harley.gameObject.activeSelf);
        Assert.True(door.harley_SpriteAnimation.activeSelf);
        // After the 7 s animation the camera flies to its last place (5 units at 5/s) and the ending loads.
        RunTo(Host.time + 7.9);
        Assert.Null(Host.LoadedScene);
        Assert.False(door.harley_SpriteAnimation.activeSelf);
        RunTo(Host.time + 0.3);
        Assert.Equal("Ending_Scene", Host.LoadedScene);
        Assert.InRange(PlayerPrefs.GetFloat("TimePlayed"), Host.time - 0.4, Host.time);
        Assert.Empty(Host.Errors);

        // Bad end: Apophis is free. Tapping the door turns the camera to Harley, who warns 1.4 s later.
        rig = BuildRoom24("FinalLaserActive", "ThisGameIsDone_ID_2101");
        SendTrailerToDoor();
        rig.Tap(door.transform.position);
        double tapped = Host.time;
        RunTo(tapped + 1.3);
        Assert.False(dialogCanvas.activeSelf);
        Assert.Equal(350f, cam.transform.eulerAngles.y, 0);
        RunTo(tapped + 1.5);
        Assert.True(dialogCanvas.activeSelf);
        Assert.StartsWith("What are you doing!?", dialog.HarleyApophisText.text);
        Assert.Equal(0f, door.door1.transform.eulerAngles.z);
        // The player chooses to open the door for Apophis (the room comes back), then taps the door again.
        dialog.field2.onClick.Invoke();
        Assert.Equal(1, PlayerPrefs.GetInt("ChooseBadEnding"));
        Assert.True(rig.Script.enabled);
        rig.Tap(door.transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("BadEnd"));
        Assert.False(rig.Script.enabled);
        opened = Host.time;
        RunTo(opened + 6);
        Assert.False(apophis.GetComponent<Collider>().enabled);
        Assert.True(harley.GetComponent<Collider>().enabled);
        Assert.StartsWith("Thank you human", dialog.HarleyApophisText.text);
        dialog.field1.onClick.Invoke();
        dialog.field1.onClick.Invoke(); // 1101, then 2666 sends Apophis out
        RunTo(Host.time + 0.6);
        Assert.True(door.apophis_SpriteAnimation.activeSelf);
        double sprite = Host.time;
        Assert.False(door.absolutBlack.activeSelf);
        // The bad end creeps the camera toward the corridor at 0.1/s; 23 s on the screen goes black, 5 s later the ending.
        RunTo(sprite + 15.1);
        Assert.Single(apophis.GetComponent<AudioSource>().played); // the jingle
        RunTo(sprite + 23.1);
        Assert.True(door.absolutBlack.activeSelf);
        Assert.True(PlayerPrefs.GetFloat("TimePlayed") > 20);
        Assert.Equal(-5 + 2.3f, cam.transform.position.z, 1);
        RunTo(sprite + 27.9);
        Assert.Null(Host.LoadedScene);
        RunTo(sprite + 28.2);
        Assert.Equal("Ending_Scene", Host.LoadedScene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FinalDoor_ButtonOneStopsTheTrailerThatButtonTwoStarted()
    {
        // Issue 13: button 1 pressed before the trailer arrives hides it at its start, and there it stays.
        var rig = BuildRoom24("FinalLaserActive", "ApophisTrapped", "ThisGameIsDone_ID_2101");
        lasers.pressedAButton(2);
        RunTo(Host.time + 1);
        lasers.pressedAButton(1);
        RunTo(Host.time + 3);
        Assert.False(doorTrailer.trailer.activeSelf);
        Near(Vector3.zero, doorTrailer.trailer.transform.position);
        Assert.False(doorTrailer.canOpenDoor);
        rig.Tap(door.transform.position);
        Assert.True(standardCanvas.activeSelf);
        Assert.True(rig.Script.enabled);
        Assert.Empty(Host.Errors);
    }

    int Strikes() => lightning.smalls.Sum(s => s.GetComponent<LightningBoltScript>().Strikes);

    [Fact]
    public void FinalLightning_StrikesAndTrapsApophis()
    {
        var rig = BuildRoom24("FinalLaserActive", "ThisGameIsDone_ID_2101");
        Assert.False(lightning.big1.activeSelf);
        Assert.False(lightning.electricityAmbient.activeSelf);

        // Without the pandoras in place, button 3 only spins the middle piece for 12 s.
        lasers.pressedAButton(3);
        Assert.False(lasers.pandoras.GetComponent<Collider>().enabled);
        RunTo(Host.time + 12.1);
        Assert.True(lasers.pandoras.GetComponent<Collider>().enabled);
        Assert.True(Quaternion.Angle(Quaternion.identity, lasers.roterarePandoras.transform.rotation) > 1);
        Assert.False(lightning.electricityAmbient.activeSelf);
        Near(new Vector3(7.02f, 1, 5), Beam);

        // Pandoras placed: from 7.5 s the beam lifts, the laser sounds once and the pandoras drift up; at 8 s
        // the small bolts start and Apophis comes to the player.
        // Issue 18: the second spin starts as slowly as the first (under 2 degrees in its first second).
        lasers.pandoraInPlace();
        var before = lasers.roterarePandoras.transform.rotation;
        lasers.pressedAButton(3);
        double pressed = Host.time;
        RunTo(pressed + 1);
        Assert.InRange(Quaternion.Angle(before, lasers.roterarePandoras.transform.rotation), 1f, 2f);
        RunTo(pressed + 7.6);
        Near(new Vector3(7.02f, 1.5f, 5), Beam);
        Assert.Single(lasers.GetComponent<AudioSource>().played);
        Assert.True(lasers.pandoras.transform.position.y > 1);
        Assert.False(lightning.electricityAmbient.activeSelf);
        RunTo(pressed + 8.05);
        Assert.True(lightning.electricityAmbient.activeSelf);
        Assert.False(apophis.GetComponent<Collider>().enabled);
        Assert.Equal(0, Strikes());
        // Bursts after 1, 0.95, 0.9025 s ... each from a random small bolt, each with a random spark sound.
        RunTo(pressed + 8 + 2.75);
        Assert.Equal(2, Strikes());
        RunTo(pressed + 8 + 3.0);
        Assert.Equal(3, Strikes());
        Assert.Equal(3, lightning.sounds.GetComponent<AudioSource>().played.Count);
        // Apophis reaches the player (2 units at 1/s) and has his last word; the big bolts wait for the talk.
        RunTo(pressed + 10.2);
        Assert.True(dialogCanvas.activeSelf);
        Assert.StartsWith("Foolish human", dialog.HarleyApophisText.text);
        Assert.False(rig.Script.enabled);
        Assert.False(lightning.big1.activeSelf);

        // The answer "goodbye" (667) brings him in and gives the room back: the next burst turns on the five big
        // bolts; 3 s later their ends move to him (2 units at 4.1/s) and hold him; he is pulled into the urn (1 unit at 1/s).
        dialog.field1.onClick.Invoke();
        Assert.Equal(new[] { clips[1] }, lightning.GetComponent<AudioSource>().played);
        Assert.False(dialogCanvas.activeSelf);
        Assert.True(rig.Script.enabled);
        double bring = Host.time;
        RunTo(bring + 0.1);
        Assert.True(lightning.big5.activeSelf);
        RunTo(bring + 3.0);
        Near(new Vector3(2, 3, 4), lightning.big1end.transform.position);
        RunTo(bring + 3.7);
        Assert.All(new[] { lightning.big1, lightning.big2, lightning.big3, lightning.big4, lightning.big5 },
            b => Assert.Same(apophis.gameObject, b.GetComponent<LightningBoltScript>().EndObject));
        Assert.True(apophis.gameObject.activeSelf);
        RunTo(bring + 4.8);
        Assert.False(apophis.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ApophisTrapped"));
        Assert.False(lightning.big1.activeSelf);
        Assert.True(lightning.particels.activeSelf);
        // 0.3 s later the small bolts stop, the urn hides, the beam drops, the screen flashes and it sounds.
        RunTo(bring + 5.2);
        Assert.False(apophis.ask.activeSelf);
        Assert.False(lightning.electricityAmbient.activeSelf);
        Near(new Vector3(7.02f, 1, 5), Beam);
        Assert.True(vignette.activeSelf);
        Assert.Equal(clips[0], lightning.GetComponent<AudioSource>().played.Last());
        int strikes = Strikes();
        RunTo(bring + 6);
        Assert.Equal(strikes, Strikes());
        lasers.pressedAButton(3); // the laser game is over: the middle no longer spins
        Assert.True(lasers.pandoras.GetComponent<Collider>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FinalLightning_BigBoltsStayOffOnceApophisIsBoxed()
    {
        // Issue 18: the big bolts start once. With the urn 3.9 units off, the bolt ends would catch him again
        // just after he is boxed, while the small bursts still run; the big bolts must not come back.
        BuildRoom24("FinalLaserActive", "ThisGameIsDone_ID_2101");
        apophis.ask.transform.position = new Vector3(2, 1, 0.1f);
        lasers.pandoraInPlace();
        lasers.pressedAButton(3);
        RunTo(Host.time + 10.2);
        dialog.field1.onClick.Invoke();
        double bring = Host.time;
        RunTo(bring + 3.7);
        Assert.True(lightning.big1.activeSelf);
        RunTo(bring + 7.6);
        Assert.False(apophis.gameObject.activeSelf);
        RunTo(bring + 9);
        Assert.False(lightning.big1.activeSelf);
        Assert.Empty(Host.Errors);
    }

    FloatingOrbScript RoomOrb()
    {
        var go = Obj("Orb", new Vector3(0, 1, 0));
        go.AddComponent<BoxCollider>();
        Sound(go, clips[0]);
        var orb = go.AddComponent<FloatingOrbScript>();
        orb.moveToThis = Obj("OrbPlace", new Vector3(1, 1, 0));
        orb.moverToDeactivate = Obj("Mover");
        orb.doorToDeactivateCollider = Obj("Door");
        orb.doorToDeactivateCollider.AddComponent<BoxCollider>();
        orb.doorToDeactivateCollider2 = Obj("Door2");
        orb.doorToDeactivateCollider2.AddComponent<BoxCollider>();
        orb.gotMusic = true;
        return orb;
    }

    MoveApophisRoom11 Glider()
    {
        var go = Obj("ApophisIntro");
        Sound(go, clips[0]);
        var glide = go.AddComponent<MoveApophisRoom11>();
        glide.apophis = Obj("Apophis");
        glide.move1Object = Obj("ApophisPlace", new Vector3(2, 0, 0));
        return glide;
    }

    [Fact]
    public void FloatingOrbs_FloatGlideInAndMove()
    {
        // Room_11: picking up the item calls Apophis in: the mover and both door colliders go off, his jingle
        // plays and he glides 1 unit at 0.5/s, then floats and can be tapped.
        Host.NewWorld("Room_11");
        var orb = RoomOrb();
        Host.Frame();
        Assert.False(orb.GetComponent<Collider>().enabled);
        orb.moveInToPlaceRoom_11();
        Assert.False(orb.moverToDeactivate.activeSelf);
        Assert.False(orb.doorToDeactivateCollider.GetComponent<Collider>().enabled);
        Assert.False(orb.doorToDeactivateCollider2.GetComponent<Collider>().enabled);
        Assert.Single(orb.GetComponent<AudioSource>().played);
        double called = Host.time;
        RunTo(called + 1.9);
        Assert.False(orb.GetComponent<Collider>().enabled);
        RunTo(called + 2.1);
        Assert.True(orb.GetComponent<Collider>().enabled);
        Assert.Equal(1f, orb.transform.position.x, 4);
        Assert.Equal(1 + 0.1f * Mathf.Sin((float)Host.time - Host.FrameTime), orb.transform.position.y, 4);
        // The talk over, the room comes back (in Room_11 the second door stays shut) and he drifts home, where he
        // rests at his start height (issue 18).
        orb.activateEverythingAgain();
        Assert.False(orb.GetComponent<Collider>().enabled);
        Assert.True(orb.doorToDeactivateCollider.GetComponent<Collider>().enabled);
        Assert.False(orb.doorToDeactivateCollider2.GetComponent<Collider>().enabled);
        Assert.True(orb.moverToDeactivate.activeSelf);
        RunTo(called + 8);
        Assert.Equal(0f, orb.transform.position.x, 4);
        Assert.Equal(1f, orb.transform.position.y, 4);

        // Room_19: Harley shows only once met; then he floats in place, tappable, and the door collider is off.
        Host.NewWorld("Room_19");
        orb = RoomOrb();
        Host.Frame();
        Assert.False(orb.gameObject.activeSelf);
        PlayerPrefs.SetInt("MetHarley", 1);
        SceneManager.LoadScene("Room_19");
        Host.Frame();
        orb = RoomOrb();
        RunTo(Host.time + 1);
        Assert.True(orb.GetComponent<Collider>().enabled);
        Assert.False(orb.doorToDeactivateCollider.GetComponent<Collider>().enabled);
        Assert.Equal(0f, orb.transform.position.x, 4);
        Assert.Equal(1 + 0.1f * Mathf.Sin((float)Host.time - Host.FrameTime), orb.transform.position.y, 4);

        // Room_24 before its pyramid game is done: neither orb is there.
        BuildRoom24();
        Assert.False(harley.gameObject.activeSelf);
        Assert.False(apophis.gameObject.activeSelf);

        // Room_10: on the first visit only, Apophis glides in (2 units at 0.8/s) 0.5 s after the start, with his jingle.
        Host.NewWorld("Room_10");
        var glide = Glider();
        RunTo(0.45);
        Assert.Empty(glide.GetComponent<AudioSource>().played);
        Assert.Equal(1, PlayerPrefs.GetInt("Visited_Room_10"));
        RunTo(0.55);
        Assert.Single(glide.GetComponent<AudioSource>().played);
        RunTo(3.0);
        Assert.True(glide.apophis.transform.position.x < 2);
        RunTo(3.1);
        Near(new Vector3(2, 0, 0), glide.apophis.transform.position);
        SceneManager.LoadScene("Room_10");
        Host.Frame();
        glide = Glider();
        RunTo(Host.time + 4);
        Assert.Empty(glide.GetComponent<AudioSource>().played);
        Near(Vector3.zero, glide.apophis.transform.position);

        // Harley waves: the waving clip is set and played.
        var wave = new AnimationClip { length = 2 };
        var harleyAnim = Obj("Harley").AddComponent<Animation>();
        var player = Obj("HarleyWave").AddComponent<PlayHarleyAnimation>();
        player.wavingHarley = wave;
        player.harleyAnim = harleyAnim;
        Host.Frame();
        Assert.Same(wave, harleyAnim.clip);
        Assert.True(harleyAnim.isPlaying);
        Assert.Empty(Host.Errors);
    }
}
