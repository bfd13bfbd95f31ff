/*
 * Runs a storage-sorting puzzle. Init shows two random targets as already stored. For each
 * remaining entry in objCollect, it spawns a draggable copy of the item prefab carrying that
 * target's ItemInfo and registers it through GameManager.InitDragObj. objCollect then holds only
 * the targets still empty. An accepted drop activates and removes one matching target: the nearest
 * for ObjKind.鸡蛋, 牛奶 and 辣椒酱, otherwise the first of that kind. Once the list is empty, the tip
 * text shows and the "iceBox" flag is saved.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceBox : MonoBehaviour
{
    private static IceBox _instance;
    public static IceBox instance { get { return _instance; } }
    /// <summary>
    /// Targets not yet filled; each must carry an ItemInfo component.
    /// </summary>
    public List<GameObject> objCollect;
    public GameObject[] yellowTips;
    public Vector2[] allowDistance;

    public GameObject item;
    public GameObject itemParent;

    /// <summary>
    /// Targets revealed at start; Init indexes it by loop counter, which lines up because it starts
    /// empty.
    /// </summary>
    private List<GameObject> objAlreadyRandomHave = new List<GameObject>();
    public Transform root;
    private void Awake()
    {
        _instance = this;
    }
    public void OnDisable()
    {
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.StopOtherSound();
        }
    }

    void Start()
    {
        Init();
        //播放音效
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlayCookSoundByOtherAudio("welcomeicebox");
        }
    }
    private void Init()
    {
        int stillCount = 2;
        for (int i = 0; i < stillCount; ++i)
        {
            int index = Random.Range(0, objCollect.Count);
            objAlreadyRandomHave.Add(objCollect[index]);
            objAlreadyRandomHave[i].SetActive(true);
            objCollect.Remove(objCollect[index]);
        }
        // Length is read after the two removals, so targets already shown get no draggable copy.
        for (int i = 0, length = objCollect.Count; i < length; ++i)
        {


            ItemInfo itemInfo = objCollect[i].GetComponent<ItemInfo>();

            GameObject itemTemp = GameObject.Instantiate(item);
            // The prefab's SelectItem and DragObjToMakeKind sit on a child, hence
            // GetComponentInChildren.
            itemTemp.GetComponentInChildren<SelectItem>().Init(itemInfo);
            itemTemp.transform.SetParent(itemParent.transform, false);

            itemTemp.GetComponentInChildren<DragObjToMakeKind>().kind = itemInfo.kind;
            SetDragObjInfo(itemTemp.GetComponentInChildren<DragObjToMakeKind>());


        }
    }
    //设定ItemInfo的信息
    public void SetDragObjInfo(DragObjToMakeKind dragObj)
    {   if(!gameObject.activeSelf)
            return;
        // yellowTips and allowDistance need one entry per kind in this order, indexes 0 to 7; the
        // last three kinds pass extra false arguments.
        switch(dragObj.kind)
        {
            case ObjKind.萝卜:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[0],allowDistance[0],dragObj.transform.localPosition,root,true);
                break;
            case ObjKind.花菜:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[1],allowDistance[1],dragObj.transform.localPosition,root,true);
                break;
            case ObjKind.肉:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[2],allowDistance[2],dragObj.transform.localPosition,root,true);
                break;
            case ObjKind.烤肠:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[3],allowDistance[3],dragObj.transform.localPosition,root,true);
                break;
            case ObjKind.鱼:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[4],allowDistance[4],dragObj.transform.localPosition,root,true);
                break;
            case ObjKind.鸡蛋:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[5],allowDistance[5],dragObj.transform.localPosition,root,false,false,false);
                break;
            case ObjKind.牛奶:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[6],allowDistance[6],dragObj.transform.localPosition,root,false,false,false);
                break;
            case ObjKind.辣椒酱:
                GameManager.Instance.InitDragObj(dragObj,dragObj.kind,yellowTips[7],allowDistance[7],dragObj.transform.localPosition,root,false,false,false);
                break;
        }
    }

    //吸附测试，放置到正确的位置
    public void PutRightPosAfterAction(DragObjToMakeKind dragObj)
    {
        if(gameObject==null||!gameObject.activeSelf)
            return;
        Vector3 pos = dragObj.transform.position;
        // These three kinds may have several targets, so the nearest one is chosen; the other
        // kinds take the first target of their kind.
        if (dragObj.kind == ObjKind.鸡蛋 || dragObj.kind == ObjKind.牛奶 || dragObj.kind == ObjKind.辣椒酱)
        {

            One2MoreAction(dragObj.kind, pos);

        }
        else
        {
            for (int i = 0, length = objCollect.Count; i < length; ++i)
            {

                if (objCollect[i].GetComponent<ItemInfo>().kind == dragObj.kind)
                {
                    
                    objCollect[i].SetActive(true);
                    // Removing inside the loop is harmless because the loop breaks right after.
                    objCollect.Remove(objCollect[i]);
                    break;
                }
            }
            
        }
        //收纳完成触发吉祥物文案
        if (objCollect.Count == 0)
        {
            ShowWord.instance.ShowTips();
            PlayerPrefs.SetInt("iceBox", 1);
            MusicManager.instance.PlaySound("goodJob1", false);
        }

    }
    //返回大厅
    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("IceBox");
    }


    //吸附测试，合理位置(多对一，如鸡蛋、牛奶、辣椒)
    private void One2MoreAction(ObjKind kind, Vector3 pos)
    {
        // posLst and indexLst grow together, so the nearest index from CalcMinDistance maps back
        // to objCollect through indexLst; e.g. matches at 1 and 4, with the second nearer, pick
        // objCollect[4].
        List<Vector3> posLst = new List<Vector3>();
        List<int> indexLst = new List<int>();
        int length = objCollect.Count;
        for (int i = 0; i < length; ++i)
        {
            if (objCollect[i].GetComponent<ItemInfo>().kind == kind)
            {
                posLst.Add(objCollect[i].transform.position);
                indexLst.Add(i);
            }
        }
        int minPos = GameManager.Instance.CalcMinDistance(pos, posLst);
        objCollect[indexLst[minPos]].SetActive(true);
        objCollect.Remove(objCollect[indexLst[minPos]]);

    }
}
