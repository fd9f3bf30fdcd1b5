using UnityEngine;
using Xunit;

// Puzzles, part 3 (issue 8, jobs 1-12): name wheels, notes tune, chests and doors, gravity box,
// pyramid table, pendulum pipes, pipe tutorial, rotating tables, star buttons and stairs.
public class PuzzleTests3
{
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject { name = name };
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    static AudioClip Clip(float length = 2) => new AudioClip { length = length };

    // A PlayThisSound with its own source and clip, as the rooms give every sounding object.
    static PlayThisSound Sound(GameObject go)
    {
        var s = go.AddComponent<PlayThisSound>();
        s.mySource = go.AddComponent<AudioSource>();
        s.mySoundToPlay = Clip();
        return s;
    }

    static int Played(GameObject go) => go.GetComponent<AudioSource>().played.Count;

    static GameObject Collided(GameObject go) { go.AddComponent<BoxCollider>(); return go; }

    // The item slot of a puzzle: CameraScript calls completed() when the awaited item is dropped on it.
    static WaitingForItem Slot(int id, GameObject parent, GameObject big = null)
    {
        var go = Collided(Obj("slot " + id));
        go.AddComponent<MeshRenderer>();
        var w = go.AddComponent<WaitingForItem>();
        w.myPuzzleID = id;
        w.doSomethingWhenDone = true;
        w.parentObject = parent;
        w.bigGameObject = big;
        return w;
    }

    static bool Shown(Component c) => c.GetComponent<MeshRenderer>().enabled;

    static float Angle(GameObject go) => Quaternion.Angle(Quaternion.identity, go.transform.rotation);

    static bool Done(int id) => PlayerPrefs.GetInt("ThisGameIsDone_ID_" + id) == 1;

    static void Saved(int id) => PlayerPrefs.SetInt("ThisGameIsDone_ID_" + id, 1);

    // Job 3: the room-2 chest (slot 210).
    static OpenChestRoom2 Chest(out WaitingForItem slot)
    {
        var chest = Obj("chest");
        var open = chest.AddComponent<OpenChestRoom2>();
        open.chestLock = Obj("lock");
        open.mover = Obj("mover");
        open.myAudioSource = chest.AddComponent<AudioSource>();
        open.myClip = Clip();
        slot = Slot(210, chest);
        Host.Frame();
        return open;
    }

    [Fact]
    public void ChestOfRoom2_KeyTurnsLockAndShowsMover()
    {
        Host.NewWorld("Room_2");
        var open = Chest(out var slot);
        Assert.False(open.mover.activeSelf);
        Assert.False(Shown(slot));

        slot.completed();
        Assert.True(Shown(slot));
        Assert.True(Done(210));
        Assert.Single(open.myAudioSource.played);
        Host.Run(3f);
        Assert.False(open.mover.activeSelf);
        Host.Run(0.5f);
        Assert.True(open.mover.activeSelf);
        Assert.InRange(open.chestLock.transform.eulerAngles.x, 65f, 65.5f);

        // Reload: the saved slot shows the key and sets the lock 35 degrees open at once.
        Host.NewWorld("Room_2");
        Saved(210);
        open = Chest(out slot);
        Assert.True(Shown(slot));
        Assert.Equal(35f, open.chestLock.transform.eulerAngles.x, 2);
        Assert.Empty(open.myAudioSource.played);
        Assert.Empty(Host.Errors);
    }

    // Job 4: the drawer lock (slot 1902).
    static OpenLadaScript Drawer(out WaitingForItem slot)
    {
        var parent = Obj("drawer parent");
        Sound(parent);
        var lada = parent.AddComponent<OpenLadaScript>();
        lada.lockLada = Obj("lock");
        lada.lada = Collided(Obj("drawer"));
        lada.mySource = parent.GetComponent<AudioSource>();
        slot = Slot(1902, parent);
        Host.Frame();
        return lada;
    }

    [Fact]
    public void Drawer_KeySwingsLockFiftyDegrees()
    {
        Host.NewWorld("Room_19");
        var lada = Drawer(out var slot);
        Assert.False(Shown(slot));
        Assert.True(lada.lada.GetComponent<Collider>().enabled);

        slot.completed();
        Assert.True(Shown(slot));
        Assert.False(slot.GetComponent<Collider>().enabled);
        Assert.False(lada.lada.GetComponent<Collider>().enabled);
        Assert.True(Done(1902));
        Host.Run(5.2f);
        Assert.InRange(lada.lockLada.transform.eulerAngles.x, 309.5f, 310f);

        // Reload: the lock is set 50 degrees open at once, both colliders off, the sound plays.
        Host.NewWorld("Room_19");
        Saved(1902);
        lada = Drawer(out slot);
        Assert.True(Shown(slot));
        Assert.Equal(310f, lada.lockLada.transform.eulerAngles.x, 2);
        Assert.False(lada.lada.GetComponent<Collider>().enabled);
        Assert.False(slot.GetComponent<Collider>().enabled);
        Assert.Single(lada.mySource.played);
        Assert.Empty(Host.Errors);
    }

    // Job 5: the door of room 3 (slot 304).
    static OpenTheDoorRoom3 Door3(out WaitingForItem slot)
    {
        var door = Obj("door");
        Sound(door).mySoundToPlay = Clip(5);
        var open = door.AddComponent<OpenTheDoorRoom3>();
        slot = Slot(304, null, door);
        Host.Frame();
        return open;
    }

