using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world: the stand-in engine is static.</summary>
public abstract class TestWorld
{
    protected TestWorld()
    {
        Player.Reset();
        Random.InitState(7);
    }

    /// <summary>Builds the start's scene and runs its first frames, as the start does.</summary>
    protected static void Launch()
    {
        Scene.Build();
        Player.Frame();
        Player.Frame();
    }

    /// <summary>Launches and plays through the intro until the map is back.</summary>
    protected static void LaunchToMap()
    {
        Launch();
        Player.Click(Find("Canvas/MainUI(Clone)/StartButton"));
        Player.Wait(8f);
    }

    /// <summary>Launches, plays through the intro and opens a room from its map button.</summary>
    protected static GameObject OpenRoom(string floor, string room, string panel)
    {
        LaunchToMap();
        Player.Click(Find("Canvas/Home/House/Content/" + floor + "/" + room));
        return Find("Canvas/" + panel + "(Clone)");
    }

    /// <summary>Drags a draggable straight onto its own yellow tip.</summary>
    protected static void DropOnTip(DragObjToMakeKind drag)
    {
        Player.Drag(drag.gameObject, drag.yellowTips.transform.position);
    }

    /// <summary>The children of an object, in order.</summary>
    protected static List<Transform> Children(string path)
    {
        var t = Find(path).transform;
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
    }

    protected static int ActiveChildren(string path)
    {
        return Children(path).Count(c => c.gameObject.activeSelf);
    }

    /// <summary>The last clip started on MusicManager's music source, without "snd/".</summary>
    protected static string LastSound()
    {
        return MusicManager.instance.audio.startedClips[^1].name.Replace("snd/", "");
    }

    protected static void AssertFinished(string flag)
    {
        Assert.True(ShowWord.instance.word.activeSelf);
        Assert.Contains("goodJob1", Sounds());
        Assert.Equal(1, PlayerPrefs.GetInt(flag));
    }

    protected static GameObject Find(string path)
    {
        return Scene.Find(path);
    }

    /// <summary>Every clip started on either of MusicManager's sources, in order, without "snd/".</summary>
    protected static List<string> Sounds()
    {
        var music = MusicManager.instance;
        return music.audio.startedClips.Concat(music.otherSoundAudio.startedClips).Select(c => c.name.Replace("snd/", "")).ToList();
    }
}
