// The host's part: the bedroom floor's GameLevel prefabs (BedGraderobe, BedsMade, Mirror, Floor),
// built in code as the inspector would wire them (see Scene.cs).
using System.Linq;
using UnityEngine;

public static partial class Scene
{
    private static void BuildBedRoom()
    {
        BuildBedGraderobe();
        BuildBedsMade();
        BuildCleaning("Mirror", "rag", "Foam", "bubble");
        BuildCleaning("Floor", "mop", "Dirt", "spot");
    }

    /// <summary>
    /// The wardrobe: a row of two hangers for shirts and trousers, a sock rack and a pants rack
    /// (changeable frames: each hook a slot with its hung item as first child), one sock and one pair
    /// of pants hanging from the start, and ten clothes lying out.
    /// </summary>
    private static void BuildBedGraderobe()
    {
        var panel = Panel("BedGraderobe");
        var robe = panel.AddComponent<BedGraderobe>();
        robe.clothSpritesLstUnselect = Sprites("shirt", 3);
        robe.clothSpritesLstSelect = Sprites("shirtHeld", 3);
        robe.clothRightPutSpritesLst = Sprites("shirtHung", 3);
        robe.pantsSpritesLstUnselect = Sprites("trousers", 3);
        robe.pantsSpriteLstSelect = Sprites("trousersHeld", 3);
        robe.pantsRightPutSpritesLst = Sprites("trousersHung", 3);
        robe.socketSpriteLstUnselect = Sprites("sock", 3);
        robe.socketSpriteLstSelect = Sprites("sockHeld", 3);
        robe.socketRightPutSpriteLst = Sprites("sockHung", 3);
        robe.pangciSpriteLstUnselect = Sprites("pants", 3);
        robe.pangciSpriteLstSelect = Sprites("pantsHeld", 3);
        robe.pangciRightPutSpriteLst = Sprites("pantsHung", 3);

        robe.clothHanger = new Sprite("hanger");
        robe.clothAtRightPosParent = Go("HangerRow", panel.transform);
        robe.clothAtRightPos = Fill(2, i => Img("hanger" + i, robe.clothAtRightPosParent.transform, i * 2 - 4, 2, "hanger").gameObject).ToList();
        var rowTip = Tip("rowTip", panel.transform, -3, 2);
        var hook = new[] { V(-0.6f, 0), V(0.6f, 0) };
        robe.socketAtRightPos = SlotTip("sockTip", panel.transform, 2, 2, hook, s => Img("sock", s, 0, 0, null, false).gameObject);
        robe.pangciAtRightPos = SlotTip("pantsTip", panel.transform, 5.5f, 2, hook, s => Img("pants", s, 0, 0, null, false).gameObject);
        robe.yellowTips = new[] { rowTip, panel.transform.FindChild("sockTip").gameObject, panel.transform.FindChild("pantsTip").gameObject };
        robe.allowDistance = new[] { V(2f, 1.2f), V(1.2f, 1f) };
        robe.staticCloth = new[] { Img("staticSock", panel.transform, 2, 3.5f, null), Img("staticPants", panel.transform, 5.5f, 3.5f, null) };
        robe.root = Go("DragRoot", panel.transform).transform;
        var clothes = Go("Clothes", panel.transform, -8, -3).transform;
        robe.clothLst = Fill(10, i => Item("cloth", clothes, i * 1.7f, i % 2 * 0.8f).gameObject).ToList();
        Back(panel, robe.OnClickToGoBack);
    }