    [Fact]
    public void DoorOfRoom3_KeyOpensDoorIntoLevelLoader()
    {
        Host.NewWorld("Room_3");
        var door = Door3(out var slot);
        Assert.Equal("Untagged", door.tag);
        Assert.False(Shown(slot));

        slot.completed();
        Assert.Equal("LevelLoader", door.tag);
        Assert.True(Done(304));
        Assert.True(door.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.6f);
        Assert.InRange(door.transform.eulerAngles.z, 349.6f, 350f);
        Assert.False(door.GetComponent<AudioSource>().isPlaying);

        // Reload: the door starts 10 degrees open and tagged as the way out.
        Host.NewWorld("Room_3");
        Saved(304);
        door = Door3(out slot);
        Assert.True(Shown(slot));
        Assert.Equal("LevelLoader", door.tag);
        Assert.Equal(350f, door.transform.eulerAngles.z, 2);
        Assert.Empty(Host.Errors);
    }

    // Job 6: the gravity box, opened by a gravity beam; the swaying arrow that points at the turner.
    static OpenGravityContainer GravityBox(out TrailerSymbolsScript beam, out GameObject arrow)
    {
        var box = Obj("box");
        var c = box.AddComponent<OpenGravityContainer>();
        c.top = Obj("top");
        c.wall1 = Obj("wall1");
        c.wall2 = Obj("wall2");
        c.wall3 = Obj("wall3");
        c.wall4 = Obj("wall4");
        c.turner = Off(Obj("turner"));
        c.speed = 90;
        c.myPuzzleID = 902;
        beam = Obj("gravity beam", 0, 2, 0).AddComponent<TrailerSymbolsScript>();
        beam.gravityTrailer = true;
        beam.goal = Obj("beam goal", 0, 1, 0);
        beam.parent = box;
        arrow = Obj("arrow");
        arrow.AddComponent<GravityArrow>();
        arrow.AddComponent<RemoveIfGravity>();
        Host.Frame();
        return c;
    }

