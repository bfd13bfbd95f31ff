/*
 * Runs the bed-wardrobe task: Init fills one static 袜子 and one static 内裤 image, then deals random
 * sprites to draggable slots for three 衣服, three 裤子, two 内裤 and two 袜子. Each drop arrives in
 * PutRightPosAfterAction, which picks the hook or hanger nearest to the drop point and shows the
 * hung sprite there. 衣服 and 裤子 go onto a row of hangers that is emptied, slid away and refilled in
 * rounds. The task completes when every slot list is empty and three rounds are counted, and then
 * it saves a flag and plays praise.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

// 床上柜子上的东西挂起来
public class BedGraderobe : MonoBehaviour
{

    /// <summary>
    /// The three sprite lists of each garment kind are parallel: entry k of the unselected,
    /// selected and hung lists belong to one item, so every removal below takes the same index from
    /// all three.
    /// </summary>
    public List<Sprite> clothSpritesLstUnselect;//衣服的整张图
    public List<Sprite> clothSpritesLstSelect;
    public List<Sprite> clothRightPutSpritesLst;//衣服挂在衣架上的图

    public List<Sprite> pantsSpritesLstUnselect;//裤子
    public List<Sprite> pantsSpriteLstSelect;
    public List<Sprite> pantsRightPutSpritesLst;

    public List<Sprite> socketSpriteLstUnselect;//袜子
    public List<Sprite> socketSpriteLstSelect;
    public List<Sprite> socketRightPutSpriteLst;

    public List<Sprite> pangciSpriteLstUnselect;//胖次
    public List<Sprite> pangciSpriteLstSelect;
    public List<Sprite> pangciRightPutSpriteLst;



    /// <summary>
    /// Init reads yellowTips [0] for 衣服 and 裤子, [1] for 袜子 and [2] for 内裤; allowDistance [0] serves
    /// the hanging garments and [1] the two small kinds.
    /// </summary>
    public GameObject[] yellowTips;//黄色提示
    public Vector2[] allowDistance;

    public Image[] staticCloth; //衣服，裤子
    /// <summary>
    /// 装备在正确位置上的衣服
    /// </summary>
    public List<GameObject> clothAtRightPos;//挂完的衣服

    /// <summary>
    /// Its children are the hangers: after each emptied round the parent is tweened away, and its
    /// children become the new clothAtRightPos slots with the empty-hanger sprite.
    /// </summary>
    public GameObject clothAtRightPosParent;

    public Sprite clothHanger;

    public List<GameObject> socketAtRightPos;//挂的袜子
    public List<GameObject> pangciAtRightPos;//挂的胖次

    /// <summary>
    /// Holds the 衣服 and 裤子 objects still waiting to be hung; their dragging is switched off while
    /// the hanger row slides and switched back on once it resets.
    /// </summary>
    private List<GameObject> needSortClothLst = new List<GameObject>();

    public List<GameObject> clothLst;
    /// <summary>
    /// Counts hanger rounds filled so far; completion needs three.
    /// </summary>
    private int clothPairNum = 0;

    public Transform root;



    //bgm
    private void Start()
    {

        Init();

        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlayBedRoomSoundByOtherAudio("welcomeBedGarderobe");

        }


    }

    //bgm
    public void OnDisable()
    {
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.StopOtherSound();
        }
    }

    private void Init()
    {
        #region static cloth

        // InitStatic must run before InitCloth, because it takes one 袜子 and one 内裤 sprite out of
        // the lists, so the draggable copies never repeat the one already hanging.
        InitStatic(staticCloth[0], socketRightPutSpriteLst, socketSpriteLstUnselect, socketSpriteLstSelect);

        InitStatic(staticCloth[1], pangciRightPutSpriteLst, pangciSpriteLstUnselect, pangciSpriteLstSelect);



        #endregion

        #region cloth

        //1 衣服，裤子，都是垂直挂到钩子上,3件，分别由不同的挂钩，所有的衣服和裤子都要拖进去，不要后面判定是否拖完了，结束
        InitCloth(3,ObjKind.衣服, yellowTips[0], false,false, allowDistance[0], clothSpritesLstUnselect, clothSpritesLstSelect, clothRightPutSpritesLst);
        InitCloth(3, ObjKind.裤子, yellowTips[0], false, false, allowDistance[0], pantsSpritesLstUnselect, pantsSpriteLstSelect, pantsRightPutSpritesLst);

        //2   胖次，袜子，都是唱，挂到钩子上，2个，分别由不同的挂钩 
        InitCloth(2, ObjKind.内裤, yellowTips[2], true,true, allowDistance[1], pangciSpriteLstUnselect, pangciSpriteLstSelect, pangciRightPutSpriteLst);
        InitCloth(2, ObjKind.袜子, yellowTips[1], true, true, allowDistance[1], socketSpriteLstUnselect, socketSpriteLstSelect, socketRightPutSpriteLst);


        #endregion

    }


    /// <param name="clothNum">衣服数量</param>
    /// <param name="allowDis">允许的拖动距离</param>
    /// <param name="select">选中的图片资源</param>
    /// <param name="unselect">没选中的图片资源</param>
    /// <param name="rightPut">操作完成时的图片资源</param>
    private void InitCloth(int clothNum, ObjKind kind, GameObject yellowTips,
        bool isneedYellowTips, bool isCanChangeYellowTip, Vector2 allowDis,
        List<Sprite> unselect, List<Sprite> select, List<Sprite> rightPut)
    {
        // Each pass draws a random sprite index and a random free slot from clothLst, then removes
        // both, so no sprite or slot is used twice; over the four calls clothLst needs ten entries
        // and each sprite list needs at least clothNum left.
        for (int i = 0; i < clothNum; i++)
        {

            int spriteIndex = Random.Range(0, unselect.Count);
            int index = Random.Range(0, clothLst.Count);


            ItemInfo kindInfo = new ItemInfo(kind, unselect[spriteIndex], select[spriteIndex], rightPut[spriteIndex], null);


            clothLst[index].GetComponent<SelectItem>().Init(kindInfo);
            GameManager.Instance.InitDragObj(clothLst[index].GetComponent<DragObjToMakeKind>(), kind, yellowTips, allowDis, clothLst[index].transform.localPosition, root, isneedYellowTips, false,isCanChangeYellowTip);


            if (kind == ObjKind.衣服 || kind == ObjKind.裤子)
            {
                needSortClothLst.Add(clothLst[index]);
            }

            unselect.Remove(unselect[spriteIndex]);
            select.Remove(select[spriteIndex]);
            rightPut.Remove(rightPut[spriteIndex]);
            clothLst.Remove(clothLst[index]);
        }
    }



    private void InitStatic(Image cloth, List<Sprite> rightPut, List<Sprite> unselect, List<Sprite> select)
    {
        // Random.Range with ints excludes the upper bound, so the index is always valid for a
        // non-empty list; removing it from all three lists keeps them aligned.
        int index = Random.Range(0, rightPut.Count);

        cloth.sprite = rightPut[index];

        rightPut.Remove(rightPut[index]);
        unselect.Remove(unselect[index]);
        select.Remove(select[index]);
    }




    /// <summary>
    /// Called for each garment dropped; the slot used is the index CalcMinDistance returns for the
    /// item's world position among the remaining slots' positions, and that slot is removed so it
    /// cannot be filled twice.
    /// </summary>
    public void PutRightPosAfterAction(DragObjToMakeKind item)
    {
        if (gameObject == null || gameObject.activeSelf == false)
            return;

        switch (item.kind)
        {
            case ObjKind.内裤:
                List<Vector3> pangciAtRightPosPos = TransObjLstToVec3Lst(pangciAtRightPos);
                int pangciIndex = GameManager.Instance.CalcMinDistance(item.transform.position, pangciAtRightPosPos);
                // Hooks for the small items start hidden and are shown only when filled, carrying
                // the item's hung sprite.
                pangciAtRightPos[pangciIndex].SetActive(true);
                pangciAtRightPos[pangciIndex].GetComponent<Image>().sprite = item.GetComponent<SelectItem>().SpriteInRightPos;
                pangciAtRightPos.Remove(pangciAtRightPos[pangciIndex]);
                break;
            case ObjKind.袜子:
                List<Vector3> socketAtRightPosPos = TransObjLstToVec3Lst(socketAtRightPos);
                int socketIndex = GameManager.Instance.CalcMinDistance(item.transform.position, socketAtRightPosPos);
                socketAtRightPos[socketIndex].SetActive(true);
                socketAtRightPos[socketIndex].GetComponent<Image>().sprite = item.GetComponent<SelectItem>().SpriteInRightPos;
                socketAtRightPos.Remove(socketAtRightPos[socketIndex]);
                break;
            default:
                List<Vector3> clothAtRightPosPos = TransObjLstToVec3Lst(clothAtRightPos);
                int clothIndex = GameManager.Instance.CalcMinDistance(item.transform.position, clothAtRightPosPos);
                clothAtRightPos[clothIndex].GetComponent<Image>().sprite = item.GetComponent<SelectItem>().SpriteInRightPos;
                needSortClothLst.Remove(item.gameObject);
                clothAtRightPos.Remove(clothAtRightPos[clothIndex]);
                // An emptied hanger row counts as one finished round.
                if (clothAtRightPos.Count == 0)
                {
                    clothPairNum++;
                }

                // With two hangers per row, for example, the six 衣服 and 裤子 fill three rounds, so
                // the third round skips this refill and leaves clothAtRightPos empty for the
                // completion check.
                if (clothAtRightPos.Count == 0 && clothPairNum < 3)
                {
                    // The refill relies on clothAtRightPos being empty at this point, since each
                    // child is added and then addressed by its index i; the parent then snaps back
                    // to the origin.
                    clothAtRightPosParent.transform.DOLocalMove(new Vector3(-550, 100, 0), 0.8f).OnComplete(() => {
                        for (int i = 0; i < clothAtRightPosParent.transform.childCount; i++)
                        {
                            clothAtRightPos.Add(clothAtRightPosParent.transform.GetChild(i).gameObject);
                            clothAtRightPos[i].GetComponent<Image>().sprite = clothHanger;
                        }
                        clothAtRightPosParent.transform.localPosition = new Vector3(0, 0, 0);

                        for (int i = 0; i < needSortClothLst.Count; i++)
                        {
                            needSortClothLst[i].GetComponent<DragObjToMakeKind>().enabled = true;
                        }

                    });

                    // This runs at once, before the 0.8 s tween ends, so no garment can be dropped
                    // onto a row that is still moving.
                    for (int i = 0; i < needSortClothLst.Count; i++)
                    {
                        needSortClothLst[i].GetComponent<DragObjToMakeKind>().enabled = false;
                    }
                }
                break;
        }

        // The task is done only when all three slot lists are empty and three hanger rounds are
        // complete.
        if (socketAtRightPos.Count == 0 && pangciAtRightPos.Count == 0 && clothAtRightPos.Count == 0 && clothPairNum == 3)
        {
            //制作完成
            ShowWord.instance.ShowTips();
            PlayerPrefs.SetInt("bedgraderobe", 1);
            MusicManager.instance.PlaySound("goodJob1", false);
        }
    }


    /// <summary>
    /// Snapshots world positions in list order, so an index chosen from the result maps back to the
    /// same slot object.
    /// </summary>
    private List<Vector3> TransObjLstToVec3Lst(List<GameObject> lst)
    {
        List<Vector3> tmplst = new List<Vector3>();

        var num = lst.Count;
        for (int i = 0; i < num; i++)
        {
            tmplst.Add(lst[i].transform.position);
        }
        return tmplst;
    }



    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("BedGraderobe");
    }
}
