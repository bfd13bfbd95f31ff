// The host's part: builds in code what the Unity scene and the GameLevel prefabs would hold, wired as
// the inspector would. The art is missing, so every sprite is a blank placeholder named for its use.
// Positions are world units on the canvas plane (screen and world share one plane in the stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>The home map's room keys in floor order, as Home.itemImage holds them.</summary>
    public static readonly string[] RoomKeys =
    {
        "dv", "shoes", "sofa", "window", "pool", "cookbench", "iceBox", "desk",
        "bookrack", "booktable", "bookfloor", "bookphoto", "bedgraderobe", "bedsmade", "mirror", "floor",
    };

    /// <summary>
    /// Top-level objects registered by Root. Scene.Find matches a path's first segment only against
    /// these, taking the first with that name.
    /// </summary>
    private static readonly List<GameObject> roots = new List<GameObject>();
    private static GameManager gameManager;
    /// <summary>
    /// Parent of every panel built by Panel. It sits under the inactive Resources root.
    /// </summary>
    private static Transform gameLevel;
    /// <summary>
    /// Parent of the objects that scripts receive as prefabs or item templates to instantiate.
    /// </summary>
    private static Transform templates;

    public static GameObject Canvas { get; private set; }

    /// <summary>Builds the main scene and everything under the inactive "Resources" root.</summary>
    public static void Build()
    {
        // Clearing the list keeps a second Build from leaving roots from the first build that Find
        // could match first.
        roots.Clear();
        var resources = Root("Resources");
        // Resources is made inactive, so the panels and templates built under it are outside the
        // active hierarchy even though each is active itself.
        resources.SetActive(false);
        gameLevel = Go("GameLevel", resources.transform).transform;
        templates = Go("Templates", resources.transform).transform;

        // The canvas and its GameManager must exist before BuildHome, which parents Home under the
        // canvas and sets `gameManager.home`.
        Canvas = Root("Canvas");
        // 19.2 by 10.8 units is the screen size used throughout. Panels, the house and the floor
        // spacing (10.8) all follow it.
        Canvas.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(19.2f, 10.8f);
        gameManager = Canvas.AddComponent<GameManager>();
        gameManager.canvas = Canvas;
        BuildHome();

        var showWord = Root("ShowWord").AddComponent<ShowWord>();
        // The word image starts inactive; Program reports its `activeSelf` changes as the word
        // tip.
        showWord.word = Img("word", showWord.transform, 6, 3.5f, "mascotWord", false).gameObject;

        var music = Root("MusicManager").AddComponent<MusicManager>();
        // Both audio sources are on the one MusicManager object, and Program watches both through
        // the instance.
        music.audio = music.gameObject.AddComponent<AudioSource>();
        music.otherSoundAudio = music.gameObject.AddComponent<AudioSource>();
        Root("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();

        // The panels are all built under GameLevel in this order and are looked up by name, for
        // example by the blank panels' HidePanel(name).
        BuildMainUI();
        BlankPanel("Sofa");
        BlankPanel("Window");
        BuildKitchen();
        BuildHall();
        BuildSchoolRoom();
        BuildBedRoom();
    }

    /// <summary>Finds an object by names from a root joined by '/'; NAME#N is the N-th child of that name.</summary>
    public static GameObject Find(string path)
    {
        // Only the first segment is searched among roots, and each later segment only among the
        // direct children of the previous match.
        string[] parts = path.Split('/');
        Transform t = roots.Find(r => r.name == parts[0])?.transform;
        foreach (string part in parts.Skip(1))
        {
            if (t == null)
            {
                break;
            }
            // Splitting at the last '#' means "slot#1" is the second child named slot, with a
            // zero-based index. A part without '#' takes the first match.
            int hash = part.LastIndexOf('#');
            string name = hash < 0 ? part : part.Substring(0, hash);
            // A non-numeric suffix after '#' makes `int.Parse` throw a FormatException instead of
            // the "no object" error.
            int index = hash < 0 ? 0 : int.Parse(part.Substring(hash + 1));
            var matches = Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.name == name).ToList();
            // An index past the matches, or a name with no match, gives null, and the loop stops
            // at the next part.
            t = index < matches.Count ? matches[index] : null;
        }
        // Every failed lookup ends in the same ArgumentException naming the whole path.
        return t == null ? throw new ArgumentException("no object at " + path) : t.gameObject;
    }

    private static void BuildHome()
    {
        var homeGo = Go("Home", Canvas.transform);
        gameManager.home = homeGo;
        var home = homeGo.AddComponent<Home>();
        var house = Go("House", homeGo.transform);
        house.GetComponent<RectTransform>().sizeDelta = new Vector2(19.2f, 10.8f);
        var scroll = house.AddComponent<ScrollRect>();
        // In a Unity ScrollRect, a vertical normalized position of 1 is the top, so the home map
        // opens on the hall floor.
        scroll.verticalNormalizedPosition = 1f;
        house.AddComponent<GameLevelSelect>();
        var content = Go("Content", house.transform);
        content.AddComponent<ScreenFit>();
        scroll.content = content.GetComponent<RectTransform>();

        // Floors are stacked 10.8 apart, one screen each: hall 16.2, kitchen 5.4, school -5.4 and
        // bedroom -16.2, with the hall on top.
        var hall = Go("Hall", content.transform, 0, 16.2f).AddComponent<Hall>();
        var kitchen = Go("CleanUpKitchen", content.transform, 0, 5.4f).AddComponent<CleanUpKitchen>();
        var school = Go("SchoolRoom", content.transform, 0, -5.4f).AddComponent<SchoolRoom>();
        var bed = Go("BedRoom", content.transform, 0, -16.2f).AddComponent<BedRoom>();
        var floors = new Component[] { hall, kitchen, school, bed };
        // This order must match RoomKeys, because entry i of RoomKeys is wired to handler i in the
        // loop below.
        var handlers = new UnityAction[]
        {
            hall.OnClickToDv, hall.OnClickToShoes, hall.OnClickToSofa, hall.OnClickToWindow,
            kitchen.OnClickToWaterPool, kitchen.OnClickToCookBench, kitchen.OnClickToIceBox, kitchen.OnClickToTable,
            school.OnClickToBookRack, school.OnClickToBookTable, school.OnClickToBookFloor, school.OnClickToBookPhoto,
            bed.OnClickToBedGraderobe, bed.OnClickToBedsMade, bed.OnClickToMirror, bed.OnClickToFloor,
        };
        home.itemImage = new Image[16];
        home.itemMess = new Sprite[16];
        home.itemNormal = new Sprite[16];
        home.smokeParent = new Transform[4];
        home.mouseParent = new Transform[4];
        for (int i = 0; i < 16; i++)
        {
            // `i / 4` picks the floor and `i % 4` the column at x = -6 + 4·column. For i = 5,
            // "cookbench" goes to floor 1 (the kitchen) at x = -2, with OnClickToCookBench as its
            // handler.
            Image room = Img(RoomKeys[i], floors[i / 4].transform, -6 + 4 * (i % 4), 0, RoomKeys[i] + "_mess");
            Btn(room.gameObject, handlers[i]);
            home.itemImage[i] = room;
            // `itemMess` holds the very sprite each room image starts with, while `itemNormal`
            // gets a separate tidy sprite per room.
            home.itemMess[i] = room.sprite;
            home.itemNormal[i] = new Sprite(RoomKeys[i] + "_tidy");
        }
        for (int f = 0; f < 4; f++)
        {
            // Each floor has its own smoke and mouse parents, indexed like floors: 0 hall through
            // 3 bedroom.
            home.smokeParent[f] = Go("smokeParent", floors[f].transform, 0, 3).transform;
            home.mouseParent[f] = Go("mouseParent", floors[f].transform, 8, -3).transform;
        }
        // Both prefabs live under the inactive templates root and carry an Animator.
        home.smokePrefab = Img("smoke", templates, 0, 0, "smoke").gameObject;
        home.smokePrefab.AddComponent<Animator>();
        home.mousePrefab = Img("mouse", templates, 0, 0, "mouse").gameObject;
        home.mousePrefab.AddComponent<Animator>();
        Btn(Img("Refresh", homeGo.transform, 8.5f, 4.5f, "refreshButton").gameObject, home.OnClickToRefreshLevel);
        Btn(Img("Intro", homeGo.transform, -8.5f, 4.5f, "introButton").gameObject, home.OnClickToGoMainUI);
    }

    private static void BuildMainUI()
    {
        var panel = Panel("MainUI");
        var main = panel.AddComponent<MainUI>();
        var house = Go("House", panel.transform);
        main.house = house.AddComponent<ScrollRect>();
        main.house.verticalNormalizedPosition = 1f;
        main.smoke = new GameObject[4];
        main.mouse = new GameObject[4];
        main.houseNormal = new Image[4];
        main.houseMess = new Sprite[4];
        main.smokeAnimator = new Animator[4];
        main.mouseAnimtor = new Animator[4];
        for (int f = 0; f < 4; f++)
        {
            // Gives y = 16.2, 5.4, -5.4, -16.2 for f = 0 to 3, the same heights as the Home
            // floors.
            float y = (1.5f - f) * 10.8f;
            main.houseNormal[f] = Img("floor" + f, house.transform, 0, y, "houseNormal" + f);
            // The messy house sprites are only stored; each floor image starts with its normal
            // sprite.
            main.houseMess[f] = new Sprite("houseMess" + f);
            // Smoke sits 3 above each floor's centre and the mouse 3 below, both inactive until
            // shown.
            main.smoke[f] = Img("smoke" + f, house.transform, 0, y + 3, "smoke", false).gameObject;
            main.smokeAnimator[f] = main.smoke[f].AddComponent<Animator>();
            main.mouse[f] = Img("mouse" + f, house.transform, 0, y - 3, "mouse", false).gameObject;
            main.mouseAnimtor[f] = main.mouse[f].AddComponent<Animator>();
        }
        var start = Img("StartButton", panel.transform, 0, -3, "startButton");
        Btn(start.gameObject, main.SetGameStart);
        main.startBtn = start.transform;
    }

    /// <summary>A room with no script: a blank panel whose back button closes it by name.</summary>
    private static void BlankPanel(string name)
    {
        var panel = Panel(name);
        Img("bg", panel.transform, 0, 0, name + "_bg");
        // The lambda captures `name`, so each blank panel's back button hides that same panel.
        Back(panel, () => gameManager.HidePanel(name));
    }

    // ---------------------------------------------------------------- building blocks

    private static GameObject Root(string name)
    {
        // Registered for Find but given no parent, so it sits at the top level.
        var go = new GameObject(name);
        roots.Add(go);
        return go;
    }

    private static GameObject Go(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        // Passing false to SetParent keeps the local values, so the position set next is relative
        // to the parent.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    private static Image Img(string name, Transform parent, float x, float y, string sprite, bool active = true)
    {
        var image = Go(name, parent, x, y, active).AddComponent<Image>();
        // A null sprite name leaves the image with no sprite.
        image.sprite = sprite == null ? null : new Sprite(sprite);
        return image;
    }

    private static Button Btn(GameObject go, UnityAction action)
    {
        var button = go.AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    private static List<Sprite> Sprites(string prefix, int count)
    {
        // Names are the prefix plus a zero-based index: Sprites("shirt", 3) gives shirt0, shirt1,
        // shirt2.
        return Enumerable.Range(0, count).Select(i => new Sprite(prefix + i)).ToList();
    }

    private static GameObject Panel(string name)
    {
        var panel = Go(name, gameLevel);
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(19.2f, 10.8f);
        return panel;
    }

    private static void Back(GameObject panel, UnityAction action)
    {
        // Every back button sits at the panel's top-left corner, (-8.5, 4.5).
        Btn(Img("Back", panel.transform, -8.5f, 4.5f, "backButton").gameObject, action);
    }

    /// <summary>A fixed yellow frame: inactive, blinking while shown.</summary>
    private static GameObject Tip(string name, Transform parent, float x, float y)
    {
        var tip = Img(name, parent, x, y, "yellowTip", false).gameObject;
        tip.AddComponent<Yellowtips>();
        return tip;
    }

    /// <summary>
    /// A changeable yellow frame: active, each slot an Image with a disabled Yellowtips and, as its
    /// first child, the item that fills it (inactive until filled).
    /// </summary>
    private static List<T> SlotTip<T>(string name, Transform parent, float x, float y, Vector2[] slots, Func<Transform, T> filler)
    {
        // The frame group itself is active and is not returned; callers that need it find it by
        // name.
        var tip = Go(name, parent, x, y);
        var fillers = new List<T>();
        for (int i = 0; i < slots.Length; i++)
        {
            var slot = Img("slot" + i, tip.transform, slots[i].x, slots[i].y, "yellowTip");
            // The slot's image and its Yellowtips both start disabled.
            slot.enabled = false;
            slot.gameObject.AddComponent<Yellowtips>().enabled = false;
            // The filler receives the slot transform, and the results come back in slot order.
            fillers.Add(filler(slot.transform));
        }
        return fillers;
    }

    /// <summary>
    /// A draggable item: an Image with Button, SelectItem and DragObjToMakeKind. With a holder, it
    /// sits alone under it at (0, 0), as SelectItem destroys its parent once the item is placed.
    /// </summary>
    private static DragObjToMakeKind Item(string name, Transform parent, float x, float y, bool holder = true, bool active = true)
    {
        // With a holder, the `active` flag applies to the holder while the item inside stays
        // active.
        GameObject go = holder ? Go(name, Go(name + "Holder", parent, x, y, active).transform) : Go(name, parent, x, y, active);
        var image = go.AddComponent<Image>();
        go.AddComponent<Button>();
        var drag = go.AddComponent<DragObjToMakeKind>();
        // This default drop distance is overwritten by callers that need another.
        drag.allowDistance = new Vector2(1.5f, 1.2f);
        // `startPos` is the item's local position: (0, 0) inside a holder, or (x, y) without one.
        drag.startPos = go.transform.localPosition;
        var select = go.AddComponent<SelectItem>();
        select.itemImage = image;
        select.dragObj = drag;
        select.IsNeedChangeImage = true;
        // Only items built with a holder ask SelectItem to destroy their parent.
        select.isMustDestroyParent = holder;
        return drag;
    }

    /// <summary>An item template the scripts instantiate: a holder named NAME with the draggable inside.</summary>
    private static GameObject Template(string name)
    {
        // The holder is renamed to NAME, while the draggable inside keeps the name "dragItem".
        GameObject holder = Item("dragItem", templates, 0, 0).transform.parent.gameObject;
        holder.name = name;
        return holder;
    }

    /// <summary>The row along the bottom where instantiated items are laid out.</summary>
    private static GameObject ItemRow(GameObject panel, string name, float x, float spacing)
    {
        // The row sits at y = -3.5, and its HorizontalLayoutGroup spaces the instantiated items.
        var row = Go(name, panel.transform, x, -3.5f);
        row.AddComponent<HorizontalLayoutGroup>().spacing = spacing;
        return row;
    }

    private static T[] Fill<T>(int count, Func<int, T> make)
    {
        // ToArray runs `make` for 0 to count-1 at once, in order, so objects are created even when
        // the result is not used.
        return Enumerable.Range(0, count).Select(make).ToArray();
    }

    private static Vector2 V(float x, float y)
    {
        return new Vector2(x, y);
    }
}
