/*
 * Drives each room's door puzzle through a scripted world. Every test builds the objects a puzzle
 * reads, steps frames or simulated time, plays one wrong input and then the right ones, and checks
 * the saved ThisGameIsDone_ID flag along with the door's collider, tag, angle and sound. Each test
 * then rebuilds the room with the flag already set, to show that a solved puzzle opens its door
 * straight away on load. A puzzle's fields are always assigned right after AddComponent and before
 * time is stepped. Every test ends by requiring that no errors were logged.
 */
using UnityEngine;
using Xunit;
using static PuzzleKit;

public class DoorPuzzleTests
{
    [Fact]
    public void Door14_OpensOnlyWhenPuzzle1006Saved()
    {
        // Room 14's door depends only on puzzle 1006's flag. Unsaved, one frame leaves its
        // collider off and its text showing. Saved, one frame enables the collider, hides the text
        // and sets the door to -15 degrees around z.
        Host.NewWorld("Room_14");
        var door = WithCollider("door");
        var text = Go("text");
        door.AddComponent<Door_Room_14>().textObject = text;
        Host.Frame();
        Assert.False(door.GetComponent<Collider>().enabled);
        Assert.True(text.activeSelf);

        // The second world sets the flag before the door exists, so the door sees it on its first
        // frame.
        Host.NewWorld("Room_14");
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1006", 1);
        door = WithCollider("door");
        text = Go("text");
        door.AddComponent<Door_Room_14>().textObject = text;
        Host.Frame();
        Assert.True(door.GetComponent<Collider>().enabled);
        Assert.False(text.activeSelf);
        // DeltaAngle turns the stored euler z, which reads 345, into -15, so the check does not
        // depend on how the angle wraps.
        Assert.Equal(-15f, Mathf.DeltaAngle(0, door.transform.eulerAngles.z), 2);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Builds Room 10's four-dial door for puzzle 1002. Sound gives the door the AudioSource whose
    /// isPlaying the test checks, and the caller adds the buttons.
    /// </summary>
    DoorRoom10_Parent Door10()
    {
        var p = Go("door10").AddComponent<DoorRoom10_Parent>();
        p.myPuzzleID = 1002;
        p.turn1 = Go("t1"); p.turn2 = Go("t2"); p.turn3 = Go("t3"); p.turn4 = Go("t4");
        p.door = WithCollider("door");
        Sound(p.door);
        return p;
    }

    [Fact]
    public void FourDialDoor_Room10_DialsAtOneOpenDoor()
    {
        Host.NewWorld("Room_10");
        var p = Door10();
        var buttons = Buttons(p.gameObject, 4);
        Host.Frame();
        Assert.False(p.door.GetComponent<Collider>().enabled);
        // mistake: a press while two dials turn is ignored
        Press(buttons, 0.1f, 2, 1);
        Host.Run(0.6f);
        // Only button 2's press counted: it turned dials 1 and 4 by 90 degrees each and left dial
        // 2 at 0.
        Assert.Equal(90f, p.turn1.transform.eulerAngles.z, 2);
        Assert.Equal(0f, p.turn2.transform.eulerAngles.z, 2);
        Assert.Equal(90f, p.turn4.transform.eulerAngles.z, 2);
        Press(buttons, 0.7f, 2, 2, 4, 4); // dials (2,3,1,4) -> (1,1,1,1)
        // The flag is written as soon as the presses are done, before the door has moved.
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1002"));
        // Three presses of button 2 in all leave dial 1 at 3 × 90 = 270 degrees.
        Assert.Equal(270f, p.turn1.transform.eulerAngles.z, 2);
        Assert.Equal(180f, p.turn2.transform.eulerAngles.z, 2);
        Assert.False(p.door.GetComponent<Collider>().enabled); // the dials slide back first
        Host.Run(1.3f);
        Assert.True(p.door.GetComponent<Collider>().enabled);
        Assert.True(p.door.GetComponent<AudioSource>().isPlaying);
        // After 1.3 s more the door collider is on, its sound plays and dial 1 has slid back along
        // z to about -0.026.
        Assert.InRange(p.turn1.transform.position.z, -0.027f, -0.025f);
        Host.Run(1.6f);
        // 1.6 s later the door has swung to about 15 degrees and its sound has stopped.
        Assert.InRange(p.door.transform.eulerAngles.z, 15f, 15.2f);
        Assert.False(p.door.GetComponent<AudioSource>().isPlaying);
        Press(buttons, 0.7f, 1); // solved: no more turns
        Assert.Equal(180f, p.turn2.transform.eulerAngles.z, 2);

        // Reloaded as solved, the door is enabled and at 15 degrees after one frame, with no dial
        // animation.
        Host.NewWorld("Room_10");
        PlayerPrefs.SetInt("ThisGameIsDone_ID_1002", 1);
        p = Door10();
        Host.Frame();
        Assert.True(p.door.GetComponent<Collider>().enabled);
        Assert.Equal(15f, p.door.transform.eulerAngles.z, 2);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Room 8's flask door for puzzle 806. Five flasks sit at x = 1..5 on y = 0, each with a final
    /// spot 0.5 higher at the same x. The door's LoadNextLevel starts disabled, and the AudioSource
    /// sits on the puzzle object itself.
    /// </summary>
    DoorRoom8Parent Door8()
    {
        var p = Go("door8").AddComponent<DoorRoom8Parent>();
        Sound(p.gameObject);
        p.myPuzzleID = 806;
        GameObject k(int i) => Go("kolv" + i, i, 0, 0);
        GameObject f(int i) => Go("final" + i, i, 0.5f, 0);
        p.kolv1 = k(1); p.kolv2 = k(2); p.kolv3 = k(3); p.kolv4 = k(4); p.kolv5 = k(5);
        p.kolv1final = f(1); p.kolv2final = f(2); p.kolv3final = f(3); p.kolv4final = f(4); p.kolv5final = f(5);
        p.door = WithCollider("door");
        p.door.AddComponent<LoadNextLevel>().enabled = false;
        return p;
    }

    [Fact]
    public void FlaskOrderDoor_Room8_RightOrderOpensDoor()
    {
        Host.NewWorld("Room_8");
        var p = Door8();
        var buttons = Buttons(p.gameObject, 5);
        Host.Frame();
        // Until the puzzle is solved, the door keeps the Dummy tag.
        Assert.Equal("Dummy", p.door.tag);
        // mistake: flask 1 before flasks 2 and 3 stays put, and input stays open
        Press(buttons, 0.1f, 1, 2);
        Assert.Equal(0f, p.kolv1.transform.position.y);
        Host.Run(0.5f);
        // Flask 2, the first right press, has reached its final spot after 0.5 s.
        Assert.Equal(p.kolv2final.transform.position, p.kolv2.transform.position);
        Press(buttons, 0.6f, 4, 3, 1);
        // Presses 2, 4, 3 and 1 are accepted in that order, but the puzzle is not solved yet.
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_806"));
        Press(buttons, 0.1f, 5);
        // The fifth press, flask 5, sets the flag at once and starts the puzzle's sound while the
        // door is still tagged Dummy.
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_806"));
        Assert.True(p.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Dummy", p.door.tag);
        // The 1.5 s lets the last flasks reach their final spots. After that the door is retagged
        // LevelLoader, its LoadNextLevel is enabled and it has turned to -15 degrees.
        Host.Run(1.5f);
        Assert.Equal(p.kolv5final.transform.position, p.kolv5.transform.position);
        Assert.Equal(p.kolv1final.transform.position, p.kolv1.transform.position);
        Assert.Equal("LevelLoader", p.door.tag);
        Assert.True(p.door.GetComponent<LoadNextLevel>().enabled);
        Assert.InRange(Mathf.DeltaAngle(0, p.door.transform.eulerAngles.z), -15.2f, -15f);

        // Reloaded as solved, the tag, the loader and the -15 degree angle are all in place after
        // one frame.
        Host.NewWorld("Room_8");
        PlayerPrefs.SetInt("ThisGameIsDone_ID_806", 1);
        p = Door8();
        Host.Frame();
        Assert.Equal("LevelLoader", p.door.tag);
        Assert.True(p.door.GetComponent<LoadNextLevel>().enabled);
        Assert.Equal(-15f, Mathf.DeltaAngle(0, p.door.transform.eulerAngles.z), 2);
        Assert.Empty(Host.Errors);
    }

    // Room 7's brick door: 16 bricks, 8 tappable buttons in front of the camera (1-4 flip a column, 5-8 a row).
    static Door7Puzzle Door7(out ButtonPressScriptAnimation[] buttons)
    {
        var p = Go("door7").AddComponent<Door7Puzzle>();
        p.myPuzzleID = 702;
        // If rotSpeed counts degrees per second, a 180-degree flip at 360 takes 0.5 s, which fits
        // inside the 0.6 and 0.7 s waits after each tap.
        p.rotSpeed = 360;
        p.brickor = new GameObject[16];
        for (int i = 0; i < 16; i++) p.brickor[i] = Go("brick" + i);
        p.door = WithCollider("door", 0, 1, 10);
        Sound(p.door);
        buttons = Buttons(p.gameObject, 8);
        p.buttons = new GameObject[8];
        // Buttons are indexed from 1 to match the button numbers, while p.buttons is zero-based,
        // hence i - 1.
        for (int i = 1; i <= 8; i++)
        {
            // Button i sits at x = -1.8 + 0.4i: button 1 at -1.4 and button 8 at 1.4, 0.4 apart,
            // each with a 0.3-wide collider.
            buttons[i].transform.position = new Vector3(-1.8f + 0.4f * i, 1, 3);
            buttons[i].GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
            p.buttons[i - 1] = buttons[i].gameObject;
        }
        return p;
    }

    [Fact]
    public void BrickFlipDoor_Room7_TappedButtonsFlipBricksOpenDoor()
    {
        Door7Puzzle p = null;
        ButtonPressScriptAnimation[] b = null;
        var rig = RoomRig.Build("Room_7", 0, r => p = Door7(out b));
        rig.Run(4);
        // TapButton taps the button's world position through the rig and then runs the given time,
        // so a 0.05 s wait puts the next tap inside the first flip.
        void TapButton(int id, float wait) { rig.Tap(b[id].transform.position); rig.Run(wait); }
        // mistake: a press during a flip is ignored
        TapButton(2, 0.05f);
        TapButton(1, 0.6f);
        // Statuses are 1 or -1 per brick. Button 1's flip turned brick 1 a half turn and left
        // brick 0 where it was.
        Assert.Equal(new[] { 1, 1, 1, -1 }, new[] { p.statusBrickor[0], p.statusBrickor[1], p.statusBrickor[2], p.statusBrickor[3] });
        Assert.Equal(180f, Quaternion.Angle(Quaternion.identity, p.brickor[1].transform.rotation), 1);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, p.brickor[0].transform.rotation), 1);
        TapButton(4, 0.7f);
        TapButton(6, 0.7f);
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_702"));
        // Buttons 1, 4 and 6 leave the puzzle unsolved. Button 7 makes every status 1, which saves
        // the flag, enables the door collider and disables all eight button colliders before the
        // door has swung.
        TapButton(7, 0.7f);
        Assert.All(p.statusBrickor, s => Assert.Equal(1, s));
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_702"));
        Assert.True(p.door.GetComponent<Collider>().enabled);
        Assert.All(p.buttons, g => Assert.False(g.GetComponent<Collider>().enabled));
        Host.Run(1.6f);
        Assert.InRange(Mathf.DeltaAngle(0, p.door.transform.eulerAngles.z), -15.5f, -14.5f);
        Assert.False(p.door.GetComponent<AudioSource>().isPlaying);

        // Built as solved, the door is enabled and at -15 degrees and the buttons are off right
        // after Build, with no taps.
        rig = RoomRig.Build("Room_7", 0, r => { PlayerPrefs.SetInt("ThisGameIsDone_ID_702", 1); p = Door7(out b); });
        Assert.True(p.door.GetComponent<Collider>().enabled);
        Assert.False(p.buttons[0].GetComponent<Collider>().enabled);
        Assert.Equal(-15f, Mathf.DeltaAngle(0, p.door.transform.eulerAngles.z), 2);
        Assert.Empty(Host.Errors);
    }

    // Room 12's light-grid door, faced by the camera looking along +x: two movers the player drags (IcanBeDragged),
    // one up and down (y picks the row) and one sideways (z picks the column), and a push-button that toggles that light.
    static Door12Puzzle Door12(RoomRig r, out ButtonPressScriptAnimation button)
    {
        // The camera start is put at the grid's middle height and turned 90 degrees about y, so it
        // looks along +x at the handles and button at x = 1.
        var start = r.Controller.startObjectForCamera[0].transform;
        start.position = new Vector3(0, 1.26f, 5.54f);
        start.eulerAngles = new Vector3(0, 90, 0);
        var p = Go("door12").AddComponent<Door12Puzzle>();
        p.myPuzzleID = 1201;
        p.greenLights = new GameObject[9];
        for (int i = 0; i < 9; i++) p.greenLights[i] = Go("light" + i);
        // The up-down handle starts at y 1.45, the top of its 1.05 to 1.45 range. The sideways
        // handle starts at z 5.3, the low end of its 5.3 to 5.75 range.
        p.updownMover = Handle("updown", 1, new Vector3(1, 1.45f, 5.25f), new Vector3(1, 1.05f, 5.25f), new Vector3(1, 1.45f, 5.25f));
        p.leftrightMover = Handle("leftright", 2, new Vector3(1, 1, 5.3f), new Vector3(1, 1, 5.3f), new Vector3(1, 1, 5.75f));
        p.door = WithCollider("door");
        p.door.AddComponent<GotText>();
        Sound(p.door);
        button = Button(p.gameObject, 1);
        button.transform.position = new Vector3(1, 1.55f, 5.54f);
        button.GetComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.05f);
        p.button = button.gameObject;
        return p;
    }

