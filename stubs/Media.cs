// Stand-in for UnityEngine's assets and media components: Sprite and AudioClip (named objects; the
// art and sound files are missing, so clips are blank placeholders), AudioSource (records each clip it
// starts and knows how long it plays), Animator (records its parameters) and Resources (prefabs under
// the inactive scene root named "Resources", which stands for Assets/Resources).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] private float clipEnd = -1f;
        [NonSerialized] private float oneShotEnd = -1f;
        [NonSerialized] public readonly List<AudioClip> startedClips = new List<AudioClip>();

        public bool isPlaying { get { return Time.time < Math.Max(clipEnd, oneShotEnd); } }

        public void Play()
        {
            clipEnd = loop ? float.MaxValue : Time.time + clip.length;
            startedClips.Add(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            oneShotEnd = Math.Max(oneShotEnd, Time.time + oneShot.length);
            startedClips.Add(oneShot);
        }

        public void Stop()
        {
            clipEnd = -1f;
            oneShotEnd = -1f;
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] public readonly List<string> triggers = new List<string>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, AudioClip> placeholders = new Dictionary<string, AudioClip>();

        public static Object Load(string path, Type type)
        {
            Transform found = Engine.FindRoot("Resources")?.transform;
            foreach (string part in path.Split('/'))
            {
                found = found?.FindChild(part);
            }
            if (type == typeof(AudioClip))
            {
                if (!placeholders.TryGetValue(path, out AudioClip clip))
                {
                    placeholders[path] = clip = new AudioClip { name = path };
                }
                return clip;
            }
            return found is null ? null : found.gameObject;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }
}
