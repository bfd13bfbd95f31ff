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
