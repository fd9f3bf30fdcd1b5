/*
 * Each puzzle room is rebuilt in code from the PuzzleKit helpers and a builder per room, then
 * driven the way a player would drive it: with button taps, slot completions and simulated time
 * from Host or RoomRig. Builders wire only the fields the room scripts read. One Host.Frame (or
 * RoomRig.Build) runs the scripts' start-up before the first assert. Most tests finish by building
 * the room again with a ThisGameIsDone_ID key already saved, so the state restored at start-up is
 * checked against the state reached by playing. Each test ends by requiring that no errors were
 * logged.
 */
using UnityEngine;
using Xunit;
using static PuzzleKit;

// Objects many puzzle rooms hold, built as a scene would hold them.
static class PuzzleKit
{
    /// <summary>
    /// Every builder starts from this: a named object at a world position with no components, so
    /// each test adds only what the script under test reads.
    /// </summary>
    internal static GameObject Go(string name, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject { name = name };
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Tests later read GetComponent&lt;Collider&gt;().enabled on these objects to see whether a
    /// script has made them pickable or walkable.
    /// </summary>
    internal static GameObject WithCollider(string name, float x = 0, float y = 0, float z = 0)
    {
        var go = Go(name, x, y, z);
        go.AddComponent<BoxCollider>();
        return go;
    }

    // A PlayThisSound with its own AudioSource and a long clip, as the rooms' sound objects hold them.
    internal static PlayThisSound Sound(GameObject go)
    {
        var s = go.AddComponent<PlayThisSound>();
        s.mySource = go.AddComponent<AudioSource>();
        // A 30 s clip keeps isPlaying true through most checks, so an isPlaying assert shows
        // whether the script started or stopped the sound, not whether the clip ran out. Callers
        // that need a short sound shorten length after this returns.
        s.mySoundToPlay = new AudioClip { length = 30 };
        return s;
    }

    // The item slot of a room (WaitingForItem) that reports a placed item to parent.
    internal static WaitingForItem Slot(int id, GameObject parent)
    {
        // The slot's MeshRenderer shows whether the placed item is visible: hidden after start-up,
        // enabled by completed() or by a restore.
        var go = WithCollider("slot " + id);
        go.AddComponent<MeshRenderer>();
        var w = go.AddComponent<WaitingForItem>();
        w.myPuzzleID = id;
        w.doSomethingWhenDone = true;
        w.parentObject = parent;
        return w;
    }

    // A push-button (ButtonPressScriptAnimation) that reports its ID to boss; Press taps it and waits for its round trip.
    internal static ButtonPressScriptAnimation Button(GameObject boss, int id)
    {
        // The button's x equals its id, so buttons made here sit one unit apart at y 1 unless a
        // test moves them; the collider is what RoomRig.Tap hits.
        var b = WithCollider("button " + id, id, 1, 0).AddComponent<ButtonPressScriptAnimation>();
        b.gameObject.tag = "Interactable";
        b.z_axis = true;
        // The bridge test waits 0.12 s for a 0.1 travel at movingSpeed 1, so this 0.05 travel
        // reaches the bottom in about 0.05 s, inside the 0.12-0.15 s waits used with Press.
        b.pressDistance = 0.05f;
        b.movingSpeed = 1;
        b.Boss = boss;
        b.ID = id;
        return b;
    }

    /// <summary>
    /// Taps each listed button in order and runs wait seconds after each tap, so the next tap lands
    /// only after the previous button has come back. The ids index the array from Buttons, where
    /// slot 0 may hold a button the caller put there.
    /// </summary>
    internal static void Press(ButtonPressScriptAnimation[] buttons, float wait, params int[] ids)
    {
        foreach (int id in ids)
        {
            buttons[id].ClickedOnMe();
            Host.Run(wait);
        }
    }

    internal static ButtonPressScriptAnimation[] Buttons(GameObject boss, int count)
    {
        // The array has count + 1 slots and index 0 is left null, so buttons[id] matches the ID
        // each button reports: count 5 gives slots 0-5 holding buttons 1-5.
        var all = new ButtonPressScriptAnimation[count + 1];
        for (int i = 1; i <= count; i++) all[i] = Button(boss, i);
        return all;
    }

    /// <summary>
    /// Compares by distance, not axis by axis: with the default 0.001, a position off by 0.0008 in
    /// both x and y (about 0.0011 away) fails.
    /// </summary>
    internal static void Near(Vector3 want, Vector3 got, float tol = 0.001f) =>
        Assert.True(Vector3.Distance(want, got) < tol, $"want {want} got {got}");

    /// <summary>
    /// eulerAngles.x comes back in 0..360; DeltaAngle maps it to -180..180, so a hinge tilted to
    /// -10 reads -10 and not 350. The 45-degree asserts rely on this.
    /// </summary>
    internal static float AngleX(GameObject go) => Mathf.DeltaAngle(0, go.transform.eulerAngles.x);

    // A part the player turns about z with one finger ("Rotatable" with IcanRotate, facing the camera).
    internal static GameObject Turnable(string name, float x, float y, float z)
    {
        // A thin 0.6 x 0.6 x 0.02 box facing the camera; the generator test drags a finger round
        // these with RoomRig.Circle.
        var go = RoomRig.Box(name, "Rotatable", new Vector3(x, y, z), new Vector3(0.6f, 0.6f, 0.02f));
        var r = go.AddComponent<IcanRotate>();
        r.axisToRotate = 2;
        r.yx = true;
        return go;
    }
}

public class PuzzleTests1
{
    /// <summary>
    /// Builds the earpiece with its two rings, then the book, and runs one frame so the start-up
    /// code that reads the saved keys has run before the caller's first assert.
    /// </summary>
    Bookba Book()
    {
        var ear = Go("earpiece");
        var ep = ear.AddComponent<EarpieceScript>();
        ep.innerC = Go("inner");
        ep.outerC = Go("outer");
        var book = Go("book").AddComponent<Bookba>();
        book.frontPage = Go("page");
        book.earPiece = ear;
        Host.Frame();
        return book;
    }

