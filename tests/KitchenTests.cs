/*
 * Plays each CleanUpKitchen panel to its end and checks the placement rules behind it: where a
 * dropped item lands, which sprite the landing place takes, and the sounds and timed moves between
 * drops. Most rooms open through OpenRoom from the home map. The cupboard tests instead launch and
 * call GameManager.Instance.ShowPanel directly, then let two frames pass before reading the panel.
 * Draggables collects the draggable under each child of a container, and DropOnTip drops it on its
 * tip. The pool test drives the rag by hand with BeginDrag, DragTo and EndDrag to scrub five bowls
 * in turn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The kitchen's rooms, each played to its end through the start's scene.</summary>
public class KitchenTests : TestWorld
{
    /// <summary>
    /// Returns one entry per child of parent, in child order. Each entry is the first
    /// DragObjToMakeKind on that child or below it, and may be null if the child has none.
    /// </summary>
    private static List<DragObjToMakeKind> Draggables(GameObject parent)
    {
        return Enumerable.Range(0, parent.transform.childCount)
            .Select(i => parent.transform.GetChild(i).GetComponentInChildren<DragObjToMakeKind>()).ToList();
    }

    [Fact]
    public void PoolWashesFiveBowlsThenOpensTheCupboard()
    {
        var pool = OpenRoom("CleanUpKitchen", "pool", "Pool");
        var rag = Find("Canvas/Pool(Clone)/rag");
        var bowl = Find("Canvas/Pool(Clone)/bowl");
        // At 1.9 seconds the rag has arrived at (6, -3, 0) but the bowl has not, and a drag now
        // leaves the rag where it is. Only at 3.1 seconds is the bowl in place at the origin.
        Player.Wait(1.9f);
        Assert.Equal(new Vector3(6, -3, 0), rag.transform.localPosition);
        Player.Drag(rag, new Vector2(0, 0));
        Assert.Equal(new Vector3(6, -3, 0), rag.transform.localPosition);
        Player.Wait(1.2f);
        Assert.Equal(new Vector3(0, 0, 0), bowl.transform.localPosition);

        for (int round = 1; round <= 5; round++)
        {
            // The 41 points alternate between x -0.6 and 0.6, giving 40 strokes back and forth
            // across the bowl. This matches the at least 40 foam children expected while the rag
            // is still held.
            var scrub = Enumerable.Range(0, 41).Select(i => new Vector2(i % 2 == 0 ? -0.6f : 0.6f, 0)).ToArray();
            Player.BeginDrag(rag, scrub[0]);
            foreach (Vector2 point in scrub) Player.DragTo(point);
            Assert.True(Find("Canvas/Pool(Clone)/Foam").transform.childCount >= 40);
            Assert.False(Find("Canvas/Pool(Clone)/waterFlow").activeSelf);
            // Water starts flowing only on release; while the rag is dragged, waterFlow stays off.
            Player.EndDrag();
            Assert.True(Find("Canvas/Pool(Clone)/waterFlow").activeSelf);
            Assert.Equal("tagOn", Find("Canvas/Pool(Clone)/tag").GetComponent<Image>().sprite.name);
            Player.Wait(0.5f);
            Assert.True(Find("Canvas/Pool(Clone)/waterLine").activeSelf);
            Assert.True(Find("Canvas/Pool(Clone)/waterInPool").GetComponent<Yellowtips>().enabled);
            // About 3.8 seconds after release the dirt is fully transparent, the foam is cleared
            // and the tap is off again.
            Player.Wait(3.3f);
            Assert.Equal(0f, Find("Canvas/Pool(Clone)/bowl/dirt").GetComponent<Image>().color.a);
            Assert.Equal(0, Find("Canvas/Pool(Clone)/Foam").transform.childCount);
            Assert.False(Find("Canvas/Pool(Clone)/waterFlow").activeSelf);
            Player.Wait(0.9f);
            // After the fifth bowl the loop stops before the next-bowl checks. By then the pool
            // panel has closed and the cupboard is open, as the checks after the loop confirm.
            if (round == 5)
            {
                break;
            }
            Assert.False(Find("Canvas/Pool(Clone)/waterLine").activeSelf);
            // Between rounds the clean bowl sits off to the left at x -14. 2.1 seconds later a
            // dirty one (dirt alpha 1) is back at the origin.
            Assert.Equal(new Vector3(-14, 0, 0), bowl.transform.localPosition);
            Player.Wait(2.1f);
            Assert.Equal(new Vector3(0, 0, 0), bowl.transform.localPosition);
            Assert.Equal(1f, Find("Canvas/Pool(Clone)/bowl/dirt").GetComponent<Image>().color.a);
        }
        // OpenRoom returned the Pool panel object, and a UnityEngine.Object converts to false once
        // it is destroyed. This line therefore checks that the pool panel is gone.
        Assert.False(pool);
        Assert.True(Find("Canvas/CupBoard(Clone)").activeSelf);
        // Over the five rounds Savewater plays once, while tapoff plays once per round.
        Assert.Single(Sounds().FindAll(s => s == "cook/Savewater"));
        Assert.Equal(5, Sounds().FindAll(s => s == "cook/tapoff").Count);
        Assert.Contains("cook/bubble", Sounds());
    }

    [Fact]
    public void CupBoardFillsEachKindsFrontPlaceUntilAllAreFilled()
    {
        Launch();
        GameManager.Instance.ShowPanel("CupBoard");
        Player.Frame();
        Player.Frame();
        // Filled counts a row's active places. The next drop into a row is expected to activate
        // the child at index Filled, so places fill from front to back.
        var rows = new[] { "plate", "bowl", "spoon", "cup" }.ToDictionary(r => r, r => Find("Canvas/CupBoard(Clone)/Shelves/" + r).transform);
        int Filled(string row) => Enumerable.Range(0, rows[row].childCount).Count(i => rows[row].GetChild(i).gameObject.activeSelf);
        Assert.All(rows.Keys, r => Assert.InRange(Filled(r), 1, 3));
        var items = Draggables(Find("Canvas/CupBoard(Clone)/Items"));
        // There are 19 places in all. For example, with rows prefilled 2, 1, 3 and 1, there are 12
        // loose items, one for each empty place.
        Assert.Equal(19 - rows.Keys.Sum(Filled), items.Count);

        foreach (var drag in items)
        {
            // Any kind other than 碟子, 碗类 or 勺子 is treated as belonging to the cup row.
            string row = drag.kind == ObjKind.碟子 ? "plate" : drag.kind == ObjKind.碗类 ? "bowl" : drag.kind == ObjKind.勺子 ? "spoon" : "cup";
            int before = Filled(row);
            var select = drag.GetComponent<SelectItem>();
            Assert.False(ShowWord.instance.word.activeSelf);
            DropOnTip(drag);
            Assert.Equal(before + 1, Filled(row));
            var placed = rows[row].GetChild(before);
            Assert.True(placed.gameObject.activeSelf);
            // Cup places get no sprite check. Bowl places also put SpriteInRightPosForward on
            // their fore child.
            if (row != "cup") Assert.Equal(select.SpriteInRightPos, placed.GetComponent<Image>().sprite);
            if (row == "bowl") Assert.Equal(select.SpriteInRightPosForward, placed.FindChild("fore").GetComponent<Image>().sprite);
        }
        Assert.Equal(0, Find("Canvas/CupBoard(Clone)/Items").transform.childCount);
        // Finishing the cupboard sets the pool key, the room whose panel opened the cupboard in
        // the pool test.
        AssertFinished("pool");
    }

    [Fact]
    public void AMissedDropGoesBackWithItsBackSoundAndRestingSprite()
    {
        Launch();
        GameManager.Instance.ShowPanel("CupBoard");
        Player.Frame();
        Player.Frame();
        var plate = Draggables(Find("Canvas/CupBoard(Clone)/Items")).First(d => d.kind == ObjKind.碟子);
        var select = plate.GetComponent<SelectItem>();
        var tip = Find("Canvas/CupBoard(Clone)/Tips/plateTip");
        Vector3 start = plate.transform.position;

        Player.BeginDrag(plate.gameObject, start);
        // (0, -1) is away from the plate tip, so releasing there is a miss. During the drag the
        // plate is lifted into DragRoot and shows SpriteInIceBox.
        Player.DragTo(new Vector2(0, -1));
        Assert.True(tip.activeSelf);
        Assert.Equal(select.SpriteInIceBox, plate.GetComponent<Image>().sprite);
        Assert.Equal("DragRoot", plate.transform.parent.name);
        Player.EndDrag();
        Assert.False(tip.activeSelf);
        // startedClips[^1] is the most recently started clip on the main source, here the plate's
        // back sound.
        Assert.Equal("snd/cook/plateback", MusicManager.instance.audio.startedClips[^1].name);
        Player.Wait(0.5f);
        // Half a second after the miss the plate is back at its start and has switched to
        // SpriteInBlock.
        Assert.Equal(start, plate.transform.position);
        Assert.Equal(select.SpriteInBlock, plate.GetComponent<Image>().sprite);
        Assert.True(plate.gameObject.activeSelf);
    }

    [Fact]
    public void CookBenchFillsShelfAndRackThenTakesBothLids()
    {
        var bench = OpenRoom("CleanUpKitchen", "cookbench", "CookBench");
        Player.Frame();
        var spots = Find("Canvas/CookBench(Clone)/Shelf").transform;
        var hooks = Find("Canvas/CookBench(Clone)/Rack").transform;
        // Two hooks on the rack start occupied, and the three utensils fill the rest.
        Assert.Equal(2, Enumerable.Range(0, hooks.childCount).Count(i => hooks.GetChild(i).gameObject.activeSelf));
        var things = Find("Canvas/CookBench(Clone)/Things").transform;
        var guoshao = bench.GetComponent<CookBench>().guoshaoSprite;

        for (int i = 0; i < 4; i++)
        {
            var bottle = things.FindChild("bottle" + i);
            Sprite sprite = bottle.GetComponent<Image>().sprite;
            // Bottles fill the shelf in reverse order: bottle0 goes to spot 3 and bottle3 to spot
            // 0.
            Player.Drag(bottle.gameObject, spots.GetChild(3 - i).position);
            Assert.True(spots.GetChild(3 - i).gameObject.activeSelf);
            Assert.Equal(sprite, spots.GetChild(3 - i).GetComponent<Image>().sprite);
        }
        for (int i = 0; i < 3; i++)
        {
            var utensil = things.FindChild("utensil" + i).GetComponent<DragObjToMakeKind>();
            Sprite sprite = utensil.GetComponent<Image>().sprite;
            // A utensil's kind follows its sprite: type2_3 is 锅勺, type2_4 is 打蛋器, and anything
            // else is 锅铲类.
            var expected = sprite.name == "type2_3" ? ObjKind.锅勺 : sprite.name == "type2_4" ? ObjKind.打蛋器 : ObjKind.锅铲类;
            Assert.Equal(expected, utensil.kind);
            var hook = Enumerable.Range(0, hooks.childCount).Select(hooks.GetChild).First(h => !h.gameObject.activeSelf);
            Player.Drag(utensil.gameObject, hook.position);
            Assert.True(hook.gameObject.activeSelf);
            // A type2_6 utensil hangs as the bench's guoshaoSprite rather than as its own sprite.
            Assert.Equal(sprite.name == "type2_6" ? guoshao : sprite, hook.GetComponent<Image>().sprite);
        }

        var lid1 = things.FindChild("lid1").GetComponent<DragObjToMakeKind>();
        var lid2 = things.FindChild("lid2").GetComponent<DragObjToMakeKind>();
        Player.Wait(1.1f);
        // 1.1 seconds after the last utensil is hung, lid2 has moved away from its startPos while
        // lid1 is still at its start.
        Assert.Equal(lid1.startPos, lid1.transform.localPosition);
        Assert.NotEqual(lid2.startPos, lid2.transform.localPosition);
        DropOnTip(lid1);
        // Dropping lid1 shows pot1. The word tip must be hidden again 1.1 seconds later, before
        // lid2 is dropped.
        Assert.True(Find("Canvas/CookBench(Clone)/pot1").activeSelf);
        Player.Wait(1.1f);
        Assert.False(ShowWord.instance.word.activeSelf);
        DropOnTip(lid2);
        AssertFinished("cookbench");
    }

    [Fact]
    public void IceBoxStoresEveryFoodInItsSlot()
    {
        OpenRoom("CleanUpKitchen", "iceBox", "IceBox");
        Player.Frame();
        var stored = Find("Canvas/IceBox(Clone)/Stored").transform;
        var slots = Enumerable.Range(0, stored.childCount).Select(stored.GetChild).ToList();
        // Two of the stored slots start filled, and ten foods remain to be placed.
        Assert.Equal(2, slots.Count(s => s.gameObject.activeSelf));
        var items = Draggables(Find("Canvas/IceBox(Clone)/Items"));
        Assert.Equal(10, items.Count);

        foreach (var drag in items)
        {
            // Aim at the lowest empty slot of the kind: the drop must fill the nearest one.
            var slot = slots.Last(s => !s.gameObject.activeSelf && s.GetComponent<ItemInfo>().kind == drag.kind);
            Player.Drag(drag.gameObject, slot.position);
            Assert.True(slot.gameObject.activeSelf);
        }
        AssertFinished("iceBox");
    }

    [Fact]
    public void DeskTakesEveryDishThenClearsAndBringsTheEraser()
    {
        OpenRoom("CleanUpKitchen", "desk", "Desk");
        // Dishes are read after 1.2 seconds, and only the active holders on Table count.
        Player.Wait(1.2f);
        var table = Find("Canvas/Desk(Clone)/Table").transform;
        var dishes = Enumerable.Range(0, table.childCount).Select(table.GetChild)
            .Where(h => h.gameObject.activeSelf).Select(h => h.GetComponentInChildren<DragObjToMakeKind>()).ToList();
        // The table deals 2 to 3 plates, 1 to 2 bowls and 1 to 2 cups, matching the three
        // plateDone and two cupDone places in Block.
        Assert.InRange(dishes.Count(d => d.kind == ObjKind.碟子), 2, 3);
        Assert.InRange(dishes.Count(d => d.kind == ObjKind.碗类), 1, 2);
        Assert.InRange(dishes.Count(d => d.kind == ObjKind.杯子), 1, 2);
        var block = Find("Canvas/Desk(Clone)/Block");
        Assert.Equal(new Vector3(0, 1, 0), block.transform.localPosition);

        int bowls = 0;
        foreach (var drag in dishes)
        {
            var select = drag.GetComponent<SelectItem>();
            DropOnTip(drag);
            if (drag.kind == ObjKind.碗类)
            {
                var done = Find("Canvas/Desk(Clone)/Block/bowlDone" + bowls);
                Assert.True(done.activeSelf);
                Assert.Equal(select.SpriteInBlock, done.GetComponent<Image>().sprite);
                // bowls counts dropped bowls, so the n-th bowl fills bowlDone n. Only the first
                // bowl also sets bowlForward, to its SpriteInIceBox.
                if (bowls++ == 0) Assert.Equal(select.SpriteInIceBox, Find("Canvas/Desk(Clone)/Block/bowlForward").GetComponent<Image>().sprite);
            }
        }
        // Each plate and cup drop activates exactly one of Block's done places of its kind.
        Assert.Equal(dishes.Count(d => d.kind == ObjKind.碟子), Enumerable.Range(0, 3).Count(i => Find("Canvas/Desk(Clone)/Block/plateDone" + i).activeSelf));
        Assert.Equal(dishes.Count(d => d.kind == ObjKind.杯子), Enumerable.Range(0, 2).Count(i => Find("Canvas/Desk(Clone)/Block/cupDone" + i).activeSelf));
        var eraser = Find("Canvas/Desk(Clone)/eraser");
        Player.Wait(0.7f);
        // After the last dish the eraser reaches x 14 by 0.7 seconds. 0.7 seconds later Block has
        // risen to y 12 and the eraser is back at x 0.
        Assert.Equal(14f, eraser.transform.localPosition.x);
        Player.Wait(0.7f);
        Assert.Equal(new Vector3(0, 12, 0), block.transform.localPosition);
        Assert.Equal(0f, eraser.transform.localPosition.x);
    }
}
