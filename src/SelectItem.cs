/*
 * Swaps a draggable item's look on press and restores it on return. Init copies four sprites from
 * an ItemInfo and shows the block sprite. Each frame, Update checks the mouse, the EventSystem's
 * selected object and the distance to dragObj.startPos. Pressing on the selected item switches to
 * the ice-box sprite and can hide the parent's shadow image. Releasing within 0.2 of the start
 * position switches back and shows the shadow again. Disabling the item can destroy its parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Button is a selectable, which lets EventSystem.current.currentSelectedGameObject refer to this
/// item when it is pressed.
/// </summary>
[RequireComponent(typeof(Button))]
public class SelectItem : MonoBehaviour
{
    public bool IsNeedChangeImage;

    public bool IsNeedHideShadow;
    
    //在积木里的图片，带影子
    private Sprite spriteInBlock;
    //在冰箱图册有，无影子
    private Sprite spriteInIceBox;
    //在画布里的图片，无影子
    private Sprite spriteInRightPos;
    //在正确位置，朝向镜头时的图片，有影子
    private Sprite spriteInRightPosForward;
    
    public DragObjToMakeKind dragObj;
    public Image itemImage;
    public bool isMustDestroyParent = true;

    #region properties

    public Sprite SpriteInRightPosForward
    {
        get => spriteInRightPosForward;
        set => spriteInRightPosForward = value;
    }
    
    public Sprite SpriteInBlock
    {
        get => spriteInBlock;
        set => spriteInBlock = value;
    }
    
    public Sprite SpriteInRightPos
    {
        get => spriteInRightPos;
        set => spriteInRightPos = value;
    }

    public Sprite SpriteInIceBox
    {
        get => spriteInIceBox;
        set => spriteInIceBox = value;
    }

    #endregion
    

    public void Init(ItemInfo info)
    {
        SpriteInBlock = info.spriteInBlock;
        SpriteInIceBox = info.spriteInIceBox;
        SpriteInRightPos = info.spriteInRightPos;
        SpriteInRightPosForward = info.spriteInRightPosForward;

        ResetDragObjSprite();
    }
    
    void ChangeDragObjSprite()
    {
        itemImage.sprite = SpriteInIceBox;
        // SetNativeSize resizes the image to the new sprite's pixel size, so each sprite keeps its
        // own proportions.
        itemImage.SetNativeSize();
    }

    void ResetDragObjSprite()
    {
        itemImage.sprite = SpriteInBlock;
        itemImage.SetNativeSize();
    }
    
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == gameObject && IsNeedChangeImage)
        {
            // Only the block sprite is swapped, so a press on an item already showing another
            // sprite changes nothing.
            if (itemImage.sprite == SpriteInBlock)
            {
                ChangeDragObjSprite();
            }
        }

        // Example: released 0.1 from startPos, the block sprite returns. Released 0.3 away, the
        // ice-box sprite stays.
        if (!Input.GetMouseButton(0) && Vector3.Distance(transform.localPosition, dragObj.startPos) < 0.2f)
        {
            if (itemImage.sprite == SpriteInIceBox)
            {
                ResetDragObjSprite();
            }
        }

        if (IsNeedHideShadow && Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == gameObject)
        {
            var checkCom = this.transform.parent;
            // The parent's Image acts as the shadow. If the parent has no Image, nothing happens.
            if (checkCom.GetComponent<Image>() != null && checkCom.GetComponent<Image>().enabled == true)
            {
                checkCom.GetComponent<Image>().enabled = false;
            }
        }

        if (IsNeedHideShadow && !Input.GetMouseButton(0) && Vector3.Distance(transform.localPosition, dragObj.startPos) < 0.2f)
        {
            var checkCom = this.transform.parent;
            if (checkCom.GetComponent<Image>() != null && checkCom.GetComponent<Image>().enabled == false)
            {
                checkCom.GetComponent<Image>().enabled = true;
            }
        }
    }

    public void OnDisable()
    {
        if (isMustDestroyParent)
        {
            // Destroying the parent also destroys this item along with it.
            Destroy(gameObject.transform.parent.gameObject);
        }
    }
}
