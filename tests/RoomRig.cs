// RoomRig: the objects a room scene holds, built once for every room test, and the player's input.
//
//   var rig = RoomRig.Build("Room_6", room: 6, setup: r => { PlayerPrefs.SetInt(...); r.Mover(0, at, pos, rot); });
//     Build = Host.NewWorld(scene), the item strings the menu's New Game writes (CollectedItems, collectedNotes,
//     collectedLetters, unless setup sets others), then the scene: the camera prefab (Prefab: Camera tagged
//     "MainCamera" with AudioSource, PlayThisSound (myClips = Swoosh, PickUp, Place), MonologScript, CameraScript
//     and a child canvas: bottom text + "MonologText"/"BottomTextBackground", top text, large item image, fader,
//     blocker, question area, the "Inventory" bar with InventoryScript, its button prefab and gravity button),
//     "MoverController" (moverController, myRoom = room), "Controller" (ControllerScript + PlayThisSound, start
//     point 0 at (0,1,0) looking +z), "HowMuchPlayed"; then setup(rig) (set prefs, add movers/starts, change
//     fields), then one Host.Frame(): ControllerScript instantiates the camera and every Start runs (the live
//     fields stay null if that frame loaded another scene). room 0 is a room without viewpoint rules; a room
//     number that moverController.startCondition knows needs its movers (Mover) in setup. Prefab fields can be
//     changed in setup (r.Prefab.GetComponent<CameraScript>()...): rotation_dragginSpeed 5, roll_dragginSpeed 3000.
//   Live objects after Build: Cam, Script (CameraScript), Monolog, Inventory, Sound (camera's PlayThisSound),
//     Source (its AudioSource), Fader, Movers (moverController), Controller, Played (HowMuchPlayed).
//   Scene helpers: Box(name, tag, pos[, size]) = tagged object with a BoxCollider; Mover(id, at, moveTo, rotateTo
//     [, listed]) = a "CameraMover" box with cameraMoverScript (roomID = room, pivot 0.1, limits ±45 / ±5000) put
//     at Movers.movers[id] (ids from 0 without gaps; call it in setup, before moverController.Start) unless listed
//     is false (then moverController never hides it); AddStart(pos, euler) = next start point.
//   Input through Host touches, so CameraScript's own rays find the colliders (all end with the finger lifted):
//     ScreenPoint(world) (through Camera.main), Tap(world|screen) = 2 frames, DoubleTap(world|screen),
//     Drag(from, to, frames) one finger, Pinch(center, fromGap, toGap, frames) two fingers (toGap < fromGap =
//     pinch-in, what CameraScript takes as "go back"), Run(seconds).
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RoomRig
{
    public GameObject Prefab, Cam, Fader;
    public CameraScript Script;
    public MonologScript Monolog;
    public InventoryScript Inventory;
    public PlayThisSound Sound;
    public AudioSource Source;
    public moverController Movers;
    public ControllerScript Controller;
    public HowMuchPlayed Played;
    public readonly AudioClip Swoosh = new AudioClip { length = 0.5f }, PickUp = new AudioClip { length = 0.5f }, Place = new AudioClip { length = 0.5f };
    int room;

    public static RoomRig Build(string scene, int room = 0, Action<RoomRig> setup = null)
    {
        Host.NewWorld(scene);
        PlayerPrefs.SetString("CollectedItems", "X11000000000000000000000000000000000000000000000000");
        PlayerPrefs.SetString("collectedNotes", "X10000000000000");
        PlayerPrefs.SetString("collectedLetters", "X1000000000");
        var rig = new RoomRig { room = room };
        rig.Prefab = rig.MakeCameraPrefab();

        var mc = new GameObject { name = "MoverController", tag = "MoverController" };
        rig.Movers = mc.AddComponent<moverController>();
        rig.Movers.movers = new GameObject[0];
        rig.Movers.myRoom = room;

        var ctrl = new GameObject { name = "Controller" };
        var ctrlSound = ctrl.AddComponent<PlayThisSound>();
        ctrlSound.mySource = ctrl.AddComponent<AudioSource>();
        ctrlSound.myClips = new[] { new AudioClip { length = 2 }, new AudioClip { length = 2 } };
        rig.Controller = ctrl.AddComponent<ControllerScript>();
        rig.Controller.mainCamera = rig.Prefab.GetComponent<Camera>();
        rig.Controller.startObjectForCamera = new GameObject[0];
        rig.AddStart(new Vector3(0, 1, 0), Vector3.zero);

        rig.Played = new GameObject { name = "HowMuchPlayed", tag = "HowMuchPlayed" }.AddComponent<HowMuchPlayed>();

        setup?.Invoke(rig);
        Host.Frame();
        rig.Cam = GameObject.FindGameObjectWithTag("MainCamera");
        if (rig.Cam == null) return rig; // the first frame loaded another scene (e.g. the review request)
        rig.Script = rig.Cam.GetComponent<CameraScript>();
        rig.Monolog = rig.Cam.GetComponent<MonologScript>();
        rig.Sound = rig.Cam.GetComponent<PlayThisSound>();
        rig.Source = rig.Cam.GetComponent<AudioSource>();
        rig.Fader = rig.Script.Fader;
        rig.Inventory = rig.Script.InventoryGameObject.GetComponent<InventoryScript>();
        return rig;
    }

    static GameObject Ui(string name, Transform parent, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject { name = name, tag = tag };
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    GameObject MakeCameraPrefab()
    {
        var cam = new GameObject { name = "Main Camera", tag = "MainCamera" };
        cam.AddComponent<Camera>();
        var canvas = Ui("Canvas", cam.transform).transform;

        var pts = cam.AddComponent<PlayThisSound>();
        pts.mySource = cam.AddComponent<AudioSource>();
        pts.myClips = new[] { Swoosh, PickUp, Place };

        var mono = cam.AddComponent<MonologScript>();
        Ui("BottomText", canvas, "BottomTextBackground");
        Ui("MonologText", canvas, "MonologText").AddComponent<Text>();
        mono.topTextObject = Ui("TopText", canvas);
        mono.topTextText = mono.topTextObject.AddComponent<Text>();
        mono.bottleOrCopperText = Ui("BottleText", canvas).AddComponent<Text>();
        mono.smallText = Ui("SmallText", canvas, active: false);

        var cs = cam.AddComponent<CameraScript>();
        cs.myPlayThisSound = pts;
        cs.myAudioSource = pts.mySource;
        cs.myCanvas = canvas.gameObject;
        cs.largeImageInventory = Ui("LargeImage", canvas);
        cs.imageSpriteLarge = Ui("LargeSprite", cs.largeImageInventory.transform);
        cs.imageSpriteLarge.AddComponent<Image>();
        cs.Fader = Ui("Fader", canvas);
        cs.Fader.AddComponent<Image>();
        cs.blocker = Ui("Blocker", canvas);
        cs.questionArea = Ui("QuestionArea", canvas, active: false);
        cs.topTextObject = mono.topTextObject;
        cs.topTextText = mono.topTextText;
        cs.itemsInventory = new GameObject[60];
        cs.gravityAnimator = cam.AddComponent<Animator>();
        cs.rotation_dragginSpeed = 5;
        cs.roll_dragginSpeed = 3000;
        cs.dragSpeed = 1;

        var inv = Ui("Inventory", canvas, "Inventory");
        var invs = inv.AddComponent<InventoryScript>();
        invs.myAudioSource = inv.AddComponent<AudioSource>();
        invs.openInventoryClip = new AudioClip { length = 0.2f };
        invs.cam = cam;
        invs.buttonToInventory = Ui("InventoryButton", canvas);
        invs.gravityButton = Ui("GravityButton", canvas);
        invs.underPanel = Ui("UnderPanel", inv.transform);
        invs.itemSprites = Sprites(50);
        invs.largeSprites = Sprites(50);
        invs.arrowLeft = new Sprite(); invs.arrowRight = new Sprite(); invs.arrowButton = new Sprite(); invs.standardButton = new Sprite();
        var button = Ui("ItemButton", null);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        button.AddComponent<EventTrigger>();
        var ibs = button.AddComponent<InventoryButtonScript>();
        ibs.itemImage = Ui("ItemImage", button.transform).AddComponent<Image>();
        invs.buttonInventory = Host.MakePrefab(button);
        return Host.MakePrefab(cam);
    }

    static Sprite[] Sprites(int n)
    {
        var s = new Sprite[n];
        for (int i = 0; i < n; i++) s[i] = new Sprite { name = "item " + (i + 1) };
        return s;
    }

    // ---- scene helpers ----
    public static GameObject Box(string name, string tag, Vector3 pos, Vector3? size = null)
    {
        var go = new GameObject { name = name, tag = tag };
        go.transform.position = pos;
        go.AddComponent<BoxCollider>().size = size ?? new Vector3(1, 1, 1);
        return go;
    }

    public cameraMoverScript Mover(int id, Vector3 at, Vector3 moveTo, Vector3 rotateTo, bool listed = true)
    {
        var m = Box("Mover" + id, "CameraMover", at, new Vector3(0.5f, 0.5f, 0.5f)).AddComponent<cameraMoverScript>();
        m.positionToMoveTo = moveTo;
        m.rotationToRotateTo = rotateTo;
        m.distancePivotPoint = 0.1f;
        m.roomID = room;
        m.moverID = id;
        m.xCamLimitMin = -45; m.xCamLimitMax = 45;
        m.yCamLimitMin = -5000; m.yCamLimitMax = 5000;
        if (!listed) return m;
        var list = Movers.movers;
        Array.Resize(ref list, Math.Max(list.Length, id + 1));
        list[id] = m.gameObject;
        Movers.movers = list;
        return m;
    }

    public GameObject AddStart(Vector3 pos, Vector3 euler)
    {
        var s = new GameObject { name = "Start" + Controller.startObjectForCamera.Length };
        s.transform.position = pos;
        s.transform.eulerAngles = euler;
        var list = Controller.startObjectForCamera;
        Array.Resize(ref list, list.Length + 1);
        list[list.Length - 1] = s;
        Controller.startObjectForCamera = list;
        return s;
    }

    // ---- input ----
    public Vector2 ScreenPoint(Vector3 world)
    {
        var t = Camera.main.transform;
        Vector3 p = Quaternion.Inverse(t.rotation) * (world - t.position);
        float tanHalf = (float)Math.Tan(Camera.main.fieldOfView * 0.5 * Math.PI / 180), aspect = (float)Screen.width / Screen.height;
        return new Vector2((p.x / p.z / (tanHalf * aspect) + 1) * 0.5f * Screen.width, (p.y / p.z / tanHalf + 1) * 0.5f * Screen.height);
    }

    public void Tap(Vector3 world) => Tap(ScreenPoint(world));

    public void Tap(Vector2 screen)
    {
        Host.Touch(0, screen);
        Host.Frame();
        Host.Release(0);
        Host.Frame();
    }

    public void DoubleTap(Vector3 world) => DoubleTap(ScreenPoint(world));

    public void DoubleTap(Vector2 screen)
    {
        Tap(screen);
        Host.Frame();
        Tap(screen);
    }

    public void Drag(Vector2 from, Vector2 to, int frames)
    {
        Host.Touch(0, from);
        Host.Frame();
        for (int i = 1; i <= frames; i++)
        {
            Host.Touch(0, from + (to - from) * ((float)i / frames));
            Host.Frame();
        }
        Host.Release(0);
        Host.Frame();
    }

    public void Pinch(Vector2 center, float fromGap, float toGap, int frames)
    {
        var half = new Vector2(0.5f, 0);
        Host.Touch(0, center - half * fromGap);
        Host.Touch(1, center + half * fromGap);
        Host.Frame();
        for (int i = 1; i <= frames; i++)
        {
            float gap = fromGap + (toGap - fromGap) * i / frames;
            Host.Touch(0, center - half * gap);
            Host.Touch(1, center + half * gap);
            Host.Frame();
        }
        Host.Release(0);
        Host.Release(1);
        Host.Frame();
    }

    // A finger put on a turnable part at `radius` from its centre, at clock angle `from` (degrees from 12 o'clock,
    // clockwise on screen), circled to `to` in `frames` moves and lifted: CameraScript turns the part's z by about from - to.
    public void Circle(GameObject part, float radius, float from, float to, int frames = 20)
    {
        var c = ScreenPoint(part.transform.position);
        float px = (ScreenPoint(part.transform.position + Vector3.up * radius) - c).magnitude;
        Vector2 At(float a, float r) => c + new Vector2(Mathf.Sin(a * Mathf.Deg2Rad), Mathf.Cos(a * Mathf.Deg2Rad)) * r;
        Host.Touch(0, At(from, px));
        Host.Frame();
        for (int i = 0; i <= frames; i++) { Host.Touch(0, At(from + (to - from) * i / frames, px + 2)); Host.Frame(); }
        Host.Release(0);
        Host.Frame();
    }

    public void Run(float seconds) => Host.Run(seconds);
}
