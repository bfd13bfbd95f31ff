/*
 * Each test opens one bedroom activity with OpenRoom, plays it through the Player stub's clicks,
 * drags and waits, and checks what is left on screen: sprites, sounds started, positions, active
 * flags and animator triggers. OpenRoom, Find, Children, Sounds, DropOnTip and AssertFinished come
 * from the TestWorld base class. Waits are counted in frames: Player.Wait runs
 * Mathf.RoundToInt(seconds / FrameTime) frames of a thirtieth of a second, so 0.4 s is 12 frames
 * and 0.5 s is 15.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The bedroom's rooms, each played to its end through the start's scene.</summary>
public class BedRoomTests : TestWorld
{
    [Fact]
    public void BedGraderobeHangsClothesInRoundsAndSocksAndPantsOnFreeHooks()
    {
        OpenRoom("BedRoom", "bedgraderobe", "BedGraderobe");
        Assert.Contains("bedroom/welcomeBedGarderobe", Sounds());
        Assert.StartsWith("sockHung", Find("Canvas/BedGraderobe(Clone)/staticSock").GetComponent<Image>().sprite.name);
        var clothes = Children("Canvas/BedGraderobe(Clone)/Clothes").Select(h => h.GetComponentInChildren<DragObjToMakeKind>()).ToList();
        var row = Find("Canvas/BedGraderobe(Clone)/HangerRow");
        var hangers = row.transform;
        // Only the two hanging kinds go on hangers; socks and pants are handled by the loop
        // further down.
        var hung = clothes.Where(c => c.kind == ObjKind.衣服 || c.kind == ObjKind.裤子).ToList();
        Assert.Equal(6, hung.Count);
        for (int i = 0; i < 6; i++)
        {
            // Garments alternate between hanger 0 and hanger 1, so each pair fills both hangers
            // before the row moves on.
            Player.Drag(hung[i].gameObject, hangers.GetChild(i % 2).position);
            Assert.Equal(hung[i].GetComponent<SelectItem>().SpriteInRightPos, hangers.GetChild(i % 2).GetComponent<Image>().sprite);
            // After every second garment the row slides; i < 5 skips the last pair, after which no
            // garment is left to wait for.
            if (i % 2 == 1 && i < 5)
            {
                Assert.False(hung[i + 1].enabled);
                // After 12 frames the row must still be off the origin, which shows the slide is
                // under way.
                Player.Wait(0.4f);
                Assert.NotEqual(new Vector3(0, 0, 0), row.transform.localPosition);
                // After 15 more frames, 0.9 s in all, the row is back at the origin, the next
                // garment can be dragged again and hanger 0 shows the empty "hanger" sprite.
                Player.Wait(0.5f);
                Assert.True(hung[i + 1].enabled);
                Assert.Equal(new Vector3(0, 0, 0), row.transform.localPosition);
                Assert.Equal("hanger", hangers.GetChild(0).GetComponent<Image>().sprite.name);
            }
        }

        foreach (var small in clothes.Where(c => c.kind == ObjKind.袜子 || c.kind == ObjKind.内裤))
        {
            var frame = small.yellowTips.transform;
            // A hook counts as free while its first child is inactive; the list is rebuilt for
            // each item, so a hook filled earlier is left out.
            var free = Enumerable.Range(0, frame.childCount).Select(frame.GetChild).Where(s => !s.GetChild(0).gameObject.activeSelf).ToList();
            Player.BeginDrag(small.gameObject, small.transform.position);
            // One frame after the drag starts, every free hook must show its highlight, with both
            // its Image and its Yellowtips enabled.
            Player.Frame();
            Assert.All(free, s => Assert.True(s.GetComponent<Image>().enabled && s.GetComponent<Yellowtips>().enabled));
            // The item is dropped on the last free hook; once filled, the hook's child shows the
            // item's right-position sprite and its highlight Image is turned off.
            Player.DragTo(free[^1].position);
            Player.EndDrag();
            Assert.True(free[^1].GetChild(0).gameObject.activeSelf);
            Assert.Equal(small.GetComponent<SelectItem>().SpriteInRightPos, free[^1].GetChild(0).GetComponent<Image>().sprite);
            Assert.False(free[^1].GetComponent<Image>().enabled);
        }
        AssertFinished("bedgraderobe");
    }

    [Fact]
    public void BedsMadeFinishesOnceWhenEverythingIsPutAwayAndTheBedIsMade()
    {
        OpenRoom("BedRoom", "bedsmade", "BedsMade");
        Assert.Contains("bedroom/welcomebedsmade", Sounds());
        var panel = "Canvas/BedsMade(Clone)/";
        foreach (string thing in new[] { "monkeyHolder/monkey", "pillowHolder/pillow" })
        {
            var toy = Find(panel + thing).GetComponent<DragObjToMakeKind>();
            DropOnTip(toy);
            Assert.True(toy.yellowTips.activeSelf);
        }
        var rest = Children(panel + "Table").Select(h => h.GetChild(0)).Concat(new[] { Find(panel + "bedsideLeftHolder/bedsideLeft").transform, Find(panel + "bedsideRightHolder/bedsideRight").transform });
        foreach (var cloth in rest.Select(t => t.GetComponent<DragObjToMakeKind>()).ToList())
        {
            DropOnTip(cloth);
        }
        // Putting every item away is not enough: the word stays hidden until the bed is made as
        // well.
        Assert.False(ShowWord.instance.word.activeSelf);

        var bed = Find(panel + "Bed");
        Player.Click(bed);
        // Two clicks make the bed; the third must change nothing, so the "beizi" sound is counted
        // exactly twice.
        Player.Click(bed);
        Assert.Equal("bedMade", bed.GetComponent<Image>().sprite.name);
        Player.Click(bed);
        Assert.Equal("bedMade", bed.GetComponent<Image>().sprite.name);
        Assert.Equal(2, Sounds().Count(s => s == "bedroom/beizi"));
        // The finish is checked only after 30 frames, so it can come a little after the last
        // click.
        Player.Wait(1f);
        AssertFinished("bedsmade");
        ShowWord.instance.HideTips();
        Player.Frame();
        Assert.False(ShowWord.instance.word.activeSelf);
        // goodJob1 starting once shows that the finish is not reported a second time.
        Assert.Single(Sounds().FindAll(s => s == "goodJob1"));
    }

    [Fact]
    public void MirrorRagWipesTheFoamItPassesOver()
    {
        OpenRoom("BedRoom", "mirror", "Mirror");
        Assert.Contains("bedroom/welcomemirror", Sounds());
        // The rag ends at the last point, because EndDrag lets go where the last DragTo left it.
        Player.Drag(Find("Canvas/Mirror(Clone)/rag"), new Vector2(-4, 0), new Vector2(-3, 0.5f), new Vector2(-2, 0));
        Assert.Equal(new Vector3(-2, 0, 0), Find("Canvas/Mirror(Clone)/rag").transform.position);
        var foam = Children("Canvas/Mirror(Clone)/Foam");
        // Only the first two foam pieces are wiped along this path; the other seven remain.
        Assert.Equal(new[] { false, false, true, true, true, true, true, true, true }, foam.Select(b => b.gameObject.activeSelf));
    }

    [Fact]
    public void FloorMopPulsesWhenIdleAndCleansWhileDragged()
    {
        OpenRoom("BedRoom", "floor", "Floor");
        Assert.Contains("bedroom/welcomeFloor", Sounds());
        var mop = Find("Canvas/Floor(Clone)/mop");
        // Left idle for 15 frames, the mop must have pulsed away from its normal scale.
        Player.Wait(0.5f);
        Assert.NotEqual(Vector3.one, mop.transform.localScale);
        Player.BeginDrag(mop, new Vector2(4, 1));
        // Starting the drag fires the "switch" trigger once, and ending it fires a second trigger.
        Assert.Equal(new[] { "switch" }, mop.GetComponent<Animator>().triggers);
        Vector3 held = mop.transform.localScale;
        // The first point equals the press point, so the mop does not move on the first drag step.
        Player.DragTo(new Vector2(4, 1));
        Player.DragTo(new Vector2(2.5f, 0.2f));
        // The scale stays fixed while the mop is held.
        Assert.Equal(held, mop.transform.localScale);
        Player.EndDrag();
        Assert.Equal(2, mop.GetComponent<Animator>().triggers.Count);
        // Six frames after release the pulsing has resumed.
        Player.Wait(0.2f);
        Assert.NotEqual(held, mop.transform.localScale);
        var dirt = Children("Canvas/Floor(Clone)/Dirt");
        // After the drag, the first six dirt spots are still there and the last three are gone.
        Assert.Equal(new[] { true, true, true, true, true, true, false, false, false }, dirt.Select(s => s.gameObject.activeSelf));
    }
}
