// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: Image, Button,
// ScrollRect (scrolled by a vertical drag), HorizontalLayoutGroup (lays its active children out in a
// row each frame), UnityEvent, the EventSystem with its selected object, PointerEventData and the drag
// handler interfaces.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }

        /// <summary>A copy whose listeners on mapped targets call the mapped target instead.</summary>
        internal UnityEvent Remap(Func<object, object> map)
        {
            var copy = new UnityEvent();
            foreach (UnityAction call in listeners)
            {
                object target = call.Target == null ? null : map(call.Target);
                copy.listeners.Add(target == null ? call : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method));
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : Behaviour, IBeginDragHandler, IDragHandler
    {
        public RectTransform content;
        public float verticalNormalizedPosition;
        public float horizontalNormalizedPosition;
        private Vector2 dragStart;
        private float positionAtDragStart;

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragStart = eventData.position;
            positionAtDragStart = verticalNormalizedPosition;
        }

        /// <summary>
        /// The content follows the finger: moving it up by the content's reach beyond the view scrolls
        /// from top to bottom. As in Unity, a scroll view without content takes no drag.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (content == null)
            {
                return;
            }
            float reach = content.rect.height - GetComponent<RectTransform>().rect.height;
            verticalNormalizedPosition = Mathf.Clamp01(positionAtDragStart - (eventData.position.y - dragStart.y) / reach);
        }
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing = 1f;

        private void Update()
        {
            int i = 0;
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    child.localPosition = new Vector3(i++ * spacing, 0, 0);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; internal set; }

        public GameObject currentSelectedGameObject { get; internal set; }

        private void OnEnable() { current = this; }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