    /// <summary>
    /// The bed (its quilt steps to the made bed on clicks), the monkey and the pillow with their
    /// places, three shirts on the table, two things at the bedside, and the basket.
    /// </summary>
    private static void BuildBedsMade()
    {
        var panel = Panel("BedsMade");
        var made = panel.AddComponent<BedsMade>();
        made.bed = Img("Bed", panel.transform, 0, 0, "bedMessy");
        var quilt = made.bed.gameObject.AddComponent<ChangeSpriteByClick>();
        quilt.image = made.bed;
        quilt.itemSprites = new[] { made.bed.sprite, new Sprite("bedHalf"), new Sprite("bedMade") };
        made.bedSprite = quilt.itemSprites[2];
        Btn(made.bed.gameObject, quilt.OnClickToChangeSprite);

        made.root = Go("DragRoot", panel.transform).transform;
        made.yellowTips = Tip("basketTip", panel.transform, 7, -3);
        made.allowDistance = V(1.5f, 1.5f);
        DragObjToMakeKind Toy(string name, ObjKind kind, float x, GameObject place)
        {
            var toy = Item(name, panel.transform, x, -1);
            var info = toy.gameObject.AddComponent<ItemInfo>();
            info.kind = kind;
            info.spriteInBlock = new Sprite(name);
            info.spriteInIceBox = new Sprite(name + "Held");
            toy.kind = kind;
            toy.yellowTips = place;
            toy.root = made.root;
            return toy;
        }
        made.monkeyAtRightPos = Img("monkeyPlace", panel.transform, -1, 1.5f, "monkeyOnBed", false).gameObject;
        made.pillowAtRightPos = Img("pillowPlace", panel.transform, 1, 1.5f, "pillowOnBed", false).gameObject;
        made.monkey = Toy("monkey", ObjKind.猴子, -7, made.monkeyAtRightPos).gameObject;
        made.pillow = Toy("pillow", ObjKind.枕头, -5, made.pillowAtRightPos).gameObject;

        var desk = Go("Table", panel.transform, -7, -3.5f).transform;
        made.cloth = Fill(3, i => Item("shirt", desk, i * 1.5f, 0).gameObject);
        foreach (GameObject shirt in made.cloth) shirt.SetActive(false);
        made.clothSpritesUnSelect = Sprites("tableShirt", 4);
        made.clothSpritesSelect = Sprites("tableShirtHeld", 4);
        made.clothOnBedsideLeft = Item("bedsideLeft", panel.transform, -3, -3.5f).gameObject;
        made.clothOnBedsideLeftUnSelectSprite = Sprites("darkCloth", 2).ToArray();
        made.clothOnBedsideLeftSelectSprite = Sprites("darkClothHeld", 2).ToArray();
        made.clothOnBedsideRight = Item("bedsideRight", panel.transform, 3, -3.5f).gameObject;
        made.clothOnBedsideRUnselectSprite = Sprites("lightCloth", 2).ToArray();
        made.clothOnBedsideRSelectSprite = Sprites("lightClothHeld", 2).ToArray();
        Back(panel, made.OnClickToGoBack);
    }

    /// <summary>
    /// Mirror and Floor: a cleaner (DragObj and RagCleanBubble; the mop also pulses with
    /// FloorCleaner and its Animator) and the dirt it wipes away, a row of spots across the middle.
    /// </summary>
    private static void BuildCleaning(string name, string cleaner, string dirt, string spot)
    {
        var panel = Panel(name);
        var spots = Go(dirt, panel.transform, -4, 0).transform;
        Fill(9, i => Img(spot + i, spots, i, i % 3 * 0.5f, spot));
        var tool = Img(cleaner, panel.transform, 6, -3, cleaner).gameObject;
        tool.AddComponent<DragObj>();
        if (name == "Floor")
        {
            tool.AddComponent<FloorCleaner>().cleanerAnimtor = tool.AddComponent<Animator>();
            Back(panel, panel.AddComponent<Floor>().OnClickToGoBack);
        }
        else
        {
            Back(panel, panel.AddComponent<Mirror>().OnClickToGoBack);
        }
        var rag = tool.AddComponent<RagCleanBubble>();
        rag.cleanDistance = 0.8f;
        rag.bubbleParent = spots.gameObject;
    }
}
