/*
 * Checks scene props that act on their own: timed removal and hiding, followers and movers,
 * spawned and drifting particles, world and UI lines, a flickering light and a sprite fade. Each
 * test builds named GameObjects with Obj, wires the script fields and advances game time with
 * RunTo, stopping just before and just after each deadline so an assertion pins when a timer
 * fires. Frames are 1/60 s apart, so the last Update before t = 1 runs at 59/60, and sine-driven
 * values are checked at that time. Near compares vectors by distance rather than exact equality.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene dressing: things that remove or hide themselves, move, turn or point on their own, and lines, lights and fades.
public class SceneDressingTests
{
    /// <summary>
    /// Every prop is named, which lets later checks find spawned clones by name.
    /// </summary>
    static GameObject Obj(string name, Vector3 pos)
    {
        var go = new GameObject { name = name };
        go.transform.position = pos;
        return go;
    }

    // Runs frames until game time reaches t (every frame whose Time.time < t has run).
    static void RunTo(double t) { while (Host.time < t - 1e-9) Host.Frame(); }

    /// <summary>
    /// The default tolerance is 0.001 world units; the failure message shows both vectors.
    /// </summary>
    static void Near(Vector3 want, Vector3 got, float tol = 1e-3f) => Assert.True((want - got).magnitude < tol, $"want {want}, got {got}");

    [Fact]
    public void SelfRemoval_EachAfterItsOwnDelay()
    {
        Host.NewWorld("Room_13");
        var ball = Obj("ball", Vector3.zero); ball.AddComponent<DestroyBall>();
        var auto = Obj("auto", Vector3.zero); auto.AddComponent<DestroyMeAuto>();
        var block = Obj("block", Vector3.zero); var destroyIn = block.AddComponent<DestroyIn>();
        var spark = Obj("spark", new Vector3(1, 2, -8)); spark.AddComponent<KilleMeSoon>();
        var hint = Obj("hint", Vector3.zero); hint.AddComponent<deactivateMeIn>().deactivteIN = 1;
        // The first frame runs every Start, including the spark's nudge forward.
        Host.Frame();
        Assert.Equal(new Vector3(1, 2, -7.8f), spark.transform.position); // spawned behind -7.9: pulled forward

        // The hint's deactivteIN of 1 s is checked at 0.95 and 1.05.
        RunTo(0.95);
        Assert.True(hint.activeSelf);
        RunTo(1.05);
        Assert.False(hint.activeSelf);
        // Shown again by someone else, it stays: it hides itself only once.
        hint.SetActive(true);
        // The remaining deadlines, spark at 3 s, auto at 4 s and ball at 5 s, are each checked
        // 0.05 s before and after.
        RunTo(2.95);
        Assert.True(hint.activeSelf);
        Assert.False(spark == null);
        RunTo(3.05);
        Assert.True(spark == null);
        Assert.False(auto == null);
        RunTo(4.05);
        Assert.True(auto == null);
        Assert.False(ball == null);
        RunTo(5.05);
        Assert.True(ball == null);

        // DestroyIn waits for destroyThis(), then removes its object 2 s later.
        Assert.False(block == null);
        // Called at about 5.05 s, so removal falls near 7.05, between the two checks that follow.
        destroyIn.destroyThis();
        RunTo(6.95);
        Assert.False(block == null);
        RunTo(7.15);
        Assert.True(block == null);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The set callback configures FollowMeScript before any frame runs, so Start sees the final
    /// flags.
    /// </summary>
    static (GameObject parent, GameObject child) Follower(Vector3 childPos, System.Action<FollowMeScript> set)
    {
        var parent = Obj("parent", Vector3.zero);
        var child = Obj("child", childPos);
        var f = parent.AddComponent<FollowMeScript>();
        f.child = child;
        set(f);
        return (parent, child);
    }

    [Fact]
    public void MovingTurningPointing_OnTheirOwn()
    {
        Host.NewWorld("Room_5");
        var cam = Obj("Main Camera", Vector3.zero);
        // Tagged and given a Camera so it serves as the scene's main camera for the flare.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var flare = Obj("flare", new Vector3(0, 0, 5));
        flare.AddComponent<MeshRenderer>();
        flare.AddComponent<FlareLookAt>();
        var plane = Obj("plane", Vector3.zero);
        // The base scale of 4 becomes 4 + sin(time) on x, while y stays 1.
        plane.transform.localScale = new Vector3(4, 1, 4);
        plane.AddComponent<ChangePlaneSize>();
        // The template is a prefab, so spawned copies are named "mote(Clone)" and counted by that
        // name.
        var mote = Host.MakePrefab(Obj("mote", Vector3.zero));
        var spawner = Obj("spawner", Vector3.zero).AddComponent<FloatingParticles>();
        spawner.numberParticles = 3; spawner.particle = mote;
        spawner.xmin = 2; spawner.xmax = 6; spawner.ymin = 0; spawner.ymax = 1; spawner.zmin = 4; spawner.zmax = 5;
        var dust = Obj("dust", Vector3.zero);
        // Each axis drifts at most 0.1 a frame, so one step is no longer than 0.1 × √3.
        dust.AddComponent<ParticleMovement>().speed = 0.1f;
        var turner = Follower(Vector3.zero, f => f.followRotation = true);
        turner.child.transform.eulerAngles = new Vector3(0, 30, 0);
        var kugg = Follower(new Vector3(1, 0, 0), f => { f.followPosition = true; f.specialKugg = true; });
        // Axis 1 is y: the parent moving to (5, 3, 5) carries the child from (1, 1, 1) to (1, 4,
        // 1).
        var slider = Follower(new Vector3(1, 1, 1), f => { f.followOnlyOneDirection = true; f.directionToFollow = 1; });
        var wrongAxis = Follower(new Vector3(1, 1, 1), f => { f.followOnlyOneDirection = true; f.directionToFollow = 3; });
        var looker = Obj("looker", Vector3.zero).AddComponent<LookAtSomething>();
        looker.childToLookAt = Obj("target", new Vector3(0, 0, 2));
        // Turning -z by 90 degrees about y gives -x, the forward checked below.
        looker.addRotation = new Vector3(0, 90, 0);
        var mover = Obj("mover", Vector3.zero).AddComponent<MoveMeOnStart>();
        mover.goalObject = Obj("goal", new Vector3(3, 0, 0));
        var lateMover = Obj("lateMover", Vector3.zero).AddComponent<MoveMeOnStart>();
        // The delayed mover reaches the goal between 0.05 and 0.15 s, instead of on the first
        // frame.
        lateMover.goalObject = mover.goalObject; lateMover.delayed = true;
        var lantern = Obj("lantern", Vector3.zero).AddComponent<RotateLanterna>();
        lantern.candle = Obj("candle", Vector3.zero);
        var pencil = Obj("pencil", Vector3.zero);
        var rect = pencil.AddComponent<RectTransform>();
        rect.anchorMin = new Vector2(0.2f, 0.2f); rect.anchorMax = new Vector2(0.3f, 0.3f);
        var drawing = Obj("drawing", Vector3.zero).AddComponent<Image>();
        drawing.gameObject.AddComponent<Mask>();
        pencil.AddComponent<PencilAnimation>().drawing = drawing;

        Host.Frame();
        var motes = Host.objects.Where(o => o.name == "mote(Clone)").ToList();
        Assert.Equal(3, motes.Count);
        Assert.All(motes, m => Assert.True(m.transform.position.x >= 2 && m.transform.position.x <= 6 && m.transform.position.y <= 1 && m.transform.position.z >= 4 && m.transform.position.z <= 5));
        Near(new Vector3(3, 0, 0), mover.transform.position);
        // The dust starts at the origin, so its position after one frame is exactly one step.
        Vector3 step = dust.transform.position;
        Host.Frame();
        Assert.True(step.magnitude > 0 && step.magnitude <= 0.1f * Mathf.Sqrt(3));
        Near(step * 2, dust.transform.position); // the same random drift every frame
        Near(new Vector3(-1, 0, 0), looker.transform.forward); // faces away from the target, then turned by addRotation

        // Followers: the special gear takes its offset 0.1 s late, after the child has settled.
        kugg.child.transform.position = new Vector3(2, 0, 0);
        RunTo(0.05);
        Near(Vector3.zero, lateMover.transform.position);
        RunTo(0.15);
        Near(new Vector3(3, 0, 0), lateMover.transform.position);
        // The turner's child keeps its 30-degree offset: 45 + 30 = 75.
        turner.parent.transform.eulerAngles = new Vector3(0, 45, 0);
        kugg.parent.transform.position = new Vector3(0, 1, 0);
        slider.parent.transform.position = new Vector3(5, 3, 5);
        wrongAxis.parent.transform.position = new Vector3(5, 3, 5);
        RunTo(0.25);
        Assert.Equal(75f, turner.child.transform.eulerAngles.y, 2);
        Near(new Vector3(2, 1, 0), kugg.child.transform.position);
        Near(new Vector3(1, 4, 1), slider.child.transform.position);
        Near(new Vector3(1, 1, 1), wrongAxis.child.transform.position); // an axis other than 0-2 is not followed

        RunTo(1.0);
        float last = 59 / 60f; // Time.time of the last Update
        Assert.Equal(4 + Mathf.Sin(last), plane.transform.localScale.x, 3);
        Assert.Equal(1f, plane.transform.localScale.y);
        // The lantern copies the candle's rotation, which has moved away from identity by now.
        Assert.Equal(0f, Quaternion.Angle(lantern.transform.rotation, lantern.candle.transform.rotation), 3);
        Assert.True(Quaternion.Angle(Quaternion.identity, lantern.transform.rotation) > 0.1f);
        Assert.Equal(0.3f, rect.anchorMin.x, 3);
        Assert.Equal(0.2f, drawing.color.a, 2);
        Assert.Equal(60f, drawing.transform.position.x);
        Assert.InRange(rect.anchorMin.y, 0.13f, 0.71f);

        // By 5.1 s the pencil anchors have travelled far enough for it to hide itself, and the
        // drawing is fully opaque.
        RunTo(5.1);
        Assert.False(pencil.activeSelf); // passed x 0.7 and hid itself
        Assert.Equal(1f, drawing.color.a, 1);

        // The flare faces the camera while seen; once out of view it no longer follows the camera.
        Near(new Vector3(0, 0, -1), flare.transform.forward);
        // Turning the camera 180 degrees puts the flare out of view, so the later move must not
        // turn the flare.
        cam.transform.eulerAngles = new Vector3(0, 180, 0);
        Host.Frame();
        cam.transform.position = new Vector3(3, 0, 0);
        Host.Run(0.1f);
        Near(new Vector3(0, 0, -1), flare.transform.forward);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LinesLightsAndFades_FollowTheirObjects()
    {
        Host.NewWorld("Room_20");
        var rope = Obj("rope", Vector3.zero).AddComponent<LineRendererScrpt>();
        rope.hammerShaft = Obj("shaft", new Vector3(1, 2, 3));
        var uiLine = Obj("uiLine", Vector3.zero).AddComponent<FakeLineRendererUI>();
        uiLine.gameObject.AddComponent<Image>();
        uiLine.buttonA = Obj("A", Vector3.zero);
        // B lies (30, 40) from A: the UI line is 50 long and turned atan2(40, 30) ≈ 53.13 degrees,
        // with a fixed height of 5.1.
        uiLine.buttonB = Obj("B", new Vector3(30, 40, 0));
        var button = Obj("button", Vector3.zero).AddComponent<TelePortingLineRenderScript>();
        button.directionObject = Obj("dir", new Vector3(0, 0, -1)).transform;
        button.myLines = new[] { Obj("l1", Vector3.zero).AddComponent<LineRenderer>(), Obj("l2", Vector3.zero).AddComponent<LineRenderer>() };
        button.otherButtons = new[] { Obj("b1", new Vector3(2, 0, 0)), Obj("b2", new Vector3(0, 2, 0)) };
        // Only the first line is drawn, from this button to b1.
        button.linesToShow = new[] { true, false };
        var torch = Obj("torch", Vector3.zero);
        var light = torch.AddComponent<Light>();
        torch.AddComponent<LightController>();
        var ghost = Obj("ghost", Vector3.zero);
        var sprite = ghost.AddComponent<SpriteRenderer>();
        ghost.AddComponent<fadeMeOutHarley>().timeToFade = 1;

        Host.Frame();
        Near(new Vector3(1, 2, 3), rope.transform.position);
        var rt = uiLine.GetComponent<RectTransform>();
        Assert.Equal(50f, rt.sizeDelta.x, 3);
        Assert.Equal(5.1f, rt.sizeDelta.y, 3);
        Assert.Equal(53.13f, rt.eulerAngles.z, 2);
        // Line ends sit 0.0001 toward -z, checked with a tighter tolerance so the offset is
        // visible.
        Near(new Vector3(0, 0, -0.0001f), button.myLines[0].positions[0], 1e-6f);
        Near(new Vector3(2, 0, -0.0001f), button.myLines[0].positions[1], 1e-6f);
        Near(Vector3.zero, button.myLines[1].positions[1], 1e-6f); // a line not to show is not drawn

        // Everything follows its objects as they move.
        rope.hammerShaft.transform.position = new Vector3(4, 4, 4);
        // B now lies straight above A: length 40, angle 90.
        uiLine.buttonB.transform.position = new Vector3(0, 40, 0);
        button.otherButtons[0].transform.position = new Vector3(2, 5, 0);
        RunTo(1.0);
        Near(new Vector3(4, 4, 4), rope.transform.position);
        Assert.Equal(40f, rt.sizeDelta.x, 3);
        Assert.Equal(90f, rt.eulerAngles.z, 2);
        Near(new Vector3(2, 5, -0.0001f), button.myLines[0].positions[1], 1e-6f);
        float last = 59 / 60f;
        // Intensity is 1 − 0.5 sin t and range 10 − 0.02 sin t, both at the last Update time.
        Assert.Equal(1 - 0.5f * Mathf.Sin(last), light.intensity, 4);
        Assert.Equal(10 - 0.02f * Mathf.Sin(last), light.range, 4);

        // The sprite fades in (net +0.01 a frame), holds timeToFade, then fades out and stops below 0.
        Assert.Equal(0.61f, sprite.material.color.a, 2); // +0.02 in the first frame (time 0 is not past the timer), +0.01 after
        // After the rise the alpha passes 1, then holds for timeToFade.
        RunTo(2.0);
        Assert.True(sprite.material.color.a > 1);
        RunTo(3.0);
        // Halfway through the fade out, the alpha sits between 0.7 and 0.9.
        Assert.InRange(sprite.material.color.a, 0.7f, 0.9f);
        RunTo(5.0);
        float faded = sprite.material.color.a;
        Assert.True(faded < 0);
        RunTo(6.0);
        // Once below 0 the alpha stops changing, so it matches the value a second later exactly.
        Assert.Equal(faded, sprite.material.color.a);
        Assert.Empty(Host.Errors);
    }
}
