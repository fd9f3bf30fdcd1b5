using UnityEngine;
using Xunit;

// Puzzles, part 2 (issue 7): one test a puzzle job.
public partial class PuzzleTests2
{
    static GameObject Go(string name, Vector3 pos = default(Vector3))
    {
        var go = new GameObject { name = name };
        go.transform.position = pos;
        return go;
    }

    static string Remark() => GameObject.FindGameObjectWithTag("MonologText").GetComponent<UnityEngine.UI.Text>().text;

    static PlayThisSound Sound(GameObject go)
    {
        var s = go.AddComponent<PlayThisSound>();
        s.mySource = go.AddComponent<AudioSource>();
        s.mySoundToPlay = new AudioClip { length = 0.2f };
        s.mySoundToPlay2nd = new AudioClip { length = 0.5f };
        s.myClips = new[] { s.mySoundToPlay, s.mySoundToPlay2nd };
        return s;
    }

    // A room as a returning player finds it (no first-visit intro).
    static RoomRig Room(string scene, System.Action<RoomRig> setup = null) =>
        RoomRig.Build(scene, 0, r => { PlayerPrefs.SetInt("Visited_" + scene, 1); setup?.Invoke(r); });

    static Vector3 P(GameObject g) => g.transform.position;
    static Vector3 P(Component c) => c.transform.position;
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    static void Done(int id) => PlayerPrefs.SetInt("ThisGameIsDone_ID_" + id, 1);
    static bool IsDone(int id) => PlayerPrefs.GetInt("ThisGameIsDone_ID_" + id) == 1;

    static bool Shown(GameObject g) => g.GetComponent<MeshRenderer>().enabled;
    static bool Solid(GameObject g) => g.GetComponent<Collider>().enabled;
    static System.Collections.Generic.List<AudioClip> Played(Component c) => c.GetComponent<AudioSource>().played;
    static System.Collections.Generic.List<AudioClip> Played(GameObject g) => g.GetComponent<AudioSource>().played;

    static GameObject Off(string name, Vector3 pos = default(Vector3)) { var go = Go(name, pos); go.SetActive(false); return go; }

    // A press button: tapped, it moves in and out, then sends pressedAButton(id) to its boss.
    static GameObject PressButton(string name, Vector3 at, GameObject boss, int id = 0)
    {
        var b = RoomRig.Box(name, "Interactable", at, V(0.3f, 0.3f, 0.1f));
        var p = b.AddComponent<ButtonPressScriptAnimation>();
        p.z_axis = true; p.pressDistance = 0.05f; p.movingSpeed = 1; p.Boss = boss; p.ID = id;
        return b;
    }

