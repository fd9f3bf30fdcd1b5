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
}
