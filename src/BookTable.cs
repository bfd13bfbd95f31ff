/*
 * Runs a drawer sorting game: on Start the drawer slides to local Y -220, three random items are
 * hidden and dropped from itemOnTable, and each remaining item is registered with GameManager as
 * draggable, using the tip and allowed distance for its kind. When a drop succeeds,
 * PutRightPosAfterAction shows the next unused slot Image for that kind with the item's placed
 * sprite. Once every remaining item is placed, the drawer slides to -40 and tips are shown. The
 * "booktable" PlayerPrefs key is also set to 1.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 桌子抽屉。点击抽屉展开后，抽屉下面会出现一些学习用品。
/// </summary>
public class BookTable : MonoBehaviour {

    /// <summary>
    /// Items on the table; Init shrinks this list, and its final Count is the number of placements
    /// needed to finish.
    /// </summary>
    public List<GameObject> itemOnTable;

    /// <summary>
    /// Indexed by kind: 0 蜡笔, 1 铅笔, 2 尺子, 3 本子, so at least four entries are needed; allowDistance
    /// uses the same indexes.
    /// </summary>
    public GameObject[] yellowTips;

    public Vector2[] allowDistance;

    /// <summary>
    /// Per-kind slot Images, used from the front and removed as they are filled, so each list needs
    /// as many slots as there are items of that kind.
    /// </summary>
    public List<Image> pen;
    public List<Image> pencil;
    public List<Image> ruler;
    public List<Image> paper;

    public Transform root;
    public GameObject drawer;

    /// <summary>
    /// Counts successful placements; compared with itemOnTable.Count to detect completion.
    /// </summary>
    int collectNum;

    void Start()
    {
        Init();

        if(MusicManager.instance != null){
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");

            MusicManager.instance.PlaySchoolRoomSoundByOtherAudio("welcomeBookTable");
        }
    }

    /// <summary>
    /// Silences the panel's music and voice when the component is disabled.
    /// </summary>
    public void OnDisable(){
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.StopOtherSound();
        }
    }

    void Init(){
        drawer.transform.DOLocalMoveY(-220, 0.5f);

        MusicManager.instance.PlaySchoolRoomSoundByOtherAudio("booktable_open_table");

		// Removes three distinct items, since each pick is taken from the list left after the
		// previous removal; e.g. 8 items leave 5, and fewer than 3 would fail.
		for (int i = 0; i < 3; i++) {
			int rand = Random.Range (0, itemOnTable.Count);
			itemOnTable[rand].SetActive (false);
			itemOnTable.Remove (itemOnTable[rand]);
		}


        int objNum=itemOnTable.Count;
        for(int i=0;i<objNum;i++){
            ItemInfo item = itemOnTable[i].GetComponent<ItemInfo>();
            itemOnTable[i].GetComponent<SelectItem>().Init(item);
            // The kind is copied from ItemInfo so that SetDragObjInfo below can switch on it.
            itemOnTable[i].GetComponent<DragObjToMakeKind>().kind = item.kind;
            SetDragObjInfo(itemOnTable[i].GetComponent<DragObjToMakeKind>());
        }
    }

    public void SetDragObjInfo(DragObjToMakeKind dragObj){
        switch (dragObj.kind)
        {
            case ObjKind.尺子:
                GameManager.Instance.InitDragObj(dragObj, dragObj.kind, yellowTips[2], allowDistance[2], dragObj.transform.localPosition,root); 
                break;
            case ObjKind.本子:
                GameManager.Instance.InitDragObj(dragObj, dragObj.kind, yellowTips[3], allowDistance[3],dragObj.transform.localPosition,root);
                break;
            case ObjKind.蜡笔:
                GameManager.Instance.InitDragObj(dragObj, dragObj.kind, yellowTips[0], allowDistance[0], dragObj.transform.localPosition,root);
                break;
            case ObjKind.铅笔:
                GameManager.Instance.InitDragObj(dragObj, dragObj.kind, yellowTips[1], allowDistance[1], dragObj.transform.localPosition, root);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 拖动的时候，元素从原来位置消失，放到准确的位置
    /// </summary>
    /// <param name="dragObj"></param>
    public void PutRightPosAfterAction(DragObjToMakeKind dragObj){
        // An inactive panel ignores drops before anything is counted or shown.
        if (this.gameObject == null || !this.gameObject.activeSelf)
        {
            return;
        }

        collectNum++;
        // Each case fills slot 0 of its list and then removes it, so the next item of that kind
        // lands in the following slot.
        switch (dragObj.kind)
        {
            case ObjKind.尺子:
                ruler[0].gameObject.SetActive(true);
                ruler[0].sprite = dragObj.GetComponent<SelectItem>().SpriteInRightPos;
                ruler.Remove(ruler[0]);
                break;
            case ObjKind.本子:
                paper[0].gameObject.SetActive(true);
                paper[0].sprite = dragObj.GetComponent<SelectItem>().SpriteInRightPos;
                paper.Remove(paper[0]);
                break;
            case ObjKind.蜡笔:
                pen[0].gameObject.SetActive(true);
                pen[0].sprite = dragObj.GetComponent<SelectItem>().SpriteInRightPos;
                pen.Remove(pen[0]);
                break;
            case ObjKind.铅笔:
                pencil[0].gameObject.SetActive(true);
                pencil[0].sprite = dragObj.GetComponent<SelectItem>().SpriteInRightPos;
                pencil.Remove(pencil[0]);
                break;
            default:
                break;
        }

        // itemOnTable is not changed by placements, so with 5 items left after Init the fifth
        // placement finishes the game.
        if (collectNum == itemOnTable.Count)
        {
            drawer.transform.DOLocalMoveY(-40, 0.5f);
            MusicManager.instance.PlaySchoolRoomSoundByOtherAudio("booktable_close_table");

            ShowWord.instance.ShowTips();

            PlayerPrefs.SetInt("booktable", 1);
            MusicManager.instance.PlaySound("goodJob1", false);
        }
    }

    public void OnClickToGoBack(){
        GameManager.Instance.HidePanel("BookTable");
    }
}