    // A handle dragged along one axis (0 x, 1 y, 2 z) between two ends.
    static IcanBeDragged Handle(string name, Vector3 at, Vector3 size, int axis, Vector3 min, Vector3 max)
    {
        var d = RoomRig.Box(name, "Dragable", at, size).AddComponent<IcanBeDragged>();
        d.direction = axis; d.IGotClamped = true;
        d.minPosition = Go(name + "Min", min); d.maxPosition = Go(name + "Max", max);
        return d;
    }

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-4f) => Assert.True(Vector3.Distance(expected, actual) < tolerance, $"expected {expected} got {actual}");

    // ---- 14. Click-sequence bridge ----
    KlickerGameScriptParent BuildKlicker()
    {
        var parent = Go("Klicker");
        var k = parent.AddComponent<KlickerGameScriptParent>();
        Sound(parent);
        k.myPuzzleID = 2203;
        k.correctSequence = new[] { 2, 0, 1, 3, 3, 1, 0, 2 };
        (k.bridge = Go("Bridge")).AddComponent<BoxCollider>();
        k.broFinalPosition = Go("BridgeOpen", V(0, 0, 0.5f));
        k.moveToThis = Go("LookHere");
        k.moveToThis.transform.rotation = Quaternion.Euler(0, 90, 0);
        k.pieces = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var p = k.pieces[i] = RoomRig.Box("Piece" + i, "Interactable", V(i - 1.5f, 1, 4), V(0.8f, 0.8f, 0.1f));
            p.AddComponent<SpriteRenderer>().sprite = new Sprite();
            var ki = p.AddComponent<KlickerIndividualGame>();
            ki.ID = i; ki.parent = parent; ki.hintSprite = new Sprite(); ki.wrongSprite = new Sprite();
        }
        Host.Run(0.2f);
        return k;
    }

    [Fact]
    public void ClickSequenceBridge_EightRightClicksOpenTheBridge()
    {
        var rig = Room("Room_22");
        var k = BuildKlicker();
        var source = k.GetComponent<AudioSource>();
        var piece = k.pieces[2].GetComponent<KlickerIndividualGame>();

        // A click plays the click sound (the gap) and marks a right piece with the hint sprite.
        rig.Tap(P(k.pieces[2]));
        Assert.Equal(new[] { k.GetComponent<PlayThisSound>().mySoundToPlay }, source.played);
        Assert.Same(piece.hintSprite, k.pieces[2].GetComponent<SpriteRenderer>().sprite);
        // A wrong click clears the marks and shows this piece as wrong; the sequence starts over.
        rig.Tap(P(k.pieces[3]));
        Assert.Same(k.pieces[3].GetComponent<KlickerIndividualGame>().wrongSprite, k.pieces[3].GetComponent<SpriteRenderer>().sprite);
        Assert.NotSame(piece.hintSprite, k.pieces[2].GetComponent<SpriteRenderer>().sprite);

        foreach (int id in k.correctSequence) { rig.Tap(P(k.pieces[id])); Host.Run(0.3f); }
        Assert.True(IsDone(2203));
        Assert.False(Solid(k.bridge));
        Assert.Contains(k.GetComponent<PlayThisSound>().mySoundToPlay2nd, source.played);
        Host.Run(1f);
        Assert.Equal(V(0, 0, 0.5f), P(k.bridge));
        Assert.Empty(Host.Errors);

        // Reloaded solved: the bridge lies open at once.
        Room("Room_22", r => Done(2203));
        k = BuildKlicker();
        Assert.Equal(V(0, 0, 0.5f), P(k.bridge));
        Assert.False(Solid(k.bridge));
    }

    // ---- 17. Ball-launch pillar ----
    [Fact]
    public void BallPillar_RedThenBlueThroughMatchingCover()
    {
        var rig = Room("Room_20");
        var bossGo = Go("Pillar");
        bossGo.tag = "BallBoss";
        var boss = bossGo.AddComponent<LitenPelare_BossScript>();
        boss.movingSpeed = 1;
        var ball = Go("Ball");
        ball.AddComponent<Rigidbody>().useGravity = false;
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<BoxCollider>().size = V(0.1f, 0.1f, 0.1f);
        ball.AddComponent<correctBallMovement>();
        boss.ball = Host.MakePrefab(ball);
        boss.ballPositionObject = Go("BallPos");
        boss.ballRaiser = Go("Raiser", V(0, -0.1f, 0));
        boss.ballRaiserStartObject = Go("RaiserStart", V(0, -0.1f, 0));
        boss.ballRaiserEndObject = Go("RaiserEnd");
        (boss.fakeBall = Go("FakeBall")).AddComponent<MeshRenderer>();
        boss.blocker = Go("Blocker", V(1, 0, 0));
        boss.finalBlockerObject = Go("BlockerEnd", V(1, 0.2f, 0));
        boss.ballLauncer = Go("Launcher", V(0, 0, 0.1f));
        boss.ballLauncherEndPosition = Go("LauncherEnd", V(0, 0, 0.05f));
        var button = RoomRig.Box("LaunchButton", "Interactable", V(1, 1, 4), V(0.5f, 0.5f, 0.1f));
        var launcher = button.AddComponent<BallLauncher>();
        launcher.boss = bossGo; launcher.endObject = Go("ButtonEnd", V(1, 1, 4.02f));
        var triangle = RoomRig.Box("Triangle", "Interactable", V(-1, 1, 4), V(0.5f, 0.5f, 0.1f)).AddComponent<LitenPelare_Triangel>();
        // The cover the ball sinks through, in its path along -z.
        var coverGo = Go("Cover", V(0, 0.045f, -0.3f));
        coverGo.tag = "Cover";
        var box = coverGo.AddComponent<BoxCollider>();
        box.size = V(0.2f, 0.02f, 0.05f); box.isTrigger = true;
        var cover = coverGo.AddComponent<CoverScript>();
        rig.Run(0.2f);

        // A tap on a triangle turns it 45 degrees.
        rig.Tap(P(triangle));
        Host.Run(0.2f);
        Assert.Equal(45f, triangle.transform.eulerAngles.y, 2);

        // A launch: the raiser lifts a red ball, hides the display ball and pushes the ball along -z.
        cover.blue = true;
        rig.Tap(P(button));
        Host.Run(0.2f);
        var shot = GameObject.Find("Ball(Clone)");
        Assert.True(shot.GetComponent<correctBallMovement>().redball);
        Assert.Equal(Color.red, shot.GetComponent<Renderer>().material.color);
        Assert.False(boss.fakeBall.activeSelf);
        rig.Tap(P(button)); // a second tap while the ball is out is ignored
        Host.Run(0.6f);
        Assert.Equal(-0.2f, shot.GetComponent<Rigidbody>().velocity.z, 3);
        // Mistake: the red ball sinks through a blue cover; the display ball comes back but the order stays at red.
        Host.Run(2f);
        Assert.False(shot);
        Assert.True(boss.fakeBall.activeSelf);
        Assert.Equal(Color.white, boss.fakeBall.GetComponent<Renderer>().material.color);

        // Through the red cover: the order advances to blue and the next ball is blue.
        cover.blue = false; cover.red = true;
        rig.Tap(P(button));
        Host.Run(3f);
        Assert.Equal(Color.blue, boss.fakeBall.GetComponent<Renderer>().material.color);
        rig.Tap(P(button));
        Host.Run(0.2f);
        Assert.True(GameObject.Find("Ball(Clone)").GetComponent<correctBallMovement>().blueball);
        Assert.Empty(Host.Errors);
    }

    // ---- 19. Sliding-blocker maze ----
    MoveBlockerBossScrpt BuildMaze()
    {
        var go = Go("Maze");
        var m = go.AddComponent<MoveBlockerBossScrpt>();
        m.myPuzzleID = 1601;
        m.stepSizeVertical = 0.06f; m.stepSizeHorizontal = 0.1f; m.speed = 1;
        m.offsetParent = Go("Board");
        m.moverPiece = Go("Mover", V(0, 1.675f, 1.15f));
        var b = new GameObject[6];
        for (int i = 0; i < 6; i++) b[i] = Go("Blocker" + (i + 1), V(0, 1.7f, 1.25f + 0.1f * i));
        m.blocker1 = b[0]; m.blocker2 = b[1]; m.blocker3 = b[2]; m.blocker4 = b[3]; m.blocker5 = b[4]; m.blocker6 = b[5];
        Sound(m.door = Go("Door"));
        m.green = Go("Green"); m.red = Go("Red");
        // Ten buttons: 0-3 move the piece right/left/up/down, 4-9 slide blockers 1-6.
        mazeButtons = new GameObject[10];
        for (int i = 0; i < 10; i++) mazeButtons[i] = PressButton("MazeButton" + i, V(-1.35f + 0.3f * i, 0.4f, 4), go, i);
        Host.Run(0.2f);
        return m;
    }

    GameObject[] mazeButtons;

    void Press(RoomRig rig, params int[] ids)
    {
        foreach (int id in ids) { rig.Tap(P(mazeButtons[id])); rig.Run(0.25f); }
    }

    static Vector3 Cell(int x, int row) => V(0, 1.675f + 0.06f * (3 - row), 1.15f + 0.1f * x);

    [Fact]
    public void SlidingBlockerMaze_PathOutOpensTheDoor()
    {
        var rig = Room("Room_16");
        var m = BuildMaze();
        Assert.False(m.green.activeSelf);
        // Mistake: down from outside the columns is not a move; the piece stays.
        Press(rig, 3);
        Near(Cell(0, 3), P(m.moverPiece));
        Press(rig, 0, 2, 5, 0, 2, 6, 0, 0, 0, 9, 0, 2);
        Near(Cell(6, 0), P(m.moverPiece));
        Press(rig, 8, 9, 1, 3, 8, 1, 3);
        Assert.Equal("I should be able to solve this one", Remark()); // the 20th press
        Press(rig, 7, 3, 0, 0, 0);
        Assert.True(IsDone(1601));
        Assert.True(m.green.activeSelf);
        Assert.False(m.red.activeSelf);
        Assert.Single(Played(m.door));
        Host.Run(4.5f);
        Assert.InRange(m.door.transform.eulerAngles.y, 120f, 120.51f); // stops on the first frame past 120
        Assert.Empty(Host.Errors);

        // Reloaded solved: the door stands open and presses are ignored.
        rig = Room("Room_16", r => Done(1601));
        m = BuildMaze();
        Assert.Equal(120f, m.door.transform.eulerAngles.y, 3);
        Press(rig, 0);
        Near(Cell(0, 3), P(m.moverPiece));
    }

    [Fact]
    public void SlidingBlockerMaze_Column3KeepsItsGapWhenSlidDownPastTheMover()
    {
        var rig = Room("Room_16");
        var m = BuildMaze();
        // Blockers 1, 3, 2 slide; the piece climbs column 1 to the top row and walks into column 3.
        Press(rig, 4, 6, 5, 0, 2, 2, 2, 0, 0);
        Near(Cell(3, 0), P(m.moverPiece));
        // Blocker 3 slides to just below the piece (rows 1-5, its gap at row 4).
        Press(rig, 6);
        // Back to column 1, down to row 4, blocker 2 out of the way, then right through column 3's gap.
        Press(rig, 1, 1, 3, 3, 3, 3, 5, 0, 0);
        Near(Cell(3, 4), P(m.moverPiece));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SlidingBlockerMaze_Column6StartsClosedAtRow1()
    {
        var rig = Room("Room_16");
        var m = BuildMaze();
        // Along row 1 to column 5; blocker 6 still covers rows 0-1 and 3 of its column.
        Press(rig, 0, 2, 5, 0, 2, 6, 0, 0, 0, 0);
        Near(Cell(5, 1), P(m.moverPiece));
    }

    [Fact]
    public void SlidingBlockerMaze_QuickPressesEndOnTheGrid()
    {
        var rig = Room("Room_16");
        var m = BuildMaze();
        // Right, then up at once while the piece still moves.
        rig.Tap(P(mazeButtons[0])); rig.Tap(P(mazeButtons[2]));
        rig.Run(0.5f);
        Near(Cell(1, 2), P(m.moverPiece));
        // Blocker 2 slides 3 rows down; blocker 3 is pressed before it gets there.
        rig.Tap(P(mazeButtons[5])); rig.Tap(P(mazeButtons[6]));
        rig.Run(0.5f);
        Assert.Equal(1.7f - 3 * 0.06f, m.blocker2.transform.position.y, 4);
    }

    // ---- 13. Click-push ----
    [Fact]
    public void ClickPush_TapPushesTheBodyAndDropsIt()
    {
        var rig = Room("Room_6");
        var body = RoomRig.Box("Crate", "Untagged", V(0, 1, 4), V(0.5f, 0.5f, 0.5f));
        var rb = body.AddComponent<Rigidbody>();
        rb.useGravity = false;
        body.AddComponent<Force>();
        rig.Run(0.2f);
        Assert.Equal(Vector3.zero, rb.velocity);
        rig.Tap(P(body));
        Assert.True(rb.useGravity);
        Assert.True(rb.velocity.z < -11f); // 600 along -forward for one 0.02 s step, mass 1
        Assert.True(rb.velocity.y < 0);
        Assert.True(P(body).z < 4);
        Assert.Empty(Host.Errors);
    }

    // ---- 12. Flower ----
    FlowerParent BuildFlower(out RotateFlower core, out GameObject gem)
    {
        var flower = Go("Flower").AddComponent<FlowerParent>();
        (gem = Go("Gem")).AddComponent<MeshRenderer>();
        var c = Go("Core");
        core = c.AddComponent<RotateFlower>();
        core.core = true; core.coreSpeed = 90; core.bladSpeed = 60; core.objectToGet = gem;
        flower.core = c;
        flower.blads = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var b = flower.blads[i] = Go("Petal" + i);
            var rf = b.AddComponent<RotateFlower>();
            rf.bladSpeed = 60; rf.enabled = false;
        }
        Host.Frame();
        return flower;
    }

    [Fact]
    public void Flower_PerfumeOpensThePetalsAndShowsTheGem()
    {
        Room("Room_8");
        var flower = BuildFlower(out var core, out var gem);
        Assert.False(Shown(gem));
        Assert.False(core.enabled);

        // The perfume slot (WaitingForItem 807) calls placedParfume.
        flower.placedParfume();
        Host.Run(1f);
        var petal = flower.blads[0].transform;
        Assert.True(petal.eulerAngles.x > 50f);
        Assert.False(Shown(gem));
        Host.Run(0.6f); // past 87 degrees: the gem shows and can be picked up; the petals pause
        Assert.True(Shown(gem));
        Assert.Equal("Collectable", gem.tag);
        Host.Run(6f); // back 87 degrees, then still
        var rest = petal.eulerAngles;
        Host.Run(1f);
        Near(rest, petal.eulerAngles);
        Assert.True(rest.x < 3f);
        Assert.Empty(Host.Errors);

        // Reloaded after the flower opened (807 done) with the gem not yet taken: the gem is there.
        Room("Room_8", r => Done(807));
        BuildFlower(out core, out gem);
        Assert.True(Shown(gem));
        Assert.Equal("Collectable", gem.tag);
    }

    // ---- 18. 3x3 sum puzzle ----
    MathBox BuildSums()
    {
        var go = Go("MathBox");
        var box = go.AddComponent<MathBox>();
        Sound(go);
        box.myPuzzleID = 1704;
        box.numbersSprite = new Sprite[9];
        for (int i = 0; i < 9; i++) box.numbersSprite[i] = new Sprite { name = (i + 1).ToString() };
        box.numers_Int = new int[9];
        box.rotateToThis = Go("LookAtRings");
        box.rotateToThis.transform.eulerAngles = V(0, 90, 0);
        var snurra = Go("Rings");
        var ss = snurra.AddComponent<SnurraScript>();
        ss.enabled = false; // the ring puzzle's own scene part is not needed here
        Sound(ss.lucka1 = Go("Hatch1"));
        box.snurra = snurra;
        box.numbers = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            var cell = box.numbers[i] = RoomRig.Box("Cell" + i, "Interactable", V(-0.6f + 0.6f * (i % 3), 1.6f - 0.6f * (i / 3), 4), V(0.5f, 0.5f, 0.1f));
            var n = cell.AddComponent<MathNumber>();
            n.parent = go; n.myPosition = i;
            (n.myChild = Go("Digit" + i)).AddComponent<SpriteRenderer>();
        }
        Host.Run(0.2f);
        return box;
    }

    static string Digit(MathBox box, int i) => box.numbers[i].GetComponent<MathNumber>().myChild.GetComponent<SpriteRenderer>().sprite?.name;

    [Fact]
    public void SumPuzzle_RightSumsOpenTheRingHatch()
    {
        var rig = Room("Room_17");
        var box = BuildSums();
        int[] grid = { 2, 2, 9, 2, 3, 3, 8, 8, 8 };
        for (int i = 0; i < 9; i++)
            for (int t = 0; t < grid[i] - (i == 8 ? 1 : 0); t++) rig.Tap(P(box.numbers[i]));
        Assert.Equal("7", Digit(box, 8));
        Assert.Equal("9", Digit(box, 2));
        Assert.Contains(box.GetComponent<PlayThisSound>().mySoundToPlay, Played(box));
        // Mistake: the last column sums to 19, so nothing opens yet.
        Assert.False(IsDone(1704));
        rig.Tap(P(box.numbers[8]));
        Assert.True(IsDone(1704));
        Assert.Single(Played(box.snurra.GetComponent<SnurraScript>().lucka1));
        rig.Run(2f);
        Assert.Equal(90f, rig.Cam.transform.eulerAngles.y, 0);
        Assert.Empty(Host.Errors);

        // Reloaded solved: taps change no digit.
        rig = Room("Room_17", r => Done(1704));
        box = BuildSums();
        rig.Tap(P(box.numbers[0]));
        Assert.Null(Digit(box, 0));
    }

    // ---- 3. Fishing pond ----
    FiskeDammScript BuildPond(out GameObject handle)
    {
        var pondGo = Go("Pond");
        var pond = pondGo.AddComponent<FiskeDammScript>();
        pond.line = Go("Line"); pond.shining = Go("Shining"); pond.omega = Go("Omega");
        pond.lineSpeed = 1; pond.lineLimit = 2;
        var drag = Handle("Handle", V(0, 1, 4), V(0.3f, 0.3f, 0.1f), 1, V(0, 0.4f, 4), V(0, 1, 4));
        drag.IneedToKnowIfYouLetGo = true; drag.dammGame = true; drag.myParent = pondGo;
        handle = drag.gameObject;
        Host.Run(0.2f);
        return pond;
    }

    [Fact]
    public void FishingPond_PulledLineWithMagnetShowsOmega()
    {
        var rig = Room("Room_7");
        var pond = BuildPond(out var handle);
        Assert.False(pond.omega.activeSelf);
        // The player pulls the handle down and lets go: it springs back and the line reels out and in.
        rig.Drag(rig.ScreenPoint(V(0, 1, 4)), rig.ScreenPoint(V(0, 0.6f, 4)), 10);
        Assert.True(P(handle).y < 0.8f);
        rig.Run(0.5f);
        Assert.Equal(1f, P(handle).y, 3);
        rig.Run(0.8f);
        Assert.True(pond.line.transform.localScale.z > 1.5f);
        // Mistake: without the magnet the line comes back empty.
        rig.Run(2f);
        Assert.Equal(V(1, 1, 1), pond.line.transform.localScale);
        Assert.False(pond.omega.activeSelf);
        Assert.True(pond.shining.activeSelf);

        // With the magnet (slot 701 calls CarryingMagnet) the line at full length brings up omega.
        pond.CarryingMagnet();
        rig.Drag(rig.ScreenPoint(V(0, 1, 4)), rig.ScreenPoint(V(0, 0.6f, 4)), 10);
        rig.Run(2f);
        Assert.True(pond.omega.activeSelf);
        Assert.False(pond.shining.activeSelf);
        Assert.Empty(Host.Errors);

        // Reloaded with the magnet used (701 done) and omega not yet taken: omega waits there.
        Room("Room_7", r => Done(701));
        pond = BuildPond(out handle);
        Assert.True(pond.omega.activeSelf);
        Assert.False(pond.shining.activeSelf);
    }

    // ---- 16. ThirdRoom lasers and lens ----
    LaserParent3rd BuildLasers(out LaserRotater facing)
    {
        var lasers = Go("Lasers").AddComponent<LaserParent3rd>();
        lasers.laserFirst = Go("LaserFirst", V(2, 1, 5));
        lasers.laserSecond = Go("LaserSecond");
        lasers.laserLongLasersUtanLins = Go("LaserLong");
        lasers.lysandeGem = Go("GlowingGem");
        foreach (var l in new[] { lasers.laserFirst, lasers.laserSecond, lasers.laserLongLasersUtanLins, lasers.lysandeGem }) l.SetActive(false);
        lasers.klubbaObject = Go("Club");
        lasers.klubbaObject.AddComponent<IcanRoll>().enabled = false;
        facing = lasers.laserFirst.AddComponent<LaserRotater>();
        facing.y = true;
        return lasers;
    }

    [Fact]
    public void ThirdRoomLasers_GemThenLensLightTheBeams()
    {
        var rig = Room("ThirdRoom");
        var lasers = BuildLasers(out var facing);
        var roll = lasers.klubbaObject.GetComponent<IcanRoll>();
        // Mistake: before the gem (307) is placed, an update changes nothing.
        lasers.updateLenseGame();
        Assert.False(lasers.laserFirst.activeSelf || lasers.laserLongLasersUtanLins.activeSelf || lasers.lysandeGem.activeSelf);

        // Gem placed (slot 307): the gem glows and the long lensless beam shows.
        Done(307);
        lasers.updateLenseGame();
        Assert.True(lasers.lysandeGem.activeSelf);
        Assert.True(lasers.laserLongLasersUtanLins.activeSelf);
        Assert.False(lasers.laserFirst.activeSelf);

        // Lens placed (slot 305): both short beams show, the long one goes, the club's laser is live.
        Done(305);
        lasers.updateLenseGame();
        Assert.True(lasers.laserFirst.activeSelf && lasers.laserSecond.activeSelf);
        Assert.False(lasers.laserLongLasersUtanLins.activeSelf);
        Assert.True(roll.lenseInPlace && roll.laserActive);
        // The beam quad turns about y to face the camera.
        rig.Run(0.6f);
        var n = P(facing) - V(P(rig.Cam).x, 1, P(rig.Cam).z);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.LookRotation(n) * Quaternion.Euler(0, 90, 0), facing.transform.rotation), 1);
        Assert.Empty(Host.Errors);

        // Reloaded with both saved: the room's slot calls the update on load and the same beams show.
        rig = Room("ThirdRoom", r => { Done(307); Done(305); });
        lasers = BuildLasers(out facing);
        var slot = RoomRig.Box("GemSlot", "Untagged", V(0, 1, 3)).AddComponent<WaitingForItem>();
        slot.myPuzzleID = 307;
        slot.bigGameObject = lasers.gameObject;
        rig.Run(0.1f);
        Assert.True(lasers.laserSecond.activeSelf);
        Assert.False(lasers.laserLongLasersUtanLins.activeSelf);
    }

    [Fact]
    public void LensLever_RolledAndLetGoSnapsClicksAndTurnsTheLens()
    {
        GameObject lever = null;
        IcanRoll roll = null;
        var rig = Room("ThirdRoom", r =>
        {
            lever = RoomRig.Box("LensLever", "Rollable", V(0, 1, 4), V(0.4f, 0.4f, 0.4f));
            lever.transform.eulerAngles = V(0, 330, 0);
            roll = lever.AddComponent<IcanRoll>();
            roll.lenseGame = roll.IneedToKnowIfYouLetGo = roll.laserActive = roll.lenseInPlace = true;
            roll.axisToRoll = 1; roll.axisToDragToRollForUpDown = 0;
            roll.lenseLevel3 = Go("Lens");
            roll.lenseLevel3.transform.eulerAngles = V(0, 101, 0);
            roll.lasermirror1 = Go("Mirror1"); roll.lasermirror2 = Go("Mirror2"); roll.biglaser = Go("BigLaser");
            roll.gemGameParent = Off("GemGame").AddComponent<GemGame>();
            roll.gasifikationObject = Off("Gasifier");
            roll.gasifikationObject.AddComponent<GasifikationGame>();
            roll.myAudioSource = lever.AddComponent<AudioSource>();
            roll.myAudioClip = new AudioClip { length = 0.2f };
        });
        rig.Run(0.2f);
        // A sideways swipe rolls the lever about y by more than 67.5 degrees: let go, it snaps a quarter
        // turn on from its start (330 + 90, past 360), clicks, and the lens turns 20 degrees to send the beam on.
        var p = rig.ScreenPoint(P(lever));
        rig.Drag(p, p + new Vector2(450, 0), 10);
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, 330, 0), lever.transform.rotation), 67.5f, 112.5f);
        rig.Run(3f);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, 60, 0), lever.transform.rotation), 1);
        Assert.Equal(new[] { roll.myAudioClip }, Played(lever));
        Assert.Equal(121f, roll.lenseLevel3.transform.eulerAngles.y, 1);
        Assert.True(roll.lasermirror1.activeSelf && roll.gemGameParent.laserIn);
        Assert.Equal(100f, roll.biglaser.transform.localScale.x);
        rig.Run(2f); // at rest: it is driven no further
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, 60, 0), lever.transform.rotation), 1);
        Assert.Empty(Host.Errors);
    }

    // ---- 20. Jammed gear ----
    GameObject BuildJammedGear(out JammedKuggScript leader, out JammedKuggScript partner, out HissRoom12 lift)
    {
        var liftGo = Go("LiftParent");
        lift = liftGo.AddComponent<HissRoom12>();
        lift.hiss = Go("Lift", V(3, 2, 6));
        Sound(lift.hiss).mySoundToPlay = new AudioClip { length = 5 };
        lift.hissEndPosition = Go("LiftDown", V(3, 0, 6));
        partner = Go("Gear2", V(-1, 2, 5)).AddComponent<JammedKuggScript>();
        partner.speed = -30;
        leader = Go("Gear1", V(0, 2, 5)).AddComponent<JammedKuggScript>();
        leader.speed = 30; leader.leader = true; leader.kugg2 = partner.gameObject; leader.hissparent = liftGo;
        var stone = RoomRig.Box("Stone", "Interactable", V(0, 1, 4), V(0.4f, 0.4f, 0.4f));
        stone.AddComponent<stoneScript>().leaderKugg = leader.gameObject;
        Host.Run(0.2f);
        return stone;
    }

    [Fact]
    public void JammedGear_TappingTheStoneFreesGearsAndLowersLift()
    {
        var rig = Room("Room_12");
        var stone = BuildJammedGear(out var leader, out var partner, out var lift);
        // Jammed: the gear only rocks by 3 degrees back and forth.
        rig.Run(1f);
        Assert.InRange(Mathf.DeltaAngle(0, leader.transform.eulerAngles.z), -0.1f, 3.1f);
        Assert.Equal(V(3, 2, 6), P(lift.hiss));

        rig.Tap(P(stone));
        Assert.False(stone.activeSelf);
        Assert.False(leader.jammed || partner.jammed);
        Assert.True(lift.hiss.GetComponent<AudioSource>().isPlaying);
        float z = partner.transform.eulerAngles.z;
        rig.Run(1f);
        Assert.Equal(-30f, Mathf.DeltaAngle(z, partner.transform.eulerAngles.z), 0);
        Near(V(3, 0, 6), P(lift.hiss));
        Assert.False(lift.hiss.GetComponent<AudioSource>().isPlaying); // stopped on arrival
        Assert.Empty(Host.Errors);

        // Reloaded with 1201 done: the stone is gone, the gears turn and the lift goes down by itself.
        Room("Room_12", r => Done(1201));
        stone = BuildJammedGear(out leader, out partner, out lift);
        Assert.False(stone.activeSelf);
        Assert.False(leader.jammed || partner.jammed);
        Host.Run(1.2f);
        Near(V(3, 0, 6), P(lift.hiss));
    }

    // ---- 10. Hammer ----
    // The hammer hangs in the machine, which may stand turned by `turn` degrees about y.
    HammerScript BuildHammer(out GameObject button, float turn = 0, float downEmpty = 60)
    {
        var go = Go("HammerMachine");
        go.transform.eulerAngles = V(0, turn, 0);
        var h = go.AddComponent<HammerScript>();
        h.myPuzzleID = 2303;
        h.hammer = Go("Hammer", V(2, 2, 6));
        h.hammer.transform.SetParent(go.transform);
        h.hammer.transform.eulerAngles = V(0, turn, 0);
        h.goalRotationUtan = Go("DownEmpty");
        h.goalRotationUtan.transform.eulerAngles = V(0, turn, downEmpty);
        h.goalRotationMed = Go("DownOnStone");
        h.goalRotationMed.transform.eulerAngles = V(0, turn, 45);
        h.stone = Off("Stone");
        h.crushedStone = Go("CrushedStone");
        h.crushedStone.tag = "Collectable";
        h.crushedStone.AddComponent<CollectableScript>().ID = 28;
        h.crushedStone.SetActive(false);
        Sound(h.hammerSound = Go("HammerSound"));
        button = PressButton("HammerButton", V(0, 1, 4), go);
        Host.Run(0.2f);
        return h;
    }

    [Fact]
    public void Hammer_SmashesThePlacedStone()
    {
        var rig = Room("Room_23");
        var h = BuildHammer(out var button);
        var sound = h.hammerSound.GetComponent<PlayThisSound>();
        // Mistake: a swing with no stone hits the empty anvil, plays the plain knock and lifts back.
        rig.Tap(P(button));
        rig.Run(1f);
        Assert.Equal(new[] { sound.mySoundToPlay }, sound.mySource.played);
        rig.Run(12f);
        Assert.InRange(Mathf.DeltaAngle(0, h.hammer.transform.eulerAngles.z), -1f, 1f);
        Assert.False(IsDone(2303));

        // The stone is placed (slot 2302 shows it and calls stoneInPlace); the swing crushes it.
        h.stone.SetActive(true);
        h.stoneInPlace();
        rig.Tap(P(button));
        rig.Run(1f);
        Assert.False(h.stone.activeSelf);
        Assert.True(h.crushedStone.activeSelf);
        Assert.True(IsDone(2303));
        Assert.Equal(sound.mySoundToPlay2nd, sound.mySource.played[1]);
        Assert.Empty(Host.Errors);

        // Reloaded: done but the crushed stone not taken shows it; only the stone placed (2302) sets it in place.
        Room("Room_23", r => Done(2303));
        h = BuildHammer(out button);
        Assert.True(h.crushedStone.activeSelf);
        Assert.False(h.stone.activeSelf);
        Room("Room_23", r => Done(2302));
        h = BuildHammer(out button);
        Assert.True(h.stone.activeSelf);
        h.pressedAButton(0);
        Host.Run(1f);
        Assert.True(h.crushedStone.activeSelf);
    }

    [Fact]
    public void Hammer_SwingInATurnedMachineEndsOnItsGoal()
    {
        var rig = Room("Room_23");
        // Turned 70 degrees, the hammer's angles read back through the machine a hair off the goal's.
        var h = BuildHammer(out var button, 70, 65);
        rig.Tap(P(button));
        rig.Run(1f);
        Assert.Single(Played(h.hammerSound)); // the knock: the swing ended on the anvil
        rig.Run(12f);
        Assert.InRange(Mathf.DeltaAngle(0, h.hammer.transform.eulerAngles.z), -1f, 1f); // lifted back
        Assert.Empty(Host.Errors);
    }

    // ---- 5. Folding-pyramid key ----
    // The camera stands at x 1.5 looking along -x, so a drag to the right moves the controller along +z.
    static RoomRig SideRoom(string scene, System.Action<RoomRig> setup = null) => Room(scene, r =>
    {
        var start = r.Controller.startObjectForCamera[0].transform;
        start.position = V(1.5f, 1, -1.4f);
        start.eulerAngles = V(0, -90, 0);
        setup?.Invoke(r);
    });

    FoldingPyramidGame BuildFoldingPyramid(out GameObject piece)
    {
        var go = Go("FoldingPyramid");
        var game = go.AddComponent<FoldingPyramidGame>();
        game.key = RoomRig.Box("Key", "Collectable", V(0, 0.3f, -1.4f), V(0.1f, 0.1f, 0.1f));
        game.key.AddComponent<MeshRenderer>();
        game.controllerStartPosition = Go("ControllerStart", V(0, 1, -1.6f));
        var c = game.controller = Handle("Controller", V(0, 1, -1.6f), V(0.2f, 0.2f, 0.2f), 2, V(0, 1, -1.6f), V(0, 1, -1f)).gameObject;
        piece = Go("PyramidSide", V(0, 0.5f, -2));
        var fold = c.AddComponent<rotateWithMyPosition>();
        fold.topController = true; fold.foldingPyramid4 = true; fold.pyramid = true; fold.foldDeactivate = true; fold.litetLock = piece;
        Host.Run(0.2f);
        return game;
    }

    [Fact]
    public void FoldingPyramid_PlacedPyramidFoldsOpenAndFreesTheKey()
    {
        var rig = SideRoom("Room_17");
        var game = BuildFoldingPyramid(out var piece);
        Vector2 grab = rig.ScreenPoint(V(0.1f, 1, -1.6f)), push = rig.ScreenPoint(V(0.1f, 1, -1.15f));
        Assert.False(Shown(game.key));
        // Mistake: before the pyramid is placed the controller slides but nothing folds.
        rig.Drag(grab, push, 10);
        Assert.True(P(game.controller).z > -1.4f);
        Assert.Equal(Quaternion.identity, piece.transform.rotation);

        // Slot 1703 places the pyramid: the controller goes back to its start and the key shows.
        game.pyramidIsPlaced();
        Near(V(0, 1, -1.6f), P(game.controller));
        Assert.True(Shown(game.key));
        Assert.False(Solid(game.key));
        rig.Drag(grab, push, 10);
        rig.Run(0.1f);
        Assert.InRange(P(game.controller).z, -1.25f, -1.01f);
        Assert.True(Quaternion.Angle(Quaternion.identity, piece.transform.rotation) > 5f); // the side turned with the controller
        Assert.True(Solid(game.key));
        Assert.False(Solid(game.controller));

        // The letter-wheel lock opens the pyramid: each piece turns about -x up to its limit.
        var folder = Go("Pyramid").AddComponent<PyramidFolderParent>();
        var leaf = Go("Leaf").AddComponent<FoldPyramidPiece>();
        leaf.limit = 90; leaf.speed = 45;
        folder.pieces = new[] { leaf.gameObject };
        Host.Frame();
        folder.openThePyramid();
        rig.Run(1.5f);
        Assert.InRange(leaf.transform.eulerAngles.x, 270f, 271f);
        Assert.Empty(Host.Errors);

        // Reloaded done with the key not taken: placed again; with the key taken it stays hidden.
        SideRoom("Room_17", r => Done(1703));
        game = BuildFoldingPyramid(out piece);
        Assert.True(Shown(game.key));
        Assert.True(game.controller.GetComponent<rotateWithMyPosition>().enabled);
        SideRoom("Room_17", r => { Done(1703); PlayerPrefs.SetInt("Collected_ID_41", 1); });
        game = BuildFoldingPyramid(out piece);
        Assert.False(Shown(game.key));
    }

    // ---- 4. Fan grate ----
    FlaktGameParent BuildFan(out GameObject handle)
    {
        var go = Go("FanGrate");
        var game = go.AddComponent<FlaktGameParent>();
        game.myPuzzleID = 1503;
        Sound(game.galler = Go("Grate"));
        // The latch turns about x as the finger drags it up or down ("Rollable" with IcanRoll).
        game.sparr = RoomRig.Box("Latch", "Rollable", V(2, 1, 5), V(0.3f, 0.3f, 0.3f));
        var roll = game.sparr.AddComponent<IcanRoll>();
        roll.axisToRoll = 0; roll.axisToDragToRollForUpDown = 1;
        game.textObject = Go("FanWarning");
        game.textObject1 = Go("LatchHint");
        game.flakt = Go("Fan", V(0, 2, 6));
        game.flakt.transform.eulerAngles = V(0, 0, 90);
        Sound(game.flakt);
        handle = game.controller = Handle("FanHandle", V(0, 0.5f, 4), V(0.2f, 0.2f, 0.1f), 1, V(0, 0.5f, 4), V(0, 1.5f, 4)).gameObject;
        var rw = handle.AddComponent<rotateWithMyPosition>();
        rw.flakt = true; rw.litetLock = game.flakt;
        Host.Run(0.2f);
        return game;
    }

    [Fact]
    public void FanGrate_StoppedFanLetsTheLatchOpenTheGrate()
    {
        var rig = Room("Room_15");
        var game = BuildFan(out var handle);
        Assert.True(game.sparr.GetComponent<BoxCollider>().enabled);
        // Mistake: the handle pushed up spins the fan; the latch locks and the warning shows.
        rig.Drag(rig.ScreenPoint(V(0, 0.5f, 4)), rig.ScreenPoint(V(0, 1.3f, 4)), 10);
        rig.Run(0.3f);
        Assert.True(game.textObject.activeSelf);
        Assert.False(game.sparr.GetComponent<BoxCollider>().enabled);
        // Pulled down again the fan stops (here with a blade in the 201-221 window that lets the grate pass).
        rig.Drag(rig.ScreenPoint(V(0, 1.3f, 4)), rig.ScreenPoint(V(0, 0.4f, 4)), 10);
        rig.Run(0.1f);
        Assert.InRange(game.flakt.transform.eulerAngles.z, 201f, 221f);
        Assert.False(game.textObject.activeSelf);
        Assert.True(game.sparr.GetComponent<BoxCollider>().enabled);
        // The latch dragged down turns past 304 degrees (to about 316) and swings the grate open to 105 degrees and saves.
        rig.Drag(rig.ScreenPoint(P(game.sparr)), rig.ScreenPoint(P(game.sparr) + V(0, -1, 0)), 10);
        Assert.InRange(game.sparr.transform.eulerAngles.x, 305f, 330f);
        rig.Run(2f);
        Assert.True(IsDone(1503));
        Assert.False(game.textObject1.activeSelf);
        // The swing stops once its running sum (counted after each 10% speed-up) passes 105.
        Assert.InRange(Quaternion.Angle(Quaternion.identity, game.galler.transform.rotation), 100f, 105f);
        Assert.False(game.controller.GetComponent<rotateWithMyPosition>().enabled);
        Assert.Empty(Host.Errors);

        // Reloaded solved: the grate stands open and the handle is dead.
        Room("Room_15", r => Done(1503));
        game = BuildFan(out handle);
        Assert.Equal(105f, Quaternion.Angle(Quaternion.identity, game.galler.transform.rotation), 1);
        Assert.False(game.controller.GetComponent<rotateWithMyPosition>().enabled);
    }

    // ---- 9. Gem eye-door ----
    static void Viewpoints(RoomRig r, int count)
    {
        for (int i = 0; i < count; i++) r.Mover(i, V(i, 5, 20), V(i, 1, 10), Vector3.zero);
    }

    GemGame BuildGemDoor()
    {
        var go = Go("GemDoor");
        var gem = go.AddComponent<GemGame>();
        Sound(go);
        gem.myPuzzleID = 302;
        gem.gloria1 = Off("Glow1");
        gem.gloariasSpeciaL = Off("GlowGem");
        gem.eyeDoor = Go("EyeDoor", V(0, 1, 8));
        gem.eyeEye = Go("Eye", V(0, 2, 8));
        (gem.blocker = Go("DoorBlocker")).AddComponent<BoxCollider>();
        gem.camPos = V(0, 1, 5);
        gem.camRot = V(0, 0, 0);
        Host.Run(0.2f);
        return gem;
    }

    [Fact]
    public void GemEyeDoor_LaserAndGemRaiseTheDoor()
    {
        var rig = Room("ThirdRoom", r => Viewpoints(r, 14));
        var gem = BuildGemDoor();
        var floater = Go("MachinePyramid", V(1, 1, 8)).AddComponent<GemMachinePyramidFloater>();
        floater.rotSpeed = 90; floater.floatStrength = 0.1f;
        // Mistake: the gem alone (slot 302) lights nothing.
        gem.gemInPlace = true;
        rig.Run(0.5f);
        Assert.False(gem.gloria1.activeSelf || gem.gloariasSpeciaL.activeSelf);
        Assert.False(IsDone(302));
        // The lens turned into the laser (IcanRoll sets laserIn) with the gem in: both glows, saved, camera sent, door rises.
        gem.laserIn = true;
        rig.Run(0.1f);
        Assert.True(gem.gloria1.activeSelf && gem.gloariasSpeciaL.activeSelf);
        Assert.True(IsDone(302));
        Assert.False(Solid(gem.blocker));
        Assert.True(rig.Movers.movers[5].activeSelf); // the viewpoints seen from mover 4
        Assert.False(rig.Movers.movers[4].activeSelf);
        rig.Run(2f);
        Near(V(0, 1, 5), P(rig.Cam), 0.05f);
        Assert.True(gem.GetComponent<AudioSource>().isPlaying);
        rig.Run(8f);
        Assert.InRange(P(gem.eyeDoor).y, 3.99f, 4.02f);
        Assert.InRange(P(gem.eyeEye).y, 4.99f, 5.02f);
        Assert.False(gem.GetComponent<AudioSource>().isPlaying);
        // The pyramid in the gem machine spins and bobs.
        Assert.True(Quaternion.Angle(Quaternion.identity, floater.transform.rotation) > 1f);
        Assert.InRange(P(floater).y, 0.9f, 1.1f);
        Assert.Empty(Host.Errors);

        // Reloaded solved: door and eye already 3 units up, both glows on, the blocker open.
        Room("ThirdRoom", r => { Done(302); Viewpoints(r, 14); });
        gem = BuildGemDoor();
        Near(V(0, 4, 8), P(gem.eyeDoor));
        Assert.True(gem.gloariasSpeciaL.activeSelf);
        Assert.False(Solid(gem.blocker));
    }

    // ---- 6. Gear machine ----
    FourthRedPyramidGame BuildGearMachine()
    {
        var go = Go("GearMachine");
        var m = go.AddComponent<FourthRedPyramidGame>();
        m.halo = Go("Halo");
        GameObject Gear(string name) { var g = Go(name); var k = g.AddComponent<KuggScript>(); k.speed = 40; k.enabled = false; return g; }
        GameObject Belt(string name) { var b = Go(name); b.AddComponent<MeshRenderer>(); var r = b.AddComponent<KuggRemScript>(); r.speed = 0.1f; r.enabled = false; return b; }
        m.kuggtop = Gear("GearTop"); m.kuggright = Gear("GearRight"); m.kuggdown = Gear("GearDown"); m.kuggfarleft = Gear("GearFarLeft");
        m.rem = Belt("Belt"); m.rem2 = Belt("Belt2");
        m.hylla = Go("Shelf", V(3, 0, 6));
        m.hyllapos = Go("ShelfUp", V(3, 1, 6));
        m.nyckel = Go("Key", V(3, 0.2f, 6));
        m.nyckelpos = Go("KeyUp", V(3, 1.2f, 6));
        m.wallAxel = Go("WallAxle");
        return m;
    }

    static bool Runs(GameObject gear) => gear.GetComponent<KuggScript>().enabled;

    [Fact]
    public void GearMachine_PyramidAndGearStartTheMachine()
    {
        Room("FourthScene");
        var m = BuildGearMachine();
        Host.Run(0.2f);
        Assert.False(m.halo.activeSelf);
        // Mistake: the gear connected before the pyramid is placed starts nothing.
        m.connectedCear();
        Assert.False(Runs(m.kuggtop) || Runs(m.kuggright));
        Assert.Equal("Untagged", m.nyckel.tag);
        // Slot 401 saves and places the pyramid: the halo lights and the top gear turns, the rest waits for 402.
        Done(401);
        m.placedPyramid();
        Assert.True(m.halo.activeSelf && Runs(m.kuggtop));
        Assert.False(Runs(m.kuggright));
        // The harp connects the gear (402): all gears and belts run, the key becomes collectable, shelf and key rise.
        Done(402);
        m.connectedCear();
        Assert.True(Runs(m.kuggright) && Runs(m.kuggdown) && Runs(m.kuggfarleft));
        Assert.True(m.rem.GetComponent<KuggRemScript>().enabled && m.rem2.GetComponent<KuggRemScript>().enabled);
        Assert.Equal("Collectable", m.nyckel.tag);
        Assert.Equal(1, PlayerPrefs.GetInt("HissMachineStarted"));
        Host.Run(2.5f);
        Near(V(3, 1, 6), P(m.hylla));
        Near(V(3, 1.2f, 6), P(m.nyckel));
        Assert.True(Quaternion.Angle(Quaternion.identity, m.wallAxel.transform.rotation) > 10f);
        Assert.Empty(Host.Errors);

        // Reloaded with both done: shelf and key snap up, everything runs.
        Room("FourthScene", r => { Done(401); Done(402); });
        m = BuildGearMachine();
        Host.Frame();
        Near(V(3, 1, 6), P(m.hylla));
        Assert.True(m.halo.activeSelf && Runs(m.kuggfarleft));
        Assert.Equal("Collectable", m.nyckel.tag);
    }

    // ---- 7. Harp ----
    static readonly float[] StringX = { -1f, -0.5f, 0f, 0.5f, 1f };

    HarpScript BuildHarp(FourthRedPyramidGame machine)
    {
        var go = RoomRig.Box("Harp", "Interactable", V(0, 1, 4), V(3, 1.5f, 0.1f));
        var harp = go.AddComponent<HarpScript>();
        harp.myPuzzleID = 402;
        harp.correctSeq = new[] { 1, 2, 3, 4, 5, 4, 3, 2, 1, 2, 3, 4 };
        var strings = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var st = strings[i] = Go("String" + (i + 1), V(StringX[i], 1, 4));
            st.AddComponent<AudioSource>();
            var ss = st.AddComponent<StringScript>();
            ss.id = i + 1; ss.Puzzleparent = go; ss.clip = new AudioClip { length = 0.4f };
            ss.vibrate1 = Go("Vibration" + (i + 1));
        }
        harp.s1 = strings[0]; harp.s2 = strings[1]; harp.s3 = strings[2]; harp.s4 = strings[3]; harp.s5 = strings[4];
        harp.axel = Go("Axle", V(-3, 1, 6));
        harp.axelFinalPositionObject = Go("AxleIn", V(-3, 1, 6.1f));
        harp.kuggeKolv = Go("GearOnAxle", V(-3, 1.5f, 6));
        harp.textForKolv = Go("GearHint");
        harp.gemController = machine.gameObject;
        harp.moveToThis = Go("LookAtMachine", V(0, 1, 2));
        Host.Run(0.2f);
        return harp;
    }

    // A short sideways stroke across one string (the finger lands on the harp, moves 25 px, lifts).
    static void Pluck(RoomRig rig, int id)
    {
        var at = rig.ScreenPoint(V(StringX[id - 1], 1, 4));
        Host.Touch(0, at - new Vector2(12, 0));
        Host.Frame();
        Host.Touch(0, at + new Vector2(13, 0));
        Host.Frame();
        Host.Release(0);
        Host.Frame();
        Host.Run(0.3f);
    }

    [Fact]
    public void Harp_TwelveRightStringsConnectTheGear()
    {
        var rig = Room("FourthScene", r => { Done(401); Viewpoints(r, 9); });
        var machine = BuildGearMachine();
        var harp = BuildHarp(machine);
        Pluck(rig, 1);
        Assert.Single(Played(harp.s1));
        // Mistake: five right strings, then a wrong one: a remark and the count starts over.
        foreach (int id in new[] { 2, 3, 4, 5, 1 }) Pluck(rig, id);
        Assert.Equal("It sounds absolutely dreadful", Remark());
        Assert.False(IsDone(402));

        rig.Run(0.3f); // a string rests half a second after each stroke
        foreach (int id in harp.correctSeq) Pluck(rig, id);
        Assert.True(IsDone(402));
        Assert.False(harp.textForKolv.activeSelf);
        Assert.True(Runs(machine.kuggfarleft)); // connectedCear started the machine
        rig.Run(2.5f);
        Near(V(0, 1, 2), P(rig.Cam), 0.05f);
        Assert.True(rig.Movers.movers[8].activeSelf);
        Assert.Empty(Host.Errors);

        // Reloaded solved: the axle and its gear are pushed in, the harp no longer listens.
        Room("FourthScene", r => { Done(402); Viewpoints(r, 9); });
        harp = BuildHarp(BuildGearMachine());
        Near(V(-3, 1, 6.1f), P(harp.axel));
        Near(V(-3, 1.5f, 6.1f), P(harp.kuggeKolv));
        Assert.False(harp.textForKolv.activeSelf);
    }
}
