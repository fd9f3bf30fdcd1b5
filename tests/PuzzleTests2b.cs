using UnityEngine;
using Xunit;

// Puzzles, part 2 (issue 7), continued: the ThirdRoom machines, the drums, the ball paths and the sliding blocks.
public partial class PuzzleTests2
{
    // ---- 8. Gasification ----
    GasifikationGame BuildGasification()
    {
        var go = Go("Gasifier");
        var g = go.AddComponent<GasifikationGame>();
        Sound(go);
        g.myPuzzleID = 311;
        var drop = Go("Drop");
        var fall = drop.AddComponent<DroppeScript>();
        fall.speed = 10; fall.death = 1;
        Sound(drop);
        g.drop = Host.MakePrefab(drop);
        g.dropPosition = Go("DropStart", V(2, 2, 6));
        g.drippingPositionCamera = V(1, 1, 3);
        g.explosionCameraPosition = V(-1, 1, 2);
        g.afterExplosionPositionCamera = V(-2, 1, 1);
        g.walls = Go("Wall", V(0, 0, 10));
        g.wallsWithExplosion = Off("BrokenWall", V(0, -20, 10));
        g.particles = Off("Smoke").AddComponent<ParticleSystem>();
        g.table = Go("Table"); g.bottle = Go("Flask");
        g.smallGlasContainer = RoomRig.Box("SmallGlass", "Collectable", V(2, 1.5f, 6), V(0.1f, 0.1f, 0.1f));
        g.smallGlasContainer.AddComponent<CollectableScript>();
        g.lenseGame = Go("LensLever");
        var lever = g.lenseGame.AddComponent<IcanRoll>();
        lever.lenseLevel3 = Go("Lens"); lever.biglaser = Go("BigLaser");
        Host.Run(0.2f);
        return g;
    }

    [Fact]
    public void Gasification_GlassContentGivesPerfumeLimeOrExplosion()
    {
        var rig = Room("ThirdRoom", r => Viewpoints(r, 14));
        var g = BuildGasification();
        var glass = g.smallGlasContainer.GetComponent<CollectableScript>();
        // Mistake: the laser on an empty glass does nothing.
        PlayerPrefs.SetInt("GlasIsEmpty", 1);
        g.laserOnMe();
        rig.Run(1f);
        Assert.Equal(0, glass.ID);

        // The glass filled with perfume while the laser burns (slot 310): drops fall into the small glass.
        PlayerPrefs.SetInt("GlasIsEmpty", 0);
        PlayerPrefs.SetInt("parfymInGlas", 1);
        g.justFilledItUp();
        Assert.Equal(20, glass.ID);
        Assert.Equal(1, PlayerPrefs.GetInt("LitenGlasContainsParfym"));
        Assert.Equal(1, PlayerPrefs.GetInt("GlasIsEmpty"));
        Assert.Equal("1000000", PlayerPrefs.GetString("IngredientsInGasifikation"));
        rig.Run(1f);
        Assert.False(Solid(g.smallGlasContainer));
        Assert.NotNull(GameObject.Find("Drop(Clone)"));
        rig.Run(7.5f); // 26 drops, then the glass can be taken
        Near(V(1, 1, 3), P(rig.Cam), 0.05f);
        Assert.True(Solid(g.smallGlasContainer));
        rig.Run(1f);
        Assert.Null(GameObject.Find("Drop(Clone)")); // each drop is gone a second after it fell

        // Lime, the laser turned off and on again by the lens lever.
        PlayerPrefs.SetInt("GlasIsEmpty", 0);
        PlayerPrefs.SetInt("limInGlas", 1);
        g.laserOffMe();
        g.justFilledItUp();
        Assert.Equal(20, glass.ID);
        g.laserOnMe();
        Assert.Equal(19, glass.ID);
        Assert.Equal(1, PlayerPrefs.GetInt("LitenGlasContainslim"));
        Assert.Equal(0, PlayerPrefs.GetInt("LitenGlasContainsParfym"));
        rig.Run(7.5f);

        // Explosive content: a remark, then the blast; the wall is swapped and the puzzle saved.
        PlayerPrefs.SetInt("GlasIsEmpty", 0);
        PlayerPrefs.SetInt("explosionInGlas", 1);
        g.justFilledItUp();
        Assert.Equal("I better keep my distance for this one", Remark());
        rig.Run(5.1f);
        Assert.True(g.particles.playing);
        rig.Run(1f);
        Assert.Single(Played(g));
        rig.Run(4f);
        Assert.False(g.walls.activeSelf);
        Near(V(0, 0, 10), P(g.wallsWithExplosion));
        Assert.True(g.wallsWithExplosion.activeSelf);
        Assert.False(g.table.activeSelf || g.bottle.activeSelf || g.gameObject.activeSelf);
        Assert.Equal("Dummy", g.lenseGame.tag);
        Assert.True(IsDone(311));
        Assert.Empty(Host.Errors);

        // Reloaded after the blast: the broken wall stands in place and the machine is gone.
        Room("ThirdRoom", r => { Done(311); Viewpoints(r, 14); });
        g = BuildGasification();
        Assert.True(g.wallsWithExplosion.activeSelf);
        Assert.False(g.walls.activeSelf || g.gameObject.activeSelf);
    }

