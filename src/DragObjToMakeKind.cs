/*
 * Makes a UI piece draggable. Starting a drag plays the sound for its kind, shows its yellow tip
 * and lifts it above its siblings under root; while dragging, it follows the pointer. On release,
 * GameManager.PutRightPos judges the drop: a good drop hides the piece and sends
 * PutRightPosAfterAction up the hierarchy with this component, and a bad one tweens it back to
 * startPos.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragObjToMakeKind : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
    public bool useCollider;
    //型号相对应的可接受误差
    public Vector2 allowDistance;
    public bool isNeededYellowTips;
    public bool isCanChangeYellowTips;
    public GameObject yellowTips;

    public ObjKind kind;
    /// <summary>
    /// Local position the piece returns to after a rejected drop, since the return tween uses
    /// DOLocalMove.
    /// </summary>
    public Vector3 startPos;

    public  Transform root;
    public void OnBeginDrag(PointerEventData eventData)
    {
        MusicManager.instance.PlaySoundByObjKind(kind);
        if(isNeededYellowTips)
            GameManager.Instance.ShowYellowTips(yellowTips,isCanChangeYellowTips);
        //当拖动的时候更换transform的层级，确保拖动的时候在最前方
        if(root!=null)
            GameManager.Instance.SetSibling(root,transform);
    }
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        
        //结束拖动的时候，切换回来，确保碰撞体有效
        if(root!=null)
            GameManager.Instance.ResetSibling(transform);
        //隐藏黄色提示
        if(isNeededYellowTips==true)
            GameManager.Instance.HideYellowTips(yellowTips,isCanChangeYellowTips);
        if (GameManager.Instance.PutRightPos(this))
        {
            gameObject.SetActive(false);
            // Receivers read this transform's position to choose a target, so it must still be
            // where the piece was dropped.
            SendMessageUpwards("PutRightPosAfterAction",this);
            MusicManager.instance.PlaySoundPlaceByObjKind(kind);
        }
        else
        {
            MusicManager.instance.PlaySoundBackByObjKind(kind);
            transform.DOLocalMove(startPos,0.3f);
        }

    }

    
    //更新UI的位置
    private void SetDraggedPosition(PointerEventData eventData)
    {
        RectTransform rt = this.gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // Projects the pointer onto the plane of this RectTransform; if that fails, the piece
        // keeps its last position.
        if(RectTransformUtility.ScreenPointToWorldPointInRectangle(rt,eventData.position,eventData.pressEventCamera,out globalMousePos))
        {
            rt.position = globalMousePos;
        }
    }
}