    [Fact]
    public void BookAndEarpiece_PageOpensTo160AndEarpieceSpins()
    {
        Host.NewWorld("Room_17");
        var book = Book();
        Assert.False(book.earPiece.activeSelf);
        book.openTheBook(); // the ring puzzle (SnurraScript) calls this when solved
        Assert.True(book.earPiece.activeSelf);
        // 17 s gives the opening animation time to finish: openBook is false again and the page
        // has stopped at 160 degrees about y.
        Host.Run(17f);
        Assert.False(book.openBook);
        Assert.InRange(book.frontPage.transform.eulerAngles.y, 160f, 160.5f);
        var ep = book.earPiece.GetComponent<EarpieceScript>();
        // the rings turn 200 degrees a second, the inner one way, the outer the other
        Assert.Equal(-Mathf.DeltaAngle(0, ep.innerC.transform.eulerAngles.z), Mathf.DeltaAngle(0, ep.outerC.transform.eulerAngles.z), 1);
        // The rings must have moved at all, because two angles of 0 would also pass the
        // equal-and-opposite check above.
        Assert.NotEqual(0f, ep.innerC.transform.eulerAngles.z);

        // restore: solved and ear piece already collected -> page open, ear piece hidden
        Host.NewWorld("Room_17");
        // Both keys are set before Book() so they are in place when its frame runs the start-up
        // restore.
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1701", 1);
        PlayerPrefs.SetInt("Collected_ID_39", 1);
        book = Book();
        Assert.Equal(160f, book.frontPage.transform.eulerAngles.y, 2);
        Assert.False(book.earPiece.activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The PlayThisSound goes on the parent, where the asserts read the AudioSource. With speed 30
    /// the lid needs 45 / 30 = 1.5 s to reach its asserted 45 degrees: still opening at 1.0 s, open
    /// by 1.6 s.
    /// </summary>
    ChestRoom11 Chest()
    {
        var go = Go("chest parent");
        Sound(go);
        var chest = go.AddComponent<ChestRoom11>();
        chest.chest = Go("chest");
        chest.heart = WithCollider("heart");
        chest.speed = 30;
        return chest;
    }

    [Fact]
    public void ChestRoom11_PlacedItemOpensChestAndFreesHeart()
    {
        Host.NewWorld("Room_11");
        var chest = Chest();
        var slot = Slot(1101, chest.gameObject);
        // One frame runs start-up, so the checks below see the heart's collider off and the slot's
        // renderer hidden before anything is placed.
        Host.Frame();
        Assert.False(chest.heart.GetComponent<Collider>().enabled);
        Assert.False(slot.GetComponent<MeshRenderer>().enabled);

        slot.completed(); // the item dropped on the slot
        Assert.True(slot.GetComponent<MeshRenderer>().enabled);
        // This key is written the moment the slot completes, before the lid moves; the restore
        // part below sets the same key by hand.
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1101"));
        var src = chest.GetComponent<AudioSource>();
        Assert.True(src.isPlaying);
        // After 1.0 s at 30 degrees a second the lid is near 30 of its 45, so the heart's collider
        // is still off.
        Host.Run(1f);
        Assert.False(chest.heart.GetComponent<Collider>().enabled); // still opening
        Host.Run(0.6f);
        Assert.InRange(AngleX(chest.chest), 45f, 45.6f);
        Assert.True(chest.heart.GetComponent<Collider>().enabled);
        // The chest's sound is stopped once the lid is open, long before its 30 s clip would end.
        Assert.False(src.isPlaying);

        // restore
        Host.NewWorld("Room_11");
        // With the done key saved before the build, a single frame puts the lid straight at 45
        // with no animation.
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1101", 1);
        chest = Chest();
        slot = Slot(1101, chest.gameObject);
        Host.Frame();
        Assert.Equal(45f, AngleX(chest.chest), 2);
        Assert.True(chest.heart.GetComponent<Collider>().enabled);
        Assert.True(slot.GetComponent<MeshRenderer>().enabled);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// nr sets one of the three bridgenr flags (1, 3 or 4); any other value sets none. The rope
    /// look-at targets sit 3 units out in z, and the down positions are 1 lower and 1 out, so a
    /// restore that moves rep1 to (-1, 1, 1) can be told apart from the live solve, which only
    /// turns it.
    /// </summary>
    static BroScript Bridge(int nr)
    {
        var b = Go("bridge").AddComponent<BroScript>();
        b.gameObject.AddComponent<BoxCollider>();
        b.bridgenr1 = nr == 1;
        b.bridgenr3 = nr == 3;
        b.bridgenr4 = nr == 4;
        // At broSpeed 30 the bro needs 1.5 s to reach 45 degrees; the button test waits 0.12 + 1.6
        // s.
        b.broSpeed = 30;
        b.bro = WithCollider("bro");
        b.rep1 = Go("rep1", -1, 2, 0);
        b.rep2 = Go("rep2", 1, 2, 0);
        b.rep1_pos = Go("rep1pos");
        b.rep2_pos = Go("rep2pos");
        b.rep1lookat = Go("rep1look", -1, 0, 3);
        b.rep2lookat = Go("rep2look", 1, 0, 3);
        b.rephallare1 = Go("hall1", -1, 3, 0);
        b.rephallare2 = Go("hall2", 1, 3, 0);
        b.rep1downposition = Go("rep1down", -1, 1, 1);
        b.rep2downposition = Go("rep2down", 1, 1, 1);
        // Sound() returns the PlayThisSound, but the assignment inside the call both stores the
        // roof-sound object in takhallareForSound and gives it a sound in one step.
        Sound(b.takhallareForSound = Go("roof sound"));
        // The bridge-3 part expects this mover's positionToMoveTo to equal newPosition (0, 1, 9)
        // once slot 1602 is solved.
        var mover = Go("mover").AddComponent<cameraMoverScript>();
        mover.newPosition = new Vector3(0, 1, 9);
        b.moverToChange = mover.gameObject;
        return b;
    }

    [Fact]
    public void Bridges_ButtonLowersBridgeOnceAndSlotBridgeRestores()
    {
        Host.NewWorld("Room_16");
        var bridge = Bridge(1);
        // Built by hand to set bro3 and a 0.1 pressDistance; Boss is the bridge itself, so the
        // press is reported straight to BroScript.
        var button = WithCollider("button", 0, 1, 0).AddComponent<ButtonPressScriptAnimation>();
        button.z_axis = true;
        button.pressDistance = 0.1f;
        button.movingSpeed = 1;
        button.bro3 = true;
        button.Boss = bridge.gameObject;
        Host.Frame();
        button.ClickedOnMe();
        Host.Run(0.12f); // the button reaches the bottom and lowers the bridge
        var sound = bridge.takhallareForSound.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1606"));
        // 1.6 s more covers the 1.5 s needed at broSpeed 30, so both colliders are off and the
        // roof sound has stopped.
        Host.Run(1.6f);
        Assert.Equal(45f, AngleX(bridge.bro), 1);
        Assert.False(bridge.bro.GetComponent<Collider>().enabled);
        Assert.False(bridge.GetComponent<Collider>().enabled);
        Assert.False(sound.isPlaying);
        Assert.Equal(new Vector3(-1, 2, 0), bridge.rep1.transform.position); // the ropes turn, not move
        // a second press does nothing: no sound, the bridge stays at 45
        button.ClickedOnMe();
        Host.Run(1f);
        // One entry in played means the second press started no new play of the roof sound.
        Assert.Single(sound.played);
        Assert.Equal(45f, AngleX(bridge.bro), 1);

        // bridge 3: the item on slot 1602 lowers it and changes the mover's view; at the next load it is down at once
        Host.NewWorld("Room_16");
        // Bridge 3 is driven by slot 1602 rather than a button; completed() is called on the slot
        // that reports to this bridge.
        bridge = Bridge(3);
        var slot = Slot(1602, bridge.gameObject);
        Host.Frame();
        slot.completed();
        Assert.Equal(new Vector3(0, 1, 9), bridge.moverToChange.GetComponent<cameraMoverScript>().positionToMoveTo);
        Host.NewWorld("Room_16");
        bridge = Bridge(3);
        Slot(1602, bridge.gameObject);
        // The key is set after both builders but before the frame; that is enough because the
        // restore happens in start-up code that Host.Frame runs.
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1602", 1);
        Host.Frame();
        Assert.Equal(45f, AngleX(bridge.bro), 2);
        // In a restore the ropes are moved to rep1downposition, unlike the live solve, where rep1
        // keeps (-1, 2, 0).
        Assert.Equal(new Vector3(-1, 1, 1), bridge.rep1.transform.position);
        Assert.False(bridge.bro.GetComponent<Collider>().enabled);
        Assert.Empty(Host.Errors);
    }

    // Room 15: the boiler (BoilerGame) with its pump, gears, belts and arm, the water wheel's gears and an indicator arrow.
    BoilerGame Boiler(out WaitingForItem slot, out VattenHjulScript wheel, out arrowScriptPipe arrow)
    {
        // The gears and belts get their scripts and speeds here, but the test expects BoilerGame
        // to keep them disabled until the pump has run. The wheel's five gears are only expected
        // enabled after a restore.
        var boiler = Go("boiler").AddComponent<BoilerGame>();
        boiler.kugge = Go("kugge");
        boiler.kugge2 = Go("kugge2");
        boiler.kugge.AddComponent<KuggScript>().speed = 30;
        boiler.kugge2.AddComponent<KuggScript>().speed = -30;
        boiler.rem = Go("rem");
        boiler.rem2 = Go("rem2");
        // Each belt needs a MeshRenderer because KuggRemScript's motion is read back as the
        // material's mainTextureOffset.
        foreach (var r in new[] { boiler.rem, boiler.rem2 })
        {
            r.AddComponent<MeshRenderer>();
            r.AddComponent<KuggRemScript>().speed = 0.5f;
        }
        var pump = Go("pump").AddComponent<PumpScript>();
        pump.rotatingShaft = Go("shaft");
        pump.rotatingShaftSpeed = 60;
        boiler.pump = pump.gameObject;
        Sound(boiler.pumpsound = Go("pumpsound"));
        boiler.rotatingArm = Go("arm", 0, 2, 0);
        boiler.followerOnKugg = Go("follower", 1, 1, 0);
        wheel = Go("wheel").AddComponent<VattenHjulScript>();
        wheel.myPlayThisSound = Sound(wheel.gameObject);
        wheel.s1 = Go("s1"); wheel.s2 = Go("s2"); wheel.s3 = Go("s3"); wheel.s4 = Go("s4"); wheel.s5 = Go("s5");
        foreach (var g in new[] { wheel.s1, wheel.s2, wheel.s3, wheel.s4, wheel.s5 })
            g.AddComponent<KuggScript>().speed = 20;
        arrow = Go("arrow").AddComponent<arrowScriptPipe>();
        arrow.up = true;
        // The slot's parent starts inactive and completed() is expected to activate it;
        // bigGameObject on the slot is set to the boiler object.
        var hidden = Go("pipes");
        hidden.SetActive(false);
        slot = Slot(1502, hidden);
        slot.bigGameObject = boiler.gameObject;
        return boiler;
    }

    [Fact]
    public void BoilerAndPump_PlacedPartStartsPumpThenGears()
    {
        Host.NewWorld("Room_15");
        var boiler = Boiler(out var slot, out var wheel, out var arrow);
        Host.Frame();
        Assert.False(boiler.kugge.GetComponent<KuggScript>().enabled);
        Assert.False(boiler.rem2.GetComponent<KuggRemScript>().enabled);
        Assert.False(wheel.s3.GetComponent<KuggScript>().enabled);
        Assert.False(arrow.on);
        // A second with nothing placed: the disabled gear must still be at 0 degrees.
        Host.Run(1f);
        Assert.Equal(0f, boiler.kugge.transform.eulerAngles.z);

        slot.completed(); // the part placed in its slot
        Assert.True(slot.parentObject.activeSelf);
        // After one frame only the pump and its sound have started; the gears follow within 0.1 s,
        // so the order pump first, then gears, is checked in two steps.
        Host.Frame();
        Assert.NotEqual(0f, boiler.pump.GetComponent<PumpScript>().rotatingShaft.transform.eulerAngles.z);
        Assert.False(boiler.kugge.GetComponent<KuggScript>().enabled);
        Assert.True(boiler.pumpsound.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.1f);
        Assert.True(boiler.kugge.GetComponent<KuggScript>().enabled && boiler.kugge2.GetComponent<KuggScript>().enabled);
        Assert.True(boiler.rem.GetComponent<KuggRemScript>().enabled && boiler.rem2.GetComponent<KuggRemScript>().enabled);
        Host.Run(0.5f);
        Assert.NotEqual(0f, boiler.kugge.transform.eulerAngles.z);
        Assert.NotEqual(0f, boiler.rem.GetComponent<Renderer>().material.mainTextureOffset.x);
        // the arm points away from the gear's follower, turned by (90, 90, 0)
        boiler.followerOnKugg.transform.position = new Vector3(0, 1, 1);
        Host.Frame();
        // Arm at (0, 2, 0), follower moved to (0, 1, 1): away from the follower is (0, 2, 0) - (0,
        // 1, 1) = (0, 1, -1), then turned by the fixed Euler offset. An angle under 0.1 degrees
        // allows for float error.
        var want = Quaternion.LookRotation(new Vector3(0, 1, -1)) * Quaternion.Euler(90, 90, 0);
        Assert.True(Quaternion.Angle(want, boiler.rotatingArm.transform.rotation) < 0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1502"));

        // restore: all running at load, the water wheel's gears and sound on, the arrow turned and wobbling
        Host.NewWorld("Room_15");
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1502", 1);
        boiler = Boiler(out slot, out wheel, out arrow);
        // 0.2 s rather than one frame, so the restored arrow has had time to start its wobble.
        Host.Run(0.2f);
        Assert.True(slot.parentObject.activeSelf && boiler.kugge.GetComponent<KuggScript>().enabled);
        Assert.True(wheel.s3.GetComponent<KuggScript>().enabled);
        Assert.True(wheel.GetComponent<AudioSource>().isPlaying);
        Assert.True(arrow.on);
        // With up set, the restored arrow is expected to face 200 degrees about y while its x
        // angle, mapped to -180..180, swings between 1 and 10.
        Assert.Equal(200f, arrow.transform.eulerAngles.y, 2);
        Assert.InRange(Mathf.DeltaAngle(0, arrow.transform.eulerAngles.x), 1f, 10f);

        // a pump and a belt set to run the other way and ramp up: the shaft swings in 20-degree strokes
        // and keeps its way after the ramp, and the belt scrolls its way
        Host.NewWorld("Room_15");
        // A bare pump and belt with no BoilerGame; startPump is called directly after one start-up
        // frame.
        var pump = Go("pump").AddComponent<PumpScript>();
        pump.rotatingShaft = Go("shaft");
        pump.rotatingShaftSpeed = -60;
        // After the loop the field is expected to read -60 again, the value set here, even though
        // increasingSpeed ramps the shaft up from rest.
        pump.increasingSpeed = true;
        var belt = Go("belt");
        belt.AddComponent<MeshRenderer>();
        var ramp = belt.AddComponent<KuggRemScript>();
        ramp.speed = -0.5f;
        ramp.increasingSpeed = true;
        Host.Frame();
        pump.startPump();
        // high starts at -90 so the first frame's angle replaces it, and low starts at 0 so it
        // only drops if the shaft goes negative. The asserts then need a swing from -20 up to 0,
        // the side a negative speed gives.
        float low = 0, high = -90;
        for (int i = 0; i < 900; i++) // 15 s: the pump's 10 s ramp and after
        {
            Host.Frame();
            // DeltaAngle turns 340 into -20, so the stroke reads as -20..0 and not as 340..360
            // wrapping round to 0.
            float z = Mathf.DeltaAngle(0, pump.rotatingShaft.transform.eulerAngles.z);
            low = Mathf.Min(low, z);
            high = Mathf.Max(high, z);
        }
        Assert.Equal(-60f, pump.rotatingShaftSpeed);
        Assert.Equal(-20f, low, 1);
        Assert.Equal(0f, high, 1);
        // A negative belt speed must scroll the offset negative; below -1 is more than one texture
        // width over the 15 s.
        Assert.True(belt.GetComponent<Renderer>().material.mainTextureOffset.x < -1);
        Assert.Empty(Host.Errors);
    }

    // Room 6's drill: a lid raised and lowered by buttons 0 and 1 onto the lead ball placed in slot 601.
    static BorrGame Drill(out WaitingForItem slot, out ButtonPressScriptAnimation up, out ButtonPressScriptAnimation down)
    {
        // The lid starts at y 5, stops at 2 with nothing under it and at 2.2 on the ball, so its
        // asserted height shows which bottom it used. Both speeds are 0.05, and the test gives
        // each trip 1.0 to 1.2 s.
        var p = Go("drill").AddComponent<BorrGame>();
        p.myPuzzleID = 602;
        p.topplock = Go("lid", 0, 5, 0);
        Sound(p.topplock);
        p.topplockbottomposition = Go("bottom", 0, 2, 0);
        p.topplockbottompositionWithBall = Go("bottom with ball", 0, 2.2f, 0);
        // The plain ball gets a renderer that a restore hides; the drilled ball gets a collider
        // whose enabled flag shows when it can be picked up.
        p.leadBall = WithCollider("lead ball");
        p.leadBall.AddComponent<MeshRenderer>();
        p.leadBallHoleUp = WithCollider("ball with hole");
        p.toppSpeedDown = p.topspeedUp = 0.05f;
        slot = Slot(601, p.gameObject);
        // Both are built with Button(), so up reports ID 0 from x 0 and down reports ID 1 from x
        // 1.
        up = Button(p.gameObject, 0);
        down = Button(p.gameObject, 1);
        return p;
    }

    [Fact]
    public void DrillLidAndLeadBall_LidOnPlacedBallDrillsIt()
    {
        Host.NewWorld("Room_6");
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1502", 1); // the boiler room powers the drill
        var p = Drill(out var slot, out var up, out var down);
        Host.Frame();
        Assert.False(p.leadBallHoleUp.activeSelf);
        var lid = p.topplock.transform;
        // mistake: lowering with no ball placed just hits the bottom; a press while it moves is ignored
        down.ClickedOnMe();
        // The up tap 0.3 s into the descent lands while the lid moves; the lid still ends at 2
        // with one sound played, so the tap was dropped rather than queued.
        Host.Run(0.3f);
        up.ClickedOnMe();
        Host.Run(1f);
        Assert.Equal(2f, lid.position.y, 3);
        Assert.Single(p.topplock.GetComponent<AudioSource>().played);
        // With no ball in place, reaching the bottom does not solve: the key stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_602"));
        up.ClickedOnMe();
        Host.Run(1.2f);
        Assert.Equal(5f, lid.position.y, 3);

        slot.completed(); // the lead ball placed under the drill
        down.ClickedOnMe();
        Host.Run(1.2f);
        // 2.2 is the with-ball bottom, so the lid stopped on the ball; in the same trip the plain
        // ball is swapped for the drilled one, whose collider stays off until the lid is back up.
        Assert.Equal(2.2f, lid.position.y, 3);
        Assert.False(p.leadBall.activeSelf);
        Assert.True(p.leadBallHoleUp.activeSelf);
        Assert.False(p.leadBallHoleUp.GetComponent<Collider>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_602"));
        up.ClickedOnMe();
        Host.Run(1.2f);
        Assert.Equal(5f, lid.position.y, 3);
        Assert.True(p.leadBallHoleUp.GetComponent<Collider>().enabled); // the drilled ball can be picked up

        // restore: solved, ball not yet collected -> drilled ball shown, presses ignored
        Host.NewWorld("Room_6");
        // Both keys are saved: the boiler room's, which the drill waits on, and the drill's own.
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1502", 1);
        PlayerPrefs.SetInt("ThisGameIsDone_ID_602", 1);
        p = Drill(out slot, out up, out down);
        Host.Frame();
        Assert.True(p.leadBallHoleUp.activeSelf);
        Assert.False(p.leadBall.GetComponent<MeshRenderer>().enabled);
        // After a restore a down tap is ignored, so the lid stays at its top height of 5.
        down.ClickedOnMe();
        Host.Run(1f);
        Assert.Equal(5f, p.topplock.transform.position.y, 3);

        // the boiler not yet running: the lid waits at the bottom and the ball cannot be tapped
        Host.NewWorld("Room_6");
        // Without the boiler room's key, the drill is expected to hold the lid at the bottom (y 2)
        // even after an up tap and to keep the ball's collider off.
        p = Drill(out slot, out up, out down);
        Host.Frame();
        up.ClickedOnMe();
        Host.Run(1.2f);
        Assert.Equal(2f, p.topplock.transform.position.y, 3);
        Assert.False(p.leadBall.GetComponent<Collider>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PushButtons_TappedButtonMovesInReportsAndReturns()
    {
        // The locals are filled inside the Build callback so the test can reach the objects made
        // while the rig builds the room.
        DoorRoom10_Parent boss = null;
        ButtonPressScriptAnimation button = null, instant = null, flat = null;
        BallLauncher launcher = null;
        GameObject cannon = null;
        // The callback runs inside Build, so all of these objects exist before rig.Run(4) lets the
        // room settle.
        var rig = RoomRig.Build("Room_10", 0, r =>
        {
            // SFX is on, so sound effects that start in this room are not muted.
            PlayerPrefs.SetInt("SFX", 1);
            boss = Go("dials").AddComponent<DoorRoom10_Parent>();
            boss.turn1 = Go("t1"); boss.turn2 = Go("t2"); boss.turn3 = Go("t3"); boss.turn4 = Go("t4");
            boss.door = WithCollider("door", 0, 1, 20);
            button = Button(boss.gameObject, 2);
            button.transform.position = new Vector3(0, 1, 3);
            button.pressDistance = 0.1f;
            button.movingSpeed = 0.5f;
            // The press sound sits on the button's own myAudioSource and myAudioClip; one play per
            // accepted tap is what lets the later Single asserts catch a second, ignored tap.
            button.myAudioSource = button.gameObject.AddComponent<AudioSource>();
            button.myAudioClip = new AudioClip { length = 1 };
            instant = Button(boss.gameObject, 1);
            instant.transform.position = new Vector3(-1, 1, 3);
            instant.specialCase = true;
            flat = Button(boss.gameObject, 4); // set with no direction flag: it does not move
            flat.transform.position = new Vector3(-2, 1, 3);
            flat.z_axis = false;
            cannon = Go("cannon");
            var hit = cannon.AddComponent<Hit>();
            // MakePrefab makes templates; the later Find calls for their "(Clone)" names show that
            // Hit spawned both once the launcher's tap reached the cannon.
            hit.DestroyedObject = Host.MakePrefab(Go("pieces"));
            hit.VaseBottom = Host.MakePrefab(Go("bottom"));
            // Tagged Interactable so Tap reaches it; endObject 0.3 ahead in z marks how far it
            // slides out.
            launcher = WithCollider("launcher", 1, 1, 3).AddComponent<BallLauncher>();
            launcher.tag = "Interactable";
            launcher.boss = cannon;
            launcher.endObject = Go("launcher end", 1, 1, 3.3f);
        });
        rig.Run(4);
        rig.Tap(new Vector3(0, 1, 3));
        // startAnimation is set by the tap itself, before any frame runs.
        Assert.True(button.startAnimation);
        Assert.Single(button.myAudioSource.played);
        Host.Run(0.1f);
        Assert.InRange(button.transform.position.z, 2.91f, 2.98f); // on its way in
        rig.Tap(new Vector3(0, 1, 2.95f)); // mistake: a tap while it moves is ignored (no second sound)
        Host.Run(0.1f);
        Assert.InRange(boss.turn1.transform.eulerAngles.z, 1f, 89f); // reported ID 2 at the bottom: dials 1 and 4 turn
        Assert.Equal(0f, boss.turn2.transform.eulerAngles.z);
        Host.Run(0.7f);
        // By 0.9 s the button is exactly back at its start with startAnimation cleared, and only
        // the first tap's sound was played.
        Assert.Equal(new Vector3(0, 1, 3), button.transform.position);
        Assert.False(button.startAnimation);
        Assert.Single(button.myAudioSource.played);
        Assert.Equal(90f, boss.turn1.transform.eulerAngles.z, 2);
        Assert.Equal(90f, boss.turn4.transform.eulerAngles.z, 2);

        // a special-case button reports at once and does not move
        rig.Tap(new Vector3(-1, 1, 3));
        Assert.False(instant.startAnimation);
        Assert.Equal(new Vector3(-1, 1, 3), instant.transform.position);
        Host.Run(0.7f);
        Assert.Equal(90f, boss.turn2.transform.eulerAngles.z, 2);

        // a button that does not move reports once per tap and is done: dials 2 and 4 turn once
        rig.Tap(new Vector3(-2, 1, 3));
        // 2 s of frames, yet each dial moves by only one 90-degree step, so a button that does not
        // move reports once per tap.
        Host.Run(2f);
        Assert.False(flat.startAnimation);
        Assert.Equal(180f, boss.turn2.transform.eulerAngles.z, 2);
        Assert.Equal(180f, boss.turn4.transform.eulerAngles.z, 2);

        // the ball launcher passes the tap to its boss and slides out 0.3 units and back
        rig.Tap(new Vector3(1, 1, 3));
        // One frame lets the destroy take effect; Unity's overloaded == then treats the destroyed
        // object as null, which Assert.Null on the reference would not.
        Host.Frame();
        Assert.True(cannon == null);
        Assert.NotNull(GameObject.Find("pieces(Clone)"));
        Assert.NotNull(GameObject.Find("bottom(Clone)"));
        Host.Run(0.9f);
        // At 0.9 s the launcher is at or just short of its end object at z 3.3; 1.1 s later it is
        // back at 3.
        Assert.InRange(launcher.transform.position.z, 3.25f, 3.3f);
        Host.Run(1.1f);
        Assert.Equal(3f, launcher.transform.position.z, 3);
        Assert.Empty(Host.Errors);
    }

    // Room 16's dart cannon: the rings aim it, a button fires a dart prefab; three braziers with fire trails; bridge 4; the door.
    static DartGame Darts(out ButtonPressScriptAnimation fire, out BrasDetector[] braziers)
    {
        var g = Go("dart game").AddComponent<DartGame>();
        g.myPuzzleID = 1603;
        g.staticRing = Go("static ring", 0, 1, 1);
        g.movingRing = Go("moving ring", 0, 1, 0);
        g.startPositionForDart = Go("dart start", 0, 1, 1.5f);
        // The plunger runs from z 0.5 to its end at 0.6 and back; a shot fired while it returns is
        // ignored.
        g.movingKolv = Go("plunger", 0, 1, 0.5f);
        g.kolvendposition = Go("plunger end", 0, 1, 0.6f);
        g.cannon = Go("cannon");
        // The shot sound is cut to 0.1 s so it has ended between shots; played gets one entry per
        // dart fired.
        Sound(g.cannon).mySoundToPlay.length = 0.1f;
        g.door = WithCollider("door", 0, 0, 30);
        // The same bridge builder as the bridge test, with bridgenr4 set; the solved darts are
        // expected to lower it to 45 degrees.
        g.bridge = Bridge(4).gameObject;
        var dart = WithCollider("dart");
        dart.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        dart.GetComponent<BoxCollider>().isTrigger = true;
        // A 0.2 trigger with a gravity-free Rigidbody, so the dart flies straight from its start
        // point and its hits arrive as trigger events.
        dart.AddComponent<Rigidbody>().useGravity = false;
        var fly = dart.AddComponent<DartFlyingScript>();
        fly.fire = Host.MakePrefab(Go("fire"));
        fly.dummyObjectForSound = Host.MakePrefab(Go("hit sound"));
        // DartGame clones this template; its clone's name, dart(Clone), is what Has() looks for.
        g.rgDart = Host.MakePrefab(dart);
        braziers = new BrasDetector[3];
        for (int i = 0; i < 3; i++)
        {
            // Braziers stand at x -3, 0 and 3 at z 10. Each trailer starts under its brazier, and
            // its goals lie 0.5, 0.6 and 1.6 units back toward the cannon.
            var d = WithCollider("brazier" + i, 3 * i - 3, 1, 10).AddComponent<BrasDetector>();
            d.tag = "BrasDetector";
            d.brasa = Go("embers" + i);
            var t = Go("trail" + i, 3 * i - 3, 0, 10).AddComponent<TrailerBrasa>();
            t.goal1 = Go("goal1", 3 * i - 3, 0, 9.5f);
            t.goal2 = Go("goal2", 3 * i - 3, 0, 9.4f);
            t.goal3 = Go("goal3", 3 * i - 3, 0, 8.4f);
            // Each trailer gets id 1 to 3 and a dartParent pointing at the game object.
            t.id = i + 1;
            t.dartParent = g.gameObject;
            d.trailer = t.gameObject;
            braziers[i] = d;
        }
        // The fire button reports ID 1 to DartGame.
        fire = Button(g.gameObject, 1);
        return g;
    }

    [Fact]
    public void DartCannonAndBraziers_ThreeLitTrailsLowerBridgeAndUnlockDoor()
    {
        Host.NewWorld("Room_16");
        var g = Darts(out var fire, out var braziers);
        // A wall 20 wide at z 20 stops the missed shots, so the dart hits something and leaves its
        // fire and hit sound behind.
        WithCollider("wall", 0, 1, 20).transform.localScale = new Vector3(20, 5, 1);
        Host.Frame();
        Assert.False(g.door.GetComponent<Collider>().enabled);
        Assert.False(braziers[0].brasa.activeSelf);
        // GameObject.Find returns active objects only, so each clone name shows whether a dart, a
        // fire or a hit sound exists right now.
        bool Has(string name) => GameObject.Find(name) != null;
        void AimAndFire(Vector3 target)
        {
            // the player turns the moving ring so that ring to ring points at the target
            g.movingRing.transform.position = g.staticRing.transform.position - (target - g.startPositionForDart.transform.position).normalized;
            fire.ClickedOnMe();
            Host.Run(0.12f);
        }
        // mistake: a shot at the wall only starts a fire; a second shot while the plunger returns is not fired
        AimAndFire(new Vector3(1.5f, 1, 20));
        Assert.True(Has("dart(Clone)"));
        AimAndFire(new Vector3(1.5f, 1, 20));
        Host.Run(0.5f);
        Assert.False(Has("dart(Clone)"));
        Assert.True(Has("fire(Clone)"));
        Assert.True(Has("hit sound(Clone)"));
        Assert.Single(g.cannon.GetComponent<AudioSource>().played); // one shot only

        // Each brazier gets 0.12 + 0.4 s after its shot before its embers are checked.
        for (int i = 0; i < 3; i++)
        {
            AimAndFire(braziers[i].transform.position);
            Host.Run(0.4f);
            Assert.True(braziers[i].brasa.activeSelf);
        }
        // Three embers lit but the key is still 0: the solve waits on the last trail, not on the
        // last hit.
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_1603"));
        Host.Run(0.6f); // the last trail reaches its second goal
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1603"));
        Assert.True(g.door.GetComponent<Collider>().enabled);
        Host.Run(1.6f);
        var bridge = g.bridge.GetComponent<BroScript>();
        Assert.Equal(45f, AngleX(bridge.bro), 1);
        // Trailer 0 ended at goal3 (-3, 0, 8.4), past goal1 and goal2, so its goals are walked in
        // order.
        Assert.Equal(new Vector3(-3, 0, 8.4f), braziers[0].trailer.transform.position);

        Host.NewWorld("Room_16");
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1603", 1);
        g = Darts(out fire, out braziers);
        Host.Frame();
        Assert.True(g.door.GetComponent<Collider>().enabled);
        Assert.Equal(45f, AngleX(g.bridge.GetComponent<BroScript>().bro), 2);
        Assert.Empty(Host.Errors);
    }

    // Room 21's centre piece: five trailers and a main trailer (each a TrailerCenterPieceScript), particles and sounds.
    static CenterPieceScriptTrailer CenterPiece(RoomRig r, out WaitingForItem slot)
    {
        // Three camera movers at x -1, 0 and 1, z 6; the asserts read their active flags to see
        // the camera leave for the centre piece.
        for (int i = 0; i < 3; i++) r.Mover(i, new Vector3(i - 1, 0, 6), new Vector3(i - 1, 1, 5), Vector3.zero);
        var c = Go("centre piece").AddComponent<CenterPieceScriptTrailer>();
        Sound(c.gameObject);
        // goals are spaced 0.5 apart along z, up to legs of them: legs 4 gives z 0.5, 1, 1.5, 2;
        // legs 2 gives 0.5, 1, 1, 1, and the main trailer's first goal is then moved to z 1, so
        // all four of its goals sit at (0, 0, 1).
        TrailerCenterPieceScript Trailer(string name, int legs)
        {
            var t = Go(name).AddComponent<TrailerCenterPieceScript>();
            Sound(t.gameObject);
            t.parent = c.gameObject;
            // At speed 2, a four-leg trailer covers its 2 units in 1 s, which the check at 1.05 s
            // relies on; the main trailer's single unit takes 0.5 s.
            t.speed = 2;
            t.goals = new GameObject[4];
            for (int i = 0; i < 4; i++) t.goals[i] = Go(name + " goal" + i, 0, 0, 0.5f * System.Math.Min(i + 1, legs));
            return t;
        }
        c.trailer1 = Trailer("trailer1", 4).gameObject;
        c.trailer2 = Trailer("trailer2", 4).gameObject;
        c.trailer3 = Trailer("trailer3", 4).gameObject;
        c.trailer4 = Trailer("trailer4", 4).gameObject;
        c.trailer5 = Trailer("trailer5", 4).gameObject;
        var main = Trailer("main trailer", 2);
        main.mainTrailer = true;
        main.goals[0].transform.position = new Vector3(0, 0, 1);
        c.mainTrailer = main.gameObject;
        c.particle = Go("particle");
        c.particle2 = Go("embers");
        // The embers start inactive and are only expected after the main trailer arrives.
        c.particle2.SetActive(false);
        c.loopSound = Go("loop sound");
        Sound(c.particleSound = Go("particle sound"));
        // moveToThis at (0, 1, 3) is where the camera is expected to end up, within 0.05.
        c.moveToThis = Go("view", 0, 1, 3);
        slot = Slot(2101, c.gameObject);
        return c;
    }

    [Fact]
    public void FinaleTrailers_Room21_PlacedPieceRunsTrailersThenMainAndEmbers()
    {
        CenterPieceScriptTrailer c = null;
        WaitingForItem slot = null;
        // Build runs the callback with the room's rig and hands back that rig; c and slot are
        // captured out of the callback.
        var rig = RoomRig.Build("Room_21", 21, r => c = CenterPiece(r, out slot));
        rig.Run(4);
        Assert.False(c.particle.activeSelf);
        Assert.False(c.loopSound.activeSelf);
        slot.completed(); // the centre piece placed
        // Completing the slot also writes FinalLaserActive, alongside the room's done key.
        Assert.Equal(1, PlayerPrefs.GetInt("FinalLaserActive"));
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_2101"));
        Assert.True(c.GetComponent<AudioSource>().isPlaying);
        Assert.True(c.trailer3.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.25f);
        Assert.True(rig.Script.deactiveateEverything); // the camera is taken to the centre piece
        Assert.False(rig.Movers.movers[1].activeSelf); // the movers as seen from mover 1 of room 21
        Assert.True(rig.Movers.movers[2].activeSelf);
        Host.Run(0.8f);
        // After 1.05 s, trailer5 has walked its four legs to z 2 while the main trailer still
        // waits at the origin.
        Near(new Vector3(0, 0, 2), c.trailer5.transform.position);
        Assert.True(c.particle.activeSelf);
        Assert.True(c.particleSound.GetComponent<AudioSource>().isPlaying);
        Assert.False(c.loopSound.activeSelf);
        Assert.Equal(Vector3.zero, c.mainTrailer.transform.position);
        Host.Run(2f); // 2 s after the trailers arrive the main trailer starts
        Assert.True(c.loopSound.activeSelf);
        Assert.False(c.particle2.activeSelf);
        Host.Run(0.5f);
        // The main trailer's one unit at speed 2 takes the 0.5 s run here.
        Near(new Vector3(0, 0, 1), c.mainTrailer.transform.position);
        Assert.True(c.particle2.activeSelf);
        Near(new Vector3(0, 1, 3), rig.Cam.transform.position, 0.05f);

        // restore: the finished state, the particle sound muted, no camera move
        rig = RoomRig.Build("Room_21", 21, r => { PlayerPrefs.SetInt("ThisGameIsDone_ID_2101", 1); c = CenterPiece(r, out slot); });
        // The done key is saved inside the callback so it is there before start-up. In the
        // restored state the particle sound stays on with volume 0, and the trailers' sources do
        // not play.
        Assert.True(slot.GetComponent<MeshRenderer>().enabled);
        Assert.True(c.particle.activeSelf);
        Assert.True(c.particle2.activeSelf);
        Assert.True(c.loopSound.activeSelf);
        Assert.Equal(0f, c.particleSound.GetComponent<AudioSource>().volume);
        Assert.False(c.trailer1.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.5f);
        Near(new Vector3(0, 0, 1), c.mainTrailer.transform.position);
        Assert.False(rig.Script.deactiveateEverything);
        Assert.Empty(Host.Errors);
    }

    // Room 2's generator: the crank (Cable_Game_Spak without flags), the left and right motor levers, batteries,
    // door lights and locks, the laser game it powers, the door button and the cable slot 220.
    static Cable_Game_Spak Generator(out Cable_Game_Spak left, out Cable_Game_Spak right, out ButtonPressScriptAnimation button, out WaitingForItem slot)
    {
        // The crank and both levers are Cable_Game_Spak on turnable boxes. No role flag marks the
        // crank and one flag marks each lever; all three share the same limit markers and the
        // crank's motor rotor.
        var crank = Turnable("crank", -1, 1, 3).AddComponent<Cable_Game_Spak>();
        Sound(crank.gameObject);
        crank.myPuzzleID = 202;
        crank.motorRotor = Go("motor", 0, 0.6f, 0);
        left = Turnable("left lever", 1, 2, 3).AddComponent<Cable_Game_Spak>();
        left.leftSpak = true;
        right = Turnable("right lever", 1, 1, 3).AddComponent<Cable_Game_Spak>();
        right.rightSpak = true;
        // The right lever is the only one given references to the other two parts.
        right.leftSpakObject = left.gameObject;
        right.vevSpak = crank.gameObject;
        // The markers fix the travel: the rotor starts at y 0.6, the motor height is 0.5 and the
        // finished rotor position 0.3. The left and right limits sit 1 unit each way in z, the
        // motor limits 0.5 and the hole limits 0.2.
        GameObject rightLimit = Go("right", 0, 0, -1), leftLimit = Go("left", 0, 0, 1), bottom = Go("bottom", 0, 0, 0), top = Go("top", 0, 2, 0),
            motorHeight = Go("motor height", 0, 0.5f, 0), motorRight = Go("motor right", 0, 0, -0.5f), motorLeft = Go("motor left", 0, 0, 0.5f),
            holeRight = Go("hole right", 0, 0, -0.2f), holeLeft = Go("hole left", 0, 0, 0.2f);
        foreach (var c in new[] { crank, left, right })
        {
            c.motorRotor = crank.motorRotor;
            c.rightLimit = rightLimit; c.leftLimit = leftLimit; c.bottomLimit = bottom; c.heightLimit = top;
            c.motorHeightLimit = motorHeight; c.motorRightLimit = motorRight; c.motorLeftLimit = motorLeft;
            c.holeRightLimit = holeRight; c.holeLeftLimit = holeLeft;
        }
        crank.batt1 = Go("b1"); crank.batt2 = Go("b2"); crank.batt3 = Go("b3"); crank.batt4 = Go("b4");
        crank.batt5 = Go("b5"); crank.batt6 = Go("b6"); crank.batt7 = Go("b7"); crank.batt8 = Go("b8");
        crank.rot1 = WithCollider("rotor handle 1");
        crank.rot2 = WithCollider("rotor handle 2");
        crank.finalRotorPosition = Go("rotor in place", 0, 0.3f, 0);
        crank.doneLigth = Go("done light");
        crank.doneLightDoor1 = Go("door light 1");
        crank.doneLightDoor2 = Go("door light 2");
        crank.doneLightDoor1Red = Go("door light red");
        crank.electricParticles = Go("sparks");
        crank.lightOnLaserGame = Go("laser light");
        // The asserts expect the first laser's beam to be unfindable until the generator is
        // charged, and found afterwards.
        var laser = Go("laser game").AddComponent<SecondLevel_Laser_LengthAndAngle>();
        laser.superParent = true;
        laser.myPuzzleID = 204;
        laser.camPositionLock = Go("laser view");
        var first = Go("first laser").AddComponent<SecondLevel_Laser_LengthAndAngle>();
        first.startLaser = true;
        first.childLaser = Go("beam");
        laser.firstLaser = first.gameObject;
        crank.laserParent = laser.gameObject;
        // The locks start at y 0 and open 0.1 up: lock 1 part way on the button, lock 2 fully once
        // the cable is in.
        var lock1 = Go("lock1").AddComponent<SecondLevel_LockOpener>();
        lock1.openPosition = Go("lock1 open", 0, 0.1f, 0);
        var lock2 = Go("lock2", 1, 0, 0).AddComponent<SecondLevel_LockOpener>();
        lock2.openPosition = Go("lock2 open", 1, 0.1f, 0);
        crank.lock1 = lock1.gameObject;
        crank.lock2 = lock2.gameObject;
        crank.doorLeft = WithCollider("door");
        // The door button reports ID 1 to the crank itself.
        button = Button(crank.gameObject, 1);
        slot = Slot(220, crank.gameObject);
        // The loose cable is hidden once the slot completes.
        slot.bigGameObject = Go("loose cable");
        return crank;
    }

    [Fact]
    public void GeneratorCrankLeversAndDoor_ChargedGeneratorAndCableOpenDoor()
    {
        Cable_Game_Spak crank = null, left = null, right = null;
        ButtonPressScriptAnimation button = null;
        WaitingForItem slot = null;
        // The callback stores the crank and fills the out locals during Build.
        var rig = RoomRig.Build("Second_MiddleRoom_Scene", 0, r => crank = Generator(out left, out right, out button, out slot));
        rig.Run(0.2f);
        var batts = new[] { crank.batt1, crank.batt2, crank.batt3, crank.batt4, crank.batt5, crank.batt6, crank.batt7, crank.batt8 };
        // Counts the active batteries out of eight; the charge is read as 0, then 2 to 7, then 8.
        int Lit() => System.Array.FindAll(batts, b => b.activeSelf).Length;
        Assert.Equal(0, Lit());
        Assert.False(crank.doorLeft.GetComponent<Collider>().enabled);
        Assert.Null(GameObject.Find("beam")); // the laser game has no power yet
        // the player's finger turns the crank and the levers (z up about 1 degree a frame for the crank, 5 for the lever)
        // mistake: cranking with the motor out of its slot spins the rotor but charges nothing
        rig.Circle(crank.gameObject, 0.25f, 0, -20, 20);
        Assert.NotEqual(0f, crank.motorRotor.transform.eulerAngles.z);
        Assert.Equal(0, Lit());
        // the right lever lowers the motor into its slot
        rig.Circle(right.gameObject, 0.25f, 0, -175, 35);
        // A y between the 0.5 motor height and the rotor's 0.6 start shows the motor lowered into
        // its slot.
        Assert.InRange(crank.motorRotor.transform.position.y, 0.45f, 0.5f);
        rig.Circle(crank.gameObject, 0.25f, -20, -80, 60);
        Assert.InRange(Lit(), 2, 7);
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_202"));
        // Cranking on lights all eight and writes the 202 key only at that point.
        rig.Circle(crank.gameObject, 0.25f, -80, -190, 110);
        Assert.Equal(8, Lit());
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_202"));
        Assert.True(crank.doneLigth.activeSelf && crank.doneLightDoor1Red.activeSelf && crank.lightOnLaserGame.activeSelf);
        Assert.NotNull(GameObject.Find("beam"));
        Assert.False(crank.rot1.GetComponent<Collider>().enabled);

        // the door button (a zero-argument pressedAButton, reached by SendMessage) toggles the door lights and lock 1
        button.ClickedOnMe();
        Host.Run(0.12f);
        Assert.True(crank.doneLightDoor1.activeSelf);
        Assert.False(crank.doneLightDoor1Red.activeSelf);
        Assert.True(crank.electricParticles.activeSelf);
        // Within 0.12 s lock 1 has started rising but has not reached its 0.1 open height.
        Assert.InRange(crank.lock1.transform.position.y, 0.001f, 0.1f);
        // the cable placed in its slot opens both locks, then the door
        slot.completed();
        Assert.False(slot.bigGameObject.activeSelf);
        Assert.True(crank.doneLightDoor2.activeSelf);
        Assert.False(crank.electricParticles.activeSelf);
        button.ClickedOnMe(); // now the button does nothing
        // Over 2.1 s lock 2 reaches its open height while the crank's sound plays; over the next 2
        // s the door turns to 10 degrees and only then gets its collider.
        Host.Run(2.1f);
        Assert.False(crank.electricParticles.activeSelf);
        Assert.Equal(0.1f, crank.lock2.transform.position.y, 3);
        Assert.True(crank.GetComponent<AudioSource>().isPlaying);
        Assert.False(crank.doorLeft.GetComponent<Collider>().enabled);
        Host.Run(2f);
        Assert.InRange(crank.doorLeft.transform.eulerAngles.z, 10f, 10.2f);
        Assert.True(crank.doorLeft.GetComponent<Collider>().enabled);
        Assert.False(crank.GetComponent<AudioSource>().isPlaying);

        // restore: charged and cable placed -> batteries lit, motor in place, door open, levers locked
        Host.NewWorld("Second_MiddleRoom_Scene");
        // Both keys are saved before the build, so one frame restores the charged generator and
        // the placed cable together.
        PlayerPrefs.SetInt("ThisGameIsDone_ID_202", 1);
        PlayerPrefs.SetInt("ThisGameIsDone_ID_220", 1);
        crank = Generator(out left, out right, out button, out slot);
        Host.Frame();
        Assert.True(crank.batt8.activeSelf && crank.doneLigth.activeSelf);
        Near(new Vector3(0, 0.3f, 0), crank.motorRotor.transform.position);
        Assert.Equal(10f, crank.doorLeft.transform.eulerAngles.z, 2);
        Assert.True(crank.doorLeft.GetComponent<Collider>().enabled);
        Assert.False(slot.bigGameObject.activeSelf);
        Assert.True(left.gameOver && right.gameOver);
        Assert.Empty(Host.Errors);
    }

    // Room 13: the gear starter, four size rollers with buttons 1-4, button 5, and four cranes (hook as a child of
    // the trolley) that fetch a block of the roller's size from the back and drop it on the conveyor.
    static CraneControllerParent_Room13 Cranes13(out KuggStarterRoom_13 starter, out ButtonPressScriptAnimation[] buttons)
    {
        // Four cranes, their shared block templates and a gear starter are built around one
        // controller that the size buttons report to.
        var ctrl = Go("crane controller").AddComponent<CraneControllerParent_Room13>();
        // 90 / 900 = 0.1 s for a roller's quarter turn, inside the 0.15 s wait after each press.
        ctrl.rollSpeed = 900;
        ctrl.roll1 = Go("roll1"); ctrl.roll2 = Go("roll2"); ctrl.roll3 = Go("roll3"); ctrl.roll4 = Go("roll4");
        var blocks = new GameObject[4];
        for (int k = 0; k < 4; k++)
        {
            // Kinematic block templates "block size 1" to 4; a dropped block is expected to be
            // non-kinematic and gone about 2 s later through DestroyIn.
            var b = WithCollider("block size " + (k + 1));
            b.AddComponent<Rigidbody>().isKinematic = true;
            b.AddComponent<DestroyIn>();
            blocks[k] = Host.MakePrefab(b);
        }
        var cranes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Cranes stand 3 apart in x at y 5, with the hook one unit below; every marker shares
            // the crane's x: back at z 3, far back at z -3, conveyor drop at z 0.
            float x = 3 * i;
            var c = Go("crane" + (i + 1), x, 5, 0).AddComponent<CraneKrokFasteRoom_13>();
            c.kran = Go("hook" + (i + 1), x, 4, 0);
            // Parenting the hook to the crane and the arms to the hook makes them follow it; the
            // later hook1 check reads the world position (0, 4, 0), its starting place.
            c.kran.transform.SetParent(c.transform);
            c.arm1 = Go("arm1"); c.arm1.transform.SetParent(c.kran.transform);
            c.arm2 = Go("arm2"); c.arm2.transform.SetParent(c.kran.transform);
            c.bakPosition = Go("back", x, 5, 3);
            c.lowerBackPosition = Go("back low", x, 3, 3);
            c.kranDropRullbandPosition = Go("conveyor drop", x, 3, 0);
            c.kranFarBackPosition = Go("far back", x, 5, -3);
            // All cranes share the same four templates, so the block a crane fetches is picked by
            // size.
            c.klossar = blocks;
            c.id_ = i + 1;
            c.controllerparent = ctrl.gameObject;
            c.kranfasteSpeed = c.kranSpeed = 10;
            c.openArmSpeed = 500;
            cranes[i] = c.gameObject;
        }
        ctrl.kran1 = cranes[0]; ctrl.kran2 = cranes[1]; ctrl.kran3 = cranes[2]; ctrl.kran4 = cranes[3];
        starter = Go("gear starter").AddComponent<KuggStarterRoom_13>();
        starter.myPuzzleID = 1301;
        starter.kugg1 = Go("kugg1"); starter.kugg2 = Go("kugg2"); starter.kugg3 = Go("kugg3");
        foreach (var g in new[] { starter.kugg1, starter.kugg2, starter.kugg3 }) g.AddComponent<KuggScript>().speed = 40;
        starter.craneController = ctrl.gameObject;
        starter.kranWithSound = Go("crane sound");
        starter.kranWithSound.AddComponent<AudioSource>();
        // Buttons 1 to 5 report to the controller. Slot 0, left null by Buttons(), then gets the
        // starter's button reporting ID 1, so Press(b, _, 0) starts the gears.
        buttons = Buttons(ctrl.gameObject, 5);
        buttons[0] = Button(starter.gameObject, 1);
        return ctrl;
    }

    [Fact]
    public void BlockSizeRollersAndCranes_Room13_OrderSavedAndBlocksOnConveyor()
    {
        CraneControllerParent_Room13 ctrl = null;
        KuggStarterRoom_13 starter = null;
        ButtonPressScriptAnimation[] b = null;
        var rig = RoomRig.Build("Room_13", 0, r => ctrl = Cranes13(out starter, out b));
        rig.Run(0.5f);
        Assert.False(starter.kugg1.GetComponent<KuggScript>().enabled);
        Assert.False(starter.kranWithSound.GetComponent<AudioSource>().enabled);
        // mistake: button 5 before the gears run does nothing
        Press(b, 0.2f, 5);
        // KlossOrder stays empty: button 5 wrote nothing before the gears ran.
        Assert.Equal("", PlayerPrefs.GetString("KlossOrder"));
        Press(b, 0.15f, 0);
        Assert.True(starter.kugg3.GetComponent<KuggScript>().enabled);
        Assert.True(starter.kranWithSound.GetComponent<AudioSource>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1301"));
        // Button n is pressed n - 1 times (2 once, 3 twice, 4 three times); roll2's single press
        // leaves it at 90 degrees, so each press is a quarter turn.
        Press(b, 0.15f, 2, 3, 3, 4, 4, 4);
        Assert.Equal(90f, AngleX(ctrl.roll2), 1);
        Assert.Equal(0f, AngleX(ctrl.roll1), 1);
        Press(b, 0.12f, 5);
        // The asserts imply KlossOrder lists roller 4 first down to roller 1, each as presses + 1:
        // 3+1, 2+1, 1+1, 0+1 gives "4321". One more press on button 1 later gives "4322", and a
        // fresh room gives "1111".
        Assert.Equal("4321", PlayerPrefs.GetString("KlossOrder"));
        Host.Run(1.5f);
        // stone is the block each crane is holding or last placed.
        GameObject Block(GameObject crane) => crane.GetComponent<CraneKrokFasteRoom_13>().stone;
        var cranes = new[] { ctrl.kran1, ctrl.kran2, ctrl.kran3, ctrl.kran4 };
        for (int i = 0; i < 4; i++)
        {
            // Crane i ends with the size of roller i: crane 1 holds "block size 1".
            Assert.Equal("block size " + (i + 1) + "(Clone)", Block(cranes[i]).name);
            Near(new Vector3(3 * i, 1.6f, 0), Block(cranes[i]).transform.position); // on the conveyor under crane i
            // Each placed block is unparented, so it no longer moves with the hook.
            Assert.Null(Block(cranes[i]).transform.parent);
        }
        Assert.Equal("Great, now I just have to go to other room and start the conveyor belt", rig.Monolog.myText.text);
        Near(new Vector3(0, 4, 0), GameObject.Find("hook1").transform.position);

        // a second run: each crane takes its old block to the far back, drops it (gone 2 s later) and fetches a new one
        Press(b, 0.15f, 1);
        Press(b, 0.12f, 5);
        Assert.Equal("4322", PlayerPrefs.GetString("KlossOrder"));
        Host.Run(0.9f);
        // Find works by name here because only crane 1 had a size-1 block, and it has not been
        // removed yet.
        var old = GameObject.Find("block size 1(Clone)"); // the only size-1 block
        Assert.False(old.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(-3f, old.transform.position.z, 3); // dropped at the far back
        // Read y, wait 0.1 s and read again: a lower y shows the now non-kinematic Rigidbody
        // falling.
        float y = old.transform.position.y;
        Host.Run(0.1f);
        Assert.True(old.transform.position.y < y); // falling
        // 2.5 s later DestroyIn has removed the old block and crane 1 has delivered its new size-2
        // block.
        Host.Run(2.5f);
        Assert.Null(GameObject.Find("block size 1(Clone)"));
        Assert.Equal("block size 2(Clone)", Block(ctrl.kran1).name);
        Near(new Vector3(0, 1.6f, 0), Block(ctrl.kran1).transform.position);

        // restore: the gears run at once and button 5 works
        rig = RoomRig.Build("Room_13", 0, r => { PlayerPrefs.SetInt("ThisGameIsDone_ID_1301", 1); ctrl = Cranes13(out starter, out b); });
        // With the done key saved inside the callback, start-up runs the gears at once.
        Assert.True(starter.kugg1.GetComponent<KuggScript>().enabled);
        Press(b, 0.12f, 5);
        Assert.Equal("1111", PlayerPrefs.GetString("KlossOrder"));
        Assert.Empty(Host.Errors);
    }

    // Room 12's conveyor crane: blocks built from KlossOrder ride the conveyor (5 units a step) to the pickup spot,
    // the crane carries them to the flap, steps sideways 0.51 a slot, lowers them until they touch the flap or a block.
    static CraneParentScript Crane12(out ButtonPressScriptAnimation[] buttons)
    {
        // The trolley carries the hook and the hook carries the two arms; the blocks, the conveyor
        // places, the flap and the text objects are all wired to one crane parent.
        var c = Go("crane parent").AddComponent<CraneParentScript>();
        c.tag = "CraneParent";
        c.myPuzzleID = 1202;
        c.flusher = Go("flap hinge");
        Sound(c.flusher);
        c.flushSpeed = 600;
        c.kranFaste = Go("trolley", 0, 3, 0);
        c.kran = Go("hook", 0, 2, 0);
        // The hook is a child of the trolley, so the trolley's asserted position also places the
        // hook and the block it holds.
        c.kran.transform.SetParent(c.kranFaste.transform);
        c.kranArm1 = Go("arm1"); c.kranArm1.transform.SetParent(c.kran.transform);
        c.kranArm2 = Go("arm2"); c.kranArm2.transform.SetParent(c.kran.transform);
        c.positionVidFlusher = Go("over flap", 10, 3, 0);
        c.kranPickuposition = Go("pickup", 0, 1, 0);
        // Templates 0.4 on a side, kinematic until placed, each with the KlossCollisionScript
        // whose klossTypeID the asserts read and a 0.2 s sound.
        GameObject Block(int size)
        {
            var b = WithCollider("block" + size);
            b.tag = "CraneStoneBorder";
            b.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
            b.AddComponent<Rigidbody>().isKinematic = true;
            b.AddComponent<KlossCollisionScript>();
            Sound(b).mySoundToPlay.length = 0.2f;
            return Host.MakePrefab(b);
        }
        c.kloss1xType = Block(1); c.kloss2xType = Block(2); c.kloss3xType = Block(3); c.kloss4xType = Block(4);
        c.klossPositions = new GameObject[4];
        // The conveyor places lie 5 apart at x -5, -10, -15 and -20, the same distance as
        // rullbandSpeed 5.
        for (int i = 0; i < 4; i++) c.klossPositions[i] = Go("conveyor place" + i, -5 - 5 * i, 0, 0);
        c.rullband = Go("conveyor");
        Sound(c.rullbandSoundObject = Go("conveyor sound"));
        c.rullbandSpeed = 5;
        c.dropKranSpeed = 1;
        c.openArmSpeed = 200;
        c.angleToCloseTo = 20;
        // The flap at (10, -1, 0) is 6 wide and 0.2 thick; lowered blocks stop on it or on the
        // block already there.
        var flap = WithCollider("flap", 10, -1, 0);
        flap.tag = "CraneFlap";
        flap.GetComponent<BoxCollider>().size = new Vector3(6, 0.2f, 1);
        c.moverForTrappa = Go("stairs mover");
        c.moverForTrappa.SetActive(false);
        c.textObject = Go("wrong text");
        c.correctklossar = Go("solved blocks");
        c.textKuggar = Go("gears text");
        c.higher_TextObject = Go("higher text");
        // Buttons 1 to 5 all report to the crane parent; the test uses 1 to flush, 2 to step, 4 to
        // lower and 5 to start.
        buttons = Buttons(c.gameObject, 5);
        return c;
    }

    [Fact]
    public void ConveyorCraneStacking_Room12_BlocksStackedBySizeSolve()
    {
        CraneParentScript c = null;
        ButtonPressScriptAnimation[] b = null;
        // KlossOrder is saved before the room is built, so start-up makes the conveyor's blocks
        // from it.
        var rig = RoomRig.Build("Room_12", 0, r => { PlayerPrefs.SetString("KlossOrder", "4321"); c = Crane12(out b); });
        Assert.False(c.textObject.activeSelf);
        Assert.False(c.correctklossar.activeSelf);
        // The conveyor's children are read in order: they follow the string "4321" left to right.
        Assert.Equal(new[] { 4, 3, 2, 1 }, System.Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => c.rullband.transform.GetChild(i).GetComponent<KlossCollisionScript>().klossTypeID));
        var trolley = c.kranFaste.transform;
        // 3.2 s covers the conveyor step, the pickup and the carry to over flap at x 10.
        Press(b, 3.2f, 5); // conveyor step, crane picks block 1 (size 4) and carries it over the flap
        Assert.Same(c.kran.transform, GameObject.Find("block4(Clone)").transform.parent);
        for (int size = 4; size >= 1; size--)
        {
            if (size < 4) Host.Run(6.5f); // the crane comes back and fetches the next block by itself
            // left one slot a step to slot `size`; mistake: one more step left than the block's wall allows is ignored
            for (int step = 0; step <= 5 - size; step++) Press(b, 0.4f, 2);
            // Size s ends 5 - s steps of 0.51 from x 10 after 6 - s presses: size 4 at x 10.51
            // after 2 presses, size 1 at x 12.04 after 5, so the last press is ignored each time.
            Near(new Vector3(10 + 0.51f * (5 - size), 3, 0), trolley.position);
            Press(b, 2.2f, 4); // lower until the block touches the flap (or the stack)
            var placed = GameObject.Find("block" + size + "(Clone)");
            Assert.Same(c.transform, placed.transform.parent);
            // klossPositionOnFlusher fills from index 0 as sizes 4 down to 1 are placed.
            Assert.Equal(size, c.klossPositionOnFlusher[4 - size]);
        }
        Assert.Equal(new[] { 4, 3, 2, 1 }, c.klossOrderOnFlusher);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1202"));
        Assert.True(c.moverForTrappa.activeSelf);
        Assert.False(c.textKuggar.activeSelf);
        Assert.False(c.textObject.activeSelf);
        // Once solved, the placed blocks are frozen in every axis.
        Assert.Equal(RigidbodyConstraints.FreezeAll, GameObject.Find("block1(Clone)").GetComponent<Rigidbody>().constraints);
        Press(b, 0.5f, 1); // solved: the flap no longer flushes
        Assert.Empty(c.flusher.GetComponent<AudioSource>().played);

        rig = RoomRig.Build("Room_12", 0, r => { PlayerPrefs.SetInt("ThisGameIsDone_ID_1202", 1); c = Crane12(out b); });
        Assert.True(c.correctklossar.activeSelf);
        Assert.False(c.textKuggar.activeSelf);
        Assert.Equal(0, c.rullband.transform.childCount); // no KlossOrder saved: no blocks

        // room 16's crane (KranScript): the item on slot 1601 drops it; once it has fallen it hands over its spinner
        KranScript k = null;
        WaitingForItem slot = null;
        rig = RoomRig.Build("Room_16", 0, r =>
        {
            k = Go("crane16").AddComponent<KranScript>();
            var snd = Sound(k.gameObject);
            // Three clips on the crane's sound; the asserts expect them played in the order 0, 2,
            // 1 during the drop.
            snd.myClips = new[] { new AudioClip { length = 0.3f }, new AudioClip { length = 0.3f }, new AudioClip { length = 0.3f } };
            k.kranAnimator = k.gameObject.AddComponent<Animator>();
            k.bottomRope = Go("rope"); k.basKran = Go("crane body", 0, 2, 0); k.brada = Go("plank"); k.kranBottom = Go("crane on floor");
            k.snurra = Go("spinner");
            // The spinner's ID 30 matches the Collected_ID_30 key that the finished drop is
            // expected to set.
            k.snurra.AddComponent<CollectableScript>().ID = 30;
            slot = Slot(1601, k.gameObject);
            // The camera is expected to turn toward this object, at Euler (20, 90, 0), when the
            // slot completes.
            slot.finalRotationkran16 = Go("look at crane");
            slot.finalRotationkran16.transform.eulerAngles = new Vector3(20, 90, 0);
        });
        Assert.False(k.kranAnimator.enabled);
        Assert.False(k.kranBottom.activeSelf);
        slot.completed();
        Assert.True(rig.Script.deactiveateEverything); // the camera turns to the crane
        rig.Run(1.05f);
        Assert.True(k.kranAnimator.enabled);
        Assert.False(k.bottomRope.activeSelf);
        rig.Run(1.1f);
        var clips = k.GetComponent<PlayThisSound>().myClips;
        Assert.Equal(new[] { clips[0], clips[2], clips[1] }, k.GetComponent<AudioSource>().played);
        // The Animator does not move basKran here, so the test puts it where the drop ends; on the
        // next frame the script sees that height and finishes: body and plank hidden, floor crane
        // shown, spinner collected.
        k.basKran.transform.position = new Vector3(0, -4.8f, 0); // where the drop animation takes it
        Host.Frame();
        Assert.False(k.basKran.activeSelf);
        Assert.False(k.brada.activeSelf);
        Assert.True(k.kranBottom.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Collected_ID_30"));
        Assert.True(rig.Script.inventoryIsActive);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1601"));
        // A restore with no sound, no spinner and no slot: the done key alone hides the body and
        // rope and shows the crane on the floor.
        Host.NewWorld("Room_16");
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1601", 1);
        k = Go("crane16").AddComponent<KranScript>();
        k.kranAnimator = k.gameObject.AddComponent<Animator>();
        k.bottomRope = Go("rope"); k.basKran = Go("crane body"); k.brada = Go("plank"); k.kranBottom = Go("crane on floor");
        Host.Frame();
        Assert.False(k.basKran.activeSelf || k.bottomRope.activeSelf);
        Assert.True(k.kranBottom.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
