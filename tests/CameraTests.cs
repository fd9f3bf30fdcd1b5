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
}