    // ---- 11. Cannon ----
    KanonGame3rd BuildCannon(out GameObject fire)
    {
        var go = Go("CannonGame");
        go.tag = "KannonGame";
        var k = go.AddComponent<KanonGame3rd>();
        Sound(go);
        k.myPuzzleID = 308;
        k.maxAngle = 10; k.force = 500;
        var knob = Handle("Knob", V(-0.5f, 0.5f, 4), V(0.2f, 0.2f, 0.1f), 0, V(-0.5f, 0.5f, 4), V(0.5f, 0.5f, 4));
        knob.minPos = -0.5f; knob.maxPos = 0.5f;
        k.kontrollKnapp = knob.gameObject;
        k.cannon = Go("Barrel", V(5, 1, 5));
        k.ballStart = Go("BallStart", V(5, 1, 5));
        k.ballMynning = Go("Muzzle", V(5, 1, 5.5f));
        k.ballStart.transform.SetParent(k.cannon.transform);
        k.ballMynning.transform.SetParent(k.cannon.transform);
        k.kolv = Go("Piston", V(5, 1, 4.8f));
        k.kolvmin = Go("PistonIn", V(5, 1, 4.8f));
        k.kolvmax = Go("PistonOut", V(5, 1, 5f));
        Sound(k.skapdorr = Go("CupboardDoor", V(-3, 1, 6)));
        k.dorrPivot = Go("DoorHinge", V(-3, 1.5f, 6));
        k.vas = RoomRig.Box("Vase", "CannonVase", V(5, 0.97f, 8), V(0.3f, 0.3f, 0.3f));
        k.stentavla = Off("StoneTablet");
        k.blocker1 = Go("Blocker1", V(6, 1, 7));
        k.blocker2 = k.blocker3 = k.blocker4 = k.blocker5 = Go("OtherBlocker", V(7, 1, 7));
        k.redLight = Go("Lamp").AddComponent<Light>();
        k.redLight.color = Color.red;
        var ball = Go("CannonBall");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<BoxCollider>().size = V(0.1f, 0.1f, 0.1f);
        ball.AddComponent<cannonballScript>();
        k.cannonBall = Host.MakePrefab(ball);
        fire = PressButton("FireButton", V(1, 1, 4), go);
        Host.Run(0.2f);
        return k;
    }