    // A small "Dragable" handle at `at`, moved by the finger along one axis (0 x, 1 y, 2 z) between min and max.
    static GameObject Handle(string name, int axis, Vector3 at, Vector3 min, Vector3 max)
    {
        // Box gives the handle the Dragable tag and a 0.05 box. The min and max markers are
        // objects placed at the two given ends.
        var go = RoomRig.Box(name, "Dragable", at, new Vector3(0.05f, 0.05f, 0.05f));
        var d = go.AddComponent<IcanBeDragged>();
        d.direction = axis;
        d.IGotClamped = true;
        d.minPosition = Go(name + " min", min.x, min.y, min.z);
        d.maxPosition = Go(name + " max", max.x, max.y, max.z);
        return go;
    }

    [Fact]
    public void LightGridDoor_Room12_FourLightsOpenDoor()
    {
        Door12Puzzle p = null;
        ButtonPressScriptAnimation button = null;
        var rig = RoomRig.Build("Room_12", 0, r => p = Door12(r, out button));
        rig.Run(0.2f);
        Assert.All(p.greenLights, g => Assert.False(g.activeSelf));
        // the player drags the movers to a row and a column, then taps the button
        void Slide(GameObject m, Vector3 to)
        {
            // Slide drags only when the handle is more than 0.02 from the target. It drags from
            // the handle's screen point to the target's in 40 steps.
            if (Vector3.Distance(m.transform.position, to) > 0.02f) rig.Drag(rig.ScreenPoint(m.transform.position), rig.ScreenPoint(to), 40);
        }
        void PressAt(float y, float z)
        {
            Slide(p.updownMover, new Vector3(1, y, 5.25f));
            Slide(p.leftrightMover, new Vector3(1, 1, z));
            rig.Tap(button.transform.position);
            rig.Run(0.12f);
        }
        // mistakes: a row between the bands toggles nothing; a second press on a lit cell turns it off
        PressAt(1.35f, 5.40f);
        Assert.All(p.greenLights, g => Assert.False(g.activeSelf));
        PressAt(1.26f, 5.40f);
        Assert.True(p.greenLights[3].activeSelf);
        PressAt(1.26f, 5.40f);
        Assert.False(p.greenLights[3].activeSelf);
        PressAt(1.40f, 5.40f);
        PressAt(1.40f, 5.54f);
        PressAt(1.26f, 5.54f);
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_1201"));
        PressAt(1.12f, 5.67f);
        // The cells pressed were (0,0), (0,1), (1,1) and (2,2), which gives lights 0, 1, 4 and 8.
        Assert.Equal(new[] { true, true, false, false, true, false, false, false, true }, System.Array.ConvertAll(p.greenLights, g => g.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1201"));
        // Solving disables GotText, the button and the mover colliders and starts the door sound.
        // The tag stays Untagged until the 3.1 s swing ends, then becomes LevelLoader at 15
        // degrees.
        Assert.False(p.door.GetComponent<GotText>().enabled);
        Assert.False(button.GetComponent<Collider>().enabled);
        Assert.False(p.updownMover.GetComponent<Collider>().enabled);
        Assert.True(p.door.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Untagged", p.door.tag);
        Host.Run(3.1f);
        Assert.Equal("LevelLoader", p.door.tag);
        Assert.InRange(p.door.transform.eulerAngles.z, 15f, 15.2f);
        Assert.False(p.door.GetComponent<AudioSource>().isPlaying);

        // Reloaded as solved, the door is tagged and turned and the movers are off right after
        // Build.
        rig = RoomRig.Build("Room_12", 0, r => { PlayerPrefs.SetInt("ThisGameIsDone_ID_1201", 1); p = Door12(r, out button); });
        Assert.Equal("LevelLoader", p.door.tag);
        Assert.Equal(15f, p.door.transform.eulerAngles.z, 2);
        Assert.False(p.leftrightMover.GetComponent<Collider>().enabled);
        PressAt(1.40f, 5.40f); // the movers and the button no longer take the finger
        Assert.False(p.greenLights[0].activeSelf);
        Assert.Empty(Host.Errors);
    }

    // A dragged lever (IcanBeDragged) that turns a small lock (rotateWithMyPosition).
    static GameObject Lever(string name, bool left)
    {
        // The lever's collider sits at (0,2,2), midway between its min marker (0,1,1) and max
        // marker (0,3,3); left sets leftController, otherwise topController.
        var go = WithCollider(name, 0, 2, 2);
        var drag = go.AddComponent<IcanBeDragged>();
        drag.minPosition = Go("min", 0, 1, 1);
        drag.maxPosition = Go("max", 0, 3, 3);
        var rot = go.AddComponent<rotateWithMyPosition>();
        rot.leftController = left;
        rot.topController = !left;
        rot.litetLock = Go(name + " lock");
        return go;
    }

    [Fact]
    public void ButtonSequenceDoor_SixRightPressesOpenDoor()
    {
        DoorPuzzleParent p = null;
        ButtonPressScriptAnimation[] b = null;
        var rig = RoomRig.Build("Room_9", 0, r =>
        {
            p = Go("doorpuzzle").AddComponent<DoorPuzzleParent>();
            p.myPuzzleID = 901;
            // The sequence holds button numbers. Buttons(p.gameObject, 9) gives buttons 1 to 9, so
            // 9 is a wrong press.
            p.correctSequence = new[] { 3, 1, 4, 1, 5, 2 };
            p.door = Go("door");
            Sound(p.door);
            p.moveToThisObject = Go("look here", 0, 1, 3);
            p.contLeft = Lever("left", true);
            p.contLeft.transform.position = new Vector3(0, 0, 2); // resting at height 0
            p.contTop = Lever("top", false);
            b = Buttons(p.gameObject, 9);
        });
        rig.Run(4);
        var leftLock = p.contLeft.GetComponent<rotateWithMyPosition>().litetLock.transform;
        Assert.True(Quaternion.Angle(Quaternion.identity, leftLock.rotation) < 0.01f, $"left lock {leftLock.rotation}"); // a lever at rest leaves its lock be
        // mistake: 3, 1, 9 sends progress back to the start, so 4 next does not count
        Press(b, 0.12f, 3, 1, 9, 4, 1, 5, 2);
        // The wrong 9 followed by the rest of the sequence does not solve the puzzle:
        // deactiveateEverything stays false.
        Assert.False(rig.Script.deactiveateEverything);
        Press(b, 0.12f, 3, 1, 4, 1, 5);
        Assert.True(p.contLeft.GetComponent<IcanBeDragged>().enabled);
        // Five right presses leave the levers draggable. The sixth, 2, stops both levers at once
        // and marks gameOver.
        Press(b, 0.05f, 2);
        Assert.False(p.contLeft.GetComponent<IcanBeDragged>().enabled);
        Assert.False(p.contTop.GetComponent<IcanBeDragged>().enabled);
        Assert.True(p.contTop.GetComponent<rotateWithMyPosition>().gameOver);
        Assert.True(rig.Script.deactiveateEverything); // the camera is taken to the door
        // The flag is saved 0.5 s after the last press, not on the press itself.
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_901"));
        rig.Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_901"));
        Assert.True(p.door.GetComponent<AudioSource>().isPlaying);
        // 4.6 s more brings the door to about 135 degrees and the camera to the look-here point
        // (0,1,3), and deactiveateEverything is cleared again.
        rig.Run(4.6f);
        Assert.InRange(p.door.transform.eulerAngles.z, 135f, 135.6f);
        Assert.True(Vector3.Distance(new Vector3(0, 1, 3), rig.Cam.transform.position) < 0.05f);
        Assert.False(rig.Script.deactiveateEverything);
        Press(b, 0.12f, 3); // solved: presses change nothing
        Assert.False(rig.Script.deactiveateEverything);

        rig = RoomRig.Build("Room_9", 0, r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_901", 1);
            p = Go("doorpuzzle").AddComponent<DoorPuzzleParent>();
            p.myPuzzleID = 901;
            p.door = Go("door");
        });
        // Solved on load, the door is set straight to 165 degrees around z.
        Assert.Equal(165f, p.door.transform.eulerAngles.z, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ArrowDialDoor_Room23_DialSequenceOpensDoor()
    {
        DoorPuzzleRoom_23 p = null;
        var rig = RoomRig.Build("Room_23", 0, r =>
        {
            p = Go("dial").AddComponent<DoorPuzzleRoom_23>();
            Sound(p.gameObject);
            p.myPuzzleID = 2301;
            p.arrow = Turnable("arrow", 0, 1, 3);
            p.lights = new GameObject[12];
            for (int i = 0; i < 12; i++) p.lights[i] = Go("light" + i);
            // Targets alternate direction: 30, 60 and 90 rising, 70, 50 and 30 falling, 60, 90 and
            // 120 rising, 60 and 40 falling, and 0 last. Each target reached lights one of the
            // twelve lights.
            p.correctSequence = new float[] { 30, 60, 90, 70, 50, 30, 60, 90, 120, 60, 40, 0 };
            p.door = Go("door");
            p.rotateToThis = Go("view", 0, 1, 2);
            p.mover = Go("mover");
            p.mover.SetActive(false);
        });
        rig.Run(4);
        // the player's finger turns the arrow (CameraScript on a Rotatable) by to - from (from z `from` to `to`),
        // 3 degrees a frame; the dial reads its z angle each frame
        void Turn(float from, float to) => rig.Circle(p.arrow, 0.25f, -from, -to, (int)Mathf.Abs(to - from) / 3 + 1);
        var lit = new System.Func<int>(() => System.Array.FindAll(p.lights, l => l.activeSelf).Length);
        // mistake: turning back 30 below the last target turns the lights off and swings the arrow home
        Turn(0, 61);
        Assert.Equal(2, lit());
        // 25 is 35 below the last target, 60, so both lights go out and the arrow resets.
        Turn(61, 25);
        Assert.Equal(0, lit());
        // While the arrow swings home its collider is off; after 0.4 s it is back at 0 and can be
        // turned again.
        Assert.False(p.arrow.GetComponent<Collider>().enabled);
        rig.Run(0.4f);
        Assert.Equal(0f, p.arrow.transform.eulerAngles.z);
        Assert.True(p.arrow.GetComponent<Collider>().enabled);

        Turn(0, 95); // up past 30, 60, 90
        Turn(95, 25); // down past 70, 50, 30
        Turn(25, 125); // up past 60, 90, 120
        Turn(125, 35); // down past 60, 40
        Assert.Equal(11, lit());
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_2301"));
        Turn(35, -20); // down through 0 into 330..360
        Assert.Equal(12, lit());
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_2301"));
        // Solving activates mover and sets deactiveateEverything while the camera moves to
        // rotateToThis.
        Assert.True(p.mover.activeSelf);
        Assert.True(rig.Script.deactiveateEverything);
        Assert.Equal(2 + 12, p.GetComponent<AudioSource>().played.Count); // a click for each light, the failed try too
        rig.Run(4.1f);
        // After 4.1 s the door has turned to about -120 degrees and the camera sits at the view
        // point (0,1,2).
        Assert.InRange(Mathf.DeltaAngle(0, p.door.transform.eulerAngles.z), -120.6f, -120f);
        Assert.True(Vector3.Distance(new Vector3(0, 1, 2), rig.Cam.transform.position) < 0.05f);
        Turn(0, -35); // solved: turned back 35, the dial no longer reacts
        Assert.Equal(12, lit());

        // Reloaded as solved with no lights and a single target, the door is set to -120 degrees
        // right away.
        rig = RoomRig.Build("Room_23", 0, r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_2301", 1);
            p = Go("dial").AddComponent<DoorPuzzleRoom_23>();
            p.myPuzzleID = 2301;
            p.arrow = WithCollider("arrow", 0, 1, 3);
            p.lights = new GameObject[0];
            p.correctSequence = new float[] { 30 };
            p.door = Go("door");
        });
        Assert.Equal(-120f, Mathf.DeltaAngle(0, p.door.transform.eulerAngles.z), 2);
        Assert.Empty(Host.Errors);
    }
}
