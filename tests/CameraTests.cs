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
}