    [Fact]
    public void Cannon_AimedBallHitsTheVase()
    {
        var rig = Room("ThirdRoom");
        var k = BuildCannon(out var fire);
        var sound = k.GetComponent<PlayThisSound>();
        // Mistake: fired flat, the ball drops below the vase and nothing opens.
        rig.Tap(P(fire));
        rig.Run(0.2f);
        Assert.Contains(sound.myClips[0], sound.mySource.played);
        var shot = GameObject.Find("CannonBall(Clone)");
        Assert.True(shot.GetComponent<Rigidbody>().velocity.z > 9f);
        rig.Run(1.5f);
        Assert.True(P(shot).y < 0);
        shot.name = "Missed"; // (still falling; renamed so the next ball can be told apart)
        Assert.False(IsDone(308));

        // A blocker button lifts blocker 1 by a quarter unit.
        k.pressedAButton(1);
        rig.Run(0.1f);
        Near(V(6, 1.25f, 7), P(k.blocker1));

        // The knob slid to 40 %: the barrel lifts 8 degrees with a click; the next shot hits the vase.
        rig.Drag(rig.ScreenPoint(V(-0.5f, 0.5f, 4)), rig.ScreenPoint(V(-0.1f, 0.5f, 4)), 10);
        Assert.Equal(352f, k.cannon.transform.eulerAngles.x, 1);
        Assert.Contains(sound.myClips[1], sound.mySource.played);
        rig.Tap(P(fire));
        rig.Run(1f);
        Assert.True(IsDone(308));
        Assert.Null(GameObject.Find("CannonBall(Clone)"));
        Assert.Equal(Color.green, k.redLight.color);
        Assert.True(k.stentavla.activeSelf);
        rig.Run(2f);
        Assert.InRange(k.angleCum, 120f, 121.01f); // stops on the first frame past 120
        Assert.True(P(k.vas).y < 0.9f);
        Assert.Empty(Host.Errors);

        // Reloaded solved: door open, light green, the knob no longer aims.
        Room("ThirdRoom", r => Done(308));
        k = BuildCannon(out fire);
        Assert.Equal(Color.green, k.redLight.color);
        Assert.NotEqual(V(-3, 1, 6), P(k.skapdorr));
    }

