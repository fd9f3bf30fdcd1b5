using DigitalRuby.LightningBolt;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The finale (Room_24: final laser room, final door, final lightning) and the floating orbs.
public class FinaleTests
{
    GameObject cam, standardCanvas, dialogCanvas, vignette;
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

    // What Room_24 holds for the finale. The main camera's CameraScript is not run (another helper builds
    // the full camera rig): the tests make the calls its taps make (ClickedOnMe, pressedAButton).
    void BuildRoom24()
    {
        cam = Obj("Main Camera", new Vector3(0, 0, -5));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var camScript = cam.AddComponent<CameraScript>();
        camScript.enabled = false;
        camScript.myAudioSource = cam.AddComponent<AudioSource>();
        camScript.myCanvas = standardCanvas = Obj("Canvas");
        vignette = Obj("Vignette", Vector3.zero, false);
        vignette.AddComponent<Image>();
        vignette.AddComponent<FadeInVignette>();
        camScript.fadeVigniette = vignette;
        var canvases = Obj("CanvasController").AddComponent<CanvasController>();
        canvases.standardCanvas = standardCanvas;
        canvases.dialogCanvas = dialogCanvas = Obj("DialogCanvas", Vector3.zero, false);
        canvases.camera = cam;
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
        var played = Obj("Played");
        played.tag = "HowMuchPlayed";
        played.AddComponent<HowMuchPlayed>();

        var doorGo = Obj("FinalDoor", new Vector3(0, 0, 10));
        doorGo.AddComponent<AudioSource>();
        doorTrailer = doorGo.AddComponent<FinalDoorScript>();
        doorTrailer.trailer = Obj("BlueTrailer");
        doorTrailer.trailer.AddComponent<TrailRenderer>();
        doorTrailer.trailerGoal = Obj("TrailerGoal", new Vector3(2, 0, 0));
        door = doorGo.AddComponent<OpenFinalDoor>();
        door.door1 = Obj("door1"); door.door2 = Obj("door2");
        door.absolutBlack = Obj("Black");
        door.rotToThis = Obj("LookAtHarley");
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
        Host.Frame();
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
        Host.NewWorld("Room_24");
        PlayerPrefs.SetInt("FinalLaserActive", 1);
        PlayerPrefs.SetInt("ApophisTrapped", 1);
        PlayerPrefs.SetInt("ThisGameIsDone_ID_2101", 1);
        BuildRoom24();
        Assert.True(lasers.pandoraLine.activeSelf);
        Assert.False(lasers.doorLine.activeSelf);
        Assert.False(doorTrailer.trailer.activeSelf);
        door.ClickedOnMe(); // a tap before the trailer has reached the door does nothing
        Assert.Equal(-1, PlayerPrefs.GetInt("BadEnd", -1));
        Assert.True(standardCanvas.activeSelf);

        SendTrailerToDoor();
        Assert.True(lasers.doorLine.activeSelf);
        Assert.False(lasers.pandoraLine.activeSelf);
        Assert.Equal(300f, lasers.reflectorBase.transform.eulerAngles.y, 2);
        Assert.Equal(120f, lasers.reflectorLense.transform.eulerAngles.y, 2);
        Near(doorTrailer.trailerGoal.transform.position, doorTrailer.trailer.transform.position);
        door.ClickedOnMe();
        Assert.Equal(0, PlayerPrefs.GetInt("BadEnd"));
        Assert.False(standardCanvas.activeSelf);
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
        dialog.justPressedMe_Field_1(); // "You go ahead, I'll come after you." sends Harley to the exit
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
        Host.NewWorld("Room_24");
        PlayerPrefs.SetInt("FinalLaserActive", 1);
        PlayerPrefs.SetInt("ThisGameIsDone_ID_2101", 1);
        BuildRoom24();
        SendTrailerToDoor();
        door.ClickedOnMe();
        double tapped = Host.time;
        RunTo(tapped + 1.3);
        Assert.False(dialogCanvas.activeSelf);
        RunTo(tapped + 1.5);
        Assert.True(dialogCanvas.activeSelf);
        Assert.StartsWith("What are you doing!?", dialog.HarleyApophisText.text);
        Assert.Equal(-1, PlayerPrefs.GetInt("BadEnd", -1));
        Assert.Equal(0f, door.door1.transform.eulerAngles.z);
        // The player chooses to open the door for Apophis, then taps the door (in the same frame, since the
        // camera script that the canvas switch turns back on is not run here).
        dialog.justPressedMe_Field_2();
        Assert.Equal(1, PlayerPrefs.GetInt("ChooseBadEnding"));
        door.ClickedOnMe();
        Assert.Equal(1, PlayerPrefs.GetInt("BadEnd"));
        Assert.False(cam.GetComponent<CameraScript>().enabled);
        opened = Host.time;
        RunTo(opened + 6);
        Assert.False(apophis.GetComponent<Collider>().enabled);
        Assert.True(harley.GetComponent<Collider>().enabled);
        Assert.StartsWith("Thank you human", dialog.HarleyApophisText.text);
        dialog.justPressedMe_Field_1();
        dialog.justPressedMe_Field_1(); // 1101, then 2666 sends Apophis out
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
}
