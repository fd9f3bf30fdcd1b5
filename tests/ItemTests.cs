using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests
{
    static GameObject Off(string name)
    {
        var go = new GameObject { name = name };
        go.SetActive(false);
        return go;
    }

    // ThirdRoom's laser game: the parent with its beams, and the gem slot 307 pointing at it.
    static (WaitingForItem slot, LaserParent3rd lasers) BuildGemSlot()
    {
        var lasers = new GameObject { name = "LaserParent" }.AddComponent<LaserParent3rd>();
        lasers.laserFirst = Off("laserFirst");
        lasers.laserSecond = Off("laserSecond");
        lasers.laserLongLasersUtanLins = Off("longBeam");
        lasers.lysandeGem = Off("shiningGem");
        var slot = new GameObject { name = "GemSlot" }.AddComponent<WaitingForItem>();
        slot.myPuzzleID = 307;
        slot.waitnigForID = 12;
        slot.waitnigForID2 = 11;
        slot.bigGameObject = lasers.gameObject;
        slot.bigGameObject2 = Off("dullGemInSlot");
        return (slot, lasers);
    }

    [Fact]
    public void GemSlot307_PlacedGemLightsLasersAtOnce()
    {
        Host.NewWorld("ThirdRoom");
        var (slot, lasers) = BuildGemSlot();
        Host.Frame();
        Assert.False(lasers.laserLongLasersUtanLins.activeSelf);

        // The slot's own reaction to the gem: without the lens (305) only the long beam shows.
        slot.completed();
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_307"));
        Assert.True(lasers.lysandeGem.activeSelf);
        Assert.True(lasers.laserLongLasersUtanLins.activeSelf);
        Assert.False(lasers.laserFirst.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