    [Fact]
    public void CannonByHand_DragOnTheCannonAimsWithinItsWindow()
    {
        var rig = Room("Room_16");
        var cannon = RoomRig.Box("HandCannon", "Interactable", V(-6, 1.3f, 8), V(0.4f, 0.4f, 0.4f));
        cannon.transform.eulerAngles = V(0, 0, 90);
        var aim = cannon.AddComponent<RotateKannonByHand>();
        aim.backPosition = Go("Breech", V(-6, 1.3f, 7.8f));
        aim.backPosition.transform.SetParent(cannon.transform);
        rig.Run(0.2f);
        // Mistake: a drag that starts beside the cannon does not turn it.
        rig.Drag(rig.ScreenPoint(V(-4, 0, 8)), rig.ScreenPoint(V(-4, 0.3f, 8)), 5);
        Assert.Equal(Quaternion.Euler(0, 0, 90), cannon.transform.rotation);
        // A drag that starts on the cannon turns it; z stays pinned at 90.
        var from = rig.ScreenPoint(P(cannon));
        rig.Drag(from, from + new Vector2(0, 60), 5);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 90), cannon.transform.rotation) > 0.5f);
        Assert.Equal(90f, cannon.transform.eulerAngles.z, 2);
        Assert.InRange(P(aim.backPosition).y, 1.152f, 1.512f);
        Assert.Empty(Host.Errors);
    }

    // ---- 1. Drum and mallet sequence ----
    FibonacciParent BuildDrums(out GameObject[] buttons)
    {
        var go = Go("Drums");
        var d = go.AddComponent<FibonacciParent>();
        Sound(go);
        d.myPuzzleID = 804;
        d.correctSequence = new[] { 1, 1, 2, 3, 5, 8 };
        d.green1 = Off("G1"); d.green2 = Off("G2"); d.green3 = Off("G3"); d.green4 = Off("G4"); d.green5 = Off("G5"); d.green6 = Off("G6");
        d.red1 = Go("R1"); d.red2 = Go("R2"); d.red3 = Go("R3"); d.red4 = Go("R4"); d.red5 = Go("R5"); d.red6 = Go("R6");
        d.mallet1Animation = (d.mallet1 = Go("Mallet1")).AddComponent<Animation>();
        d.mallet2Animation = (d.mallet2 = Go("Mallet2")).AddComponent<Animation>();
        d.mallet1Clip = new AnimationClip { length = 0.2f };
        d.mallet2Clip = new AnimationClip { length = 0.2f };
        Sound(d.trumma = Go("Drum"));
        Sound(d.skapDoor = Go("CabinetDoor"));
        Sound(d.dummyAudioForExplosion = Go("BlastSound"));
        d.malletOnGround = Off("MalletOnFloor");
        (d.malletRight = Go("MalletInCabinet")).AddComponent<BoxCollider>();
        (d.bentAxel = Go("BentAxle")).AddComponent<MeshRenderer>();
        (d.leadball = Go("LeadBall")).AddComponent<MeshRenderer>();
        d.straightAxel = Go("StraightAxle");
        d.moveToThisObject = Go("LookAtWall", V(0, 1, 6));
        d.wallsWithoutHole = Go("Wall", V(0, 0, 12));
        d.wallsWithHole = Go("WallWithHole", V(0, -20, 12));
        // The drum buttons carry the strike counts 1, 2, 3, 5 and 8.
        int[] ids = { 1, 2, 3, 5, 8 };
        buttons = new GameObject[9];
        for (int i = 0; i < ids.Length; i++) buttons[ids[i]] = PressButton("DrumButton" + ids[i], V(-1 + 0.5f * i, 0.6f, 4), go, ids[i]);
        Host.Run(0.2f);
        return d;
    }

    static void Strikes(RoomRig rig, GameObject[] buttons, params int[] counts)
    {
        foreach (int c in counts) { rig.Tap(P(buttons[c])); rig.Run(0.15f); }
    }

    [Fact]
    public void Drums_FibonacciStrikesOpenTheCabinetThenBreakTheWall()
    {
        var rig = Room("Room_8", r => Viewpoints(r, 10));
        var d = BuildDrums(out var buttons);
        var drum = d.trumma.GetComponent<AudioSource>();
        // Mistake: a wrong sixth count: after a second the red lamps are back and the buttons listen again.
        Strikes(rig, buttons, 1, 1, 2, 3, 5);
        Assert.True(d.green5.activeSelf);
        Assert.False(d.red1.activeSelf);
        Strikes(rig, buttons, 5);
        rig.Run(1f);
        Assert.True(d.red1.activeSelf && d.red6.activeSelf);
        Assert.False(d.green1.activeSelf);
        Assert.Empty(drum.played);

        // The mallet placed (slot 802): the right counts are saved, the mallets strike 20 times and the cabinet opens.
        d.placedMallet();
        Strikes(rig, buttons, d.correctSequence);
        Assert.True(IsDone(804));
        rig.Run(6f);
        Assert.Equal(20, drum.played.Count);
        Assert.Single(Played(d.skapDoor));
        Assert.False(d.green6.activeSelf);
        Assert.False(Solid(d.malletRight));
        rig.Run(3f);
        Assert.False(d.malletRight.activeSelf);
        Assert.True(d.malletOnGround.activeSelf);
        rig.Run(6.5f);
        Assert.Equal(270f, d.skapDoor.transform.eulerAngles.z, 0);

        // The lead ball placed (slot 805): the same counts with hard strokes break the wall.
        d.placedBigLeadBall();
        Assert.True(d.bentAxel.activeSelf && d.leadball.activeSelf);
        Assert.False(d.straightAxel.activeSelf);
        Strikes(rig, buttons, d.correctSequence);
        Assert.True(IsDone(806));
        rig.Run(1.5f);
        Assert.Equal("I better be careful", Remark());
        rig.Run(5f);
        Assert.False(d.wallsWithoutHole.activeSelf);
        Assert.True(d.wallsWithHole.activeSelf);
        Near(V(0, 0, 12), P(d.wallsWithHole));
        Assert.Single(Played(d.dummyAudioForExplosion));
        Assert.False(d.gameObject.activeSelf);
        Assert.Empty(Host.Errors);

        // Reloaded: the cabinet stands open with the mallet on the floor; after 806 the wall has its hole.
        Room("Room_8", r => { Done(804); Viewpoints(r, 10); });
        d = BuildDrums(out buttons);
        Assert.Equal(270f, d.skapDoor.transform.eulerAngles.z, 1);
        Assert.True(d.malletOnGround.activeSelf);
        Assert.True(d.gameObject.activeSelf);
        Room("Room_8", r => { Done(806); Viewpoints(r, 10); });
        d = BuildDrums(out buttons);
        Assert.True(d.wallsWithHole.activeSelf);
        Assert.False(d.gameObject.activeSelf);
    }

    // ---- 15. Sliding-block door ----
    KlossGameParent BuildBlocks(out GameObject upDown, out GameObject sideways)
    {
        var go = Go("BlockDoor");
        var k = go.AddComponent<KlossGameParent>();
        k.myPuzzleID = 1302;
        for (int i = 0; i < 6; i++)
        {
            k.rowsObjects[i] = Go("Row" + i, V(-1, 2.5f - 0.3f * i, 0));
            k.columnsObjects[i] = Go("Column" + i, V(-1, 0, -2.2f + 0.3f * i));
        }
        GameObject Block(int n) { var b = Go("Block" + n, V(-1, 0, 0)); b.AddComponent<KlossGameBricka>(); return b; }
        k.kloss1 = Block(1); k.kloss2 = Block(2); k.kloss3 = Block(3); k.kloss4 = Block(4);
        Sound(k.door = Go("Door"));
        k.mover = Go("DoorwayViewpoint");
        k.rotationCamera = V(0, -60, 0);
        GameObject Pusher(string n, Vector3 at, Vector3 min, Vector3 max, bool vertical)
        {
            var d = Handle(n, at, V(0.2f, 0.15f, 0.15f), vertical ? 1 : 2, min, max);
            d.IneedToKnowIfYouLetGo = true; d.kloss5thGame = true;
            Sound(d.gameObject);
            var f = d.gameObject.AddComponent<Fifth_Controller>();
            f.vertical = vertical; f.horizontal = !vertical; f.klossparent = go;
            return d.gameObject;
        }
        upDown = Pusher("UpDownHandle", V(0, 1, -1f), V(0, 0.8f, -1f), V(0, 1.2f, -1f), true);
        sideways = Pusher("SideHandle", V(0, 1, -1.8f), V(0, 1, -2f), V(0, 1, -1.6f), false);
        Host.Run(0.2f);
        return k;
    }

    // Pushes a handle 0.15 along its track and lets go; the handle springs back and reports the direction.
    static void Push(RoomRig rig, GameObject handle, Vector3 way)
    {
        var at = P(handle) + V(0.1f, 0, 0);
        rig.Drag(rig.ScreenPoint(at), rig.ScreenPoint(at + way * 0.15f), 8);
    }

    static void Slide(RoomRig rig, GameObject upDown, GameObject sideways, string moves)
    {
        foreach (char m in moves)
        {
            if (m == 'U' || m == 'D') Push(rig, upDown, m == 'U' ? Vector3.up : Vector3.down);
            else Push(rig, sideways, m == 'R' ? Vector3.forward : Vector3.back);
            rig.Run(3.5f);
        }
    }

    static Vector3 Cell(KlossGameParent k, int row, int col) => V(-1, P(k.rowsObjects[row]).y, P(k.columnsObjects[col]).z);

    [Fact]
    public void SlidingBlocks_FourCornersOpenTheDoor()
    {
        var rig = SideRoom("Room_13");
        var k = BuildBlocks(out var upDown, out var sideways);
        Near(Cell(k, 2, 2), P(k.kloss1));
        Assert.False(k.mover.activeSelf);
        // Down: every block slides down as far as it can (blocks 4 and 2 to the floor of their column).
        Push(rig, upDown, Vector3.down);
        Assert.Single(Played(upDown));
        // Mistake: a push while the blocks still slide is ignored.
        Push(rig, sideways, Vector3.forward);
        rig.Run(3.5f);
        Near(Cell(k, 4, 3), P(k.kloss2));
        Near(Cell(k, 5, 3), P(k.kloss4));
        Near(Cell(k, 3, 2), P(k.kloss1));
        Near(V(0, 1, -1.8f), P(sideways));
        // The rest of the shortest way: right, up, right, down, left, up, down.
        Slide(rig, upDown, sideways, "RURDLUD");
        Near(Cell(k, 0, 5), P(k.kloss1));
        Near(Cell(k, 5, 0), P(k.kloss4));
        Assert.True(IsDone(1302));
        Assert.True(k.mover.activeSelf);
        Assert.Single(Played(k.door));
        rig.Run(3f);
        Assert.InRange(Mathf.DeltaAngle(0, k.door.transform.eulerAngles.y), -106f, -104.9f);
        Assert.Equal(300f, rig.Cam.transform.eulerAngles.y, 0); // turned to face the doorway
        Assert.Empty(Host.Errors);

        // Reloaded solved: the door stands open and the doorway viewpoint is on.
        SideRoom("Room_13", r => Done(1302));
        k = BuildBlocks(out upDown, out sideways);
        Assert.Equal(-105f, Mathf.DeltaAngle(0, k.door.transform.eulerAngles.y), 2);
        Assert.True(k.mover.activeSelf);
    }

    // ---- 2. Ball paths ----
    FillerGame BuildBallPaths(out GameObject button)
    {
        var go = Go("BallPaths");
        var g = go.AddComponent<FillerGame>();
        Sound(go);
        g.myPuzzleID = 1401;
        g.ballSpeed = 0.5f;
        g.ball = Host.MakePrefab(Go("PathBall"));
        Sound(g.door = Go("Door"));
        var board = Go("Board", V(0, 1, 4.05f));
        g.goal = new GameObject[2];
        Vector3[] goalAt = { V(-0.1f, 1, 4), V(0.1f, 1.1f, 4) };
        for (int i = 0; i < 2; i++)
        {
            var goal = g.goal[i] = RoomRig.Box("Goal" + i, "FillerGoal", goalAt[i], V(0.04f, 0.04f, 0.04f));
            var fg = goal.AddComponent<FillerGoal>();
            fg.green1 = Go("Green" + i); fg.green2 = Go("GreenB" + i); fg.red1 = Go("Red" + i); fg.red2 = Go("RedB" + i);
        }
        g.spelare = new GameObject[3];
        for (int i = 0; i < 3; i++)
            g.spelare[i] = RoomRig.Box("Marker" + i, "Interactable", V(-0.2f + 0.2f * i, 1, 4), V(0.04f, 0.04f, 0.04f));
        for (int i = 0; i < 3; i++)
        {
            var m = g.spelare[i].AddComponent<Filler_MoverSpelare>();
            m.xIsHorisont = true; m.Tavla = board; m.allowedDistanceFromObjet = 0.05f; m.goals = g.goal;
            m.otherSpelare = System.Array.FindAll(g.spelare, o => o != g.spelare[i]);
            m.orderSprite = i + 1; m.allSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
            (m.spriteObject = Go("Number" + i)).AddComponent<SpriteRenderer>();
        }
        button = PressButton("StartButton", V(1, 0.5f, 4), go);
        Host.Run(0.3f);
        return g;
    }

    static bool Green(GameObject goal) => goal.GetComponent<FillerGoal>().green1.activeSelf;

    [Fact]
    public void BallPaths_PathThroughEveryGoalOpensTheDoor()
    {
        var rig = Room("Room_14");
        var g = BuildBallPaths(out var button);
        Assert.False(Green(g.goal[0]) || Green(g.goal[1]));
        // Mistake: the straight path misses the upper goal; the ball runs, then reds, and the ball is gone.
        rig.Tap(P(button));
        rig.Run(0.5f);
        Assert.True(Green(g.goal[0]));
        Assert.False(Solid(g.spelare[0])); // markers locked while the ball runs
        rig.Run(1f);
        Assert.False(Green(g.goal[0]));
        Assert.Null(GameObject.Find("PathBall(Clone)"));
        Assert.True(Solid(g.spelare[0]));
        Assert.Equal("FillerGoal", g.goal[1].tag);

        // The last marker dragged up so the second leg crosses the upper goal.
        var m2 = g.spelare[2];
        rig.Drag(rig.ScreenPoint(P(m2)), rig.ScreenPoint(V(0.2f, 1.2f, 4)), 40);
        Near(V(0.2f, 1.2f, 4), P(m2), 0.01f);
        rig.Tap(P(button));
        rig.Run(1.5f);
        Assert.True(Green(g.goal[0]) && Green(g.goal[1]));
        Assert.True(IsDone(1401));
        Assert.Equal(2, Played(g).Count - 1); // one click a goal, after the first run's one
        rig.Run(4f);
        Assert.InRange(g.door.transform.eulerAngles.y, 140f, 140.67f); // stops on the first frame past 140
        Assert.Empty(Host.Errors);

        // Reloaded solved: all goals green and the door open.
        Room("Room_14", r => Done(1401));
        g = BuildBallPaths(out button);
        Assert.True(Green(g.goal[0]) && Green(g.goal[1]));
        Assert.Equal(140f, g.door.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void BallPaths_FastBallStillPassesEveryGoal()
    {
        var rig = Room("Room_14");
        var g = BuildBallPaths(out var button);
        g.ballSpeed = 4; // steps of 1/15 a frame: no frame ends within 0.03 of the lower goal
        rig.Drag(rig.ScreenPoint(P(g.spelare[2])), rig.ScreenPoint(V(0.2f, 1.2f, 4)), 40);
        rig.Tap(P(button));
        rig.Run(0.5f);
        Assert.True(Green(g.goal[0]) && Green(g.goal[1]));
        Assert.True(IsDone(1401));
    }
}
