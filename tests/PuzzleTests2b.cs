using UnityEngine;
using Xunit;

// Puzzles, part 2 (issue 7), continued: the ThirdRoom machines, the drums, the ball paths and the sliding blocks.
public partial class PuzzleTests2
{
    // ---- 8. Gasification ----
    GasifikationGame BuildGasification()
    {
        var go = Go("Gasifier");
        go.SetActive(false);
        var g = go.AddComponent<GasifikationGame>();
        Sound(go);
        g.myPuzzleID = 311;
        var drop = Go("Drop");
        drop.AddComponent<DroppeScript>().speed = 10;
        drop.GetComponent<DroppeScript>().death = 1;
        Sound(drop);
        g.drop = Host.MakePrefab(drop);
        g.dropPosition = Go("DropStart", new Vector3(2, 2, 6));
        g.drippingPositionCamera = new Vector3(1, 1, 3);
        g.explosionCameraPosition = new Vector3(-1, 1, 2);
        g.afterExplosionPositionCamera = new Vector3(-2, 1, 1);
        g.walls = Go("Wall", new Vector3(0, 0, 10));
        g.wallsWithExplosion = Go("BrokenWall", new Vector3(0, -20, 10));
        g.wallsWithExplosion.SetActive(false);
        var smoke = Go("Smoke");
        smoke.SetActive(false);
        g.particles = smoke.AddComponent<ParticleSystem>();
        g.table = Go("Table"); g.bottle = Go("Flask");
        g.smallGlasContainer = RoomRig.Box("SmallGlass", "Collectable", new Vector3(2, 1.5f, 6), new Vector3(0.1f, 0.1f, 0.1f));
        g.smallGlasContainer.AddComponent<CollectableScript>();
        g.lenseGame = Go("LensLever");
        var lever = g.lenseGame.AddComponent<IcanRoll>();
        lever.lenseLevel3 = Go("Lens"); lever.biglaser = Go("BigLaser");
        go.SetActive(true);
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
        Assert.False(g.smallGlasContainer.GetComponent<Collider>().enabled);
        Assert.NotNull(GameObject.Find("Drop(Clone)"));
        rig.Run(7.5f); // 26 drops, then the glass can be taken
        Near(new Vector3(1, 1, 3), rig.Cam.transform.position, 0.05f);
        Assert.True(g.smallGlasContainer.GetComponent<Collider>().enabled);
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
        Assert.Single(g.GetComponent<AudioSource>().played);
        rig.Run(4f);
        Assert.False(g.walls.activeSelf);
        Near(new Vector3(0, 0, 10), g.wallsWithExplosion.transform.position);
        Assert.True(g.wallsWithExplosion.activeSelf);
        Assert.False(g.table.activeSelf || g.bottle.activeSelf || g.gameObject.activeSelf);
        Assert.Equal("Dummy", g.lenseGame.tag);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_311"));
        Assert.Empty(Host.Errors);

        // Reloaded after the blast: the broken wall stands in place and the machine is gone.
        Room("ThirdRoom", r => { PlayerPrefs.SetInt("ThisGameIsDone_ID_311", 1); Viewpoints(r, 14); });
        g = BuildGasification();
        Assert.True(g.wallsWithExplosion.activeSelf);
        Assert.False(g.walls.activeSelf || g.gameObject.activeSelf);
    }

