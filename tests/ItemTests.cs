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

    // An item's world object (CameraScript.itemsInventory[id-1], a prefab): where it lands on its slot.
    static void ItemObject(RoomRig r, int id, Vector3 landsAt)
    {
        var final = new GameObject { name = "FinalPose" + id };
        final.transform.position = landsAt;
        var item = new GameObject { name = "Item" + id };
        var pos = item.AddComponent<InventoryItemPositionScript>();
        pos.finalPositionObject = final;
        pos.noAnimation = true;
        r.Prefab.GetComponent<CameraScript>().itemsInventory[id - 1] = Host.MakePrefab(item);
    }

    static WaitingForItem Slot(int puzzleId, int wantsItem, Vector3 at)
    {
        var go = RoomRig.Box("Slot" + puzzleId, "Untagged", at);
        go.AddComponent<MeshRenderer>();
        var slot = go.AddComponent<WaitingForItem>();
        slot.myPuzzleID = puzzleId;
        slot.waitnigForID = wantsItem;
        slot.doSomethingWhenDone = true;
        return slot;
    }

    internal static InventoryButtonScript ItemButton(RoomRig r, int id)
    {
        var panel = r.Inventory.underPanel.transform;
        for (int i = 0; i < panel.childCount; i++)
        {
            var b = panel.GetChild(i).GetComponent<InventoryButtonScript>();
            if (b.ID == id) return b;
        }
        return null;
    }

    // The player opens the bag, starts dragging the item's button (its EventTrigger's begin-drag) and
    // lets go with the item drawn over the slot (CameraScript aims width/20 px above the finger).
    static void DropItem(RoomRig r, int id, Vector3 onto)
    {
        if (!r.Script.inventoryIsActive)
        {
            r.Inventory.pressedOpenInventory();
            r.Run(0.3f);
        }
        var from = new Vector2(300, 100);
        var to = r.ScreenPoint(onto) - new Vector2(0, Screen.width / 20);
        Host.Touch(0, from);
        Host.Frame();
        ItemButton(r, id).begandraggin();
        for (int i = 1; i <= 10; i++)
        {
            Host.Touch(0, from + (to - from) * (i / 10f));
            Host.Frame();
        }
        Host.Release(0);
        Host.Frame();
        Host.Frame();
    }

    // The saved CollectedItems string: letter and notepad (1, 2) and the given items.
    internal static string Items(params int[] ids)
    {
        var c = "X1100000000000000000000000000000000000000000000000".ToCharArray();
        foreach (int id in ids) c[id] = '1';
        return new string(c);
    }

    static RoomRig Room(string scene, string items, System.Action<RoomRig> setup)
    {
        return RoomRig.Build(scene, 0, r =>
        {
            PlayerPrefs.SetString("CollectedItems", items);
            PlayerPrefs.SetInt("Visited_" + scene, 1);
            setup(r);
        });
    }

    [Fact]
    public void ItemOnSlot_PlacedSavedAndRestored()
    {
        var slotAt = new Vector3(0, 1, 3);
        WaitingForItem slot = null;
        var rig = Room("ThirdRoom", Items(5, 9), r =>
        {
            ItemObject(r, 5, slotAt);
            ItemObject(r, 9, slotAt);
            slot = Slot(303, 9, slotAt);
        });
        Assert.False(slot.GetComponent<MeshRenderer>().enabled);

        // The wrong item (the cog) goes back to its button and stays in the bag.
        DropItem(rig, 5, slotAt);
        Assert.Equal(0, PlayerPrefs.GetInt("ThisGameIsDone_ID_303"));
        Assert.Equal('1', PlayerPrefs.GetString("CollectedItems")[5]);
        var cog = ItemButton(rig, 5);
        Assert.Same(cog.transform, cog.itemImage.transform.parent);
        Assert.Equal(1f, cog.itemImage.color.a);
        Assert.False(slot.GetComponent<MeshRenderer>().enabled);

        // The lens fits: it is placed, used up and saved, the bag closes and the slot shows it.
        var lens = ItemButton(rig, 9).itemImage;
        DropItem(rig, 9, slotAt);
        Assert.Same(slot.transform, lens.transform.parent);
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_303"));
        Assert.Equal('0', PlayerPrefs.GetString("CollectedItems")[9]);
        Assert.Null(ItemButton(rig, 9));
        Assert.True(slot.GetComponent<MeshRenderer>().enabled);
        Assert.False(rig.Script.inventoryIsActive);
        Assert.Contains(rig.Place, rig.Source.played);
        Assert.Empty(Host.Errors);

        // The next load restores the placed lens from the saved key.
        int saved = PlayerPrefs.GetInt("ThisGameIsDone_ID_303");
        Room("ThirdRoom", Items(5, 9), r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_303", saved);
            slot = Slot(303, 9, slotAt);
        });
        Assert.True(slot.GetComponent<MeshRenderer>().enabled);
    }

    // Room_15's three vases (slots 1503-1505 waiting for the hammer, 45) under their VaseController,
    // whose reward is the lighter (34).
    static VaseController BuildVases(RoomRig r)
    {
        var vases = new GameObject { name = "Vases" }.AddComponent<VaseController>();
        vases.funnyMessage = true;
        var lighter = new GameObject { name = "Lighter" };
        lighter.AddComponent<CollectableScript>().ID = 34;
        lighter.SetActive(false);
        vases.objectToInstantiate = lighter;
        var pieces = Host.MakePrefab(new GameObject { name = "Pieces" });
        var bottom = Host.MakePrefab(new GameObject { name = "VaseBottom" });
        for (int i = 1; i <= 3; i++)
        {
            var slot = Slot(1502 + i, 45, new Vector3(i - 2, 1, 3));
            slot.vasID = i;
            slot.parentObject = vases.gameObject;
            var hit = slot.gameObject.AddComponent<Hit>();
            hit.DestroyedObject = pieces;
            hit.VaseBottom = bottom;
        }
        ItemObject(r, 45, new Vector3(0, 1, 2));
        return vases;
    }

    [Fact]
    public void Vases_BrokenByHammerThirdGivesReward()
    {
        var rig = Room("Room_15", Items(45), r => BuildVases(r));
        rig.Run(0.2f);
        DropItem(rig, 45, new Vector3(-1, 1, 3));
        rig.Run(0.1f);
        Assert.Null(GameObject.Find("Slot1503"));
        Assert.NotNull(GameObject.Find("Pieces(Clone)"));
        Assert.NotNull(GameObject.Find("VaseBottom(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_1503"));
        Assert.Equal('1', PlayerPrefs.GetString("CollectedItems")[45]);
        Assert.Equal(0, PlayerPrefs.GetInt("Collected_ID_34"));
        Assert.Empty(Host.Errors);

        // Next load: the two vases saved as broken are gone; the third gives the lighter.
        rig = Room("Room_15", Items(45), r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_1503", 1);
            PlayerPrefs.SetInt("ThisGameIsDone_ID_1504", 1);
            BuildVases(r);
        });
        rig.Run(0.2f);
        Assert.Null(GameObject.Find("Slot1503"));
        Assert.Null(GameObject.Find("Slot1504"));
        DropItem(rig, 45, new Vector3(1, 1, 3));
        Assert.Equal(1, PlayerPrefs.GetInt("Collected_ID_34"));
        Assert.Equal('1', PlayerPrefs.GetString("CollectedItems")[34]);
        Assert.Equal("Lighter", rig.Monolog.topTextText.text);
        Assert.True(rig.Script.inventoryIsActive);
        rig.Run(2.1f);
        Assert.Equal("It's always the last vase that contains something... Weird", rig.Monolog.myText.text);
        Assert.Empty(Host.Errors);
    }

    // ThirdRoom's laser game: the parent with its beams, and the gem slot 307 pointing at it.
    static (WaitingForItem slot, LaserParent3rd lasers) BuildGemSlot()
    {
        var lasers = new GameObject { name = "LaserParent" }.AddComponent<LaserParent3rd>();
        lasers.laserFirst = Off("laserFirst");
        lasers.laserSecond = Off("laserSecond");
        lasers.laserLongLasersUtanLins = Off("longBeam");
        lasers.lysandeGem = Off("shiningGem");
        var slot = RoomRig.Box("GemSlot", "Untagged", new Vector3(0, 1, 3)).AddComponent<WaitingForItem>();
        slot.myPuzzleID = 307;
        slot.waitnigForID = 12;
        slot.waitnigForID2 = 11;
        slot.bigGameObject = lasers.gameObject;
        slot.bigGameObject2 = Off("dullGemInSlot");
        return (slot, lasers);
    }

    [Fact]
    public void GemSlot307_WrongGemSavedAsTwoAndKept()
    {
        var slotAt = new Vector3(0, 1, 3);
        WaitingForItem slot = null;
        var rig = Room("ThirdRoom", Items(11, 12), r =>
        {
            ItemObject(r, 11, slotAt);
            slot = BuildGemSlot().slot;
        });
        DropItem(rig, 11, slotAt);
        Assert.Equal(2, PlayerPrefs.GetInt("ThisGameIsDone_ID_307"));
        Assert.True(slot.bigGameObject2.activeSelf);
        Assert.Equal('1', PlayerPrefs.GetString("CollectedItems")[11]);
        Assert.NotNull(ItemButton(rig, 11));
        Assert.False(slot.bigGameObject.GetComponent<LaserParent3rd>().laserLongLasersUtanLins.activeSelf);
        rig.Run(0.5f);
        Assert.Equal("Nothing happens, I have to do something with the gem first.", rig.Monolog.myText.text);
        Assert.Empty(Host.Errors);

        // The next load shows the dull gem in its slot again.
        Room("ThirdRoom", Items(11, 12), r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_307", 2);
            slot = BuildGemSlot().slot;
        });
        Assert.True(slot.bigGameObject2.activeSelf);
    }

    [Fact]
    public void GemSlot307_PlacedGemLightsLasersAtOnce()
    {
        Host.NewWorld("ThirdRoom");
        var (slot, lasers) = BuildGemSlot();
        Host.Frame();
        Assert.False(lasers.laserLongLasersUtanLins.activeSelf);

        // The slot's own reaction to the gem (CameraScript also saves 307 for item 12 before it calls
        // completed(), but the slot does not rely on that): without the lens (305) the long beam shows.
        slot.completed();
        Assert.Equal(1, PlayerPrefs.GetInt("ThisGameIsDone_ID_307"));
        Assert.True(lasers.lysandeGem.activeSelf);
        Assert.True(lasers.laserLongLasersUtanLins.activeSelf);
        Assert.False(lasers.laserFirst.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
