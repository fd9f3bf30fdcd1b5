using UnityEngine;
using Xunit;

// Puzzles, part 3 (issue 8, jobs 13-24): lever, shaft, sequences, lasers, rings, machines, stairs, trails, water, wheel, eye.
public class PuzzleTests4
{
    static GameObject Obj(string name, Vector3 pos, GameObject parent = null)
    {
        var go = new GameObject { name = name };
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.position = pos;
        return go;
    }

    // An object with a Collider, as the objects the player touches or the puzzle locks have.
    static GameObject Solid(string name, Vector3 pos, GameObject parent = null)
    {
        var go = Obj(name, pos, parent);
        go.AddComponent<BoxCollider>();
        return go;
    }

    // The PlayThisSound + AudioSource pair that most puzzle objects carry.
    static PlayThisSound Sound(GameObject go)
    {
        var s = go.AddComponent<PlayThisSound>();
        s.mySource = go.AddComponent<AudioSource>();
        s.mySoundToPlay = new AudioClip { length = 0.5f };
        return s;
    }

    static int Played(GameObject go) => go.GetComponent<AudioSource>().played.Count;
    static int Done(int id) => PlayerPrefs.GetInt("ThisGameIsDone_ID_" + id);

    static void Near(Vector3 expected, Vector3 actual, float tol = 1e-3f) =>
        Assert.True((expected - actual).magnitude < tol, $"expected {expected.x:F4},{expected.y:F4},{expected.z:F4} got {actual.x:F4},{actual.y:F4},{actual.z:F4}");