    // ---- 11. Cannon ----
    KanonGame3rd BuildCannon(out GameObject fire)
    {
        var go = Go("CannonGame");
        go.tag = "KannonGame";
        go.SetActive(false);
        var k = go.AddComponent<KanonGame3rd>();
        Sound(go);
        k.myPuzzleID = 308;
        k.maxAngle = 10; k.force = 500;
        k.kontrollKnapp = RoomRig.Box("Knob", "Dragable", new Vector3(-0.5f, 0.5f, 4), new Vector3(0.2f, 0.2f, 0.1f));
        var drag = k.kontrollKnapp.AddComponent<IcanBeDragged>();
        drag.direction = 0; drag.IGotClamped = true;
        drag.minPosition = Go("KnobMin", new Vector3(-0.5f, 0.5f, 4)); drag.maxPosition = Go("KnobMax", new Vector3(0.5f, 0.5f, 4));
        drag.minPos = -0.5f; drag.maxPos = 0.5f;
        k.cannon = Go("Barrel", new Vector3(5, 1, 5));
        k.ballStart = Go("BallStart", new Vector3(5, 1, 5));
        k.ballMynning = Go("Muzzle", new Vector3(5, 1, 5.5f));
        k.ballStart.transform.SetParent(k.cannon.transform);
        k.ballMynning.transform.SetParent(k.cannon.transform);
        k.kolv = Go("Piston", new Vector3(5, 1, 4.8f));
        k.kolvmin = Go("PistonIn", new Vector3(5, 1, 4.8f));
        k.kolvmax = Go("PistonOut", new Vector3(5, 1, 5f));
        k.skapdorr = Go("CupboardDoor", new Vector3(-3, 1, 6));
        Sound(k.skapdorr);
        k.dorrPivot = Go("DoorHinge", new Vector3(-3, 1.5f, 6));
        k.vas = RoomRig.Box("Vase", "CannonVase", new Vector3(5, 0.97f, 8), new Vector3(0.3f, 0.3f, 0.3f));
        k.stentavla = Go("StoneTablet"); k.stentavla.SetActive(false);
        k.blocker1 = Go("Blocker1", new Vector3(6, 1, 7));
        k.blocker2 = k.blocker3 = k.blocker4 = k.blocker5 = Go("OtherBlocker", new Vector3(7, 1, 7));
        k.redLight = Go("Lamp").AddComponent<Light>();
        k.redLight.color = Color.red;
        var ball = Go("CannonBall");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
        ball.AddComponent<cannonballScript>();
        k.cannonBall = Host.MakePrefab(ball);
        go.SetActive(true);
        fire = RoomRig.Box("FireButton", "Interactable", new Vector3(1, 1, 4), new Vector3(0.3f, 0.3f, 0.1f));
        var press = fire.AddComponent<ButtonPressScriptAnimation>();
        press.z_axis = true; press.pressDistance = 0.05f; press.movingSpeed = 1; press.Boss = go;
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
        rig.Tap(fire.transform.position);
        rig.Run(0.2f);
        Assert.Contains(sound.myClips[0], sound.mySource.played);
        var shot = GameObject.Find("CannonBall(Clone)");
        Assert.True(shot.GetComponent<Rigidbody>().velocity.z > 9f);
        rig.Run(1.5f);
        Assert.True(shot.transform.position.y < 0);
        shot.name = "Missed"; // (still falling; renamed so the next ball can be told apart)
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_308"));

        // A blocker button lifts blocker 1 by a quarter unit.
        k.pressedAButton(1);
        rig.Run(0.1f);
        Near(new Vector3(6, 1.25f, 7), k.blocker1.transform.position);

        // The knob slid to 40 %: the barrel lifts 8 degrees with a click; the next shot hits the vase.
        rig.Drag(rig.ScreenPoint(new Vector3(-0.5f, 0.5f, 4)), rig.ScreenPoint(new Vector3(-0.1f, 0.5f, 4)), 10);
        Assert.Equal(352f, k.cannon.transform.eulerAngles.x, 1);
        Assert.Contains(sound.myClips[1], sound.mySource.played);
        rig.Tap(fire.transform.position);
        rig.Run(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_308"));
        Assert.Null(GameObject.Find("CannonBall(Clone)"));
        Assert.Equal(Color.green, k.redLight.color);
        Assert.True(k.stentavla.activeSelf);
        rig.Run(2f);
        Assert.InRange(k.angleCum, 120f, 121.01f); // stops on the first frame past 120
        Assert.True(k.vas.transform.position.y < 0.9f);
        Assert.Empty(Host.Errors);

        // Reloaded solved: door open, light green, the knob no longer aims.
        Room("ThirdRoom", r => PlayerPrefs.SetInt("ThisGameIsDone_ID_308", 1));
        k = BuildCannon(out fire);
        Assert.Equal(Color.green, k.redLight.color);
        Assert.NotEqual(new Vector3(-3, 1, 6), k.skapdorr.transform.position);
    }

    [Fact]
    public void CannonByHand_DragOnTheCannonAimsWithinItsWindow()
    {
        var rig = Room("Room_16");
        var cannon = RoomRig.Box("HandCannon", "Interactable", new Vector3(-6, 1.3f, 8), new Vector3(0.4f, 0.4f, 0.4f));
        cannon.transform.eulerAngles = new Vector3(0, 0, 90);
        var aim = cannon.AddComponent<RotateKannonByHand>();
        aim.backPosition = Go("Breech", new Vector3(-6, 1.3f, 7.8f));
        aim.backPosition.transform.SetParent(cannon.transform);
        rig.Run(0.2f);
        // Mistake: a drag that starts beside the cannon does not turn it.
        rig.Drag(rig.ScreenPoint(new Vector3(-4, 0, 8)), rig.ScreenPoint(new Vector3(-4, 0.3f, 8)), 5);
        Assert.Equal(Quaternion.Euler(0, 0, 90), cannon.transform.rotation);
        // A drag that starts on the cannon turns it; z stays pinned at 90.
        var from = rig.ScreenPoint(cannon.transform.position);
        rig.Drag(from, from + new Vector2(0, 60), 5);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 90), cannon.transform.rotation) > 0.5f);
        Assert.Equal(90f, cannon.transform.eulerAngles.z, 2);
        Assert.InRange(aim.backPosition.transform.position.y, 1.152f, 1.512f);
        Assert.Empty(Host.Errors);
    }
}
