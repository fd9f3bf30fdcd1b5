using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests
{
    static void Near(Vector3 want, Vector3 got, float tol = 0.01f) =>
        Assert.True(Vector3.Distance(want, got) < tol, $"want {want} got {got}");

    [Fact]
    public void RoomStartAndCheckpoint_CameraAtSavedStartAndSaved()
    {
        // WhatPosition 1 names the second start point; the review request loads "ReviewGame" once.
        var rig = RoomRig.Build("Room_6", 0, r =>
        {
            PlayerPrefs.SetInt("WhatPosition", 1);
            r.AddStart(new Vector3(2, 1, 3), new Vector3(0, 90, 0));
        });
        Near(new Vector3(2, 1, 3), rig.Cam.transform.position);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, 90, 0), rig.Cam.transform.rotation), 2);
        Assert.Equal(1, PlayerPrefs.GetInt("SaveInstance_StartPosition"));
        Assert.Equal(16, PlayerPrefs.GetInt("SaveInstance_StartRoom"));
        Assert.Empty(Host.Errors);

        // A saved index past the end falls back to start point 0; a normal room runs clean.
        rig = RoomRig.Build("Room_6", 0, r => PlayerPrefs.SetInt("WhatPosition", 5));
        rig.Run(4);
        Near(new Vector3(0, 1, 0), rig.Cam.transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("SaveInstance_StartPosition"));
        Assert.Null(Host.LoadedScene);
        Assert.False(rig.Fader.activeSelf);
        Assert.Empty(Host.Errors);

        // A pending review request (set by picking up item 36) loads "ReviewGame" once.
        RoomRig.Build("Room_6", 0, r => PlayerPrefs.SetInt("AskForReview", 1));
        Assert.Equal("ReviewGame", Host.LoadedScene);
        Assert.Equal(0, PlayerPrefs.GetInt("AskForReview"));

        // First room before the tutorial is done: the camera flies in locked, then the tutorial line shows.
        GameObject particle = null, landing = null;
        rig = RoomRig.Build("First_Scene", 0, r =>
        {
            r.Controller.level_1 = r.Controller.flycamera = true;
            r.Controller.particle = particle = new GameObject { name = "particle" };
            particle.SetActive(false);
            r.Controller.firstLevelActualPosition = landing = new GameObject { name = "landing" };
            landing.transform.position = new Vector3(0, 1, 25);
        });
        var ctrlSound = rig.Controller.GetComponent<AudioSource>();
        Assert.True(particle.activeSelf);
        Assert.True(rig.Script.deactiveateEverything);
        rig.Run(0.5f);
        Assert.False(rig.Script.myCanvas.activeSelf);
        Assert.InRange(rig.Cam.transform.position.z, 10, 15);
        rig.Run(1.6f);
        Near(landing.transform.position, rig.Cam.transform.position);
        Assert.False(particle.activeSelf);
        Assert.True(rig.Script.myCanvas.activeSelf);
        Assert.False(rig.Script.deactiveateEverything);
        Assert.Equal(new[] { rig.Controller.GetComponent<PlayThisSound>().myClips[0], rig.Controller.GetComponent<PlayThisSound>().myClips[1] }, ctrlSound.played);
        Assert.StartsWith("Tutorial: Double tap", rig.Monolog.topTextText.text);
        Assert.Empty(Host.Errors);
    }

    // Room 6's six viewpoints: 1 and 5 in front, the others behind the start; startCondition shows 0-4.
    static RoomRig Room6(out cameraMoverScript[] m)
    {
        var movers = new cameraMoverScript[6];
        var rig = RoomRig.Build("Room_6", 6, r =>
        {
            PlayerPrefs.SetInt("Swoosh", 1);
            for (int i = 0; i < 6; i++) movers[i] = r.Mover(i, new Vector3(i * 2 - 5, 1, -6), new Vector3(0, 1, -5), Vector3.zero);
            movers[1].transform.position = new Vector3(-1, 1, 4);
            movers[1].positionToMoveTo = new Vector3(-1, 1, 3);
            movers[5].transform.position = new Vector3(1, 1, 8);
            movers[5].positionToMoveTo = new Vector3(1, 1, 6.5f);
            movers[5].rotationToRotateTo = new Vector3(0, 30, 0);
            movers[5].xCamLimitMin = -10;
        });
        m = movers;
        rig.Run(0.2f);
        return rig;
    }

    [Fact]
    public void LookAroundAndTravel_DragTurnsDoubleTapTravelsPinchReturns()
    {
        var rig = Room6(out var m);
        var cam = rig.Cam.transform;
        Assert.Equal(new[] { true, true, true, true, true, false }, System.Array.ConvertAll(m, x => x.gameObject.activeSelf));

        // A drag to the right on empty space turns the view left about the pivot; an upward drag stops at +45 pitch.
        rig.Drag(new Vector2(960, 540), new Vector2(1460, 540), 10);
        Assert.InRange(cam.eulerAngles.y, 325, 335);
        Assert.True(Vector3.Distance(new Vector3(0, 1, 0), cam.position) < 0.1f);
        rig.Drag(new Vector2(960, 100), new Vector2(960, 1000), 20);
        Assert.Equal(45f, cam.eulerAngles.x, 1);

        // A single tap on a mover, or a second one after the double-tap window, does not travel.
        rig.Tap(m[1].transform.position);
        rig.Run(1.2f);
        rig.Tap(m[1].transform.position);
        rig.Run(1f);
        Assert.True(Vector3.Distance(new Vector3(0, 1, 0), cam.position) < 0.1f);

        // A double tap travels to the mover with the swoosh and switches the viewpoints to room 6's set for mover 1.
        rig.DoubleTap(m[1].transform.position);
        rig.Run(3);
        Near(new Vector3(-1, 1, 3), cam.position, 0.05f);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, cam.rotation), 1);
        Assert.Equal(new[] { true, false, true, true, true, true }, System.Array.ConvertAll(m, x => x.gameObject.activeSelf));
        Assert.Contains(rig.Swoosh, rig.Source.played);
        Assert.Equal(1, rig.Script.currentMoverHit);

        // A pinch-in goes back to the room's start pose and its viewpoints.
        rig.Pinch(new Vector2(960, 540), 900, 200, 10);
        rig.Run(3);
        Near(new Vector3(0, 1, 0), cam.position, 0.05f);
        Assert.True(m[1].gameObject.activeSelf);

        // Start -> 1 -> 5, then a pinch returns to mover 1; a second pinch has nothing to go back to.
        rig.DoubleTap(m[1].transform.position);
        rig.Run(3);
        rig.DoubleTap(m[5].transform.position);
        rig.Run(3);
        Near(new Vector3(1, 1, 6.5f), cam.position, 0.05f);
        Assert.Equal(30f, cam.eulerAngles.y, 0);
        Assert.Equal(-10f, rig.Script.rotation_deltaAllowedToDragXMin);
        rig.Pinch(new Vector2(960, 540), 900, 200, 10);
        rig.Run(3);
        Near(new Vector3(-1, 1, 3), cam.position, 0.05f);
        Assert.False(m[1].gameObject.activeSelf);
        rig.Pinch(new Vector2(960, 540), 900, 200, 10);
        rig.Run(3);
        Near(new Vector3(-1, 1, 3), cam.position, 0.05f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TapOnThings_InteractableClickedAndCollectablePickedUp()
    {
        GameObject vase = null, item = null, sign = null;
        var rig = RoomRig.Build("Room_6", 0, r =>
        {
            vase = RoomRig.Box("Vase", "Interactable", new Vector3(-1, 1, 4));
            var hit = vase.AddComponent<Hit>();
            hit.DestroyedObject = Host.MakePrefab(new GameObject { name = "Shards" });
            hit.VaseBottom = Host.MakePrefab(new GameObject { name = "Bottom" });
            item = RoomRig.Box("Cog", "Collectable", new Vector3(1, 1, 4));
            item.AddComponent<CollectableScript>().ID = 5;
            sign = RoomRig.Box("Sign", "Untagged", new Vector3(0, 2, 4));
            var text = sign.AddComponent<GotText>();
            text.roomID = 1;
            text.textID = 2;
        });
        rig.Run(0.2f);

        // An Interactable gets ClickedOnMe: the vase breaks into its pieces.
        rig.Tap(vase.transform.position);
        Assert.False(vase);
        Assert.NotNull(GameObject.Find("Shards(Clone)"));
        Assert.NotNull(GameObject.Find("Bottom(Clone)"));

        // A short tap on an object with GotText shows its remark.
        rig.Tap(sign.transform.position);
        Assert.Equal("Where am I?", rig.Monolog.myText.text);
        Assert.True(rig.Monolog.myTextBackground.activeSelf);

        // While the question area is open, taps reach nothing.
        rig.Script.questionArea.SetActive(true);
        rig.Tap(item.transform.position);
        Assert.True(item);
        rig.Script.questionArea.SetActive(false);

        // A Collectable is picked up: saved, added to the items, hidden, named, shown large, inventory opened.
        rig.Tap(item.transform.position);
        Assert.False(item);
        Assert.Equal(1, PlayerPrefs.GetInt("Collected_ID_5"));
        Assert.Equal("X11001", PlayerPrefs.GetString("CollectedItems").Substring(0, 6));
        Assert.Equal("Cog", rig.Monolog.topTextText.text);
        Assert.True(rig.Script.largeImageInventory.activeSelf);
        Assert.Same(rig.Inventory.largeSprites[4], rig.Script.imageSpriteLarge.GetComponent<Image>().sprite);
        Assert.True(rig.Script.inventoryIsActive);
        Assert.False(rig.Inventory.buttonToInventory.activeSelf);
        Assert.Contains(rig.PickUp, rig.Source.played);
        Assert.Empty(Host.Errors);

        // Loading the room again: the saved item stays gone.
        rig = RoomRig.Build("Room_6", 0, r =>
        {
            PlayerPrefs.SetInt("Collected_ID_5", 1);
            item = RoomRig.Box("Cog", "Collectable", new Vector3(1, 1, 4));
            item.AddComponent<CollectableScript>().ID = 5;
        });
        Assert.False(item.activeSelf);
    }

    static GameObject At(string name, Vector3 pos)
    {
        var go = new GameObject { name = name };
        go.transform.position = pos;
        return go;
    }

    static PlayThisSound Sound(GameObject go)
    {
        var s = go.AddComponent<PlayThisSound>();
        s.mySource = go.AddComponent<AudioSource>();
        s.mySoundToPlay = new AudioClip();
        return s;
    }

    [Fact]
    public void DragRollAndTurn_ObjectsFollowTheFingerAndTellOnRelease()
    {
        GameObject slider = null, handle = null, fan = null, block = null, crate = null, roller = null, flap = null, wheel = null, eye = null, gear = null;
        var rig = RoomRig.Build("Room_6", 0, r =>
        {
            // A slider on a line up and back from its start, armed by a tap (ClickedOnMe).
            slider = RoomRig.Box("Slider", "Interactable", new Vector3(-1.5f, 2.3f, 5), new Vector3(0.3f, 0.3f, 0.3f));
            var dio = slider.AddComponent<DragInOtherDirection>();
            dio.way1 = true;
            dio.startObject = dio.center = At("start", slider.transform.position);
            dio.goal = At("goal", slider.transform.position + new Vector3(0, 0.3f, -0.2413f));
            dio.yTopLimits = new[] { 0.0385f, 0.1155f, 0.1925f, 0.2695f, 0.3465f };
            // A fan handle dragged up and down (y clamped 0.5..1.5) drives the fan's speed.
            handle = RoomRig.Box("Handle", "Dragable", new Vector3(-1.5f, 0.5f, 4), new Vector3(0.3f, 0.3f, 0.3f));
            var d = handle.AddComponent<IcanBeDragged>();
            d.direction = 1; d.IGotClamped = true;
            d.minPosition = At("min", new Vector3(-1.5f, 0.5f, 4)); d.maxPosition = At("max", new Vector3(-1.5f, 1.5f, 4));
            fan = At("Fan", new Vector3(-3, 1, 6));
            Sound(fan);
            var f = handle.AddComponent<rotateWithMyPosition>();
            f.flakt = true; f.litetLock = fan;
            // A block of the fifth game dragged along x (clamped 1.5..2.5) slides back when let go.
            block = RoomRig.Box("Block", "Dragable", new Vector3(1.5f, 1, 4), new Vector3(0.3f, 0.3f, 0.3f));
            d = block.AddComponent<IcanBeDragged>();
            d.direction = 0; d.IGotClamped = d.IneedToKnowIfYouLetGo = d.kloss5thGame = true;
            d.minPosition = At("min", new Vector3(1.5f, 1, 4)); d.maxPosition = At("max", new Vector3(2.5f, 1, 4));
            block.AddComponent<Fifth_Controller>();
            Sound(block);
            // A crate dragged along x with no clamp.
            crate = RoomRig.Box("Crate", "Dragable", new Vector3(1.5f, 2.2f, 4), new Vector3(0.3f, 0.3f, 0.3f));
            crate.AddComponent<IcanBeDragged>();
            // A roller turned about z by sideways drags, with a flap that turns with it.
            roller = RoomRig.Box("Roller", "Rollable", new Vector3(0, 2.5f, 6));
            var roll = roller.AddComponent<IcanRoll>();
            roll.axisToRoll = 2; roll.axisToDragToRollForUpDown = 0;
            flap = At("Flap", new Vector3(0, 3, 6));
            roller.AddComponent<rotateWithMyRotationFlakt>().litetLock = flap;
            // An eye ring turned in its plane (pivot at its centre), a gear that turns with it at twice the
            // angle, and the eye puzzle it tells on release (solved when all rings are within 5 degrees of 28).
            wheel = RoomRig.Box("Ring", "Rotatable", new Vector3(0, -0.3f, 4), new Vector3(1.5f, 1.5f, 0.1f));
            eye = RoomRig.Box("Eye", "Untagged", new Vector3(0, 1, -3));
            var rot = wheel.AddComponent<IcanRotate>();
            rot.yx = rot.IneedToKnowIfYouLetGo = rot.TurningEye = true;
            rot.axisToRotate = 2; rot.myParent = eye;
            gear = At("Gear", new Vector3(3, -1, 6));
            var with = wheel.AddComponent<rotateWithMe>();
            with.kugge = gear; with.yAxis = true; with.speed = 2;
            var te = eye.AddComponent<TurningEyeParent>();
            te.ring1 = wheel; te.ring2 = te.ring3 = At("ring", Vector3.zero);
            te.ring2.transform.eulerAngles = new Vector3(0, 0, 28);
            te.tolerans = 5; te.myPuzzleID = 9901; te.spears = new GameObject[0];
            te.movetothis = At("look", new Vector3(0, 1, 1));
            te.audioThis = At("eyeSound", Vector3.zero);
            Sound(te.audioThis);
        });
        rig.Run(0.2f);

        // A diagonal swipe pushes an armed slider along its line; on release it snaps to one of six places.
        var sp = rig.ScreenPoint(slider.transform.position);
        rig.Drag(sp, sp + new Vector2(200, 200), 10);
        var sl = slider.GetComponent<DragInOtherDirection>();
        Assert.Equal(5, sl.myPosition);
        Near(sl.startObject.transform.position + (sl.goal.transform.position - sl.startObject.transform.position).normalized * 0.308f, slider.transform.position, 0.001f);

        // The ring follows the finger about its centre and the gear turns with it; a release off the mark
        // leaves the eye shut, one on the mark tells the eye puzzle, which is solved.
        var w = rig.ScreenPoint(wheel.transform.position + new Vector3(0.6f, 0, 0));
        rig.Drag(w, w + new Vector2(0, 200), 10);
        Assert.Equal(45f, wheel.transform.eulerAngles.z, 0);
        Assert.Equal(90f, gear.transform.eulerAngles.z, 0);
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_9901"));
        rig.Drag(w, w + new Vector2(0, -60), 10);
        Assert.InRange(wheel.transform.eulerAngles.z, 23, 33);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_9901"));
        rig.Run(3);

        // The handle follows the finger up to its clamp; the fan then turns at full speed (350 deg/s) with sound.
        var h = rig.ScreenPoint(handle.transform.position);
        rig.Drag(h, h + new Vector2(0, 600), 10);
        Assert.Equal(1.5f, handle.transform.position.y, 3);
        var before = fan.transform.rotation;
        rig.Run(0.25f);
        Assert.InRange(Quaternion.Angle(before, fan.transform.rotation), 87, 88);
        Assert.NotEmpty(fan.GetComponent<AudioSource>().played);

        // The block stops at its clamp; the release tells it, and it slides back to its start with its sound.
        var b = rig.ScreenPoint(block.transform.position);
        rig.Drag(b, b + new Vector2(900, 0), 10);
        Assert.Equal(2.5f, block.transform.position.x, 2);
        Assert.NotEmpty(block.GetComponent<AudioSource>().played);
        rig.Run(1.1f);
        Near(new Vector3(1.5f, 1, 4), block.transform.position);

        // The unclamped crate follows the finger past the block's clamp.
        var c = rig.ScreenPoint(crate.transform.position);
        rig.Drag(c, c - new Vector2(300, 0), 10);
        Assert.InRange(crate.transform.position.x, 0.3f, 1.2f);

        // A sideways drag rolls the roller about z; the flap turns by a sixth of each step, the other way.
        var p = rig.ScreenPoint(roller.transform.position);
        rig.Drag(p, p + new Vector2(300, 0), 10);
        Assert.InRange(roller.transform.eulerAngles.z, 60, 80);
        Assert.Equal(360 - roller.transform.eulerAngles.z / 6, flap.transform.eulerAngles.z, 0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ScriptedMovesShakesAndFades_LockMoveUnlock()
    {
        // Entering a room: the black fader fades out and is switched off after 3 s.
        var rig = RoomRig.Build("Room_6", 0, r => PlayerPrefs.SetInt("Swoosh", 1));
        var fader = rig.Fader.GetComponent<CanvasRenderer>();
        rig.Run(1.5f);
        Assert.True(rig.Fader.activeSelf);
        Assert.InRange(fader.alpha, 0.1f, 0.4f);
        rig.Run(1.6f);
        Assert.False(rig.Fader.activeSelf);

        // A puzzle's forced move: swoosh, input locked (a drag turns nothing), then pose reached, unlocked, pitch +-30.
        rig.Script.forceMoveAndRotationAndNothingElse(new Vector3(0, 1, 3), new Vector3(0, 90, 0));
        Assert.Contains(rig.Swoosh, rig.Source.played);
        rig.Drag(new Vector2(960, 540), new Vector2(1400, 900), 5);
        Assert.True(rig.Script.deactiveateEverything);
        rig.Run(3);
        Near(new Vector3(0, 1, 3), rig.Cam.transform.position, 0.05f);
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, 90, 0), rig.Cam.transform.rotation), 0, 0.8f);
        Assert.False(rig.Script.deactiveateEverything);
        Assert.Equal(30f, rig.Script.rotation_deltaAllowedToDragXMax);
        Assert.Equal(-30f, rig.Script.rotation_deltaAllowedToDragXMin);

        // A forced turn locks until the camera faces the new way.
        rig.Script.rotateCameraToThis(new Vector3(0, 180, 0));
        Assert.True(rig.Script.deactiveateEverything);
        rig.Run(3);
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, 180, 0), rig.Cam.transform.rotation), 0, 0.3f);
        Assert.False(rig.Script.deactiveateEverything);

        // The explosion: glide, fade to black, 5 s later fade back in at the fixed pose facing back.
        rig.Script.forceMoveOnExplosion(new Vector3(0, 1, 2), new Vector3(0, 0, 0));
        rig.Run(3);
        Assert.True(rig.Fader.activeSelf);
        Assert.InRange(fader.alpha, 0.9f, 1);
        // It fades in once: the glide back ends and input returns soon after, not re-locked by repeats.
        rig.Run(7);
        Assert.False(rig.Script.deactiveateEverything);
        rig.Run(13);
        Near(new Vector3(-1.588f, 1.72f, -3.47f), rig.Cam.transform.position, 0.05f);
        Assert.Equal(180f, rig.Cam.transform.eulerAngles.y, 0);
        Assert.False(rig.Script.deactiveateEverything);
        Assert.False(rig.Fader.activeSelf);
        Assert.Empty(Host.Errors);

        // The library's drum game moves the camera in the dark and keeps it locked until 4 s after arrival.
        rig = RoomRig.Build("Room_8");
        rig.Run(3.2f);
        rig.Script.forceMoveAndRotationAndNothingElseAndFade(new Vector3(0, 1, 2), Vector3.zero);
        rig.Run(1.5f);
        Near(new Vector3(0, 1, 2), rig.Cam.transform.position, 0.05f);
        Assert.True(rig.Script.deactiveateEverything);
        Assert.InRange(rig.Fader.GetComponent<CanvasRenderer>().alpha, 0.9f, 1);
        rig.Run(4);
        Assert.False(rig.Script.deactiveateEverything);
        Assert.False(rig.Fader.activeSelf);

        // The arcade earthquake: crossing z -11 starts it, saved at once.
        EarthQuaker q = null;
        rig = RoomRig.Build("Room_9", 0, r => { r.Controller.startObjectForCamera[0].transform.position = new Vector3(0, 1, -12); q = Quaker(); });
        rig.Run(0.3f);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_904"));
        Assert.Equal(2, PlayerPrefs.GetInt("WhatPosition"));
        Assert.True(rig.Script.deactiveateEverything);
        Assert.Equal("Heights, why did it have to be heights?", rig.Monolog.myText.text);
        Assert.NotEmpty(q.GetComponent<AudioSource>().played);

        // The camera glides to the trigger's pose, then shakes; the pillars fall 2 s after the glide.
        rig.Run(3);
        Near(new Vector3(0, 1, -13), rig.Cam.transform.position, 0.1f);
        Assert.Equal("An earthquake!?", rig.Monolog.myText.text);
        rig.Run(2);
        Assert.True(q.animp1.isPlaying && q.animp2.isPlaying);
        Assert.True(rig.Script.deactiveateEverything);

        // The shake dies down: the camera rests at the pose, input comes back, and a remark follows 2 s later.
        rig.Run(4);
        Assert.False(rig.Script.deactiveateEverything);
        var rest = rig.Cam.transform.position;
        Assert.True(Vector3.Distance(new Vector3(0, 1, -13), rest) < 0.05f);
        rig.Run(2);
        Assert.Equal(rest, rig.Cam.transform.position);
        Assert.Equal("Well I have to find a different way back now", rig.Monolog.myText.text);
        Assert.Empty(Host.Errors);

        // Loaded again after the quake: the pillars are gone and nothing shakes.
        rig = RoomRig.Build("Room_9", 0, r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_904", 1);
            r.Controller.startObjectForCamera[0].transform.position = new Vector3(0, 1, -12);
            q = Quaker();
        });
        rig.Run(1);
        Assert.False(q.pillar1.activeSelf || q.pillar2.activeSelf);
        Assert.False(rig.Script.deactiveateEverything);
        Assert.Empty(Host.Errors);
    }

    // The arcade's earthquake trigger with its two falling pillars.
    static EarthQuaker Quaker()
    {
        var go = RoomRig.Box("EarthQuakeController", "Untagged", new Vector3(0, 1, -13));
        go.transform.eulerAngles = new Vector3(0, 10, 0);
        Sound(go);
        var q = go.AddComponent<EarthQuaker>();
        q.myPuzzleID = 904;
        q.pillar1 = At("pillar1", new Vector3(3, 0, -15));
        q.pillar2 = At("pillar2", new Vector3(-3, 0, -15));
        q.animp1 = q.pillar1.AddComponent<Animation>();
        q.animp2 = q.pillar2.AddComponent<Animation>();
        q.animp1clip = new AnimationClip { length = 3 };
        q.anim2clip2 = new AnimationClip { length = 3 };
        return q;
    }

    [Fact]
    public void Doors_SolvedDoorSavesTimeAndPositionAndLoadsRoom()
    {
        // The door to the third room stays a plain object until puzzle 203 is saved: a tap loads nothing.
        GameObject door = null;
        System.Action<RoomRig> room = r =>
        {
            PlayerPrefs.SetFloat("TimePlayed", 100);
            door = RoomRig.Box("Door", "Untagged", new Vector3(0, 1, 4), new Vector3(1, 2, 0.2f));
            var l = door.AddComponent<LoadNextLevel>();
            l.ID = 1; l.startPosition = 2;
        };
        var rig = RoomRig.Build("Second_MiddleRoom_Scene", 0, room);
        rig.Run(3.5f);
        rig.Tap(door.transform.position);
        rig.Run(1);
        Assert.Equal("Untagged", door.tag);
        Assert.Null(Host.LoadedScene);
        Assert.False(rig.Fader.activeSelf);

        // Solved: the door is a LevelLoader; a tap writes the start position, fades to black,
        // and half a second later saves the play time and loads the room.
        rig = RoomRig.Build("Second_MiddleRoom_Scene", 0, r => { room(r); PlayerPrefs.SetInt("ThisGameIsDone_ID_203", 1); });
        Assert.Equal("LevelLoader", door.tag);
        rig.Run(3.5f);
        rig.Tap(door.transform.position);
        Assert.Equal(2, PlayerPrefs.GetInt("WhatPosition"));
        Assert.True(rig.Fader.activeSelf);
        Assert.Null(Host.LoadedScene);
        rig.Run(0.5f);
        Assert.Equal("ThirdRoom", Host.LoadedScene);
        Assert.InRange(PlayerPrefs.GetFloat("TimePlayed"), 103.9f, 104.2f);
        Assert.Empty(Host.Errors);
    }

    // The third room's elevator: the gear machine (six gears/belt, all running as placed) and the lift.
    static KuggGame Elevator(out HissScript hiss)
    {
        var game = new GameObject { name = "KuggGame" }.AddComponent<KuggGame>();
        game.kugg1 = At("kugg1", Vector3.zero); game.kugg2 = At("kugg2", Vector3.zero); game.axel = At("axel", Vector3.zero);
        game.kuggsmall = At("kuggsmall", Vector3.zero); game.kuggToElevator = At("kuggToElevator", Vector3.zero);
        foreach (var g in new[] { game.kugg1, game.kugg2, game.axel, game.kuggsmall, game.kuggToElevator }) g.AddComponent<KuggScript>().speed = 40;
        game.rem1 = game.kuggrem = At("rem", Vector3.zero);
        game.rem1.AddComponent<MeshRenderer>();
        game.rem1.AddComponent<KuggRemScript>();
        hiss = RoomRig.Box("Hiss", "Hiss", new Vector3(0, -1, 6), new Vector3(2, 0.2f, 2)).AddComponent<HissScript>();
        hiss.hissUpObject = At("HissUp", new Vector3(0, 1, 6));
        hiss.kuggar = game.gameObject;
        game.hiss = hiss.gameObject;
        return game;
    }

    static bool Running(KuggGame g) =>
        g.kugg1.GetComponent<KuggScript>().enabled || g.kugg2.GetComponent<KuggScript>().enabled || g.axel.GetComponent<KuggScript>().enabled
        || g.kuggsmall.GetComponent<KuggScript>().enabled || g.kuggToElevator.GetComponent<KuggScript>().enabled || g.rem1.GetComponent<KuggRemScript>().enabled;

    [Fact]
    public void Elevators_MachineRaisesLiftStopsGearsThenRideDownLoadsRoom18()
    {
        // Machine not started: the gears stand still and the small gear placed on the machine moves nothing.
        KuggGame game = null;
        HissScript hiss = null;
        cameraMoverScript lift = null;
        var rig = RoomRig.Build("ThirdRoom", 0, r => { PlayerPrefs.SetInt("Visited_ThirdRoom", 1); game = Elevator(out hiss); });
        Assert.False(Running(game));
        game.startSmallKugg();
        rig.Run(1);
        Assert.False(hiss.hissActive);
        Assert.Equal(-1f, hiss.transform.position.y);

        // Started (the fourth room's machine): placing the small gear drives the lift up to its top, where the gears stop.
        rig = RoomRig.Build("ThirdRoom", 0, r =>
        {
            PlayerPrefs.SetInt("Visited_ThirdRoom", 1);
            PlayerPrefs.SetInt("HissMachineStarted", 1);
            PlayerPrefs.SetFloat("TimePlayed", 50);
            game = Elevator(out hiss);
            lift = r.Mover(0, new Vector3(0, 1.5f, 6), new Vector3(0, 2.2f, 6), new Vector3(30, 0, 0), false);
            lift.hissGoingDown = true;
        });
        Assert.True(Running(game));
        game.startSmallKugg();
        Assert.Equal(-80f, game.kuggToElevator.GetComponent<KuggScript>().speed);
        rig.Run(1);
        Assert.True(game.kuggrem.GetComponent<Renderer>().material.mainTextureOffset.x > 0.05f); // the belt runs with them
        Assert.Equal(0f, hiss.transform.position.y, 1);
        rig.Run(1.1f);
        Assert.True(hiss.transform.position == new Vector3(0, 1, 6));
        for (int i = 0; i < 5; i++) { Assert.False(Running(game)); Host.Frame(); }

        // Going down: a double tap on the lift's viewpoint rides there, the lift and camera sink in the dark,
        // and a second later the play time is saved and Room_18 loads at its start 0.
        rig.DoubleTap(lift.transform.position);
        for (int i = 0; i < 300 && hiss.up; i++) Host.Frame();
        Near(lift.positionToMoveTo, rig.Cam.transform.position, 0.1f);
        Assert.True(rig.Script.deactiveateEverything);
        rig.Run(0.5f);
        Assert.True(rig.Cam.transform.position.y < 1.8f);
        Assert.True(hiss.transform.position.y < 1);
        Assert.True(rig.Fader.activeSelf);
        Assert.Null(Host.LoadedScene);
        rig.Run(0.6f);
        Assert.Equal("Room_18", Host.LoadedScene);
        Assert.Equal(0, PlayerPrefs.GetInt("WhatPosition"));
        Assert.True(PlayerPrefs.GetFloat("TimePlayed") > 52);
        Assert.Empty(Host.Errors);

        // Loading the room after the ride: the lift is at the top and the gears stay stopped.
        rig = RoomRig.Build("ThirdRoom", 0, r =>
        {
            PlayerPrefs.SetInt("Visited_ThirdRoom", 1);
            PlayerPrefs.SetInt("HissMachineStarted", 1);
            PlayerPrefs.SetInt("ThisGameIsDone_ID_301", 1);
            game = Elevator(out hiss);
            hiss.hissActive = true;
        });
        Assert.True(hiss.transform.position == new Vector3(0, 1, 6));
        for (int i = 0; i < 5; i++) { Assert.False(Running(game)); Host.Frame(); }
        Assert.Empty(Host.Errors);

        // Room 12's lift, lowered with the camera on it (mover 15): input locked and canvas blocked during the
        // ride, the camera carried along; at the bottom the sound stops and the camera is free again.
        HissRoom12 h12 = null;
        rig = RoomRig.Build("Room_12", 0, r =>
        {
            h12 = new GameObject { name = "HissRoom12" }.AddComponent<HissRoom12>();
            h12.hiss = At("Lift", new Vector3(0, 0, 0));
            Sound(h12.hiss).mySoundToPlay.length = 10;
            h12.hissEndPosition = At("Bottom", new Vector3(0, -4, 0));
        });
        rig.Run(0.2f);
        h12.lowerHissWithCamera();
        rig.Run(1);
        Assert.True(rig.Script.deactiveateEverything);
        Assert.True(rig.Script.blocker.activeSelf);
        Assert.Equal(-1f, rig.Cam.transform.position.y, 1);
        Assert.True(h12.hiss.GetComponent<AudioSource>().isPlaying);
        rig.Run(1.1f);
        Assert.Equal(-3f, rig.Cam.transform.position.y, 2);
        Assert.Null(rig.Cam.transform.parent);
        Assert.False(rig.Script.deactiveateEverything);
        Assert.False(rig.Script.blocker.activeSelf);
        Assert.False(h12.hiss.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Host.Errors);
    }

    // The map canvas with its 24 room buttons, opened from the standard canvas; built after the camera.
    static KartaParentController Map(RoomRig rig)
    {
        var canvas = new GameObject { name = "MapCanvas" };
        canvas.SetActive(false);
        var k = canvas.AddComponent<KartaCanvasControllerScript>();
        k.standardCanvas = rig.Script.myCanvas; k.kartaCanvas = canvas; k.camScript = rig.Script;
        var map = new GameObject { name = "Map" }.AddComponent<KartaParentController>();
        map.kartaCanvas = k; map.monolog = rig.Monolog;
        map.scrollrecten = new GameObject().AddComponent<RectTransform>();
        map.buttons = new GameObject[24];
        for (int i = 0; i < 24; i++)
        {
            var b = map.buttons[i] = new GameObject { name = "Room " + (i + 1) };
            var c = b.AddComponent<KartaButtonController>();
            c.blueFrame = At("frame", Vector3.zero); c.DoneIcon = At("done", Vector3.zero); c.notDoneIcon = At("notDone", Vector3.zero);
            c.blueFrame.SetActive(false); c.DoneIcon.SetActive(false); c.notDoneIcon.SetActive(false);
        }
        Host.Frame();
        return map;
    }

    static string Shown(KartaParentController map) => string.Concat(System.Array.ConvertAll(map.buttons, b =>
        !b.activeSelf ? "-" : b.GetComponent<KartaButtonController>().DoneIcon.activeSelf ? "D" : b.GetComponent<KartaButtonController>().notDoneIcon.activeSelf ? "N" : "v"));

    [Fact]
    public void MapAndFastTravel_ShowsVisitedAndDoneRoomsZoomsAndLoadsRoom()
    {
        // Visited: room 1, room 2, room 6 (here, done: its lead ball collected), room 12 (not done).
        var rig = RoomRig.Build("Room_6", 0, r =>
        {
            foreach (var key in new[] { "Visited_Room_1", "Visited_Second_MiddleRoom_Scene", "Visited_Room_12", "Collected_ID_25", "Hints" }) PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.SetFloat("TimePlayed", 10);
        });
        var map = Map(rig);
        Assert.Equal("DN---D-----N------------", Shown(map));
        Assert.True(map.buttons[5].GetComponent<KartaButtonController>().blueFrame.activeSelf);

        // Zoom in steps of 0.5 between 0.5 and 2.
        map.zoomIn(); map.zoomIn(); map.zoomIn();
        Assert.Equal(2f, map.scrollrecten.localScale.x);
        map.zoomOut(); map.zoomOut(); map.zoomOut(); map.zoomOut();
        Assert.Equal(0.5f, map.scrollrecten.localScale.x);

        // Opening the map hides the game canvas and stops the camera; after the escape (902) without the way
        // back found, a far room's button closes the map with a remark and loads nothing.
        map.kartaCanvas.pressedSwitch();
        Assert.False(rig.Script.myCanvas.activeSelf);
        Assert.False(rig.Script.enabled);
        PlayerPrefs.SetInt("ThisGameIsDone_ID_902", 1);
        map.level18Pressed();
        Assert.True(rig.Script.enabled);
        Assert.False(map.kartaCanvas.kartaCanvas.activeSelf);
        Assert.Equal("I can't use that here, I have to find a new way back first", rig.Monolog.myText.text);
        Host.Frame();
        Assert.Null(Host.LoadedScene);

        // Room 12's button always travels: start position 0, play time saved, room loaded.
        map.kartaCanvas.pressedSwitch();
        PlayerPrefs.SetInt("WhatPosition", 3);
        map.level12Pressed();
        Host.Frame();
        Assert.Equal("Room_12", Host.LoadedScene);
        Assert.Equal(0, PlayerPrefs.GetInt("WhatPosition"));
        Assert.True(PlayerPrefs.GetFloat("TimePlayed") > 10);
        Assert.Empty(Host.Errors);

        // Without hints the map shows only where the player has been.
        rig = RoomRig.Build("Room_6", 0, r => { PlayerPrefs.SetInt("Visited_Room_1", 1); PlayerPrefs.SetInt("Collected_ID_25", 1); });
        Assert.Equal("v----v------------------", Shown(Map(rig)));

        // The nailed star map can be taken only when its four nails are out.
        var parent = new GameObject().AddComponent<KartaHammareParentScript>();
        parent.karta = RoomRig.Box("StarMap", "Collectable", new Vector3(0, 1, 3));
        parent.kartaText = At("text", Vector3.zero);
        parent.nails = new[] { At("n1", Vector3.zero), At("n2", Vector3.zero), At("n3", Vector3.zero), At("n4", Vector3.zero) };
        Host.Frame();
        var collider = parent.karta.GetComponent<Collider>();
        for (int i = 1; i <= 3; i++) parent.nailRemoved(i);
        Assert.False(collider.enabled);
        parent.nailRemoved(4);
        Assert.True(collider.enabled);
        Assert.False(parent.kartaText.activeSelf);

        // Once the star map is collected, the nails are gone at load.
        PlayerPrefs.SetInt("Collected_ID_29", 1);
        var again = Object.Instantiate(parent.gameObject, Vector3.zero, Quaternion.identity).GetComponent<KartaHammareParentScript>();
        Host.Frame();
        Assert.DoesNotContain(again.nails, n => n.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
