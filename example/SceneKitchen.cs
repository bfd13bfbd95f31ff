// The host's part: the kitchen floor's GameLevel prefabs (Pool, CupBoard, CookBench, IceBox, Desk),
// built in code as the inspector would wire them (see Scene.cs).
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// Builds the kitchen panels in this order under GameLevel.
    /// </summary>
    private static void BuildKitchen()
    {
        BuildPool();
        BuildCupBoard();
        BuildCookBench();
        BuildIceBox();
        BuildDesk();
    }

    /// <summary>
    /// The sink at (0, 0): the bowl slides in from the left ("before"), the rag rests at the right,
    /// the hand comes down from the top right to take the washed bowl ("go").
    /// </summary>
    private static void BuildPool()
    {
        var panel = Panel("Pool");
        var pool = panel.AddComponent<Pool>();
        Img("sink", panel.transform, 0, 0, "sink");
        // The water image is shown from the start, but its Yellowtips starts disabled.
        pool.waterInPool = Img("waterInPool", panel.transform, 0, 0, "waterInPool").gameObject.AddComponent<Yellowtips>();
        pool.waterInPool.enabled = false;
        // The water line and both flows start inactive, each with its own Animator.
        pool.waterLine = Img("waterLine", panel.transform, 0, -0.5f, "waterLine", false).gameObject.AddComponent<Animator>();
        pool.waterFlow = Img("waterFlow", panel.transform, -0.3f, 2.5f, "waterFlow", false).gameObject.AddComponent<Animator>();
        pool.waterFlow2 = Img("waterFlow2", panel.transform, 0.3f, 2.5f, "waterFlow2", false).gameObject.AddComponent<Animator>();
        pool.tag = Img("tag", panel.transform, 4, 3.5f, "tagOff");
        // `tagOff` is the same sprite instance the tag image starts with, and `tagOn` is a
        // separate one.
        pool.tagOff = pool.tag.sprite;
        pool.tagOn = new Sprite("tagOn");

        pool.neededWashStartPos = new Vector3(-14, 0, 0);
        // The bowl starts at x = -14, beyond the half width of 9.6, the same as
        // `neededWashStartPos`. The "before" tween brings it to the sink centre and then calls
        // CanWash.
        pool.neededWashImage = Img("bowl", panel.transform, -14, 0, "bowl0");
        pool.objneededWash = pool.neededWashImage.gameObject;
        pool.neededWashSprite = Sprites("bowl", 4).ToArray();
        pool.neededWashAnim = pool.objneededWash.AddComponent<DOTweenAnimation>();
        pool.neededWashAnim.id = "before";
        pool.neededWashAnim.endValueV3 = new Vector3(0, 0, 0);
        pool.neededWashAnim.onComplete.AddListener(pool.CanWash);
        // The dirt is a child of the bowl, so it moves with the bowl and starts as dirt0 of dirt0
        // to dirt2.
        pool.dirtyImage = Img("dirt", pool.objneededWash.transform, 0, 0, "dirt0");
        pool.objdirty = pool.dirtyImage.gameObject;
        pool.dirtySprites = Sprites("dirt", 3).ToArray();

        pool.bubble = Go("Foam", panel.transform).AddComponent<CreateBubble>();
        // The bubble template lives under the inactive templates root. Its "pop" tween lasts 0.5
        // seconds and ends at (0, 3, 0).
        var bubble = Img("bubble", templates, 0, 0, "bubble0").gameObject;
        var pop = bubble.AddComponent<DOTweenAnimation>();
        pop.id = "pop";
        pop.duration = 0.5f;
        pop.endValueV3 = new Vector3(0, 3, 0);
        pool.bubble.bubblePrefab = bubble;
        pool.bubble.BubbleSprites = Sprites("bubble", 3).ToArray();

        pool.handStartPositon = new Vector3(8, 6, 0);
        // The hand is built at its recorded start (8, 6). The "go" tween ends at (0, 0.5), and
        // completing it calls ResetObjNeededWashAndHand.
        pool.hand = Img("hand", panel.transform, 8, 6, "hand").gameObject;
        pool.handAnim = pool.hand.AddComponent<DOTweenAnimation>();
        pool.handAnim.id = "go";
        pool.handAnim.endValueV3 = new Vector3(0, 0.5f, 0);
        pool.handAnim.onComplete.AddListener(pool.ResetObjNeededWashAndHand);

        pool.ragStartPos = new Vector3(6, -3, 0);
        pool.rag = Img("rag", panel.transform, 3, -4, "rag").gameObject;
        // The rag is dragged through a DragObj and has no yellow frame.
        pool.dragRag = pool.rag.AddComponent<DragObj>();
        Back(panel, pool.OnClickToGoBack);
    }

    /// <summary>
    /// Shelves of plates, bowls, spoons and cups, each with its yellow frame; the draggables are
    /// made from the item template in a row at the bottom.
    /// </summary>
    private static void BuildCupBoard()
    {
        var panel = Panel("CupBoard");
        var board = panel.AddComponent<CupBoard>();
        var shelves = Go("Shelves", panel.transform).transform;
        // Each shelf row holds inactive slots 0.5 apart starting at -1: five slots span -1 to 1.
        // With `fore`, each slot also gets an active child image named "fore".
        List<GameObject> Row(string name, float x, int count, bool fore)
        {
            var row = Go(name, shelves, x, 2);
            return Fill(count, i =>
            {
                var slot = Img(name + i, row.transform, 0.5f * i - 1, 0, null, false).gameObject;
                if (fore)
                {
                    Img("fore", slot.transform, 0, -0.2f, null);
                }
                return slot;
            }).ToList();
        }
        // Only the bowls get "fore" children. Cups have four slots while the others have five.
        board.plateLst = Row("plate", -6, 5, false);
        board.bowlLst = Row("bowl", -2, 5, true);
        board.spoonLst = Row("spoon", 2, 5, false);
        board.cupLst = Row("cup", 6, 4, false);
        board.plateSpriteLstInBoard = Sprites("plateInBoard", 5);
        board.plateSpriteLstInBlock = Sprites("plateInBlock", 5);
        board.plateSpriteLstSelect = Sprites("plateSelect", 5);
        board.bowlSpriteLstInBoard = Sprites("bowlInBoard", 5);
        board.bowlForwardSpriteLst = Sprites("bowlForward", 5);
        board.bowlSpriteLstInBlock = Sprites("bowlInBlock", 5);
        board.bowlSpriteLstSelect = Sprites("bowlSelect", 5);
        board.spoonSpriteLstInBoard = Sprites("spoonInBoard", 5);
        board.spoonSpriteLstInBlock = Sprites("spoonInBlock", 5);
        board.spoonSpriteLstSelect = Sprites("spoonSelect", 5);
        // The cups have a single sprite in each list, unlike the five of the other kinds.
        board.cupSpriteLstInBlock = Sprites("cupInBlock", 1);
        board.cupSppriteLstSelect = Sprites("cupSelect", 1);

        var tips = Go("Tips", panel.transform).transform;
        // Frames and drop distances share the index order plate, bowl, spoon, cup.
        board.yellowTips = new[] { Tip("plateTip", tips, -6, 2), Tip("bowlTip", tips, -2, 2), Tip("spoonTip", tips, 2, 2), Tip("cupTip", tips, 6, 2) };
        board.allowDistance = Fill(4, i => V(1.5f, 1.2f));
        // The script receives the holder from the template, with the draggable named "dragItem"
        // inside it.
        board.item = Template("item");
        board.itemParent = ItemRow(panel, "Items", -8.5f, 1.2f);
        board.root = Go("DragRoot", panel.transform).transform;
        Back(panel, board.OnClickToGoBack);
    }

    /// <summary>
    /// A shelf of bottle spots (two shown from the start), a rack of utensil hooks, and two lids that
    /// slide in from the right, one after the other.
    /// </summary>
    private static void BuildCookBench()
    {
        var panel = Panel("CookBench");
        var bench = panel.AddComponent<CookBench>();
        var shelf = Go("Shelf", panel.transform, -4, 2.5f).transform;
        bench.objCollectPing = Fill(4, i => Img("spot" + i, shelf, i - 1.5f, 0, null, false)).ToList();
        // These two bottles are active from the start, at shelf x = -3 and 2, with no sprite.
        bench.objAlreadyHaveImage = Fill(2, i => Img("have" + i, shelf, i * 5 - 3, 0, null)).ToList();
        // Sprites type1_0 to type1_7. The utensils below start at type2_1, because Range(1, 6)
        // gives 1 to 6.
        bench.pingSprites = Sprites("type1_", 8);
        var rack = Go("Rack", panel.transform, 4, 2.5f).transform;
        bench.objCollectChan = Fill(5, i => Img("hook" + i, rack, i - 2, 0, null, false)).ToList();
        bench.chanSprites = Enumerable.Range(1, 6).Select(i => new Sprite("type2_" + i)).ToList();
        bench.guoshaoSprite = new Sprite("guoshao");

        var tips = Go("Tips", panel.transform).transform;
        // Frames and distances share the index order shelf, rack, lid 1, lid 2. The two lids'
        // frames sit over the pot lids at (±3, -1).
        bench.yellowTips = new[] { Tip("shelfTip", tips, -4, 2.5f), Tip("rackTip", tips, 4, 2.5f), Tip("lid1Tip", tips, -3, -1), Tip("lid2Tip", tips, 3, -1) };
        bench.allowDistance = new[] { V(2.5f, 1.2f), V(3f, 1.2f), V(1.5f, 1.2f), V(1.5f, 1.2f) };
        bench.objCollectGuoGai = new[] { Img("pot1", panel.transform, -3, -1, "pot1Lid", false).gameObject, Img("pot2", panel.transform, 3, -1, "pot2Lid", false).gameObject };
        bench.root = Go("DragRoot", panel.transform).transform;

        var things = Go("Things", panel.transform, 0, -4).transform;
        // Unlike Item, these draggables have no Button, SelectItem or holder. Their `startPos` is
        // their local position in the Things row.
        DragObjToMakeKind Thing(string name, float x, ObjKind kind)
        {
            var image = Img(name, things, x, 0, null);
            var drag = image.gameObject.AddComponent<DragObjToMakeKind>();
            drag.kind = kind;
            drag.startPos = image.transform.localPosition;
            drag.isNeededYellowTips = true;
            drag.root = bench.root;
            return drag;
        }
        // The four bottles lie at x = -7 to -4 in the row, and the three utensils at x = -2 to 0.
        bench.pingNeedCleanImage = Fill(4, i => Thing("bottle" + i, i - 7, ObjKind.瓶类).GetComponent<Image>());
        bench.chanNeedCleanImage = Fill(3, i => Thing("utensil" + i, i - 2, ObjKind.锅铲类).GetComponent<Image>());
        bench.GuoGaiAnim = Fill(2, i =>
        {
            // Both lids are built at x = 14, off the right edge, with start (6, 0). Each slide
            // tween ends at that start, so the lids come in from the right.
            var lid = Thing("lid" + (i + 1), 14, i == 0 ? ObjKind.锅盖1 : ObjKind.锅盖2);
            lid.GetComponent<Image>().sprite = new Sprite("lid" + (i + 1));
            lid.startPos = new Vector3(6, 0, 0);
            var slide = lid.gameObject.AddComponent<DOTweenAnimation>();
            slide.endValueV3 = lid.startPos;
            return slide;
        });
        Back(panel, bench.OnClickToGoBack);
    }

    /// <summary>
    /// The fridge's stored slots, each carrying its ItemInfo; carrot, broccoli, meat, sausage and
    /// fish have one slot each, eggs three, milk and chili sauce two.
    /// </summary>
    private static void BuildIceBox()
    {
        var panel = Panel("IceBox");
        var box = panel.AddComponent<IceBox>();
        // `kinds` and `slotCounts` are parallel. `objCollect` ends with 5 + 3 + 2 + 2 = 12 slots,
        // grouped in this kind order.
        var kinds = new[] { ObjKind.萝卜, ObjKind.花菜, ObjKind.肉, ObjKind.烤肠, ObjKind.鱼, ObjKind.鸡蛋, ObjKind.牛奶, ObjKind.辣椒酱 };
        var slotCounts = new[] { 1, 1, 1, 1, 1, 3, 2, 2 };
        var stored = Go("Stored", panel.transform).transform;
        var tips = Go("Tips", panel.transform).transform;
        box.objCollect = new List<GameObject>();
        box.yellowTips = new GameObject[8];
        for (int k = 0; k < kinds.Length; k++)
        {
            // Kinds are 2 apart from x = -7 (k = 0) to 7 (k = 7). A kind's slots stack downward at
            // y = 3, 2, 1.
            float x = -7 + 2 * k;
            // Object names come from the enum value's text, such as the kind followed by "Tip" or
            // by "_0".
            box.yellowTips[k] = Tip(kinds[k] + "Tip", tips, x, 2);
            for (int s = 0; s < slotCounts[k]; s++)
            {
                var slot = Img(kinds[k] + "_" + s, stored, x, 3 - s, "stored" + kinds[k], false).gameObject;
                var info = slot.AddComponent<ItemInfo>();
                info.kind = kinds[k];
                info.spriteInBlock = new Sprite("block" + kinds[k]);
                info.spriteInIceBox = new Sprite("select" + kinds[k]);
                box.objCollect.Add(slot);
            }
        }
        // The three multi-slot kinds, at indices 5 to 7, get a drop area 2.5 tall to cover their
        // stacked slots; the others get 1.2.
        box.allowDistance = Fill(8, i => i < 5 ? V(1f, 1.2f) : V(1f, 2.5f));
        box.item = Template("food");
        box.itemParent = ItemRow(panel, "Items", -8, 1.4f);
        box.root = Go("DragRoot", panel.transform).transform;
        Back(panel, box.OnClickToGoBack);
    }

    /// <summary>
    /// The table: four plates, and four hidden holders from which bowls and cups appear; the block
    /// slides in at the start and out at the end, then the eraser comes in from the right.
    /// </summary>
    private static void BuildDesk()
    {
        var panel = Panel("Desk");
        var desk = panel.AddComponent<Desk>();
        var table = Go("Table", panel.transform).transform;
        desk.root = Go("DragRoot", panel.transform).transform;
        // Plates sit at x = -7, -5.5, -4, -2.5 on the table, each in its own holder.
        desk.plateLst = Fill(4, i => Item("plate" + i, table, i * 1.5f - 7, -3).gameObject).ToList();
        desk.plateSpriteLstUnSelect = Sprites("plate", 4);
        desk.plateSpriteLstSelect = Sprites("plateSelect", 4);
        // Passing false makes these four holders inactive, while the dish inside each stays
        // active.
        desk.bowlAndCupLst = Fill(4, i => Item("dish" + i, table, i * 1.5f + 2, -3, true, false).gameObject).ToList();
        // Index 0 is the cup and indices 1 to 3 are bowl0 to bowl2.
        desk.bowlAndCupSpriteLst = new[] { new Sprite("cup") }.Concat(Sprites("bowl", 3)).ToList();
        desk.bowlForwardSpriteLst = Sprites("bowlForward", 3);

        // The block starts at y = 12, above the 10.8-high screen, and plays its tween to (0, 1)
        // without being started.
        var block = Go("Block", panel.transform, 0, 12);
        desk.blockAnim = block.AddComponent<DOTweenAnimation>();
        desk.blockAnim.endValueV3 = new Vector3(0, 1, 0);
        desk.blockAnim.autoPlay = true;
        // The finished markers start inactive: plates at x = -5 to -3, bowls at -1 to 0, cups at 3
        // to 4.
        desk.plateComplete = Fill(3, i => Img("plateDone" + i, block.transform, i - 5, 0, null, false).gameObject);
        desk.bowlComplete = Fill(2, i => Img("bowlDone" + i, block.transform, i - 1, 0, null, false).gameObject);
        desk.cupComplete = Fill(2, i => Img("cupDone" + i, block.transform, i + 3, 0, "cup", false).gameObject);
        desk.bowlForward = Img("bowlForward", block.transform, -0.5f, -0.3f, null);

        var tips = Go("Tips", block.transform).transform;
        // The frames are children of the block, so they move with it.
        desk.yellowTips = new[] { Tip("plateTip", tips, -4, 0), Tip("bowlTip", tips, -0.5f, 0), Tip("cupTip", tips, 3.5f, 0) };
        desk.allowDistance = Fill(3, i => V(1.5f, 1.2f));
        // The eraser starts at x = 14, past the right edge.
        desk.erase = Img("eraser", panel.transform, 14, -1, "eraser").gameObject;
        Back(panel, desk.OnClickToGoBack);
    }
}