    [Fact]
    public void GravityBox_BeamOpensBoxAndArrowSways()
    {
        Host.NewWorld("Room_9");
        var box = GravityBox(out var beam, out var arrow);
        Assert.True(box.turner.activeSelf); // item 87 not collected yet
        Assert.True(arrow.activeSelf);

        beam.startBeam(); // as the solved tune or the trail arms start it
        Host.Run(1.05f);
        Assert.True(beam.transform.position == new Vector3(0, 1, 0));
        Assert.Equal(0f, Angle(box.wall1));
        Host.Run(1f);
        Assert.True(beam == null); // destroyed once it handed over to the box
        Host.Run(1.5f);
        Assert.InRange(Angle(box.wall1), 119.9f, 121.6f);
        Assert.InRange(Angle(box.wall4), 119.9f, 121.6f);
        // The arrow turned about x by the integral of 10.1 cos(t) over 3.57 s: 10.1 sin(3.57) = -4.1 degrees.
        Assert.InRange(arrow.transform.eulerAngles.x, 355.5f, 356.2f);

        // Reload after the turner was collected: the box starts open, the turner and the arrow stay away.
        Host.NewWorld("Room_9");
        Saved(902);
        PlayerPrefs.SetInt("Collected_ID_87", 1);
        PlayerPrefs.SetInt("PickedUpGravityTurner", 1);
        box = GravityBox(out beam, out arrow);
        Assert.Equal(120f, Angle(box.wall2), 2);
        Assert.Equal(120f, Angle(box.wall3), 2);
        Assert.False(box.turner.activeSelf);
        Assert.False(arrow.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // Job 7: the pyramid table (slot 801): the slider the player drags along x once unlocked, and
    // the pyramid to pick up.
    static PyramidTableGameParent PyramidTable(out WaitingForItem slot)
    {
        var table = Obj("table");
        var p = table.AddComponent<PyramidTableGameParent>();
        p.slider = RoomRig.Box("slider", "Untagged", new Vector3(0, 1, 3), new Vector3(0.3f, 0.3f, 0.3f));
        var drag = p.slider.AddComponent<IcanBeDragged>();
        drag.IGotClamped = true;
        drag.minPosition = Obj("slider min", -1, 1, 3);
        drag.maxPosition = Obj("slider max", 1, 1, 3);
        p.pyramid = Obj("pyramid");
        slot = Slot(801, table);
        return p;
    }

    [Fact]
    public void PyramidTable_KeyUnlocksSliderAndPyramid()
    {
        PyramidTableGameParent table = null;
        WaitingForItem slot = null;
        var rig = RoomRig.Build("Room_8", 0, r => table = PyramidTable(out slot));
        Assert.Equal("ObjectDummy", table.slider.tag);
        Assert.Equal("Dummy", table.pyramid.tag);
        Assert.False(Shown(slot));
        // Mistake: before the key is in, the slider does not follow a drag.
        rig.Run(0.2f);
        DragTo(rig, table.slider, new Vector3(0.6f, 1, 3));
        Assert.Equal(0f, table.slider.transform.position.x);

        slot.completed();
        Assert.True(Shown(slot));
        Assert.True(Done(801));
        Assert.Equal("Dragable", table.slider.tag);
        Assert.Equal("Collectable", table.pyramid.tag);
        rig.Run(2f); // the key turns a quarter in the lock, then stops
        Assert.InRange(slot.transform.eulerAngles.z, 90f, 91.1f);
        DragTo(rig, table.slider, new Vector3(0.6f, 1, 3));
        Assert.InRange(table.slider.transform.position.x, 0.4f, 0.7f);

        // Reload: unlocked at once.
        rig = RoomRig.Build("Room_8", 0, r => { Saved(801); table = PyramidTable(out slot); });
        Assert.True(Shown(slot));
        Assert.Equal("Dragable", table.slider.tag);
        Assert.Equal("Collectable", table.pyramid.tag);
        Assert.Empty(Host.Errors);
    }

    // Job 8: the hinge door of room 10; the player drags the hinge along x (IcanBeDragged with door10,
    // clamped between x 8.3 and 9). The camera starts in front of it.
    static OpenDoorRoom_10 HingeDoor(RoomRig r, out IcanBeDragged hinge)
    {
        r.Controller.startObjectForCamera[0].transform.position = new Vector3(8.7f, 1, -1);
        var parent = Obj("door parent");
        Sound(parent).mySoundToPlay = Clip(5);
        var d = parent.AddComponent<OpenDoorRoom_10>();
        d.door = Collided(Obj("door", 8, 1, 8));
        d.hinge = RoomRig.Box("hinge", "Dragable", new Vector3(9, 1, 2), new Vector3(0.2f, 0.2f, 0.2f));
        d.speed = 10;
        d.myPuzzleID = 1003;
        hinge = d.hinge.AddComponent<IcanBeDragged>();
        hinge.door10 = true;
        hinge.IneedToKnowIfYouLetGo = true;
        hinge.IGotClamped = true;
        hinge.minPosition = Obj("hinge min", 8.3f, 1, 2);
        hinge.maxPosition = Obj("hinge max", 9, 1, 2);
        hinge.myParent = parent;
        return d;
    }

    static void DragTo(RoomRig rig, GameObject go, Vector3 to) =>
        rig.Drag(rig.ScreenPoint(go.transform.position), rig.ScreenPoint(to), 10);

    [Fact]
    public void HingeDoorOfRoom10_HingeDraggedPastMarkOpensDoor()
    {
        OpenDoorRoom_10 d = null;
        IcanBeDragged hinge = null;
        var rig = RoomRig.Build("Room_10", 0, r => d = HingeDoor(r, out hinge));
        rig.Run(0.2f);
        Assert.False(d.door.GetComponent<Collider>().enabled);

        // Mistake: let go short of x 8.55 and nothing happens.
        DragTo(rig, d.hinge, new Vector3(8.7f, 1, 2));
        rig.Run(0.5f);
        Assert.InRange(d.hinge.transform.position.x, 8.6f, 8.9f);
        Assert.False(Done(1003));
        Assert.Equal(0f, Angle(d.door));

        DragTo(rig, d.hinge, new Vector3(8, 1, 2));
        Assert.Equal(8.3f, d.hinge.transform.position.x, 4);
        Assert.True(Done(1003));
        Assert.True(d.GetComponent<AudioSource>().isPlaying);
        Host.Run(1.4f);
        Assert.False(d.door.GetComponent<Collider>().enabled);
        Host.Run(0.2f);
        Assert.InRange(d.door.transform.eulerAngles.z, 344.8f, 345f);
        Assert.True(d.door.GetComponent<Collider>().enabled);
        Assert.False(d.GetComponent<AudioSource>().isPlaying);

        // Reload: door open 15 degrees, hinge snapped to the mark and no longer touchable.
        rig = RoomRig.Build("Room_10", 0, r => { Saved(1003); d = HingeDoor(r, out hinge); });
        Assert.Equal(345f, d.door.transform.eulerAngles.z, 2);
        Assert.True(d.door.GetComponent<Collider>().enabled);
        Assert.True(hinge.transform.position == new Vector3(8.55f, 1, 2));
        Assert.False(hinge.GetComponent<Collider>().enabled);
        DragTo(rig, d.hinge, new Vector3(9, 1, 2));
        Assert.True(hinge.transform.position == new Vector3(8.55f, 1, 2));
        Assert.Empty(Host.Errors);
    }

    // A push button (ButtonPressScriptAnimation) the player taps; at the bottom of its travel it
    // sends pressedAButton(id) to boss.
    static ButtonPressScriptAnimation Button(GameObject boss, int id, Vector3 at, bool tonGame = false)
    {
        var b = RoomRig.Box("button " + id, "Interactable", at, new Vector3(0.3f, 0.3f, 0.1f)).AddComponent<ButtonPressScriptAnimation>();
        b.z_axis = true;
        b.pressDistance = 0.02f;
        b.movingSpeed = 0.5f;
        b.Boss = boss;
        b.ID = id;
        b.tonGame = tonGame;
        return b;
    }

    static void Press(RoomRig rig, Component button, float wait = 0.3f)
    {
        rig.Tap(button.transform.position);
        rig.Run(wait);
    }

    // Job 1: seven letter wheels (start letters in startAt), each turned by its own button.
    static NameSpinningGameScript[] NameWheels(RoomRig r, int[] startAt, out NameSpinninParent parent, out ButtonPressScriptAnimation[] buttons)
    {
        parent = Obj("wheels").AddComponent<NameSpinninParent>();
        parent.myPuzzleID = 901;
        parent.pyramid = Collided(Obj("pyramid"));
        var piece = Obj("piece").AddComponent<FoldPyramidPiece>();
        piece.limit = 90;
        piece.speed = 30;
        parent.pyramid.AddComponent<PyramidFolderParent>().pieces = new[] { piece.gameObject };
        var wheels = new NameSpinningGameScript[7];
        buttons = new ButtonPressScriptAnimation[7];
        for (int i = 0; i < 7; i++)
        {
            var w = wheels[i] = Obj("wheel " + (i + 1)).AddComponent<NameSpinningGameScript>();
            w.id = i + 1;
            w.startindex = startAt[i];
            w.parent = parent.gameObject;
            buttons[i] = Button(w.gameObject, i + 1, new Vector3(-1.5f + 0.5f * i, 1, 4));
        }
        parent.w1 = wheels[0].gameObject; parent.w2 = wheels[1].gameObject; parent.w3 = wheels[2].gameObject;
        parent.w4 = wheels[3].gameObject; parent.w5 = wheels[4].gameObject; parent.w6 = wheels[5].gameObject;
        parent.w7 = wheels[6].gameObject;
        return wheels;
    }

    [Fact]
    public void NameWheels_SpellingApophisFoldsPyramid()
    {
        NameSpinninParent parent = null;
        ButtonPressScriptAnimation[] b = null;
        NameSpinningGameScript[] w = null;
        var rig = RoomRig.Build("Room_9", 0, r => w = NameWheels(r, new[] { 9, 10, 11, 1, 0, 1, 3 }, out parent, out b));
        rig.Run(0.2f);
        Assert.Equal("Y", w[6].currentString);

        // A second tap while the wheel still turns is dropped: one letter per turn.
        rig.Tap(b[6].transform.position);
        rig.Run(0.05f);
        Press(rig, b[6]);
        Assert.Equal(4, w[6].currentIndex);
        Assert.Equal(30f, w[6].transform.eulerAngles.z, 2);
        // Mistake: wheel 1 turned off its S; the lock stays shut until it comes round again.
        Press(rig, b[0]);
        Press(rig, b[6]);
        Assert.Equal(5, w[6].currentIndex);
        Assert.Equal("I", w[0].currentString);
        Assert.False(Done(901));
        Assert.True(parent.pyramid.GetComponent<Collider>().enabled);
        for (int i = 0; i < 10; i++) Press(rig, b[0]);
        Assert.Equal("I probably need something to solve this one", rig.Monolog.myText.text); // over 18 turns without note 11
        Press(rig, b[0]);
        Assert.Equal("S", w[0].currentString);
        Assert.True(Done(901));
        Assert.False(parent.pyramid.GetComponent<Collider>().enabled);
        rig.Run(2f);
        Assert.InRange(Angle(parent.pyramid.GetComponent<PyramidFolderParent>().pieces[0]), 90f, 91.1f);
        Press(rig, b[6]); // the wheels are stopped
        Assert.Equal(5, w[6].currentIndex);

        // Reload: the pyramid starts folding open and the wheels stay stopped.
        rig = RoomRig.Build("Room_9", 0, r => { Saved(901); w = NameWheels(r, new[] { 0, 0, 0, 0, 0, 0, 0 }, out parent, out b); });
        Assert.False(parent.pyramid.GetComponent<Collider>().enabled);
        Press(rig, b[3]);
        Assert.Equal(0, w[3].currentIndex);
        rig.Run(3f);
        Assert.InRange(Angle(parent.pyramid.GetComponent<PyramidFolderParent>().pieces[0]), 90f, 91.1f);
        Assert.Empty(Host.Errors);
    }
    // Job 2: four sliding notes, their buttons 1-4, the play button 5 and six symbol beams.
    static NotScript Notes(int[] correct, out ButtonPressScriptAnimation[] b, out NotPositionScript[] n, out TrailerSymbolsScript[] st)
    {
        var ns = Obj("notes").AddComponent<NotScript>();
        ns.myPuzzleID = 902;
        ns.theCorrectSequence = correct;
        ns.speed = 5;
        ns.pussel = Obj("puzzle", 0, 2, 6);
        var tracer = Obj("tracer", -1, 2, 5);
        Sound(tracer);
        ns.trailerObject = Host.MakePrefab(tracer);
        n = new NotPositionScript[4];
        b = new ButtonPressScriptAnimation[5];
        for (int i = 0; i < 4; i++)
        {
            var note = Obj("note " + (i + 1), -0.6f + 0.4f * i, 2, 5);
            n[i] = note.AddComponent<NotPositionScript>();
            n[i].myPos = 1;
            n[i].source = Sound(note).mySource;
            b[i] = Button(ns.gameObject, i + 1, new Vector3(-1 + 0.5f * i, 1, 4), true);
        }
        b[4] = Button(ns.gameObject, 5, new Vector3(1.2f, 1, 4), true);
        ns.not1 = n[0].gameObject; ns.not2 = n[1].gameObject; ns.not3 = n[2].gameObject; ns.not4 = n[3].gameObject;
        st = new TrailerSymbolsScript[6];
        for (int i = 0; i < 6; i++)
        {
            st[i] = Obj("symbol " + i, i, 3, 7).AddComponent<TrailerSymbolsScript>();
            st[i].goal = Obj("symbol goal " + i, i, 2, 7);
        }
        st[0].gotsound = true;
        Sound(st[0].gameObject);
        ns.st1 = st[0].gameObject; ns.st2 = st[1].gameObject; ns.st3 = st[2].gameObject;
        ns.st4 = st[3].gameObject; ns.st5 = st[4].gameObject; ns.st6 = st[5].gameObject;
        return ns;
    }

    [Fact]
    public void NotesTune_RightHeightsStartTheBeams()
    {
        ButtonPressScriptAnimation[] b = null;
        NotPositionScript[] n = null;
        TrailerSymbolsScript[] st = null;
        var rig = RoomRig.Build("Room_9", 0, r => Notes(new[] { 2, 1, 3, 1 }, out b, out n, out st));
        rig.Run(0.2f);

        // Mistake: play with every note high; the tracer sounds each note (pitch 0.9), a note tap
        // meanwhile is ignored, nothing is solved.
        Press(rig, b[4], 0.1f);
        Press(rig, b[0], 2f);
        Assert.Equal(1, n[0].myPos);
        Assert.Equal(0.9f, n[0].source.pitch, 4);
        Assert.Single(n[3].source.played);
        Assert.False(Done(902));
        Press(rig, b[0], 0.6f);
        Assert.Equal(2, n[0].myPos);
        Assert.Equal(1.6f, n[0].transform.position.y, 4);
        Press(rig, b[4], 2f);
        Assert.False(Done(902));

        // Note 3 down twice, then play: solved at once; the beams start when the tracer is through.
        Press(rig, b[2], 0.6f);
        Press(rig, b[2], 0.6f);
        Assert.Equal(3, n[2].myPos);
        Assert.Equal(1.2f, n[2].transform.position.y, 4);
        Press(rig, b[4], 0.1f);
        Assert.True(Done(902));
        Assert.Equal("I probably need something to solve this one", rig.Monolog.myText.text); // third run without note 9
        Assert.Equal(3f, st[0].transform.position.y);
        rig.Run(2f);
        Assert.Equal(0.7f, n[2].source.pitch, 4);
        Assert.Single(st[0].GetComponent<AudioSource>().played);
        Assert.InRange(st[0].transform.position.y, 2.05f, 2.99f);
        rig.Run(1f);
        Assert.True(st[5].transform.position == new Vector3(5, 2.05f, 7));
        Press(rig, b[3], 0.6f); // solved: taps change nothing
        Assert.Equal(1, n[3].myPos);

        // Reload: room 9 starts at its third start point, the beams run to their goals at once
        // (silently) and the notes stay put.
        rig = RoomRig.Build("Room_9", 0, r =>
        {
            Saved(902);
            r.AddStart(new Vector3(5, 1, 0), Vector3.zero);
            r.AddStart(new Vector3(0, 1, -1), Vector3.zero);
            Notes(new[] { 2, 1, 3, 1 }, out b, out n, out st);
        });
        Assert.True(rig.Cam.transform.position == new Vector3(0, 1, -1));
        Press(rig, b[0], 1.2f);
        Assert.Equal(1, n[0].myPos);
        Assert.True(st[2].transform.position == new Vector3(2, 2.05f, 7));
        Assert.Empty(st[0].GetComponent<AudioSource>().played);
        Assert.Empty(Host.Errors);
    }
    // Job 9: three lines of pipes (15, 16, 27) under the pendulum pillars. Pipe 0 of each line and
    // pipe 1 of the right line stand in reach; the others are aligned (status 0).
    static PendlingControlParent PendulumPipes(out rotateMyOnPressPillar[] tap, out PillarGameParent pillars)
    {
        var control = Collided(Obj("pipe control", 0, 1, -5));
        Sound(control);
        var c = control.AddComponent<PendlingControlParent>();
        c.myPuzzleID = 903;
        c.greenMiddle = Obj("green");
        c.redMiddle = Obj("red");
        var pp = Collided(Obj("pillars", 0, 3, -5));
        pillars = pp.AddComponent<PillarGameParent>();
        pillars.dt = 2;
        pillars.pillar1Animation = pp.AddComponent<Animation>();
        pillars.pillar2Animation = Obj("pillar2").AddComponent<Animation>();
        pillars.pillar3Animation = Obj("pillar3").AddComponent<Animation>();
        pillars.pillar1AnimationClip = new AnimationClip { length = 3 };
        pillars.pillar2AnimationClip = new AnimationClip { length = 3 };
        pillars.pillar3AnimationClip = new AnimationClip { length = 3 };
        pillars.leftlocked = Obj("left locked"); pillars.right1locked = Obj("right1 locked"); pillars.right2locked = Obj("right2 locked");
        pillars.leftopen = Obj("left open"); pillars.right1open = Obj("right1 open"); pillars.right2open = Obj("right2 open");
        pillars.pendelAudio = Obj("pendulum sound");
        Sound(pillars.pendelAudio);
        c.pendlingsParent = pp;
        tap = new rotateMyOnPressPillar[4];
        var lines = new GameObject[3][];
        int[] sizes = { 15, 16, 27 }, startStatus = { -1, -2, -1 };
        for (int l = 0; l < 3; l++)
        {
            lines[l] = new GameObject[sizes[l]];
            for (int i = 0; i < sizes[l]; i++)
            {
                bool inReach = i == 0 || (l == 2 && i == 1);
                var go = inReach ? RoomRig.Box("pipe " + l + "/" + i, "Interactable", new Vector3(-1 + l + 0.5f * i, 1, 4), new Vector3(0.3f, 0.3f, 0.3f)) : Obj("pipe");
                var r = go.AddComponent<rotateMyOnPressPillar>();
                r.lineID = l + 1;
                r.pipeID = i;
                r.parent = control;
                r.straight = l != 1;
                r.status = i == 0 ? startStatus[l] : 0;
                if (inReach) tap[l + i] = r;
                lines[l][i] = go;
            }
        }
        c.leftLineObjects = lines[0];
        c.midLineObjects = lines[1];
        c.rightLineObjects = lines[2];
        return c;
    }

    [Fact]
    public void PendulumPillarPipes_AllLinesJoinedStopThePillars()
    {
        PendlingControlParent c = null;
        rotateMyOnPressPillar[] p = null;
        PillarGameParent pillars = null;
        var rig = RoomRig.Build("Room_9", 0, r => c = PendulumPipes(out p, out pillars));
        rig.Run(0.2f);
        Assert.True(pillars.pillar1Animation.isPlaying);
        Assert.False(c.GetComponent<Collider>().enabled);
        Assert.False(c.greenMiddle.activeSelf);

        Press(rig, p[0], 0.4f);
        Assert.Equal(90f, p[0].transform.eulerAngles.y, 2);
        Press(rig, p[1], 0.4f);
        Press(rig, p[1], 0.4f);
        // Mistake: the aligned right pipe 1 turned away; the right line is then one short.
        Press(rig, p[3], 0.4f);
        Press(rig, p[2], 0.4f);
        Assert.False(Done(903));
        Assert.False(c.greenMiddle.activeSelf);
        int swings = Played(pillars.pendelAudio);
        Assert.True(swings >= 1);

        Press(rig, p[3], 0.4f);
        Assert.True(Done(903));
        Assert.True(c.greenMiddle.activeSelf);
        Assert.False(c.redMiddle.activeSelf);
        Assert.True(c.GetComponent<Collider>().enabled);
        Assert.False(pillars.GetComponent<Collider>().enabled);
        Assert.True(pillars.leftlocked.activeSelf && pillars.right2locked.activeSelf);
        Assert.False(pillars.leftopen.activeSelf || pillars.right1open.activeSelf);
        rig.Run(4f); // the pillars come to rest and fall silent
        Assert.False(pillars.pillar1Animation.isPlaying);
        Assert.Equal(swings, Played(pillars.pendelAudio));

        // Reload: 0.2 s in, the pillars stop locked and the middle is open to walk on.
        rig = RoomRig.Build("Room_9", 0, r => { Saved(903); c = PendulumPipes(out p, out pillars); });
        Assert.True(c.GetComponent<Collider>().enabled);
        Assert.False(pillars.right1locked.activeSelf);
        rig.Run(0.3f);
        Assert.True(pillars.right1locked.activeSelf);
        Assert.False(pillars.right2open.activeSelf);
        Assert.False(pillars.GetComponent<Collider>().enabled);
        Assert.Empty(Host.Errors);
    }
    // One finger circling a screen point counter-clockwise from above it (a spin of a Rotatable).
    static void Spin(RoomRig rig, Vector3 pivot, float radius, float turns, int steps)
    {
        var c = rig.ScreenPoint(pivot);
        for (int i = 0; i <= steps; i++)
        {
            double a = turns * 2 * System.Math.PI * i / steps;
            Host.Touch(0, c + new Vector2(-(float)System.Math.Sin(a), (float)System.Math.Cos(a)) * radius);
            Host.Frame();
        }
        Host.Release(0);
        Host.Frame();
    }

    // Job 10: the pipe tutorial of the first room: the pipe slot (100), the spinner that opens the
    // panel, the handle to pull down (clamped y 1.5..2), the plank and the two arrows.
    static PipeTutorialParent PipeTutorial(RoomRig r, out WaitingForItem slot, out GameObject lockPump)
    {
        r.AddStart(new Vector3(0, 1, -2), Vector3.zero);
        var t = Obj("tutorial").AddComponent<PipeTutorialParent>();
        t.moveToThis = Obj("after tutorial", 0, 1.5f, -1);
        t.planka = Collided(Obj("plank", 0, 0, 6));
        t.snurra = RoomRig.Box("spinner", "Rotatable", new Vector3(0.5f, 1, 3));
        t.snurra.GetComponent<Collider>().enabled = false;
        t.snurra.AddComponent<IcanRotate>().axisToRotate = 2;
        t.snurra.GetComponent<IcanRotate>().yx = true;
        var spin = t.snurra.AddComponent<RotateTutorial>();
        spin.parent = t.gameObject;
        spin.lockPump = lockPump = Obj("panel lock");
        t.tutRotArrow = Off(Obj("spin arrow", 0.5f, 1.6f, 3));
        var ra = t.tutRotArrow.AddComponent<TutorialArrow>();
        ra.rotArrow = true;
        ra.rotArrowCenter = t.snurra;
        t.straigthArrow = Off(Obj("pull arrow", -1, 2.2f, 3));
        var sa = t.straigthArrow.AddComponent<TutorialArrow>();
        sa.stragithArrow = true;
        sa.straightGoal = Obj("pull arrow goal", -1, 2.1f, 3);
        t.handle = RoomRig.Box("handle", "Dragable", new Vector3(-1, 2, 3), new Vector3(0.3f, 0.3f, 0.3f));
        var h = t.handle.AddComponent<IcanBeDragged>();
        h.direction = 1;
        h.IGotClamped = true;
        h.minPosition = Obj("handle min", -1, 1.5f, 3);
        h.maxPosition = Obj("handle max", -1, 2, 3);
        slot = Slot(100, t.gameObject);
        return t;
    }

    [Fact]
    public void PipeTutorial_PipeSpinnerAndHandleLowerThePlank()
    {
        PipeTutorialParent t = null;
        WaitingForItem slot = null;
        GameObject lockPump = null;
        var rig = RoomRig.Build("First_Scene", 0, r => t = PipeTutorial(r, out slot, out lockPump));
        rig.Run(0.2f);
        Assert.False(Shown(slot));

        slot.completed(); // the pipe dropped on its slot
        rig.Run(0.2f);
        Assert.True(Shown(slot));
        Assert.True(t.snurra.GetComponent<Collider>().enabled);
        Assert.True(t.tutRotArrow.activeSelf);
        Assert.Equal("Tutorial: Rotate the handle to open the control panel", rig.Monolog.topTextText.text);

        // Three turns of the spinner turn the panel lock; once it rests, the pull arrow shows.
        Spin(rig, t.snurra.transform.position, 60, 3, 90);
        rig.Run(0.1f);
        Assert.InRange(Angle(lockPump), 80f, 95f);
        Assert.False(t.tutRotArrow.activeSelf);
        Assert.True(t.straigthArrow.activeSelf);
        Assert.Equal("Tutorial: Pull down the lever", rig.Monolog.topTextText.text);

        // Mistake: the handle let go above 1.65 does nothing.
        DragTo(rig, t.handle, new Vector3(-1, 1.72f, 3));
        rig.Run(0.5f);
        Assert.InRange(t.handle.transform.position.y, 1.66f, 1.8f);
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialDone"));
        Assert.True(rig.Cam.transform.position == new Vector3(0, 1, 0));

        DragTo(rig, t.handle, new Vector3(-1, 1.3f, 3));
        rig.Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialDone"));
        Assert.Equal(1, PlayerPrefs.GetInt("SaveInstance_StartPosition"));
        Assert.Equal(1, PlayerPrefs.GetInt("WhatPosition"));
        Assert.False(t.straigthArrow.activeSelf);
        Assert.Equal("", rig.Monolog.topTextText.text);
        rig.Run(9f);
        Assert.True(Vector3.Distance(rig.Cam.transform.position, t.moveToThis.transform.position) < 0.05f);
        Assert.InRange(t.planka.transform.eulerAngles.z, 90f, 90.2f);
        Assert.False(t.planka.GetComponent<Collider>().enabled);

        // Reload: the camera starts at the second start point, the plank lies across and the handle is dead.
        rig = RoomRig.Build("First_Scene", 0, r =>
        {
            PlayerPrefs.SetInt("TutorialDone", 1);
            PlayerPrefs.SetInt("WhatPosition", 1);
            Saved(100);
            t = PipeTutorial(r, out slot, out lockPump);
        });
        Assert.True(rig.Cam.transform.position == new Vector3(0, 1, -2));
        Assert.True(Shown(slot));
        Assert.Equal(90f, t.planka.transform.eulerAngles.z, 2);
        Assert.False(t.planka.GetComponent<Collider>().enabled);
        Assert.False(t.straigthArrow.activeSelf);
        Assert.False(t.enabled);
        rig.Run(0.5f);
        DragTo(rig, t.handle, new Vector3(-1, 1.3f, 3));
        rig.Run(1f);
        Assert.True(rig.Cam.transform.position == new Vector3(0, 1, -2));
        Assert.Empty(Host.Errors);
    }
    // Job 11: two tables of five discs (ids in slot order), pivots between neighbours, buttons.
    static RotatingTableScript Table(string name, float x0, int[] ids)
    {
        var t = Obj(name).AddComponent<RotatingTableScript>();
        t.rotateSpeed = 10;
        var d = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            d[i] = Obj(name + " disc " + ids[i], x0 + 0.4f * i, 0.5f, 4);
            d[i].AddComponent<PlattaScript>().id = ids[i];
        }
        t.skiva1 = d[0]; t.skiva2 = d[1]; t.skiva3 = d[2]; t.skiva4 = d[3]; t.skiva5 = d[4];
        t.rot1 = Obj("rot1", x0 + 0.2f, 0.5f, 4); t.rot2 = Obj("rot2", x0 + 0.6f, 0.5f, 4);
        t.rot3 = Obj("rot3", x0 + 1f, 0.5f, 4); t.rot4 = Obj("rot4", x0 + 1.4f, 0.5f, 4);
        return t;
    }

    static RotatingTableScript Tables(out RotatingTableScript left, out ButtonPressScriptAnimation[] b)
    {
        var right = Table("right", 0.2f, new[] { 5, 1, 2, 3, 4 });
        right.right = right.superParent = true;
        right.myPuzzleID = 1201;
        right.galler = Obj("gate");
        Sound(right.galler).mySoundToPlay = Clip(10);
        right.movetoThis = Obj("gate view", 0, 1.2f, 1);
        left = Table("left", -2, new[] { 1, 5, 4, 3, 2 });
        left.left = true;
        left.rightTable = right.gameObject;
        b = new[] { Button(right.gameObject, 1, new Vector3(0.6f, 1, 4)), Button(left.gameObject, 1, new Vector3(-0.6f, 1, 4)),
            Button(left.gameObject, 2, new Vector3(-1f, 1, 4)) };
        return right;
    }

    [Fact]
    public void RotatingTables_BothInOrderOpenTheGate()
    {
        RotatingTableScript right = null, left = null;
        ButtonPressScriptAnimation[] b = null;
        var rig = RoomRig.Build("Room_12", 0, r => right = Tables(out left, out b));
        rig.Run(0.2f);

        Press(rig, b[0], 2f); // right table: discs 5 and 1 change places
        Assert.Equal(0.6f, right.skiva1.transform.position.x, 3);
        Assert.Equal(0.2f, right.skiva2.transform.position.x, 3);
        Assert.False(Done(1201));

        // Mistake: a wrong swap on the left (a press meanwhile is ignored) leaves the gate shut.
        Press(rig, b[2], 0.1f);
        Press(rig, b[1], 2f);
        Assert.Equal(-1.6f, left.skiva3.transform.position.x, 3);
        Assert.Equal(-2f, left.skiva1.transform.position.x, 3);
        Assert.False(Done(1201));

        Press(rig, b[2], 2f);
        Press(rig, b[1], 2f);
        Assert.True(Done(1201));
        Assert.True(right.galler.GetComponent<AudioSource>().isPlaying);
        rig.Run(4.5f);
        Assert.True(Vector3.Distance(rig.Cam.transform.position, right.movetoThis.transform.position) < 0.05f);
        Assert.InRange(right.galler.transform.eulerAngles.z, 271.6f, 272.1f);
        Assert.False(right.galler.GetComponent<AudioSource>().isPlaying);
        Press(rig, b[0], 2f); // solved: the right table no longer turns
        Assert.Equal(0.6f, right.skiva1.transform.position.x, 3);

        // Reload: the gate starts open.
        rig = RoomRig.Build("Room_12", 0, r => { Saved(1201); right = Tables(out left, out b); });
        Assert.Equal(272f, right.galler.transform.eulerAngles.z, 2);
        Press(rig, b[0], 2f);
        Assert.Equal(0.2f, right.skiva1.transform.position.x, 3);
        Assert.Empty(Host.Errors);
    }
    // Job 12: room 10's star board: eight lights (the seven of the solution and light 2), the pins
    // raised by a button once the wheel turns, the board slot (1001), stairs and room 10's movers.
    static StarGamePuzzle Stars(RoomRig r, out RedLightScriptSprite[] lights, out ButtonPressScriptAnimation pinButton, out WaitingForItem slot)
    {
        for (int i = 0; i < 8; i++) r.Mover(i, new Vector3(i, 1, -6), new Vector3(i, 1, -5), Vector3.zero);
        var star = Obj("star board").AddComponent<StarGamePuzzle>();
        star.myPuzzleID = 1002;
        var pins = new GameObject[8];
        for (int i = 0; i < 4; i++)
        {
            pins[i] = Obj("pin " + i, 2 + 0.2f * i, 0, 6);
            pins[i + 4] = Obj("pin goal " + i, 2 + 0.2f * i, 0.3f, 6);
        }
        star.pinne = pins[0]; star.pinne1 = pins[1]; star.pinne2 = pins[2]; star.pinne3 = pins[3];
        star.pinnePos = pins[4]; star.pinne1Pos = pins[5]; star.pinne2Pos = pins[6]; star.pinne3Pos = pins[7];
        star.tavla = Obj("board");
        star.rays = Off(Obj("rays"));
        star.shadows = Off(Obj("shadows"));
        star.stairs = Obj("stairs", 3, 0, 8);
        star.stairsGoal = Obj("stairs goal", 3, 0.4f, 8);
        star.audioParent = Obj("stairs sound");
        Sound(star.audioParent);
        star.moveCameraToThis = Obj("stairs view", 1, 1.5f, 2);
        var lightSound = Obj("light sound");
        Sound(lightSound).mySoundToPlay = Clip(0.02f);
        int[] ids = { 1, 5, 10, 15, 16, 23, 24, 2 };
        lights = new RedLightScriptSprite[8];
        for (int i = 0; i < 8; i++)
        {
            var go = RoomRig.Box("light " + ids[i], "Interactable", new Vector3(-1.4f + 0.4f * i, 1, 4), new Vector3(0.3f, 0.3f, 0.1f));
            go.AddComponent<MeshRenderer>().enabled = false;
            lights[i] = go.AddComponent<RedLightScriptSprite>();
            lights[i].myID = ids[i];
            lights[i].parent = star.gameObject;
            lights[i].soundSourceParent = lightSound;
        }
        pinButton = Button(star.gameObject, 1, new Vector3(1.5f, 0.5f, 4));
        slot = Slot(1001, star.gameObject);
        return star;
    }

    [Fact]
    public void StarButtonsAndStairs_SevenStarsRaiseTheStairs()
    {
        StarGamePuzzle star = null;
        RedLightScriptSprite[] lights = null;
        ButtonPressScriptAnimation pins = null;
        WaitingForItem slot = null;
        var rig = RoomRig.Build("Room_10", 10, r => star = Stars(r, out lights, out pins, out slot));
        rig.Run(0.2f);
        Assert.False(rig.Movers.movers[3].activeSelf);

        // Mistake: the pin button does nothing until the wheel is turned.
        Press(rig, pins, 1f);
        Assert.Equal(0f, star.pinne.transform.position.y);
        star.justActivatedTheWheel(); // as the turning wheel reports
        Press(rig, pins, 2.5f);
        Assert.True(star.pinne3.transform.position == star.pinne3Pos.transform.position);
        Assert.False(star.rays.activeSelf);
        slot.completed(); // the star map dropped on the board
        Assert.True(star.shadows.activeSelf);
        Assert.True(star.rays.activeSelf);

        // Mistake: light 2 with the seven keeps the stairs shut until it is put out again.
        rig.Tap(lights[7].transform.position);
        for (int i = 0; i < 7; i++) rig.Tap(lights[i].transform.position);
        Assert.True(lights[6].GetComponent<MeshRenderer>().enabled);
        Assert.Equal(8, Played(lights[0].soundSourceParent));
        Assert.False(Done(1002));
        rig.Tap(lights[7].transform.position);
        Assert.False(lights[7].GetComponent<MeshRenderer>().enabled);
        Assert.True(Done(1002));
        Assert.True(rig.Movers.movers[3].activeSelf);
        rig.Run(0.5f);
        Assert.Single(star.audioParent.GetComponent<AudioSource>().played);
        Assert.InRange(star.stairs.transform.position.y, 0.05f, 0.2f);
        rig.Run(2f);
        Assert.True(star.stairs.transform.position == star.stairsGoal.transform.position);
        Assert.True(Vector3.Distance(rig.Cam.transform.position, star.moveCameraToThis.transform.position) < 0.05f);

        // Reload: stairs, pins, rays and shadows set at once; the way up is open.
        rig = RoomRig.Build("Room_10", 10, r => { Saved(1002); Saved(1001); star = Stars(r, out lights, out pins, out slot); });
        Assert.True(rig.Movers.movers[3].activeSelf);
        rig.Run(0.1f);
        Assert.True(star.stairs.transform.position == star.stairsGoal.transform.position);
        Assert.True(star.pinne.transform.position == star.pinnePos.transform.position);
        Assert.True(star.rays.activeSelf && star.shadows.activeSelf);
        Assert.True(Shown(slot));
        Assert.Empty(Host.Errors);
    }
}
