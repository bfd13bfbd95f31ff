/*
 * Sets up a table-laying puzzle. Start randomly hides one or two plates and reveals one or two
 * bowls and one or two cups. It gives each piece random sprites and registers it as draggable
 * through GameManager.InitDragObj, using the yellow tip and tolerance for its kind. Each accepted
 * drop comes back through PutRightPosAfterAction, which counts down totalNum and lights the next
 * free completion slot for that kind. When the count hits zero, the block animation reverses and
 * the erase object slides in. Music starts in Start and stops in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Desk : MonoBehaviour
{
    /// <summary>
    /// Plates laid out in the scene; Init removes the hidden ones, so afterwards it holds only the
    /// plates in play.
    /// </summary>
    public List<GameObject> plateLst;
    /// <summary>
    /// Paired by index with plateSpriteLstSelect: an entry here and the entry at the same index
    /// there belong to the same plate.
    /// </summary>
    public List<Sprite> plateSpriteLstUnSelect;
    public List<Sprite> plateSpriteLstSelect;

    public List<GameObject> bowlAndCupLst;
    public List<Sprite> bowlAndCupSpriteLst;
    /// <summary>
    /// Filled by Init with objects drawn from bowlAndCupLst; their order matches the loops that
    /// assign each one its ItemInfo.
    /// </summary>
    List<GameObject> bowlsLst = new List<GameObject>();
    List<GameObject> cupsLst = new List<GameObject>();
    public DOTweenAnimation blockAnim;

    /// <summary>
    /// Indexed by kind in SetDragObjInfo: 0 for plates, 1 for bowls, 2 for cups; allowDistance uses
    /// the same order.
    /// </summary>
    public GameObject[] yellowTips;
    public Vector2[] allowDistance;
    //校验是否摆放到位
    public GameObject[] plateComplete;
    public GameObject[] bowlComplete;
    public GameObject[] cupComplete;
    public List<Sprite> bowlForwardSpriteLst;
    public Image bowlForward;
    /// <summary>
    /// Pieces still to be placed; PutRightPosAfterAction decrements it once per accepted drop and
    /// finishes the level at zero.
    /// </summary>
    int totalNum;
    public GameObject erase;
    public Transform root;
    public void Start()
    {
        Init();
        //播放音效
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlayCookSoundByOtherAudio("welcomedesk");
        }
    }
    //list初始化,随机生成
    private void Init()
    {
        // Random.Range with ints excludes the upper bound, so 1 or 2 plates are removed; e.g. 5
        // plates and 2 removed leave totalNum = 3.
        int clearPlateNum = Random.Range(1, 3);


        // totalNum must be set before the list shrinks, because it is computed from the full plate
        // count.
        totalNum = plateLst.Count - clearPlateNum;
        // Each pass picks from the already shrunken list, so the same plate is never hidden twice.
        for(int i = 0;i < clearPlateNum; i++)
        {
            int index = Random.Range(0,plateLst.Count);
            plateLst[index].SetActive(false);
            plateLst.Remove(plateLst[index]);
        }

        for(int i = 0; i < plateLst.Count;i++)
        {
            ItemInfo itemInfo = new ItemInfo();
            itemInfo.kind = ObjKind.碟子;
            // Both sprite lists lose the entry at the same index, which keeps them aligned for the
            // next draw; each needs at least as many entries as plates left in play.
            int index = Random.Range(0,plateSpriteLstUnSelect.Count);
            itemInfo.spriteInBlock = plateSpriteLstUnSelect[index];
            plateSpriteLstUnSelect.Remove(plateSpriteLstUnSelect[index]);
            itemInfo.spriteInIceBox = plateSpriteLstSelect[index];
            plateSpriteLstSelect.Remove(plateSpriteLstSelect[index]);

            plateLst[i].GetComponent<SelectItem>().Init(itemInfo);
            plateLst[i].GetComponent<DragObjToMakeKind>().kind = itemInfo.kind;
            SetDragObjInfo(plateLst[i].GetComponent<DragObjToMakeKind>());
        }


        int randomBowl = Random.Range(1,3);
        int randomCup = Random.Range(1,3);

        // Example: 3 plates, 2 bowls and 1 cup give totalNum = 6.
        totalNum = totalNum + randomBowl + randomCup;

        for(int i = 0; i < randomBowl; i++)
        {
            int index = Random.Range(0,bowlAndCupLst.Count);
            bowlsLst.Add(bowlAndCupLst[index]);
            // Bowls and cups are switched on through their parent object, which holds the visible
            // piece.
            bowlAndCupLst[index].transform.parent.gameObject.SetActive(true);
            bowlAndCupLst.Remove(bowlAndCupLst[index]);
        }
        for(int i = 0; i < randomCup; i++)
        {
            int index = Random.Range(0,bowlAndCupLst.Count);
            cupsLst.Add(bowlAndCupLst[index]);
            bowlAndCupLst[index].transform.parent.gameObject.SetActive(true);
            bowlAndCupLst.Remove(bowlAndCupLst[index]);
        }

        for(int i = 0; i < randomBowl; i++)
        {
            ItemInfo itemInfo = new ItemInfo();
            itemInfo.kind = ObjKind.碗类;
            // Index 0 is skipped because it is the cup sprite used below. Forward sprites are
            // offset by one, so sprite k pairs with bowlForwardSpriteLst[k-1]; e.g. index 2 takes
            // forward sprite 1. Removing both entries keeps that offset for the next bowl.
            int index = Random.Range(1,bowlAndCupSpriteLst.Count);
            itemInfo.spriteInBlock = bowlAndCupSpriteLst[index];
            bowlAndCupSpriteLst.Remove(bowlAndCupSpriteLst[index]);
            itemInfo.spriteInIceBox = bowlForwardSpriteLst[index-1];
            bowlForwardSpriteLst.Remove(bowlForwardSpriteLst[index-1]);
            bowlsLst[i].GetComponent<SelectItem>().Init(itemInfo);
            bowlsLst[i].GetComponent<DragObjToMakeKind>().kind = itemInfo.kind;
            SetDragObjInfo(bowlsLst[i].GetComponent<DragObjToMakeKind>());
        }
        for(int i = 0; i < randomCup; i++)
        {
            ItemInfo itemInfo = new ItemInfo();
            itemInfo.kind = ObjKind.杯子;
            // Every cup shares sprite 0 and has no second sprite; entry 0 stays in the list
            // because the bowl draw never removes it.
            itemInfo.spriteInBlock = bowlAndCupSpriteLst[0];
            itemInfo.spriteInIceBox = null;
            cupsLst[i].GetComponent<SelectItem>().Init(itemInfo);
            cupsLst[i].GetComponent<DragObjToMakeKind>().kind = itemInfo.kind;
            SetDragObjInfo(cupsLst[i].GetComponent<DragObjToMakeKind>());
        }
        
        
    }
    /// <summary>
    /// Checks for MusicManager.instance as Start does.
    /// </summary>
    public void OnDisable()
    {
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.StopOtherSound();
        }
    }

    //设定ItemInfo的信息
    void SetDragObjInfo(DragObjToMakeKind dragObj)
    {   
        if(gameObject==null||!gameObject.activeSelf)
            return;
        // Kinds other than these three are left unregistered.
        switch(dragObj.kind)
        {
            case ObjKind.碟子:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[0],allowDistance[0],dragObj.transform.localPosition,root,true);
                break;
            case ObjKind.碗类:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[1],allowDistance[1],dragObj.transform.localPosition,root,true);
                break;
            case ObjKind.杯子:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[2],allowDistance[2],dragObj.transform.localPosition,root,true);
                break;
        }
    }
    private void ShowErase()
    {
        // Slides the erase object to local x = 0 over half a second.
        erase.transform.DOLocalMoveX(0,0.5f);
    }
    //吸附测试，放置到正确的位置
    public void PutRightPosAfterAction(DragObjToMakeKind dragObj)
    {
        if(gameObject==null||!gameObject.activeSelf)
            return;
        // Counted before the kind switch, so the last piece still fills its slot after the finish
        // animation has been started.
        totalNum--;
        if(totalNum == 0)
        {
            blockAnim.DOPlayBackwards();
            // Invoked by name, so renaming ShowErase would silently stop the erase from appearing;
            // the 0.8 s delay lets the reversed block animation play first.
            Invoke("ShowErase",0.8f);
        }
        switch(dragObj.kind)
        {
            case ObjKind.碟子:
                // Fills the first hidden completion slot; if every slot is already shown, the drop
                // is counted but nothing new appears.
                for (int i = 0; i < plateComplete.Length; i++)
                {
                    if (!plateComplete[i].activeSelf)
                    {
                        plateComplete[i].SetActive(true);
                        plateComplete[i].GetComponent<Image>().sprite = dragObj.transform.GetComponent<SelectItem>().SpriteInBlock;
                        break;
                    }
                }
                break;
            case ObjKind.杯子:
                for (int i = 0; i < cupComplete.Length; i++)
                {
                    if (!cupComplete[i].activeSelf)
                    {
                        // Cup slots keep their own sprite, since cups carry no per-piece art.
                        cupComplete[i].SetActive(true);
                        break;
                    }
                }
                break;
            case ObjKind.碗类:
                for (int i = 0; i < bowlComplete.Length; i++)
                {
                    if (!bowlComplete[i].activeSelf)
                    {
                        bowlComplete[i].SetActive(true);
                        bowlComplete[i].GetComponent<Image>().sprite = dragObj.transform.GetComponent<SelectItem>().SpriteInBlock;
                        // Only the first bowl slot also sets bowlForward, using the forward sprite
                        // stored as SpriteInIceBox.
                        if(i==0)
                            bowlForward.sprite = dragObj.transform.GetComponent<SelectItem>().SpriteInIceBox;
                        break;
                    }
                }
                break;
        }
    }
    //返回大厅
    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("Desk");
    }
}
