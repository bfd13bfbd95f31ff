/*
 * Holds a piece's kind and its sprites. It serves as a component on IceBox targets and is also
 * created with new by Desk and Dv, which fill its fields directly.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour
{
    public ObjKind kind;
    public Sprite spriteInBlock;
    public Sprite spriteInIceBox;
    public Sprite spriteInRightPos;
    public Sprite spriteInRightPosForward;

    public ItemInfo()
    {

    }
    /// <summary>
    /// Maps unselect to spriteInBlock and select to spriteInIceBox; the last two sprites default to
    /// null.
    /// </summary>
    public ItemInfo(ObjKind kind,Sprite unselect,Sprite select, Sprite rightPos = null, Sprite rightPosForward = null)
    {
        this.kind = kind;
        this.spriteInBlock = unselect;
        this.spriteInIceBox = select;
        this.spriteInRightPos = rightPos;
        this.spriteInRightPosForward = rightPosForward;
    }
}
