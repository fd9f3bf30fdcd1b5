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
    }
}
