using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests
{
    class Talk
    {
        public GameObject Canvas;
        public DialogController Dialog;
        public Button[] Fields;
        public Text Said => Dialog.HarleyApophisText;
    }

    // The dialog canvas beside the camera's own canvas (CanvasController swaps them), and Harley's orb.
    static void Dialog(RoomRig r)
    {
        var cs = r.Prefab.GetComponent<CameraScript>();
        var canvas = new GameObject { name = "DialogCanvas" };
        canvas.transform.SetParent(r.Prefab.transform);
        var dc = canvas.AddComponent<DialogController>();
        dc.HarleyApophisText = canvas.AddComponent<Text>();
        dc.chooseAnswerObject = new GameObject { name = "Answers" };
        dc.chooseAnswerObject.AddComponent<RectTransform>().SetParent(canvas.transform);
        var fields = new Button[3];
        var texts = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            var f = new GameObject { name = "Field" + (i + 1) };
            f.transform.SetParent(dc.chooseAnswerObject.transform);
            fields[i] = f.AddComponent<Button>();
            f.AddComponent<DialogButtonScript>();
            texts[i] = new GameObject { name = "Label" }.AddComponent<Text>();
            texts[i].transform.SetParent(f.transform);
        }
        dc.field1 = fields[0]; dc.field2 = fields[1]; dc.field3 = fields[2];
        dc.field1Text = texts[0]; dc.field2Text = texts[1]; dc.field3Text = texts[2];
        var cc = new GameObject { name = "CanvasController" };
        cc.transform.SetParent(r.Prefab.transform);
        var ctrl = cc.AddComponent<CanvasController>();
        ctrl.standardCanvas = cs.myCanvas;
        ctrl.dialogCanvas = canvas;
        ctrl.camera = r.Prefab;
        dc.canvasControllerObject = cc;
        cs.dialogController = canvas;
        cs.canvasControllerObject = cc;
        canvas.SetActive(false);

        var orb = RoomRig.Box("HarleyOrb", "DialogForcer", new Vector3(0, 1, 3), new Vector3(0.5f, 0.5f, 0.5f))
            .AddComponent<FloatingOrbScript>();
        orb.harley = true;
        orb.doorToDeactivateCollider = RoomRig.Box("Door", "Untagged", new Vector3(0, 1, 8)); // shut in Room_19 while he is there
    }

    // The live dialog, its answer buttons wired as the scene wires them.
    static Talk Live(RoomRig r)
    {
        var dc = r.Script.dialogController.GetComponent<DialogController>();
        var t = new Talk { Canvas = dc.gameObject, Dialog = dc, Fields = new[] { dc.field1, dc.field2, dc.field3 } };
        dc.field1.onClick.AddListener(dc.justPressedMe_Field_1);
        dc.field2.onClick.AddListener(dc.justPressedMe_Field_2);
        dc.field3.onClick.AddListener(dc.justPressedMe_Field_3);
        return t;
    }

    [Fact]
    public void Dialog_TalkToHarleyAnswersLeadOnAndEnd()
    {
        var rig = RoomRig.Build("Room_24", 0, r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_2101", 1);
            PlayerPrefs.SetInt("Collected_ID_43", 1);
            Dialog(r);
        });
        var talk = Live(rig);
        rig.Run(0.2f);

        // A tap on the orb swaps to the dialog canvas and stops the camera; the chest is known.
        rig.Tap(new Vector3(0, 1, 3));
        Assert.True(talk.Canvas.activeSelf);
        Assert.False(rig.Script.myCanvas.activeSelf);
        Assert.False(rig.Script.enabled);
        Assert.Equal("You are so close brother, place the Chest of Anubis on the altar and open it!", talk.Said.text);
        Assert.Equal("Apophis told me that if we walk out without him you will die", talk.Dialog.field2Text.text);
        Assert.False(talk.Fields[2].gameObject.activeSelf);

        // Each answer leads to the question set its ID names.
        talk.Fields[1].onClick.Invoke();
        Assert.StartsWith("Don't believe him!", talk.Said.text);
        Assert.Equal("So nothing is going to happen to you?", talk.Dialog.field2Text.text);
        talk.Fields[1].onClick.Invoke();
        Assert.StartsWith("I'm almost certain", talk.Said.text);

        // "You are right, I'll get started then" ends it: the room's canvas and the camera come back.
        talk.Fields[0].onClick.Invoke();
        Assert.False(talk.Canvas.activeSelf);
        Assert.True(rig.Script.myCanvas.activeSelf);
        Assert.True(rig.Script.enabled);
        Assert.Empty(Host.Errors);

        // Once Apophis is trapped Harley says something else, with one answer only.
        rig = RoomRig.Build("Room_24", 0, r =>
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_2101", 1);
            PlayerPrefs.SetInt("ApophisTrapped", 1);
            Dialog(r);
        });
        talk = Live(rig);
        rig.Run(0.2f);
        rig.Tap(new Vector3(0, 1, 3));
        Assert.Equal("You did it sister! Now open the door and we can leave!", talk.Said.text);
        Assert.Equal("Let's get going", talk.Dialog.field1Text.text);
        Assert.False(talk.Fields[1].gameObject.activeSelf);

        // In Room_19 a visit to Room_24 changes what Harley is asked: answers 1, 2, 3, 35, 11 lead to 13, which
        // offers "How do I find the main door?" only before that visit.
        foreach (var visited in new[] { 0, 1 })
        {
            rig = RoomRig.Build("Room_19", 0, r =>
            {
                PlayerPrefs.SetInt("MetHarley", 1);
                PlayerPrefs.SetInt("Visited_Room_24", visited);
                Dialog(r);
            });
            talk = Live(rig);
            rig.Tap(new Vector3(0, 1, 3));
            foreach (int f in new[] { 0, 1, 2, 0, 2 }) talk.Fields[f].onClick.Invoke();
            Assert.Equal("You have to open the main door, but first you have to replace the Heart of the Pyramid", talk.Said.text);
            Assert.Equal(visited == 0, talk.Fields[2].gameObject.activeSelf);
            if (visited == 0) Assert.Equal("How do I find the main door?", talk.Dialog.field3Text.text);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Dialog_ApophisAnswersEitherAccusation()
    {
        // In Room_11, knowing who he is, answers 102, 106, 107 and 110 lead to the two accusations.
        foreach (int accusation in new[] { 1, 2 })
        {
            var rig = RoomRig.Build("Room_11", 0, r =>
            {
                PlayerPrefs.SetInt("Visited_Room_11", 1);
                PlayerPrefs.SetInt("KnowsAboutApophis", 1);
                Dialog(r);
            });
            var talk = Live(rig);
            GameObject.Find("HarleyOrb").GetComponent<Collider>().enabled = true; // as when his orb is in place
            rig.Tap(new Vector3(0, 1, 3));
            foreach (int f in new[] { 1, 1, 1, 2 }) talk.Fields[f].onClick.Invoke();
            Assert.StartsWith("If he leaves the pyramid without me", talk.Said.text);
            talk.Fields[accusation].onClick.Invoke();
            Assert.StartsWith("Do you really believe I hadn't forseen this?", talk.Said.text);
            Assert.Equal("You're a monster, I'm leaving", talk.Dialog.field1Text.text);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Remarks_ShownForAWhileAndDependOnSavedState()
    {
        GameObject door = null;
        var rig = RoomRig.Build("ThirdRoom", 0, r =>
        {
            PlayerPrefs.SetInt("Visited_ThirdRoom", 1);
            door = RoomRig.Box("Door", "Untagged", new Vector3(0, 1, 3));
            door.AddComponent<GotText>().roomID = 3;
            door.GetComponent<GotText>().textID = 1;
            RoomRig.Box("Gem", "Collectable", new Vector3(1, 1, 3)).AddComponent<CollectableScript>().ID = 12;
        });
        rig.Run(0.2f);
        var background = rig.Monolog.myTextBackground;

        // The locked door's remark shows at the bottom for five seconds.
        rig.Tap(door.transform.position);
        Assert.Equal("The door is locked", rig.Monolog.myText.text);
        Assert.True(background.activeSelf);
        rig.Run(4.5f);
        Assert.True(background.activeSelf);
        rig.Run(0.6f);
        Assert.False(background.activeSelf);

        // An item's name shows at the top for three seconds.
        rig.Tap(new Vector3(1, 1, 3));
        Assert.Equal("Yellow shining gem", rig.Monolog.topTextText.text);
        Assert.True(rig.Monolog.topTextObject.activeSelf);
        rig.Run(3.1f);
        Assert.False(rig.Monolog.topTextObject.activeSelf);

        // Once the door is open (304 saved) it has nothing to say: no remark shows.
        PlayerPrefs.SetInt("ThisGameIsDone_ID_304", 1);
        rig.Tap(door.transform.position);
        Assert.False(background.activeSelf);
        Assert.Equal("", rig.Monolog.myText.text);
        Assert.Empty(Host.Errors);
    }
}
