/*
 * Makes this UI element follow the pointer while it is dragged. Begin, drag and end events all
 * project the pointer's screen position onto the element's plane and set the element's world
 * position there.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragObj : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //拖拽开始时调用
    public void OnBeginDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }
 
    //拖拽过程中调用
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }
    
    //拖拽结束后调用
    public void OnEndDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    //直接设置被拖拽物体的位置
    private void SetDraggedPosition(PointerEventData eventData)
    {
        RectTransform rect = gameObject.GetComponent<RectTransform>();

        // The element moves only if the screen point can be mapped onto the rect's plane through
        // the press camera; otherwise it stays where it is.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, eventData.position, eventData.pressEventCamera, out var globalMousePos))
        {
            rect.position = globalMousePos;
        }
    }
}
