/*
 * Exercises GameManager's drop and tip rules and MusicManager's sound routing on objects built in
 * the test, without opening any room. Each test gets a fresh GameManager from the constructor.
 * Dragged and SlotFrame build a draggable with a 1 by 0.5 allowance box and a frame of slots, and
 * the drop tests trace PutRightPos against fixed tips and changeable frames. The music tests build
 * a MusicManager with two AudioSources, audio for main sounds and otherSoundAudio for other
 * sounds. Their 1.1 second waits step past the time during which a started sound blocks further
 * calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules every room rests on: GameManager's drop checks and tips, MusicManager's routing.</summary>
public class RulesTests : TestWorld
{
    private readonly GameManager manager;

    public RulesTests()
    {
        manager = new GameObject("GameManager").AddComponent<GameManager>();
        // One frame lets the new GameManager's Start run before any test calls it.
        Player.Frame();
    }

    private static DragObjToMakeKind Dragged(float x, float y, GameObject tip)
    {
        var drag = new GameObject("item").AddComponent<DragObjToMakeKind>();
        drag.transform.position = new Vector3(x, y, 0);
        drag.yellowTips = tip;
        // PutRightPos accepts a drop whose offset from the target is within 1 in x and 0.5 in y,
        // as the fixed-frame cases show.
        drag.allowDistance = new Vector2(1f, 0.5f);
        return drag;
    }

    /// <summary>A changeable frame at (10, 0) with slots at x 9 and 11; filled slots' first child is active.</summary>
    private static GameObject SlotFrame(params bool[] filled)
    {
        var frame = new GameObject("frame");
        frame.transform.position = new Vector3(10, 0, 0);
        for (int i = 0; i < filled.Length; i++)
        {
            var slot = new GameObject("slot" + i);
            slot.transform.SetParent(frame.transform, false);
            // Slot i sits at local x 2i - 1, so two slots land at world x 9 and 11, either side of
            // the frame at 10.
            slot.transform.localPosition = new Vector3(i * 2 - 1, 0, 0);
            slot.AddComponent<Image>().enabled = false;
            slot.AddComponent<Yellowtips>().enabled = false;
            var item = new GameObject("item");
            item.transform.SetParent(slot.transform, false);
            item.SetActive(filled[i]);
        }
        return frame;
    }

    [Fact]
    public void FixedFrameAcceptsADropInsideItsBoxOnly()
    {
        var tip = new GameObject("tip");
        // The tip is at the origin: (0.9, -0.4) is inside the 1 by 0.5 box, while 1.1 in x and 0.6
        // in y are both outside.
        Assert.True(manager.PutRightPos(Dragged(0.9f, -0.4f, tip)));
        Assert.False(manager.PutRightPos(Dragged(1.1f, 0f, tip)));
        Assert.False(manager.PutRightPos(Dragged(0f, 0.6f, tip)));

        var collider = Dragged(0f, 0f, tip);
        // With useCollider set, even a drop at the tip's centre is refused.
        collider.useCollider = true;
        Assert.False(manager.PutRightPos(collider));
    }

    [Fact]
    public void ChangeableFrameMeasuresToItsCentreOrToTheLastFreeSlot()
    {
        var twoFree = Dragged(10.5f, 0f, SlotFrame(false, false));
        twoFree.isCanChangeYellowTips = true;
        // With both slots free, the drop is measured to the frame centre at 10. Being 0.5 off in x
        // passes, and allowDistance stays 1 by 0.5.
        Assert.True(manager.PutRightPos(twoFree));
        Assert.Equal(new Vector2(1f, 0.5f), twoFree.allowDistance);

        var oneFree = Dragged(9.8f, 1.1f, SlotFrame(true, false));
        oneFree.isCanChangeYellowTips = true;
        Assert.False(new Vector2(1.5f, 1.2f) == oneFree.allowDistance);
        // With slot 0 filled, the target is the free slot at x 11. The drop is 1.2 off in x and
        // 1.1 in y, too far for 1 by 0.5, yet it passes because allowDistance has become 1.5 by
        // 1.2.
        Assert.True(manager.PutRightPos(oneFree));
        Assert.Equal(new Vector2(1.5f, 1.2f), oneFree.allowDistance);

        var farFromFree = Dragged(8.5f, 0f, SlotFrame(true, false));
        farFromFree.isCanChangeYellowTips = true;
        // 8.5 is only 0.5 from the filled slot at 9 but 2.5 from the free slot at 11, beyond even
        // 1.5, so the drop fails.
        Assert.False(manager.PutRightPos(farFromFree));
    }

    [Fact]
    public void CalcMinDistanceFindsTheNearestAndTheLaterOnATie()
    {
        Assert.Equal(-1, manager.CalcMinDistance(Vector3.one, null));
        var positions = new List<Vector3> { new Vector3(5, 0, 0), new Vector3(1, 0, 0), new Vector3(3, 0, 0) };
        // From (0, 0, 9), (1, 0, 0) is still nearest at index 1. From (4, 0, 0), indices 0 and 2
        // are both 1 away, and the later index wins.
        Assert.Equal(1, manager.CalcMinDistance(new Vector3(0, 0, 9), positions));
        Assert.Equal(2, manager.CalcMinDistance(new Vector3(4, 0, 0), positions));
    }

    [Fact]
    public void YellowTipsShowOnlyFreeSlotsAndSwitchFixedFrames()
    {
        var frame = SlotFrame(true, false);
        Player.Frame();
        // Passing true gives each slot whose first child is inactive an enabled Image and
        // Yellowtips, and leaves the filled slot's off. Hiding disables them again without
        // deactivating the frame.
        manager.ShowYellowTips(frame, true);
        Assert.False(frame.transform.GetChild(0).GetComponent<Image>().enabled);
        Assert.False(frame.transform.GetChild(0).GetComponent<Yellowtips>().enabled);
        Assert.True(frame.transform.GetChild(1).GetComponent<Image>().enabled);
        Assert.True(frame.transform.GetChild(1).GetComponent<Yellowtips>().enabled);
        manager.HideYellowTips(frame, true);
        Assert.False(frame.transform.GetChild(1).GetComponent<Image>().enabled);
        Assert.True(frame.activeSelf);

        var tip = new GameObject("tip");
        tip.SetActive(false);
        // Without the flag, the tip object itself is activated and deactivated.
        manager.ShowYellowTips(tip);
        Assert.True(tip.activeSelf);
        manager.HideYellowTips(tip);
        Assert.False(tip.activeSelf);
    }

    [Fact]
    public void YellowTipBlinksWhileEnabledAndIsOpaqueWhenStopped()
    {
        var tip = new GameObject("tip");
        var image = tip.AddComponent<Image>();
        var blink = tip.AddComponent<Yellowtips>();
        Player.Wait(0.4f);
        // After 0.4 seconds of blinking the alpha has dropped below 0.9. Disabling the component
        // restores full opacity at once, and it stays there.
        Assert.True(image.color.a < 0.9f);
        blink.enabled = false;
        Assert.Equal(1f, image.color.a);
        Player.Wait(0.4f);
        Assert.Equal(1f, image.color.a);
    }

    private static MusicManager Music()
    {
        var music = new GameObject("MusicManager").AddComponent<MusicManager>();
        music.audio = music.gameObject.AddComponent<AudioSource>();
        music.otherSoundAudio = music.gameObject.AddComponent<AudioSource>();
        Player.Frame();
        return music;
    }

    [Fact]
    public void AVoiceLineSilencesRoomEffectsAndFurtherLinesUntilItEnds()
    {
        var music = Music();
        music.PlayOtherSound("cook/bubble");
        music.PlayOtherSound("cook/second");
        music.PlayCookSound("bowl");
        music.PlayShapeSound("square");
        // Only the first other sound starts. The later other, cook and shape calls made right
        // after it start nothing.
        Assert.Equal(new[] { "cook/bubble" }, Sounds());

        Player.Wait(1.1f);
        music.PlayCookSound("bowl");
        music.PlayOtherSound("cook/second");
        // After 1.1 seconds calls go through again: the cook sound plays on audio and the other
        // sound on otherSoundAudio.
        Assert.Equal("snd/cook/bowl", Assert.Single(music.audio.startedClips).name);
        Assert.Equal(new[] { "cook/bubble", "cook/second" }, music.otherSoundAudio.startedClips.ConvertAll(c => c.name.Replace("snd/", "")));
    }

    [Fact]
    public void PlaySoundWithClearStopsTheMusic()
    {
        var music = Music();
        music.PlayBGM("gamePlayBgMusic");
        music.PlaySound("goodJob1");
        Assert.True(music.audio.isPlaying);
        Player.Wait(2f);
        // A plain PlaySound leaves the music playing even two seconds later. With the clear flag,
        // the main source has stopped within 1.1 seconds.
        Assert.True(music.audio.isPlaying);
        music.PlaySound("goodJob1", true);
        Player.Wait(1.1f);
        Assert.False(music.audio.isPlaying);
    }

    [Fact]
    public void ObjKindLayoutGivesShoesAndPhotosTheirOwnSounds()
    {
        var music = Music();
        string[] shoes = { "泡泡鞋", "红色高跟鞋", "星星鞋", "小蓝鞋", "小红鞋", "拖鞋" };
        for (int i = 0; i < shoes.Length; i++)
        {
            // ObjKind values 22 to 27 are the six shoe kinds, and each plays the same
            // touchClothings sound. The 1.1 second wait keeps one shoe's sound from blocking the
            // next.
            Assert.Equal(shoes[i], ((ObjKind)(22 + i)).ToString());
            music.PlaySoundByObjKind((ObjKind)(22 + i));
            Player.Wait(1.1f);
        }
        Assert.All(Sounds(), s => Assert.Equal("schoolroom/touchClothings", s));

        var shapes = new List<string>();
        for (int i = 0; i < 5; i++)
        {
            music.audio.startedClips.Clear();
            // Clearing startedClips before each call makes the first recorded sound the one for
            // this photo. The fourth photo also says rectangle.
            music.PlaySoundByObjKind(ObjKind.照片_1 + i);
            shapes.Add(Sounds()[0]);
        }
        string shape = "updatesounds/shape/";
        Assert.Equal(new[] { shape + "ellipse", shape + "square", shape + "rectangle", shape + "rectangle", shape + "diamond" }, shapes);
    }
}
