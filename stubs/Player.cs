// The player: the host's part that Unity's engine and input system play, for the example and the
// tests. Runs frames, clicks and drags objects as a child's finger would, and resets the world.
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 30f;

        public static void Frame(float deltaTime = FrameTime)
        {
            Engine.Frame(deltaTime);
            Input.down = false;
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++)
            {
                Frame();
            }
        }

        /// <summary>A press selects the object when it has a Button and makes GetMouseButtonDown true for one frame.</summary>
        private static void Press(GameObject go)
        {
            Input.held = true;
            Input.down = true;
            if (EventSystem.current)
            {
                EventSystem.current.currentSelectedGameObject = go.GetComponent<Button>() ? go : null;
            }
            Frame();
        }

        /// <summary>Press, a frame, release: the nearest active, enabled Button upwards is clicked.</summary>
        public static void Click(GameObject go)
        {
            Press(go);
            Input.held = false;
            for (Transform t = go.transform; !(t is null); t = t.parent)
            {
                Button button = t.GetComponent<Button>();
                if (button && button.enabled && go.activeInHierarchy)
                {
                    button.onClick.Invoke();
                    break;
                }
            }
            Frame();
        }

        /// <summary>
        /// Press, a frame, OnBeginDrag, then per point OnDrag and a frame, then OnEndDrag at the last
        /// point, release, a frame; sent to the nearest object upwards with a drag handler.
        /// </summary>
        public static void Drag(GameObject go, params Vector2[] points)
        {
            GameObject target = null;
            for (Transform t = go.transform; !(t is null) && target is null; t = t.parent)
            {
                if (Handlers<IDragHandler>(t.gameObject).Any())
                {
                    target = t.gameObject;
                }
            }
            Press(go);
            var data = new PointerEventData { position = points.Length > 0 ? points[0] : (Vector2)go.transform.position };
            if (target != null)
            {
                foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(target)) h.OnBeginDrag(data);
            }
            foreach (Vector2 point in points)
            {
                data.position = point;
                if (target != null)
                {
                    foreach (IDragHandler h in Handlers<IDragHandler>(target)) h.OnDrag(data);
                }
                Frame();
            }
            if (target != null)
            {
                foreach (IEndDragHandler h in Handlers<IEndDragHandler>(target)) h.OnEndDrag(data);
            }
            Input.held = false;
            Frame();
        }

        private static System.Collections.Generic.IEnumerable<T> Handlers<T>(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return Enumerable.Empty<T>();
            }
            return go.components.Where(c => c is T && (!(c is Behaviour b) || b.enabled)).Cast<T>().ToList();
        }

        /// <summary>Clears the world for the next scene: objects, tweens, timers, input and saved flags.</summary>
        public static void Reset()
        {
            Engine.Reset();
            DG.Tweening.TweenEngine.Reset();
            PlayerPrefs.values.Clear();
            Input.held = false;
            Input.down = false;
            EventSystem.current = null;
        }
    }
}