    // CameraScript's scripted flight ends within 0.05 units and 0.8 degrees of its target.
    static void CamAt(RoomRig rig, Vector3 pos, Vector3 euler)
    {
        Near(pos, rig.Cam.transform.position, 0.05f);
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(euler), rig.Cam.transform.rotation), 0f, 1f);
    }

    static float Z(GameObject go) => go.transform.eulerAngles.z;

    [Fact]
    public void LockOpener_TogglesBetweenStartAndOpenPosition()
    {
        Host.NewWorld("Second_MiddleRoom_Scene");
        var lockGo = Obj("lock", new Vector3(1, 2, 3));
        var opener = lockGo.AddComponent<SecondLevel_LockOpener>();
        opener.openPosition = Obj("openPos", new Vector3(1, 2.1f, 3));
        Host.Frame();

        // The cable lever opens it: it slides 0.1 u/s to openPosition and lands exactly there.
        opener.openMe();
        Host.Run(0.5f);
        Near(new Vector3(1, 2.05f, 3), lockGo.transform.position, 2e-3f);
        Host.Run(0.6f);
        Assert.Equal(new Vector3(1, 2.1f, 3), lockGo.transform.position);
        // A second toggle takes it back; the cable's "always open" call heads for openPosition again.
        opener.openMe();
        Host.Run(1.1f);
        Assert.Equal(new Vector3(1, 2, 3), lockGo.transform.position);
        opener.openMeForBecauseSladd();
        Host.Run(1.1f);
        Assert.Equal(new Vector3(1, 2.1f, 3), lockGo.transform.position);
        Assert.Empty(Host.Errors);
    }

    static VattenGameParent BuildWater()
    {
        var v = new GameObject { name = "VattenGame" }.AddComponent<VattenGameParent>();
        v.vattenNiva = Obj("water", Vector3.zero);
        v.vattenPos = Obj("waterPos", new Vector3(0, 0.05f, 0));
        v.vattenPipeNiva = Obj("pipeLevel", new Vector3(0, 0.06f, 0));
        v.hink = Obj("bucket", new Vector3(2, 0, 0));
        v.vattenHinkFinalPos = Obj("bucketGoal", new Vector3(2, 0.24f, 0));
        v.itemBotten = Obj("item", new Vector3(2, 0, 0.5f));
        v.itemBottenFinalPosition = Obj("itemGoal", new Vector3(2, 0.24f, 0.5f));
        v.havstang = Obj("rod", new Vector3(3, 0, 0));
        v.havstangFinalPosition = Obj("rodGoal", new Vector3(3, 0, 0));
        v.vattenStrale = Obj("jet", Vector3.zero);
        v.vattenStrale.SetActive(false);
        v.largeContainer = Solid("container", new Vector3(0, -1, 0));
        return v;
    }

    [Fact]
    public void WaterBucket_RisingWaterLiftsBucketAndFreesContainer()
    {
        Host.NewWorld("Room_8");
        var v = BuildWater();
        Host.Frame();
        Assert.True(v.largeContainer.GetComponent<Collider>().enabled);

        // Item placed on slot 810: the water rises 0.05 u/s to the first level (1 s), then the jet runs.
        v.startVatten();
        Host.Run(1.1f);
        Assert.True(v.vattenStrale.activeSelf);
        Assert.True(v.hink.transform.position.y > 0);
        // At 0.01 u/s the water reaches the pipe 1 s later and the jet stops.
        Host.Run(1.2f);
        Near(new Vector3(0, 0.06f, 0), v.vattenNiva.transform.position);
        Assert.False(v.vattenStrale.activeSelf);
        // The bucket rises 0.025 u/s for 9.6 s while the rod turns -3.1 deg/s; then the container is free.
        Host.Run(8.4f);
        Near(v.vattenHinkFinalPos.transform.position, v.hink.transform.position);
        Near(v.itemBottenFinalPosition.transform.position, v.itemBotten.transform.position);
        Assert.False(v.largeContainer.GetComponent<Collider>().enabled);
        Assert.InRange(Mathf.DeltaAngle(0, v.havstang.transform.eulerAngles.x), -29.9f, -29.6f);
        Assert.Empty(Host.Errors);

        // Restore: the solved slot puts bucket and item at their goals and frees the container at load.
        Host.NewWorld("Room_8");
        PlayerPrefs.SetInt("ThisGameIsDone_ID_810", 1);
        v = BuildWater();
        Host.Frame();
        Assert.Equal(v.vattenHinkFinalPos.transform.position, v.hink.transform.position);
        Assert.Equal(v.itemBottenFinalPosition.transform.position, v.itemBotten.transform.position);
        Assert.Equal(-29.7561f, Mathf.DeltaAngle(0, v.havstang.transform.eulerAngles.x), 2);
        Assert.False(v.largeContainer.GetComponent<Collider>().enabled);
    }

    static StegeParent BuildStairs(out GameObject[] steps)
    {
        var stege = new GameObject { name = "Stege" }.AddComponent<StegeParent>();
        steps = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            steps[i] = Obj("steg" + (i + 1), new Vector3(0, i * 0.2f, 0));
            steps[i].transform.rotation = Quaternion.Euler(0, 90, 0); // local right is world -z
            Sound(steps[i]);
        }
        var f = typeof(StegeParent);
        for (int i = 0; i < 15; i++) f.GetField("steg" + (i + 1)).SetValue(stege, steps[i]);
        stege.moverUpStairs = Obj("moverUpStairs", new Vector3(0, 3, 0));
        stege.moverUpStairs.SetActive(false);
        return stege;
    }

    [Fact]
    public void Staircase_StepsSlideOutAndMoverAppears()
    {
        Host.NewWorld("Room_4");
        var stege = BuildStairs(out var steps);
        Host.Frame();

        // The pulled lever (IcanRoll) sets startStege: groups of three steps slide 0.3 along their right.
        stege.startStege = true;
        Host.Run(0.5f);
        Assert.True(Played(steps[0]) >= 1);
        Assert.Equal(0f, steps[3].transform.position.z);
        Host.Run(6.5f);
        for (int i = 0; i < 13; i++)
            Assert.Equal(-0.3f, steps[i].transform.position.z, 2);
        Assert.True(stege.moverUpStairs.activeSelf);
        // Steps 14 and 15 finish their slide too.
        Host.Run(1);
        Assert.Equal(-0.3f, steps[13].transform.position.z, 2);
        Assert.Equal(-0.3f, steps[14].transform.position.z, 2);
        Assert.Empty(Host.Errors);

        // Restore: with the handle slot (403) saved, all steps start out and the mover loads the next level.
        Host.NewWorld("Room_4");
        PlayerPrefs.SetInt("ThisGameIsDone_ID_403", 1);
        stege = BuildStairs(out steps);
        Host.Frame();
        foreach (var s in steps) Assert.Equal(-0.3f, s.transform.position.z, 4);
        Assert.True(stege.moverUpStairs.activeSelf);
        Assert.Equal("LevelLoader", stege.moverUpStairs.tag);
    }

    [Fact]
    public void Staircase_AtALowFrameRateEveryStepSlidesOut()
    {
        Host.NewWorld("Room_4");
        var stege = BuildStairs(out var steps);
        Host.Frame();
        // At about 14 frames a second a step moves 0.0175 a frame, past a 0.01-wide window.
        Host.FrameTime = 0.07f;
        try
        {
            stege.startStege = true;
            Host.Run(8);
        }
        finally { Host.FrameTime = 1f / 60f; }
        foreach (var s in steps) Assert.InRange(s.transform.position.z, -0.32f, -0.28f);
    }

    // The lever (Interactable) 3 units in front of the rig's camera, sliding up and back toward its top goal.
    static ReglageScript BuildLever()
    {
        var lever = RoomRig.Box("reglage", "Interactable", new Vector3(0, 1, 3), new Vector3(0.2f, 0.2f, 0.2f));
        lever.SetActive(false);
        var r = lever.AddComponent<ReglageScript>();
        r.goalTopReglage = Obj("goalTop", new Vector3(0, 2, 2));
        r.bro = Solid("bro", new Vector3(5, 0, 0));
        r.broGoal = Obj("broGoal", new Vector3(5, 0, 1.2f));
        r.dummysound = Obj("sound", Vector3.zero);
        Sound(r.dummysound).mySoundToPlay.length = 5;
        r.myPuzzleID = 905;
        lever.SetActive(true);
        return r;
    }

    // The player puts a finger on the lever and swipes it 500 px up.
    static void SwipeLever(RoomRig rig, ReglageScript r)
    {
        var from = rig.ScreenPoint(r.transform.position);
        rig.Drag(from, from + new Vector2(0, 500), 10);
    }

    [Fact]
    public void LeverAndBridge_DragUpSlidesBridgeOut()
    {
        ReglageScript r = null;
        var rig = RoomRig.Build("Room_9", 0, _ => r = BuildLever());
        rig.Run(0.5f);

        // A swipe that starts beside the lever moves nothing.
        rig.Drag(new Vector2(1500, 300), new Vector2(1500, 800), 10);
        Assert.Equal(new Vector3(0, 1, 3), r.transform.position);

        // Swipes on the lever slide it along its rail, up to the goal: 500/1920 a swipe, less the first moving
        // frame of each touch (50 px), damped to a twentieth so the lever does not jump.
        SwipeLever(rig, r);
        Assert.Equal(1 + 452.5f / 1920 * 0.7071f, r.transform.position.y, 3);
        for (int i = 0; i < 6; i++) SwipeLever(rig, r);
        Assert.Equal(new Vector3(0, 2, 2), r.transform.position);
        Assert.Equal(1, Done(905));
        Assert.False(r.GetComponent<Collider>().enabled);
        Assert.Equal(1, Played(r.dummysound));
        // The bridge slides 1.2 u/s to its goal, then the sound stops and its collider goes off.
        rig.Run(1.1f);
        Near(r.broGoal.transform.position, r.bro.transform.position);
        Assert.False(r.bro.GetComponent<Collider>().enabled);
        Assert.False(r.dummysound.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Host.Errors);

        // Restore: the bridge is placed after 0.1 s and no longer touchable; the lever no longer moves.
        rig = RoomRig.Build("Room_9", 0, _ =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_905", 1);
            r = BuildLever();
        });
        rig.Run(0.5f);
        Assert.Equal(r.broGoal.transform.position, r.bro.transform.position);
        Assert.False(r.bro.GetComponent<Collider>().enabled);
        SwipeLever(rig, r);
        Assert.Equal(new Vector3(0, 1, 3), r.transform.position);
    }

    static SecondLevel_KnapparBossGame BuildButtons(out GameObject[] buttons)
    {
        var boss = new GameObject { name = "KnapparBoss" };
        boss.SetActive(false);
        var k = boss.AddComponent<SecondLevel_KnapparBossGame>();
        k.correctrad = new[] { 2, 4, 1, 3, 5 };
        k.oldCaesar = Obj("oldCaesar", new Vector3(0, 0, 6));
        k.newCaesar = Obj("newCaesar", new Vector3(0, 0, 6));
        k.myPuzzleID = 907;
        k.camPos = new Vector3(0, 1.5f, 1);
        k.camRot = new Vector3(10, 20, 0);
        boss.SetActive(true);
        buttons = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            buttons[i] = RoomRig.Box("knapp" + (i + 1), "Interactable", new Vector3(-1 + 0.5f * i, 1, 3), new Vector3(0.3f, 0.3f, 0.3f));
            var b = buttons[i].AddComponent<ButtonPressScriptAnimation>();
            b.z_axis = true; b.pressDistance = 0.05f; b.movingSpeed = 1; b.Boss = boss; b.ID = i + 1;
        }
        return k;
    }

    static void Press(RoomRig rig, GameObject[] buttons, params int[] ids)
    {
        foreach (int id in ids) { rig.Tap(buttons[id - 1].transform.position); rig.Run(0.2f); }
    }

    [Fact]
    public void ButtonSequence_FiveRightPressesSwapStatueAndMoveCamera()
    {
        SecondLevel_KnapparBossGame k = null;
        GameObject[] buttons = null;
        var rig = RoomRig.Build("Second_MiddleRoom_Scene", 0, _ => k = BuildButtons(out buttons));
        rig.Run(0.5f);
        Assert.False(k.newCaesar.activeSelf);

        // A wrong press restarts the count: 2, 4, then 5 is wrong, so the 1, 3, 5 that follow do not solve it.
        Press(rig, buttons, 2, 4, 5, 1, 3, 5);
        Assert.True(k.oldCaesar.activeSelf);
        Assert.Equal(0, Done(907));

        // The right sequence swaps the statues, saves and flies the camera to its pose.
        Press(rig, buttons, 2, 4, 1, 3, 5);
        Assert.False(k.oldCaesar.activeSelf);
        Assert.True(k.newCaesar.activeSelf);
        Assert.Equal(1, Done(907));
        rig.Run(3);
        CamAt(rig, k.camPos, k.camRot);
        Assert.Empty(Host.Errors);

        // Restore: the new statue stands at load.
        rig = RoomRig.Build("Second_MiddleRoom_Scene", 0, r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_907", 1);
            k = BuildButtons(out buttons);
        });
        Assert.False(k.oldCaesar.activeSelf);
        Assert.True(k.newCaesar.activeSelf);
    }

    // A "Rotatable" disc facing a camera that looks along +z (yaw 0) or +x (yaw 90), turned about its own z
    // by CameraScript when the player circles a finger on it.
    static IcanRotate Disc(string name, Vector3 pos, float halfSize, float z, GameObject parent, float yaw = 0)
    {
        var go = RoomRig.Box(name, "Rotatable", pos, new Vector3(2 * halfSize, 2 * halfSize, 0.02f));
        go.transform.eulerAngles = new Vector3(0, yaw, z);
        var r = go.AddComponent<IcanRotate>();
        r.axisToRotate = 2; r.yx = yaw == 0; r.yz = yaw != 0; r.IneedToKnowIfYouLetGo = true; r.myParent = parent;
        return r;
    }

    static TurningEyeParent BuildEye(out IcanRotate[] rings)
    {
        var eye = Solid("TurningEye", new Vector3(5, 0, 5));
        eye.SetActive(false);
        var t = eye.AddComponent<TurningEyeParent>();
        t.tolerans = 2;
        t.myPuzzleID = 2201;
        t.movetothis = Obj("camTarget", new Vector3(0, 1.2f, 1));
        t.movetothis.transform.eulerAngles = new Vector3(5, 0, 0);
        t.audioThis = Obj("eyeAudio", Vector3.zero);
        Sound(t.audioThis);
        t.spears = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var sp = Obj("spear" + i, new Vector3(3 + i, 0, 4)).AddComponent<moveSpearInTurningEyeGame>();
            sp.speed = 1; sp.distanceToMove = 0.5f; sp.direction = Vector3.up;
            t.spears[i] = sp.gameObject;
        }
        eye.SetActive(true);
        // Three concentric rings, the smallest nearest the camera: outer at 60 deg, the other two already at 28.
        rings = new[] { Disc("ring1", new Vector3(0, 1, 3), 0.8f, 60, eye), Disc("ring2", new Vector3(0, 1, 2.95f), 0.45f, 28, eye),
            Disc("ring3", new Vector3(0, 1, 2.9f), 0.2f, 28, eye) };
        t.ring1 = rings[0].gameObject; t.ring2 = rings[1].gameObject; t.ring3 = rings[2].gameObject;
        foreach (var r in rings) r.TurningEye = true;
        return t;
    }

    [Fact]
    public void TurningEye_RingsAt28OpenTheSpears()
    {
        TurningEyeParent eye = null;
        IcanRotate[] rings = null;
        var rig = RoomRig.Build("Room_22", 0, _ => eye = BuildEye(out rings));
        rig.Run(0.5f);

        // Outer ring let go at 40 deg (12 off, tolerance 2): nothing opens.
        rig.Circle(rings[0].gameObject, 0.7f, 30, 50);
        Assert.Equal(40f, Z(rings[0].gameObject), 1);
        rig.Run(1.5f);
        Assert.Equal(0, Done(2201));
        Assert.Equal(0f, eye.spears[0].transform.position.y);

        // Turned on to 28 and let go: saved, collider off, camera flown to its target,
        // the sound at 0.5 s and the spears rise 0.5 from 1 s.
        rig.Circle(rings[0].gameObject, 0.7f, -20, -8);
        Assert.Equal(28f, Z(rings[0].gameObject), 1);
        Assert.Equal(1, Done(2201));
        Assert.False(eye.GetComponent<Collider>().enabled);
        rig.Run(0.6f);
        Assert.Equal(1, Played(eye.audioThis));
        Assert.Equal(0f, eye.spears[1].transform.position.y);
        rig.Run(1.5f);
        foreach (var sp in eye.spears) Assert.InRange(sp.transform.position.y, 0.5f, 0.52f);
        rig.Run(1);
        CamAt(rig, eye.movetothis.transform.position, eye.movetothis.transform.eulerAngles);
        Assert.Empty(Host.Errors);

        // Restore: the spears rise at once and the eye takes no input.
        rig = RoomRig.Build("Room_22", 0, _ =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_2201", 1);
            eye = BuildEye(out rings);
        });
        Assert.False(eye.GetComponent<Collider>().enabled);
        rig.Run(0.6f);
        Assert.InRange(eye.spears[0].transform.position.y, 0.5f, 0.52f);
    }

    [Fact]
    public void TurningEye_SolvedAfterALeverWasRolledAndLetGo()
    {
        // Issue 12: a lever's release (IcanRoll telling its let-go) is not told again on the ring's release.
        TurningEyeParent eye = null;
        IcanRotate[] rings = null;
        GameObject lever = null;
        var rig = RoomRig.Build("Room_22", 0, _ =>
        {
            eye = BuildEye(out rings);
            lever = RoomRig.Box("Lever", "Rollable", new Vector3(-2, 1, 3), new Vector3(0.4f, 0.4f, 0.4f));
            var roll = lever.AddComponent<IcanRoll>();
            roll.axisToDragToRollForUpDown = 1; roll.IneedToKnowIfYouLetGo = true;
            roll.lenseLevel3 = Obj("lens", Vector3.zero);
        });
        rig.Run(0.5f);
        var l = rig.ScreenPoint(lever.transform.position);
        rig.Drag(l, l + new Vector2(0, 100), 10);
        Assert.NotEqual(Quaternion.identity, lever.transform.rotation);

        rig.Circle(rings[0].gameObject, 0.7f, -20, 12);
        Assert.Equal(28f, Z(rings[0].gameObject), 1);
        Assert.Equal(1, Done(2201));
        Assert.Empty(Host.Errors);
    }

    // The star board's pin mechanism that the wheel machine switches on, with its pin button.
    static StarGamePuzzle BuildStarPins(out GameObject button)
    {
        var star = new GameObject { name = "StarGame" }.AddComponent<StarGamePuzzle>();
        star.myPuzzleID = 1002;
        star.tavla = Obj("tavla", new Vector3(4, 0, 4));
        star.rays = Obj("rays", new Vector3(4, 0, 4));
        star.shadows = Obj("shadows", new Vector3(4, 0, 4));
        star.rays.SetActive(false); star.shadows.SetActive(false);
        star.stairs = Obj("stairs", new Vector3(6, 0, 4));
        star.stairsGoal = Obj("stairsGoal", new Vector3(6, 1, 4));
        var f = typeof(StarGamePuzzle);
        foreach (var n in new[] { "pinne", "pinne1", "pinne2", "pinne3" })
        {
            f.GetField(n).SetValue(star, Obj(n, new Vector3(4, 0, 4)));
            f.GetField(n + "Pos").SetValue(star, Obj(n + "Pos", new Vector3(4, 0.15f, 4)));
        }
        button = RoomRig.Box("pinButton", "Interactable", new Vector3(1.5f, 1, 3), new Vector3(0.3f, 0.3f, 0.3f));
        var b = button.AddComponent<ButtonPressScriptAnimation>();
        b.z_axis = true; b.pressDistance = 0.05f; b.movingSpeed = 1; b.Boss = star.gameObject; b.ID = 1;
        return star;
    }

    static TurningWheelGame BuildWheelMachine(out WaitingForItem slot, out GameObject pinButton)
    {
        var machine = new GameObject { name = "TurningWheel" };
        machine.SetActive(false);
        var t = machine.AddComponent<TurningWheelGame>();
        t.myPuzzleID = 1004;
        t.kartGame = BuildStarPins(out pinButton).gameObject;
        t.parentFit = Obj("parentFit", new Vector3(-3, 0, 5));
        var f = typeof(TurningWheelGame);
        foreach (var n in new[] { "fit", "fit1", "fit2", "fit3", "fit4", "fit5" })
        {
            var fit = Obj(n, new Vector3(-3, 0, 5), t.parentFit);
            f.GetField(n).SetValue(t, fit);
            f.GetField(n + "goal").SetValue(t, Obj(n + "goal", new Vector3(-3, 0.1f, 5)));
        }
        var wheel = Disc("wheel", new Vector3(0, 1, 3), 0.8f, 250, machine);
        wheel.spinningHjul = true;
        Sound(wheel.gameObject);
        t.wheel = wheel.gameObject;
        machine.SetActive(true);
        // Slot 1003 for the missing fit: CameraScript calls completed() when the item is dropped on it.
        var slotGo = Solid("fitSlot", new Vector3(-3, 0, 5));
        slotGo.AddComponent<MeshRenderer>();
        slot = slotGo.AddComponent<WaitingForItem>();
        slot.myPuzzleID = 1003; slot.doSomethingWhenDone = true; slot.parentObject = machine;
        return t;
    }

    [Fact]
    public void WheelAndFits_WheelAt300AndFitPlacedStartTheMachine()
    {
        TurningWheelGame t = null;
        WaitingForItem slot = null;
        GameObject pinButton = null;
        var rig = RoomRig.Build("Room_10", 0, _ => t = BuildWheelMachine(out slot, out pinButton));
        rig.Run(0.5f);
        var star = t.kartGame.GetComponent<StarGamePuzzle>();

        // Wheel let go at 290 (10 off, tolerance 4), fit placed: nothing starts.
        rig.Circle(t.wheel, 0.6f, 30, -10);
        Assert.Equal(290f, Z(t.wheel), 1);
        slot.completed();
        rig.Run(0.5f);
        Assert.Equal(0, Done(1004));
        Assert.True(t.wheel.GetComponent<Collider>().enabled);
        Assert.Equal(0f, t.fit.transform.position.y);

        // Let go at 302: the wheel snaps to 300, is locked and the machine is saved.
        rig.Circle(t.wheel, 0.6f, 30, 18);
        Assert.Equal(300f, Z(t.wheel), 3);
        Assert.False(t.wheel.GetComponent<Collider>().enabled);
        Assert.Equal(1, Done(1004));
        // The fits slide 0.1 u/s to their goals (1 s); then the wheel sounds and spins up.
        rig.Run(1.1f);
        Assert.Equal(0.1f, t.fit5.transform.position.y, 4);
        Assert.Equal(1, Played(t.wheel));
        float z = Z(t.wheel);
        rig.Run(0.5f);
        Assert.NotEqual(z, Z(t.wheel));
        // Until 2 s after the fits arrived the pin button does nothing; then it raises the pins.
        rig.Tap(pinButton.transform.position);
        rig.Run(0.5f);
        Assert.Equal(0f, star.pinne.transform.position.y);
        rig.Run(1.2f);
        rig.Tap(pinButton.transform.position);
        rig.Run(1.5f);
        Assert.Equal(0.15f, star.pinne3.transform.position.y, 4);
        Assert.Empty(Host.Errors);

        // Restore: wheel at 300 and locked, fits at their goals after 0.1 s, the pin button live.
        rig = RoomRig.Build("Room_10", 0, _ =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_1004", 1);
            t = BuildWheelMachine(out slot, out pinButton);
        });
        Assert.False(t.wheel.GetComponent<Collider>().enabled);
        rig.Run(0.2f);
        Assert.Equal(0.1f, t.fit.transform.position.y, 4);
        rig.Tap(pinButton.transform.position);
        rig.Run(1.5f);
        Assert.Equal(0.15f, t.kartGame.GetComponent<StarGamePuzzle>().pinne.transform.position.y, 4);
    }

    // The shaft (dragged along z) behind three locks, seen from a camera at (0,1,0) looking along +x.
    static SecondLevel_DoorGameMovingShaft BuildShaft(out SecondLevel_DoorGame_Lock[] locks)
    {
        var shaft = RoomRig.Box("shaft", "Dragable", new Vector3(3, 0.6f, 1), new Vector3(0.1f, 0.1f, 0.4f));
        shaft.SetActive(false);
        shaft.AddComponent<MeshRenderer>();
        Sound(shaft).mySoundToPlay.length = 10;
        var drag = shaft.AddComponent<IcanBeDragged>();
        drag.direction = 2; drag.IGotClamped = true;
        drag.minPosition = Obj("shaftMin", new Vector3(3, 0.6f, -0.3f));
        drag.maxPosition = Obj("shaftMax", new Vector3(3, 0.6f, 1));
        var s = shaft.AddComponent<SecondLevel_DoorGameMovingShaft>();
        s.myPuzzleID = 906;
        locks = new SecondLevel_DoorGame_Lock[3];
        for (int i = 0; i < 3; i++)
        {
            // Each lock closed at 40 deg; it counts open while its rotation's x is within +-0.085 (about 0 +- 13.8 deg here).
            locks[i] = Disc("lock" + (i + 1), new Vector3(3, 1.3f, 0.7f - 0.5f * i), 0.2f, 40, shaft, 90).gameObject.AddComponent<SecondLevel_DoorGame_Lock>();
            locks[i].GetComponent<IcanRotate>().IneedToKnowIfYouLetGo = false;
        }
        s.lock1 = locks[0].gameObject; s.lock2 = locks[1].gameObject; s.lock3 = locks[2].gameObject;
        s.lock1Border = Obj("border1", new Vector3(3, 0, 0.8f));
        s.lock2Border = Obj("border2", new Vector3(3, 0, 0.3f));
        s.lock3Border = Obj("border3", new Vector3(3, 0, -0.2f));
        s.gameOverBorder = Obj("gameOverBorder", new Vector3(3, 0, -0.25f));
        s.doorToOpen = Obj("doorToOpen", new Vector3(6, 0, 0));
        s.doorToOpen.AddComponent<GotText>();
        s.door = Obj("door", new Vector3(6, 0, 0));
        shaft.SetActive(true);
        return s;
    }

    // The finger grabs the shaft and pulls it `px` pixels to the right (toward -z).
    static void PullShaft(RoomRig rig, SecondLevel_DoorGameMovingShaft s, float px)
    {
        var from = rig.ScreenPoint(s.transform.position);
        rig.Drag(from, from + new Vector2(px, 0), 15);
    }

    [Fact]
    public void ShaftAndThreeLocks_OpenLocksLetShaftThroughAndOpenDoor()
    {
        SecondLevel_DoorGameMovingShaft s = null;
        SecondLevel_DoorGame_Lock[] locks = null;
        var rig = RoomRig.Build("Second_MiddleRoom_Scene", 0, r =>
        {
            r.Controller.startObjectForCamera[0].transform.eulerAngles = new Vector3(0, 90, 0);
            s = BuildShaft(out locks);
        });
        rig.Run(0.5f);

        // All locks closed: the pulled shaft stops at the first lock's border.
        PullShaft(rig, s, 700);
        Assert.Equal(0.8f, s.transform.position.z, 4);

        // Locks 1 and 3 turned open: the shaft now stops at lock 2; lock 1, passed, loses its collider.
        rig.Circle(locks[0].gameObject, 0.15f, 0, -40);
        rig.Circle(locks[2].gameObject, 0.15f, 0, -40);
        Assert.True(locks[0].iAmOpen);
        Assert.False(locks[1].iAmOpen);
        PullShaft(rig, s, 700);
        Assert.Equal(0.3f, s.transform.position.z, 4);
        Assert.False(locks[0].GetComponent<Collider>().enabled);
        Assert.True(locks[2].GetComponent<Collider>().enabled);
        Assert.Equal(0, Done(906));

        // Lock 2 opened too: the shaft passes the game-over border.
        rig.Circle(locks[1].gameObject, 0.15f, 0, -40);
        PullShaft(rig, s, 700);
        Assert.True(s.transform.position.z < -0.25f);
        Assert.Equal(1, Done(906));
        Assert.Equal("LevelLoader", s.door.tag);
        Assert.False(s.doorToOpen.GetComponent<GotText>().enabled);
        foreach (var l in locks) Assert.False(l.GetComponent<Collider>().enabled);
        Assert.False(s.GetComponent<Collider>().enabled);
        // 2 s later the door turns 4 deg/s, with its sound, until past 15 deg.
        rig.Run(2.1f);
        Assert.True(s.GetComponent<AudioSource>().isPlaying);
        rig.Run(4);
        Assert.InRange(Z(s.doorToOpen), 15f, 15.1f);
        Assert.False(s.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Host.Errors);

        // Restore: the door starts turned, the shaft is pushed in and hidden, nothing takes input.
        rig = RoomRig.Build("Second_MiddleRoom_Scene", 0, _ =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_906", 1);
            s = BuildShaft(out locks);
        });
        Assert.Equal(15f, Z(s.doorToOpen), 3);
        Assert.Equal("LevelLoader", s.door.tag);
        Assert.Equal(0.5f, s.transform.position.z, 4);
        Assert.False(s.GetComponent<MeshRenderer>().enabled);
        Assert.False(s.GetComponent<Collider>().enabled);
        foreach (var l in locks) Assert.False(l.GetComponent<Collider>().enabled);
    }

    static SecondLevel_Laser_LengthAndAngle Segment(GameObject parent, string name, Vector3 pos, float yaw, bool start)
    {
        var go = Obj(name, pos, parent);
        go.transform.eulerAngles = new Vector3(0, yaw, 0);
        var seg = go.AddComponent<SecondLevel_Laser_LengthAndAngle>();
        seg.startLaser = start;
        seg.childLaser = Obj(name + "Beam", pos, go);
        seg.lightAtGoal = Obj(name + "GoalLight", new Vector3(3, 0, 5));
        seg.lightAtGoal.AddComponent<MeshRenderer>();
        return seg;
    }

    // Laser lock seen from the camera at (0,1,0) looking +x: the start beam runs +x from the origin to a wall at
    // x=6; a mirror at (3,0,-1), moved along z by a dragged handle, sends a beam +z to the goal at (3,0,4).
    static SecondLevel_Laser_LengthAndAngle BuildLaser(out Material green)
    {
        var top = new GameObject { name = "LaserLock" };
        top.SetActive(false);
        var sp = top.AddComponent<SecondLevel_Laser_LengthAndAngle>();
        sp.superParent = true;
        sp.myPuzzleID = 2102;
        sp.camPositionLock = Obj("camPositionLock", new Vector3(0, 1, 1));
        sp.nybas = Solid("nybas", new Vector3(8, 0, 8));
        sp.lockfinalAngle = 30;
        sp.lock1 = Obj("lock1", new Vector3(8, 0, 6)); sp.lock2 = Obj("lock2", new Vector3(8, 0, 6));
        sp.lock3 = Obj("lock3", new Vector3(8, 0, 6)); sp.lock4 = Obj("lock4", new Vector3(8, 0, 6));
        green = new Material { color = Color.green };
        var first = Segment(top, "laser0", Vector3.zero, 270, true); // -forward is +x
        var fromMirror = Segment(top, "laser1", new Vector3(3, 0, -1), 0, false);
        fromMirror.myMirrorAngle = 90; // outgoing yaw = 90 - 270 = 180: -forward is +z
        fromMirror.greenlightMaterial = green;
        Segment(top, "laser2", new Vector3(9, 0, 9), 0, false);
        Segment(top, "laser3", new Vector3(9, 0, 9), 0, false);
        sp.firstLaser = first.gameObject;
        RoomRig.Box("wall", "LaserWall", new Vector3(6, 0, 0));
        RoomRig.Box("goal", "LaserGoal", new Vector3(3, 0, 4));
        var mirror = RoomRig.Box("mirror", "LaserMirror", new Vector3(3, 0, -1));
        var mf = mirror.AddComponent<SecondLevel_Laser_FollowMe>();
        mf.myMirrorParent = fromMirror.gameObject;
        mf.child = fromMirror.gameObject; // the mirror's beam goes where the mirror goes
        var handle = RoomRig.Box("mirrorHandle", "Dragable", new Vector3(3, 0.8f, -1), new Vector3(0.2f, 0.2f, 0.2f));
        var drag = handle.AddComponent<IcanBeDragged>();
        drag.direction = 2; drag.IGotClamped = true;
        drag.minPosition = Obj("handleMin", new Vector3(3, 0.8f, -1));
        drag.maxPosition = Obj("handleMax", new Vector3(3, 0.8f, 0));
        handle.AddComponent<SecondLevel_Laser_FollowMe>().child = mirror;
        sp.controllers = new[] { handle };
        top.SetActive(true);
        return sp;
    }

    [Fact]
    public void LaserAndMirrors_MirrorOnBeamSendsItToGoal()
    {
        SecondLevel_Laser_LengthAndAngle sp = null;
        Material green = null;
        var rig = RoomRig.Build("Room_21", 0, r =>
        {
            r.Controller.startObjectForCamera[0].transform.eulerAngles = new Vector3(0, 90, 0);
            sp = BuildLaser(out green);
        });
        var first = sp.transform.GetChild(0).GetComponent<SecondLevel_Laser_LengthAndAngle>();
        var fromMirror = sp.transform.GetChild(1).GetComponent<SecondLevel_Laser_LengthAndAngle>();
        var handle = sp.controllers[0];
        Assert.False(first.childLaser.activeSelf);

        // The cable powers the first beam: its ray stops at the wall, 5.5 away; the mirror is off the path.
        sp.electricyActivated();
        rig.Run(0.5f);
        Assert.True(first.childLaser.activeSelf);
        Assert.Equal(5.5f, first.transform.localScale.z, 4);
        Assert.False(fromMirror.childLaser.activeSelf);
        Assert.Equal(0, Done(2102));

        // The player drags the handle toward +z: once the mirror's edge crosses the beam, the beam ends at the
        // mirror (2.5) and the mirror's beam turns to yaw 180 and reaches the goal's face at z=3.5, which turns
        // green and saves; the controllers freeze then, so the mirror stays where it first caught the beam.
        var from = rig.ScreenPoint(handle.transform.position);
        rig.Drag(from, from - new Vector2(700, 0), 15);
        Assert.Equal(0f, handle.transform.position.z, 4);
        var mirrorZ = GameObject.Find("mirror").transform.position.z;
        Assert.InRange(mirrorZ, -0.5f, -0.3f);
        Assert.Equal(2.5f, first.transform.localScale.z, 4);
        Assert.True(fromMirror.childLaser.activeSelf);
        Assert.Equal(180f, fromMirror.transform.eulerAngles.y, 3);
        Assert.Equal(3.5f - mirrorZ, fromMirror.transform.localScale.z, 4);
        Assert.Same(green, fromMirror.lightAtGoal.GetComponent<Renderer>().sharedMaterial);
        Assert.Equal(1, Done(2102));
        Assert.True(handle.GetComponent<SecondLevel_Laser_FollowMe>().stopThis);
        // 1 s later the beams go off, the base stops taking taps and the locks turn.
        rig.Run(1.1f);
        for (int i = 0; i < 4; i++)
            Assert.False(sp.transform.GetChild(i).GetComponent<SecondLevel_Laser_LengthAndAngle>().childLaser.activeSelf);
        Assert.False(sp.nybas.GetComponent<Collider>().enabled);
        Assert.NotEqual(0f, sp.lock2.transform.eulerAngles.x);
        Assert.Empty(Host.Errors);

        // Restore: the base starts untouchable.
        rig = RoomRig.Build("Room_21", 0, _ =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_2102", 1);
            sp = BuildLaser(out green);
        });
        Assert.False(sp.nybas.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void LaserAndMirrors_BeamMovedFromOneMirrorToAnotherSwitchesTheFirstOff()
    {
        SecondLevel_Laser_LengthAndAngle sp = null, far = null;
        Material green = null;
        var rig = RoomRig.Build("Room_21", 0, r =>
        {
            r.Controller.startObjectForCamera[0].transform.eulerAngles = new Vector3(0, 90, 0);
            sp = BuildLaser(out green);
            // A second mirror further along the start beam, at x=5, sends its beam +z past the goal.
            far = Segment(sp.gameObject, "laser4", new Vector3(5, 0, 0), 0, false);
            far.myMirrorAngle = 90;
            var mf = RoomRig.Box("farMirror", "LaserMirror", new Vector3(5, 0, 0)).AddComponent<SecondLevel_Laser_FollowMe>();
            mf.myMirrorParent = mf.child = far.gameObject;
        });
        var first = sp.transform.GetChild(0).GetComponent<SecondLevel_Laser_LengthAndAngle>();
        sp.electricyActivated();
        rig.Run(0.5f);
        Assert.Equal(4.5f, first.transform.localScale.z, 4);
        Assert.True(far.childLaser.activeSelf);
        // The near mirror dragged onto the beam takes it straight from the far one, whose beam goes out.
        var from = rig.ScreenPoint(sp.controllers[0].transform.position);
        rig.Drag(from, from - new Vector2(700, 0), 15);
        Assert.Equal(2.5f, first.transform.localScale.z, 4);
        Assert.False(far.childLaser.activeSelf);
    }

    static SnurraScript BuildRingPuzzle(out GameObject[] rings)
    {
        var root = new GameObject { name = "Snurra" };
        root.SetActive(false);
        var sn = root.AddComponent<SnurraScript>();
        sn.myPuzzleID = 1701;
        sn.luckSpeed = 90;
        var f = typeof(SnurraScript);
        foreach (var n in new[] { "light1", "light1In", "light2", "light2In", "light3", "light3In", "red1", "red2", "red3" })
            f.GetField(n).SetValue(sn, Obj(n, new Vector3(0, 2, 4)));
        for (int i = 1; i <= 3; i++)
        {
            var hatch = Obj("lucka" + i, new Vector3(-1 + i * 0.5f, 2, 4));
            Sound(hatch);
            f.GetField("lucka" + i).SetValue(sn, hatch);
        }
        sn.rotateToThis = Obj("lookAtBook", Vector3.zero);
        sn.rotateToThis.transform.eulerAngles = new Vector3(20, 30, 0);
        var book = Obj("book", new Vector3(3, 1, 4)).AddComponent<Bookba>();
        book.frontPage = Obj("frontPage", new Vector3(3, 1, 4));
        book.earPiece = Obj("earPiece", new Vector3(3, 1, 4));
        sn.book = book.gameObject;
        // Four rings lying flat (x = -90), so a turn about their own z shows as eulerAngles.y.
        rings = new GameObject[4];
        float[] start = { 20, 30, 40, 350 };
        for (int i = 0; i < 4; i++)
        {
            rings[i] = RoomRig.Box("ring" + (i + 1), "Interactable", new Vector3(-0.9f + 0.6f * i, 1, 3), new Vector3(0.3f, 0.3f, 0.3f));
            rings[i].transform.eulerAngles = new Vector3(-90, start[i], 0);
            rings[i].AddComponent<SnurraRings>().parent = root;
            f.GetField("ring" + (i + 1)).SetValue(sn, rings[i]);
        }
        root.SetActive(true);
        return sn;
    }

    // The finger lands on the ring and slides sideways, 50/screen-height degrees a pixel (right turns y down),
    // in swipes of at most 600 px until the ring reads `y`; each lift makes the puzzle check the rings.
    static void TurnRing(RoomRig rig, GameObject ring, float y)
    {
        for (int n = 0; n < 8; n++)
        {
            float dy = Mathf.DeltaAngle(ring.transform.eulerAngles.y, y);
            if (Mathf.Abs(dy) < 0.5f) return;
            float px = Mathf.Clamp(-dy * Screen.height / 50f, -600, 600);
            var p = rig.ScreenPoint(ring.transform.position);
            Host.Touch(0, p); Host.Frame();
            Host.Touch(0, p); Host.Frame();
            for (int i = 1; i <= 10; i++) { Host.Touch(0, p + new Vector2(px * i / 10, 0)); Host.Frame(); }
            Host.Release(0); Host.Frame();
        }
    }

    [Fact]
    public void RingsBehindHatches_ThreeRoundsOpenTheBook()
    {
        SnurraScript sn = null;
        GameObject[] rings = null;
        // The math box (1702) is solved, so the first hatch opens at load (room already visited: no intro).
        var rig = RoomRig.Build("Room_17", 0, _ =>
        {
            PlayerPrefs.SetInt("Visited_Room_17", 1);
            PlayerPrefs.SetInt("ThisGameIsDone_ID_1702", 1);
            sn = BuildRingPuzzle(out rings);
        });
        Assert.False(rings[0].GetComponent<Collider>().enabled);
        Assert.Equal(1, Played(sn.lucka1));
        rig.Run(1.1f);
        Assert.Equal(90f, sn.lucka1.transform.eulerAngles.y, 0);
        Assert.True(rings[0].GetComponent<Collider>().enabled);

        // Ring 1 let go at 10 (tolerance 2): the red light shows.
        TurnRing(rig, rings[0], 10);
        Assert.True(sn.red1.activeSelf);
        Assert.False(sn.light1.activeSelf);

        var hatches = new[] { sn.lucka1, sn.lucka2, sn.lucka3 };
        var lights = new[] { sn.light1, sn.light2, sn.light3 };
        for (int round = 0; round < 3; round++)
        {
            // All four rings turned near 0: the green light shows, the rings settle on 0 / 359.9 and
            // 1 s later the next hatch opens while this one closes and the rings scramble.
            TurnRing(rig, rings[0], 0.8f);
            TurnRing(rig, rings[1], 358.5f);
            TurnRing(rig, rings[2], 1.5f);
            TurnRing(rig, rings[3], 0);
            Assert.True(lights[round].activeSelf);
            Assert.False(rings[0].GetComponent<Collider>().enabled);
            rig.Run(0.4f);
            Assert.Equal(0f, rings[0].transform.eulerAngles.y);
            Assert.Equal(359.9f, rings[1].transform.eulerAngles.y, 3);
            if (round == 2) break;
            rig.Run(1f);
            Assert.False(lights[round].activeSelf);
            Assert.Equal(1, Played(hatches[round + 1]));
            rig.Run(1.1f);
            Assert.Equal(0f, Mathf.DeltaAngle(0, hatches[round].transform.eulerAngles.y), 0);
            Assert.Equal(90f, hatches[round + 1].transform.eulerAngles.y, 0);
            Assert.InRange(rings[0].transform.eulerAngles.y, 80, 300);
            Assert.Equal(0, Done(1701));
        }
        // After the third round the book opens, the camera turns to it and the puzzle is saved.
        rig.Run(1.1f);
        Assert.Equal(1, Done(1701));
        Assert.True(sn.book.GetComponent<Bookba>().openBook);
        Assert.True(sn.book.GetComponent<Bookba>().earPiece.activeSelf);
        rig.Run(3);
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(20, 30, 0), rig.Cam.transform.rotation), 0f, 1f);
        Assert.Empty(Host.Errors);

        // Restore: rings aligned, all lights on, hatches open, rings not touchable.
        rig = RoomRig.Build("Room_17", 0, _ =>
        {
            PlayerPrefs.SetInt("Visited_Room_17", 1);
            PlayerPrefs.SetInt("ThisGameIsDone_ID_1701", 1);
            sn = BuildRingPuzzle(out rings);
        });
        Assert.True(sn.light3.activeSelf && sn.light2In.activeSelf);
        Assert.Equal(90f, sn.lucka2.transform.eulerAngles.y, 0);
        Assert.False(rings[3].GetComponent<Collider>().enabled);
    }

    [Fact]
    public void RingsBehindHatches_BoxLeaningTowardsThePlayerStillMovesOn()
    {
        SnurraScript sn = null;
        GameObject[] rings = null;
        // The ring box leans 10 degrees towards the player, so the rings' angles read back slightly off.
        var rig = RoomRig.Build("Room_17", 0, _ =>
        {
            PlayerPrefs.SetInt("Visited_Room_17", 1);
            PlayerPrefs.SetInt("ThisGameIsDone_ID_1702", 1);
            sn = BuildRingPuzzle(out rings);
            var box = Obj("ringBox", new Vector3(0, 1, 3));
            box.transform.eulerAngles = new Vector3(-10, 0, 0);
            foreach (var r in rings) r.transform.SetParent(box.transform);
        });
        rig.Run(1.1f);
        foreach (var r in rings) TurnRing(rig, r, 359);
        Assert.True(sn.light1.activeSelf);
        // The rings settle and the second hatch opens.
        rig.Run(2.5f);
        Assert.Equal(1, Played(sn.lucka2));
    }

    // Room 21's snurr-stator: four trails orbit a big pivot at the origin; a corner at (5,0,0), a small pivot at
    // (8,-1,0) with four vases on its circle; arms set at 5,1,2,3; the beam above; a button in front of the camera.
    static TrailerParent BuildTrails(out GameObject button)
    {
        var root = new GameObject { name = "SnurrStator" };
        root.SetActive(false);
        var tp = root.AddComponent<TrailerParent>();
        var big = Obj("pivotBig", Vector3.zero);
        var small = Obj("pivotSmall", new Vector3(8, -1, 0));
        var corner = Obj("corner", new Vector3(5, 0, 0));
        var vases = new[] { Obj("vase1", new Vector3(8, 0, 0)), Obj("vase2", new Vector3(8, -1, 1)), Obj("vase3", new Vector3(8, -2, 0)), Obj("vase4", new Vector3(8, -1, -1)) };
        var starts = new[] { new Vector3(2, 0, 0), new Vector3(0, 2, 0), new Vector3(-2, 0, 0), new Vector3(0, -2, 0) };
        int[] arms = { 5, 1, 2, 3 };
        var f = typeof(TrailerParent);
        for (int i = 0; i < 4; i++)
        {
            var trail = Obj("trail" + (i + 1), starts[i]).AddComponent<TrailerScript>();
            trail.pivotbig = big; trail.pivotsmall = small; trail.cornerObject = corner; trail.vasar = vases;
            trail.speed = 70; trail.parent = root;
            f.GetField("trail" + (i + 1)).SetValue(tp, trail.gameObject);
            var arm = Obj("arm" + (i + 1), new Vector3(-3, 0, 3)).AddComponent<DragInOtherDirection>();
            arm.startObject = arm.goal = arm.center = arm.gameObject;
            arm.myPosition = arms[i]; // where the player has slid the arms
            f.GetField("arm" + (i + 1)).SetValue(tp, arm.gameObject);
        }
        var beam = Obj("beam", new Vector3(8, 3, 0)).AddComponent<TrailerSymbolsScript>();
        beam.goal = Obj("beamGoal", new Vector3(8, 2, 0));
        beam.gotsound = true;
        Sound(beam.gameObject);
        tp.beam = beam.gameObject;
        root.SetActive(true);
        button = RoomRig.Box("stator button", "Interactable", new Vector3(0, 1, 3), new Vector3(0.3f, 0.3f, 0.3f));
        var b = button.AddComponent<ButtonPressScriptAnimation>();
        b.z_axis = true; b.pressDistance = 0.05f; b.movingSpeed = 1; b.Boss = root; b.snurrStatorGame = true;
        return tp;
    }

    [Fact]
    public void TrailArmsAndVases_RightArmsAndNoteSendTrailsToVasesAndBeam()
    {
        TrailerParent tp = null;
        GameObject button = null;
        var rig = RoomRig.Build("Room_21", 0, _ => tp = BuildTrails(out button));
        var trails = new[] { tp.trail1, tp.trail2, tp.trail3, tp.trail4 };
        rig.Run(0.5f);

        // Right arms but note 9 not picked up: a remark, and the trails go round to the small pivot and back.
        rig.Tap(button.transform.position);
        rig.Run(0.2f);
        Assert.Equal("Something tells me everything is correct but I'm solving this too early.", rig.Monolog.myText.text);
        Assert.All(trails, t => Assert.True(t.GetComponent<TrailerScript>().active));
        var farthest = new float[4];
        for (int k = 0; k < 44; k++)
        {
            rig.Run(0.5f);
            for (int i = 0; i < 4; i++) farthest[i] = Mathf.Max(farthest[i], trails[i].transform.position.x);
        }
        Assert.All(farthest, x => Assert.InRange(x, 7.8f, 8f)); // each reached the small pivot
        foreach (var t in trails)
        {
            Assert.False(t.GetComponent<TrailerScript>().active);
            Assert.InRange(t.transform.position.magnitude, 2.1f, 2.281f); // orbiting the big pivot again
        }
        Assert.Equal(new Vector3(8, 3, 0), tp.beam.transform.position);

        // With the note collected the same arms send the trails to the vases; the first there starts the beam.
        PlayerPrefs.SetString("collectedNotes", "X10000000100000");
        rig.Tap(button.transform.position);
        // All four circle the small pivot; 4.5 s after the last arrived they head for their nearest vases.
        rig.Run(11);
        Assert.All(trails, t => Assert.InRange(t.transform.position.x, 7.8f, 8f));
        Assert.Equal(new Vector3(8, 3, 0), tp.beam.transform.position);
        // The first at its vase starts the beam (with its sound) down to 0.05 above its goal; the trails
        // then go to the small pivot's centre and vanish.
        rig.Run(5);
        Assert.Equal(1, Played(tp.beam));
        Near(new Vector3(8, 2.05f, 0), tp.beam.transform.position);
        Assert.All(trails, t => Assert.True(t == null));
        Assert.Empty(Host.Errors);
    }

    static SpinningJennyParent BuildJenny(RoomRig rig, out GameObject[] buttons, out WaitingForItem lockSlot)
    {
        for (int i = 0; i < 15; i++) rig.Mover(i, new Vector3(30, 0, 30 + i), new Vector3(0, 1, 0), Vector3.zero);
        var root = new GameObject { name = "SpinningJenny" };
        root.SetActive(false);
        var j = root.AddComponent<SpinningJennyParent>();
        Sound(root);
        j.myPuzzleID = 505;
        j.kopter = Obj("kopter", new Vector3(3, 0, 6));
        Sound(j.kopter);
        j.kopplingBase = Obj("kopplingBase", new Vector3(3, 0, 6));
        j.rod1 = Obj("rod1", new Vector3(3, 0, 6)); j.rod2 = Obj("rod2", new Vector3(3, 0, 6)); j.rod3 = Obj("rod3", new Vector3(3, 0, 6));
        var f = typeof(SpinningJennyParent);
        foreach (var n in new[] { "particle1", "particle2", "particle3", "tableParticle1", "tableParticle2", "pandorasBox" })
        {
            var go = Obj(n, new Vector3(3, 0, 6));
            go.SetActive(false);
            f.GetField(n).SetValue(j, go);
        }
        j.sparr = Obj("sparr", new Vector3(-1, 1, 3));
        j.sparrlocked = Obj("sparrLocked", new Vector3(-1, 1, 3));
        j.sparrlocked.transform.eulerAngles = new Vector3(0, 0, 30);
        j.moveToThis = new Vector3(0, 1.5f, 1);
        j.rotateToThis = new Vector3(15, 10, 0);
        // The coupling slides 1 unit along z into place; MoveWithMe lifts its linked rod with it.
        var koppling = Obj("koppling", new Vector3(2, 0, 5));
        var mw = koppling.AddComponent<MoveWithMe>();
        mw.directionToMoveObject = 1; mw.directionToMoveParent = 2; mw.bigParent = root;
        mw.minParentObject = Obj("kopplingMin", new Vector3(2, 0, 5));
        mw.maxParentObject = j.kopplingInPosition = Obj("kopplingIn", new Vector3(2, 0, 6));
        mw.objectToMove = Obj("lifter", new Vector3(2, 0, 5));
        mw.minForObject = Obj("lifterMin", new Vector3(2, 0, 5));
        mw.goalForObject = Obj("lifterGoal", new Vector3(2, 0.4f, 5));
        j.koppling = j.controller = koppling;
        // The gear: its axis tilted 10 deg from vertical, turned by circling a finger on it; IcanRotate counts the turns.
        var gear = Disc("kugge", new Vector3(0, 1, 3), 0.3f, 0, root);
        gear.transform.eulerAngles = new Vector3(-80, 0, 0);
        gear.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
        gear.spinningJenny = true; gear.countCumAngle = true;
        j.kuggeObject = gear.gameObject;
        root.SetActive(true);
        buttons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i] = RoomRig.Box("jennyButton" + (i + 1), "Interactable", new Vector3(-0.8f + 0.8f * i, 0.3f, 3), new Vector3(0.2f, 0.2f, 0.2f));
            var b = buttons[i].AddComponent<ButtonPressScriptAnimation>();
            b.z_axis = true; b.pressDistance = 0.05f; b.movingSpeed = 1; b.Boss = root; b.ID = i + 1;
        }
        var slot = Solid("lockSlot", new Vector3(-1, 1.5f, 3));
        slot.AddComponent<MeshRenderer>();
        lockSlot = slot.AddComponent<WaitingForItem>();
        lockSlot.myPuzzleID = 504; lockSlot.doSomethingWhenDone = true; lockSlot.parentObject = root;
        return j;
    }

    [Fact]
    public void SpinningJenny_LockTurnsCouplingAndStartSummonTheBox()
    {
        SpinningJennyParent j = null;
        GameObject[] buttons = null;
        WaitingForItem lockSlot = null;
        var rig = RoomRig.Build("Room_5", 5, r => j = BuildJenny(r, out buttons, out lockSlot));
        rig.Run(0.5f);
        var gear = j.kuggeObject;

        // Without the lock the gear, turned 500 deg (counter-clockwise), spins back within 1 s.
        rig.Circle(gear, 0.2f, 0, -500, 40);
        Assert.Equal("I need to stop the cog from spinning back", rig.Monolog.myText.text);
        rig.Run(1.2f);
        Assert.InRange(Mathf.DeltaAngle(0, gear.transform.eulerAngles.z), -10f, 0f);

        // Lock placed (slot 504): too few turns, then four in all are enough; each let-go snaps the gear to
        // 30 deg steps and closes the latch.
        lockSlot.completed();
        rig.Circle(gear, 0.2f, 0, -400, 30);
        Assert.Equal("I probably need to turn it some more", rig.Monolog.myText.text);
        rig.Circle(gear, 0.2f, 0, -1100, 60);
        Assert.Equal("That should do it", rig.Monolog.myText.text);
        float gz = gear.transform.eulerAngles.z;
        Assert.Equal(0f, Mathf.DeltaAngle(gz, Mathf.Round(gz / 30) * 30), 2);
        rig.Run(1.2f);
        Assert.Equal(30f, j.sparr.transform.eulerAngles.z, 2);

        // Start pressed with the coupling out: nothing. Coupling pushed in (button 2), then start.
        rig.Tap(buttons[2].transform.position);
        rig.Run(1);
        Assert.False(j.particle1.activeSelf);
        rig.Tap(buttons[1].transform.position);
        rig.Run(1.3f);
        Assert.Equal(0.4f, GameObject.Find("lifter").transform.position.y, 3);
        Assert.Equal("Dummy", gear.tag);
        rig.Tap(buttons[2].transform.position);
        // The rotor speeds up 2 a frame; past 600 the particles start the summon timeline.
        rig.Run(5.2f);
        Assert.True(j.particle1.activeSelf);
        Assert.True(j.GetComponent<AudioSource>().played.Count == 1);
        rig.Run(5.2f);
        Assert.True(j.tableParticle1.activeSelf);
        rig.Run(2);
        Assert.True(rig.Movers.movers[9].activeSelf && rig.Movers.movers[14].activeSelf && !rig.Movers.movers[1].activeSelf);
        rig.Run(3);
        CamAt(rig, j.moveToThis, j.rotateToThis);
        rig.Run(5.1f);
        Assert.True(j.pandorasBox.activeSelf);
        Assert.False(j.tableParticle1.activeSelf);
        Assert.Equal(1, Done(505));
        // Then it slows down to a stop and the particles go out.
        rig.Run(10);
        Assert.False(j.particle1.activeSelf);
        float z = j.kopter.transform.eulerAngles.z;
        rig.Run(0.5f);
        Assert.Equal(z, j.kopter.transform.eulerAngles.z);
        Assert.Empty(Host.Errors);

        // Restore: the box stands there (not yet collected) and the buttons do nothing.
        rig = RoomRig.Build("Room_5", 5, r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_505", 1);
            j = BuildJenny(r, out buttons, out lockSlot);
        });
        Assert.True(j.pandorasBox.activeSelf);
        rig.Tap(buttons[1].transform.position);
        rig.Run(1.3f);
        Assert.Equal(5f, j.koppling.transform.position.z);
    }

    [Fact]
    public void SpinningJenny_LatchInATurnedHousingOpensAgainWhenTheGearTurns()
    {
        SpinningJennyParent j = null;
        GameObject[] buttons = null;
        WaitingForItem lockSlot = null;
        // The latch sits in a housing turned 30 deg and tilted 25 deg; it locks 45 deg round.
        var rig = RoomRig.Build("Room_5", 5, r =>
        {
            j = BuildJenny(r, out buttons, out lockSlot);
            var housing = Obj("latchHousing", new Vector3(-1, 1, 3));
            housing.transform.eulerAngles = new Vector3(25, 30, 0);
            j.sparr.transform.SetParent(housing.transform);
            j.sparrlocked.transform.SetParent(housing.transform);
            j.sparr.transform.localEulerAngles = Vector3.zero;
            j.sparrlocked.transform.localEulerAngles = new Vector3(0, 0, 45);
        });
        rig.Run(0.5f);
        lockSlot.completed();
        rig.Circle(j.kuggeObject, 0.2f, 0, -400, 30);
        rig.Run(2);
        Assert.InRange(Quaternion.Angle(j.sparr.transform.rotation, j.sparrlocked.transform.rotation), 0f, 0.01f);
        // Turning the gear again swings the latch back open.
        rig.Circle(j.kuggeObject, 0.2f, 0, -400, 60);
        Assert.InRange(Quaternion.Angle(j.sparr.transform.rotation, j.sparrlocked.transform.rotation), 10f, 45f);
    }
}
