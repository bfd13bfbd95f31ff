/*
 * Drives two Hall panels from the start scene through the shared TestWorld helpers, checking the
 * prefilled counts, the sound after each drop and the finished flag for each room key. The Dv test
 * aims each CD at the last empty slot in Frame and checks that this slot takes the CD's placed
 * sprite. The Shoes test drags each ground shoe onto its own yellowTips and watches the rack grow
 * by one each time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The hall's rooms with a script, each played to its end through the start's scene.</summary>
public class HallTests : TestWorld
{
    [Fact]
    public void DvPutsEachCdInTheEmptySlotNearestItsDrop()
    {
        OpenRoom("Hall", "dv", "Dv");
        Assert.Contains("hall/welcomeDv", Sounds());
        Assert.Equal(2, ActiveChildren("Canvas/Dv(Clone)/Frame"));
        foreach (Transform holder in Children("Canvas/Dv(Clone)/CDs"))
        {
            var cd = holder.GetChild(0);
            // This is recomputed on every pass because each drop activates one slot. Taking the
            // last inactive slot means every drag targets a free slot, so the sprite check below
            // compares against that exact slot.
            var slot = Children("Canvas/Dv(Clone)/Frame").Last(s => !s.gameObject.activeSelf);
            Player.Drag(cd.gameObject, slot.position);
            Assert.True(slot.gameObject.activeSelf);
            Assert.Equal(cd.GetComponent<SelectItem>().SpriteInRightPos, slot.GetComponent<Image>().sprite);
            Assert.Equal("hall/cdRight", LastSound());
        }
        AssertFinished("dv");

        // Back returns to the map, and within a second the gameplay music is the clip on the main
        // source and is playing.
        Player.Click(Find("Canvas/Dv(Clone)/Back"));
        Player.Wait(1f);
        Assert.Equal("snd/gamePlayBgMusic", MusicManager.instance.audio.clip.name);
        Assert.True(MusicManager.instance.audio.isPlaying);
    }

    [Fact]
    public void ShoesPairEachGroundShoeWithItsPartner()
    {
        OpenRoom("Hall", "shoes", "Shoes");
        Assert.Contains("hall/welcomeShoes", Sounds());
        Assert.Equal(3, ActiveChildren("Canvas/Shoes(Clone)/Rack"));
        var shoes = Children("Canvas/Shoes(Clone)/Ground").Select(h => h.GetComponentInChildren<DragObjToMakeKind>()).OrderBy(d => d.kind).ToList();
        Assert.Equal(new[] { ObjKind.泡泡鞋, ObjKind.红色高跟鞋, ObjKind.星星鞋 }, shoes.Select(d => d.kind));
        Player.Wait(1f);
        for (int i = 0; i < shoes.Count; i++)
        {
            Player.BeginDrag(shoes[i].gameObject, shoes[i].transform.position);
            Assert.Equal("schoolroom/touchClothings", LastSound());
            Player.DragTo(shoes[i].yellowTips.transform.position);
            Player.EndDrag();
            // Three shoes start on the rack, so the i-th placement brings the active count to 4, 5
            // and then 6.
            Assert.Equal(4 + i, ActiveChildren("Canvas/Shoes(Clone)/Rack"));
            Assert.Equal("hall/placeShoes", LastSound());
        }
        AssertFinished("shoes");
    }
}
