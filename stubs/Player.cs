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

        private static GameObject dragTarget;
        private static PointerEventData dragData;

        /// <summary>
        /// Press, a frame, OnBeginDrag, then per point OnDrag and a frame, then OnEndDrag at the last
        /// point, release, a frame; sent to the nearest object upwards with a drag handler.
        /// </summary>
        public static void Drag(GameObject go, params Vector2[] points)
        {
            BeginDrag(go, points.Length > 0 ? points[0] : (Vector2)go.transform.position);
            foreach (Vector2 point in points)
            {
                DragTo(point);
            }
            EndDrag();
        }

        /// <summary>The finger goes down on the object and starts to drag it from the point.</summary>
        public static void BeginDrag(GameObject go, Vector2 point)
        {
            dragTarget = null;
            for (Transform t = go.transform; !(t is null) && dragTarget is null; t = t.parent)
            {
                if (Handlers<IDragHandler>(t.gameObject).Any())
                {
                    dragTarget = t.gameObject;
                }
            }
            Press(go);
            dragData = new PointerEventData { position = point };
            foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(dragTarget)) h.OnBeginDrag(dragData);
        }

        public static void DragTo(Vector2 point)
        {
            dragData.position = point;
            foreach (IDragHandler h in Handlers<IDragHandler>(dragTarget)) h.OnDrag(dragData);
            Frame();
        }

        /// <summary>The finger lets go where it last was.</summary>
        public static void EndDrag()
        {
            foreach (IEndDragHandler h in Handlers<IEndDragHandler>(dragTarget)) h.OnEndDrag(dragData);
            Input.held = false;
            Frame();
        }

        private static System.Collections.Generic.IEnumerable<T> Handlers<T>(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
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
