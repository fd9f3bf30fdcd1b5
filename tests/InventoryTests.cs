using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests
{
    static int[] ButtonIds(RoomRig r, int count)
    {
        var ids = new int[count];
        for (int i = 0; i < count; i++) ids[i] = r.Inventory.underPanel.transform.GetChild(i).GetComponent<InventoryButtonScript>().ID;
        return ids;
    }

    [Fact]
    public void Inventory_ListsPagesAndSelects()
    {
        var rig = RoomRig.Build("Room_6", 0, r =>
        {
            PlayerPrefs.SetString("CollectedItems", ItemTests.Items(3, 4, 5, 6, 7, 8));
            IngredientPanel(r);
        });
        var inv = rig.Inventory;
        var bar = inv.GetComponent<RectTransform>();
        var page = inv.underPanel.GetComponent<RectTransform>();

        // The bag button opens the bar: the collected items packed in order, a page turn after five.
        inv.pressedOpenInventory();
        rig.Run(0.3f);
        Assert.Equal(0.2f, bar.anchorMax.y, 3);
        Assert.True(rig.Script.inventoryIsActive);
        Assert.False(inv.buttonToInventory.activeSelf);
        Assert.Contains(inv.openInventoryClip, inv.myAudioSource.played);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 99, 99, 6, 7, 8, 0 }, ButtonIds(rig, 11));

        // The arrows swipe the page one way and back.
        float x = page.anchorMax.x;
        inv.underPanel.transform.GetChild(5).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(x - 0.2f, page.anchorMax.x, 3);
        inv.underPanel.transform.GetChild(6).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(x, page.anchorMax.x, 3);

        // A press names the item and shows its large picture; a second press hides it.
        ItemTests.ItemButton(rig, 4).showMyName();
        Assert.Equal("Some egyptian piece", rig.Monolog.topTextText.text);
        Assert.True(rig.Script.largeImageInventory.activeSelf);
        Assert.Same(inv.largeSprites[3], rig.Script.imageSpriteLarge.GetComponent<Image>().sprite);
        ItemTests.ItemButton(rig, 4).showMyName();
        Assert.False(rig.Script.largeImageInventory.activeSelf);

        // Closing (from the second page) slides the bar away and returns it to its first page.
        inv.underPanel.transform.GetChild(5).GetComponent<Button>().onClick.Invoke();
        inv.pressedOpenInventory();
        rig.Run(0.3f);
        Assert.Equal(0f, bar.anchorMax.y, 3);
        Assert.Equal(1f, page.anchorMax.x, 3);
        Assert.True(inv.buttonToInventory.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // ---- notes and letters ----

    static GameObject CanvasChild(RoomRig r, string name, string tag = "Untagged")
    {
        var go = new GameObject { name = name, tag = tag };
        go.transform.SetParent(r.Prefab.GetComponent<CameraScript>().myCanvas.transform);
        return go;
    }

    static InventoryScript PrefabInventory(RoomRig r)
    {
        var canvas = r.Prefab.GetComponent<CameraScript>().myCanvas.transform;
        for (int i = 0; ; i++)
            if (canvas.GetChild(i).GetComponent<InventoryScript>() != null) return canvas.GetChild(i).GetComponent<InventoryScript>();
    }

    static Sprite[] Sprites(int n)
    {
        var s = new Sprite[n];
        for (int i = 0; i < n; i++) s[i] = new Sprite();
        return s;
    }

    // The notepad on the camera canvas (InventoryScript.noteParent), and note 3 lying in the room.
    static void Notepad(RoomRig r)
    {
        var pad = CanvasChild(r, "Notepad", "NotepadParent").AddComponent<NotepadScript>();
        pad.knapp1 = CanvasChild(r, "next"); pad.knapp2 = CanvasChild(r, "previous"); pad.knapp3 = CanvasChild(r, "back");
        pad.notepadImage = CanvasChild(r, "NotepadImage");
        pad.noteImage = CanvasChild(r, "NoteImage").AddComponent<Image>();
        pad.inventoryButton = PrefabInventory(r).buttonToInventory;
        pad.cam = r.Prefab;
        pad.allNotes = Sprites(14);
        PrefabInventory(r).noteParent = pad.gameObject;
        var note = RoomRig.Box("Note3", "NoteCollectable", new Vector3(0, 1, 3)).AddComponent<NotepadCollectable>();
        note.noteID = 3;
    }

    [Fact]
    public void Notes_PickedUpSavedShownAndPaged()
    {
        var rig = RoomRig.Build("Room_6", 0, Notepad);
        var pad = rig.Inventory.noteParent.GetComponent<NotepadScript>();
        Assert.False(pad.gameObject.activeSelf);

        // A tap on the note saves it and opens the notepad on it; the camera stops.
        rig.Tap(new Vector3(0, 1, 3));
        Assert.Equal("X10100000000000", PlayerPrefs.GetString("collectedNotes"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoteGotPicked_3"));
        Assert.Null(GameObject.Find("Note3"));
        Assert.True(pad.gameObject.activeSelf);
        Assert.Same(pad.allNotes[2], pad.noteImage.sprite);
        Assert.False(rig.Script.enabled);

        // Previous and next page through the collected notes only; past the last one it stays.
        pad.previousNote();
        Assert.Same(pad.allNotes[0], pad.noteImage.sprite);
        pad.nextNote();
        pad.nextNote();
        Assert.Same(pad.allNotes[2], pad.noteImage.sprite);

        // Back closes it and gives the camera back; the notepad button in the bag opens the first note.
        pad.backButtonPressed();
        Assert.False(pad.gameObject.activeSelf);
        Assert.True(rig.Script.enabled);
        rig.Inventory.pressedOpenInventory();
        rig.Run(0.3f);
        ItemTests.ItemButton(rig, 2).GetComponent<Button>().onClick.Invoke();
        Assert.True(pad.gameObject.activeSelf);
        Assert.Same(pad.allNotes[0], pad.noteImage.sprite);
        Assert.False(rig.Script.inventoryIsActive);
        Assert.Empty(Host.Errors);

        // The next load leaves the picked-up note away.
        RoomRig.Build("Room_6", 0, r => { PlayerPrefs.SetInt("NoteGotPicked_3", 1); Notepad(r); });
        Assert.Null(GameObject.Find("Note3"));

        // Issue 18: after a reset (the notepad, placed ahead of the inventory, starts before that clears the flag)
        // a late note is saved and shown too.
        rig = RoomRig.Build("Room_6", 0, r =>
        {
            PlayerPrefs.SetInt("Reset", 1);
            Notepad(r);
            PrefabInventory(r).noteParent.transform.SetParent(r.Prefab.GetComponent<CameraScript>().myCanvas.transform.GetChild(1));
        });
        pad = rig.Inventory.noteParent.GetComponent<NotepadScript>();
        GameObject.Find("Note3").GetComponent<NotepadCollectable>().noteID = 12;
        rig.Tap(new Vector3(0, 1, 3));
        Assert.Equal("X10000000000100", PlayerPrefs.GetString("collectedNotes"));
        Assert.Same(pad.allNotes[11], pad.noteImage.sprite);
        Assert.Empty(Host.Errors);
    }

    // The letter reader on the camera canvas (InventoryScript.letterParent), and letter 3 lying in the room.
    static void LetterReader(RoomRig r)
    {
        var reader = CanvasChild(r, "Letters", "LetterParent").AddComponent<LetterScript>();
        reader.knapp1 = CanvasChild(r, "next"); reader.knapp2 = CanvasChild(r, "previous"); reader.knapp3 = CanvasChild(r, "back");
        reader.letter = CanvasChild(r, "Letter");
        reader.letterText = CanvasChild(r, "LetterText").AddComponent<Text>();
        reader.imageInLetter = CanvasChild(r, "GemPicture").AddComponent<Image>();
        reader.gemImage = new Sprite();
        reader.inventoryButton = PrefabInventory(r).buttonToInventory;
        reader.cam = r.Prefab;
        PrefabInventory(r).letterParent = reader.gameObject;
        RoomRig.Box("Letter3", "LetterCollectable", new Vector3(0, 1, 3)).AddComponent<LetterCollectableScript>().letterID = 3;
    }

    [Fact]
    public void Letters_PickedUpSavedShownAndPaged()
    {
        var rig = RoomRig.Build("Room_6", 0, LetterReader);
        var reader = rig.Inventory.letterParent.GetComponent<LetterScript>();
        Assert.False(reader.gameObject.activeSelf);

        // A tap on the letter saves it; half a second later the reader opens it, with the gem picture.
        rig.Tap(new Vector3(0, 1, 3));
        Assert.Equal("X1010000000", PlayerPrefs.GetString("collectedLetters"));
        Assert.Equal(1, PlayerPrefs.GetInt("LetterGotPicked_3"));
        rig.Run(0.5f);
        Assert.Null(GameObject.Find("Letter3"));
        Assert.True(reader.gameObject.activeSelf);
        Assert.StartsWith("Again all these puzzles!", reader.letterText.text);
        Assert.True(reader.imageInLetter.gameObject.activeSelf);
        Assert.False(rig.Script.enabled);
        Assert.False(rig.Inventory.buttonToInventory.activeSelf);

        // Previous and next page through the collected letters only; past the last one it stays.
        reader.previousLetter();
        Assert.StartsWith("Dear Professor", reader.letterText.text);
        Assert.False(reader.imageInLetter.gameObject.activeSelf);
        reader.nextLetter();
        reader.nextLetter();
        Assert.StartsWith("Again all these puzzles!", reader.letterText.text);

        // Back closes it and gives the camera back; the letter button in the bag reopens the last one.
        reader.backButtonPressed();
        Assert.False(reader.gameObject.activeSelf);
        Assert.True(rig.Script.enabled);
        rig.Inventory.pressedOpenInventory();
        rig.Run(0.3f);
        ItemTests.ItemButton(rig, 1).GetComponent<Button>().onClick.Invoke();
        Assert.True(reader.gameObject.activeSelf);
        Assert.StartsWith("Again all these puzzles!", reader.letterText.text);
        Assert.Empty(Host.Errors);

        // The next load leaves the picked-up letter away.
        RoomRig.Build("Room_6", 0, r => { PlayerPrefs.SetInt("LetterGotPicked_3", 1); LetterReader(r); });
        Assert.Null(GameObject.Find("Letter3"));
    }

    // ---- the bottle and its ingredients ----

    class Panel
    {
        public GameObject Top, Question;
        public TopIngredientsUIScript Ui;
        public string Digits => Ui.flameText.text + Ui.ballText.text + Ui.cloverText.text + Ui.triangleText.text + Ui.linesText.text + Ui.ballsText.text;
    }

    static Text Txt(string name, Transform parent)
    {
        var go = new GameObject { name = name };
        go.transform.SetParent(parent);
        return go.AddComponent<Text>();
    }

    // The live camera's ingredient panel.
    static Panel LivePanel(RoomRig r)
    {
        var top = r.Script.topIngredientsUI;
        return new Panel { Top = top, Ui = top.GetComponent<TopIngredientsUIScript>(), Question = r.Script.middleAreaQuestionEmpty };
    }

    // The camera canvas's ingredient panel and its "empty the bottle?" question (in the rig's setup).
    static void IngredientPanel(RoomRig r)
    {
        var cs = r.Prefab.GetComponent<CameraScript>();
        var p = new Panel { Top = new GameObject { name = "TopIngredients" }, Question = new GameObject { name = "EmptyQuestion" } };
        p.Top.transform.SetParent(cs.myCanvas.transform);
        p.Question.transform.SetParent(cs.myCanvas.transform);
        p.Ui = p.Top.AddComponent<TopIngredientsUIScript>();
        var t = p.Top.transform;
        p.Ui.flameText = Txt("flame", t); p.Ui.ballText = Txt("ball", t); p.Ui.cloverText = Txt("clover", t);
        p.Ui.triangleText = Txt("triangle", t); p.Ui.linesText = Txt("lines", t); p.Ui.ballsText = Txt("balls", t);
        p.Ui.questionArea = p.Question;
        p.Ui.cam = r.Prefab;
        p.Question.AddComponent<EmptyBottleScript>().topIngredientsUI = p.Top;
        p.Top.SetActive(false);
        p.Question.SetActive(false);
        var mono = r.Prefab.GetComponent<MonologScript>();
        mono.topIngredientsObject = p.Top;
        mono.questionObject = p.Question;
        cs.topIngredientsUI = p.Top;
        cs.middleAreaQuestionEmpty = p.Question;
    }

    // The blend table (named as the scripts find it) with ingredient buttons 1 and 2 and the empty button 7.
    static BlendGame BlendTable(string name, bool gasifikation)
    {
        var blend = new GameObject { name = name }.AddComponent<BlendGame>();
        blend.gasifikation = gasifikation;
        blend.table = new GameObject { name = "Table" };
        blend.table.transform.position = new Vector3(0, 1, 1.5f);
        blend.droppe = Host.MakePrefab(new GameObject { name = "Drop" });
        blend.droppPosition = blend.table;
        int[] ids = { 1, 2, 7 };
        for (int i = 0; i < 3; i++)
        {
            var b = RoomRig.Box("Button" + ids[i], "Interactable", new Vector3(i - 1, 1, 3), new Vector3(0.5f, 0.5f, 0.5f))
                .AddComponent<ButtonPressScriptAnimation>();
            b.specialCase = true;
            b.Boss = blend.gameObject;
            b.ID = ids[i];
        }
        return blend;
    }

    static readonly Vector3 Flame = new Vector3(-1, 1, 3), Ball = new Vector3(0, 1, 3), Empty = new Vector3(1, 1, 3);

    [Fact]
    public void Bottle_Room5TableAddsDropsAndEmpties()
    {
        var rig = RoomRig.Build("Room_5", 0, r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_503", 1);
            PlayerPrefs.SetString("IngredientsInBottle", "1090000");
            IngredientPanel(r);
            BlendTable("BlendGame", false);
        });
        var p = LivePanel(rig);
        // Near the table the panel opens with the saved content.
        rig.Run(1.2f);
        Assert.True(p.Top.activeSelf);
        Assert.Equal("090000", p.Digits);

        // A drop of flame is added and saved; ball is at 9 already, so it stays 9.
        rig.Tap(Flame);
        rig.Tap(Ball);
        Assert.Equal("1190000", PlayerPrefs.GetString("IngredientsInBottle"));
        Assert.Equal("190000", p.Digits);
        Assert.NotNull(GameObject.Find("Drop(Clone)"));

        // The empty button asks first; "no" keeps the content, "yes" empties it.
        rig.Tap(Empty);
        Assert.True(p.Question.activeSelf);
        p.Question.GetComponent<EmptyBottleScript>().noPress();
        Assert.Equal("1190000", PlayerPrefs.GetString("IngredientsInBottle"));
        rig.Tap(Empty);
        p.Question.GetComponent<EmptyBottleScript>().yesPress();
        Assert.False(p.Question.activeSelf);
        Assert.Equal("1000000", PlayerPrefs.GetString("IngredientsInBottle"));
        Assert.Equal("000000", p.Digits);

        // Walking away from the table closes the panel.
        rig.Cam.transform.position = new Vector3(0, 1, -5);
        rig.Run(1.2f);
        Assert.False(p.Top.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Bottle_ThirdRoomGlassShowsGasContentNearby()
    {
        var rig = RoomRig.Build("ThirdRoom", 0, r =>
        {
            PlayerPrefs.SetInt("Visited_ThirdRoom", 1);
            PlayerPrefs.SetInt("Visited_Room_5", 1);
            PlayerPrefs.SetString("IngredientsInGasifikation", "1024102");
            IngredientPanel(r);
            BlendTable("LiquidContainer", true).table.transform.position = new Vector3(0, 1, 0.3f);
        });
        var p = LivePanel(rig);
        rig.Run(1.2f);
        Assert.True(p.Top.activeSelf);
        Assert.Equal("Content in copper bottle", rig.Monolog.bottleOrCopperText.text);
        Assert.Equal("024102", p.Digits);

        // The panel's empty button asks, and "yes" empties the glass.
        p.Ui.emptyBottle();
        Assert.True(p.Question.activeSelf);
        p.Question.GetComponent<EmptyBottleScript>().yesPress();
        Assert.Equal("1000000", PlayerPrefs.GetString("IngredientsInGasifikation"));
        Assert.Equal("000000", p.Digits);

        // Away from the glass the panel closes.
        rig.Cam.transform.position = new Vector3(0, 1, -5);
        rig.Run(1.2f);
        Assert.False(p.Top.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Bottle_FromInventoryShowsContentAndEmpties()
    {
        var rig = RoomRig.Build("Room_6", 0, r =>
        {
            PlayerPrefs.SetString("CollectedItems", ItemTests.Items(17));
            PlayerPrefs.SetString("IngredientsInBottle", "1230451");
            IngredientPanel(r);
        });
        var p = LivePanel(rig);
        rig.Inventory.pressedOpenInventory();
        rig.Run(0.3f);
        ItemTests.ItemButton(rig, 17).showMyName();
        Assert.True(p.Top.activeSelf);
        Assert.Equal("Content in liquid container", rig.Monolog.bottleOrCopperText.text);
        Assert.Equal("230451", p.Digits);
        Assert.False(rig.Monolog.topTextObject.activeSelf);

        // Emptying from the inventory asks first; "yes" empties it and the panel closes a second later.
        p.Ui.emptyBottle();
        Assert.True(p.Question.activeSelf);
        p.Question.GetComponent<EmptyBottleScript>().yesPress();
        Assert.Equal("1000000", PlayerPrefs.GetString("IngredientsInBottle"));
        Assert.Equal("000000", p.Digits);
        rig.Run(1.1f);
        Assert.False(p.Top.activeSelf);

        // An empty container shows only its name.
        ItemTests.ItemButton(rig, 17).showMyName();
        Assert.False(p.Top.activeSelf);
        Assert.Equal("Large empty container", rig.Monolog.topTextText.text);
        Assert.Empty(Host.Errors);
    }
}
