/*
 * Runs a cupboard sorting game for plates, spoons, bowls and cups. For each group, Init first
 * shows one to three slots as already filled, then creates one draggable item prefab under
 * itemParent for each slot left. Item sprites come from parallel lists that are drawn from with a
 * shared random index and trimmed at that index. PutRightPosAfterAction fills the next slot of the
 * dropped item's kind. When all four slot lists are empty, tips are shown and the "pool"
 * PlayerPrefs key is set to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 厨房-橱柜页面
/// </summary>
public class CupBoard : MonoBehaviour {

    /// <summary>
    /// 碟子类
    /// </summary>
	public List<GameObject> plateLst;
    /// <summary>
    /// The InBoard, InBlock and Select lists of a group are parallel: one index gives the same
    /// item's placed, unselected and selected sprites, so they must stay the same length.
    /// </summary>
    public List<Sprite> plateSpriteLstInBoard;
	public List<Sprite> plateSpriteLstInBlock;
	public List<Sprite> plateSpriteLstSelect;
    /// <summary>
    /// 碗类
    /// </summary>
	public List<GameObject> bowlLst;
	public List<Sprite> bowlSpriteLstInBoard;
    /// <summary>
    /// Front-layer sprites for bowls, parallel to the other bowl lists and shown on a slot's "fore"
    /// child.
    /// </summary>
    public List<Sprite> bowlForwardSpriteLst;
    public List<Sprite> bowlSpriteLstInBlock;
    public List<Sprite> bowlSpriteLstSelect;

    /// <summary>
    /// 勺子类
    /// </summary>
    public List<GameObject> spoonLst;
	public List<Sprite> spoonSpriteLstInBoard;
    public List<Sprite> spoonSpriteLstInBlock;
    public List<Sprite> spoonSpriteLstSelect;
    /// <summary>
    /// 杯子类
    /// </summary>
	public List<GameObject> cupLst;
    public List<Sprite> cupSpriteLstInBlock;
    public List<Sprite> cupSppriteLstSelect;

	/// <summary>
	/// Indexed by kind: 0 碟子, 1 碗类, 2 勺子, 3 杯子; allowDistance uses the same indexes.
	/// </summary>
	public GameObject[] yellowTips;

	public Vector2[] allowDistance;

	public GameObject item;

	public GameObject itemParent;

	public Transform root;

    void Start () {
        Init();

        if(MusicManager.instance != null){
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");

            MusicManager.instance.PlayCookSoundByOtherAudio("welcomeCupboard");
        }
    }

    public void OnDisable(){
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.StopOtherSound();
        }
    }

	/// <summary>
	/// 初始化
	/// </summary>
	void Init()
	{
        RemoveAlreadyHaveObj(plateLst, plateSpriteLstInBlock, plateSpriteLstSelect, plateSpriteLstInBoard);
        RemoveAlreadyHaveObj(spoonLst, spoonSpriteLstInBlock, spoonSpriteLstSelect, spoonSpriteLstInBoard);
        RemoveAlreadyHaveObj(bowlLst, bowlSpriteLstInBlock, bowlSpriteLstSelect, bowlSpriteLstInBoard,bowlForwardSpriteLst);
        // Cups get no sprite lists, so their prefilled slots are only shown and removed.
        RemoveAlreadyHaveObj(cupLst); 

        // Runs after RemoveAlreadyHaveObj, so each group gets one draggable item per slot still
        // empty.
        InitItem(ObjKind.碟子, plateLst, plateSpriteLstInBlock, plateSpriteLstSelect, plateSpriteLstInBoard);
        InitItem(ObjKind.勺子, spoonLst, spoonSpriteLstInBlock, spoonSpriteLstSelect, spoonSpriteLstInBoard);
        InitItem(ObjKind.碗类, bowlLst, bowlSpriteLstInBlock, bowlSpriteLstSelect, bowlSpriteLstInBoard, bowlForwardSpriteLst);

        // Every cup item uses the first cup sprites and has no placed sprite, and those lists are
        // not consumed.
        int num = cupLst.Count;
        for (int i = 0; i < num; i++)
        {
            GameObject go = Instantiate(item);
            go.transform.SetParent(itemParent.transform,false);
            ItemInfo info = new ItemInfo(ObjKind.杯子,
                cupSpriteLstInBlock[0],
                cupSppriteLstSelect[0],
                null,
                null);

            go.GetComponentInChildren<SelectItem>().Init(info);
            go.GetComponentInChildren<DragObjToMakeKind>().kind = info.kind;

            SetDragObjInfo(go.GetComponentInChildren<DragObjToMakeKind>());
        }
    }

	void InitItem(ObjKind kind,List<GameObject> objLst, List<Sprite> unselect, List<Sprite> select, List<Sprite> rightPos,List<Sprite> rightPosForward=null)
    {
		int objNum = objLst.Count;
		for(int i=0;i<objNum;i++){
			GameObject go = Instantiate(item);
            go.transform.SetParent(itemParent.transform,false);
			// One index picks from all parallel lists at once; e.g. rand 2 gives the third
			// unselected, selected and placed sprites of the same item.
			int rand=Random.Range(0,unselect.Count);

            if (rightPosForward == null)
            {
                ItemInfo info = new ItemInfo(kind,
                    unselect[rand],
                    select[rand],
                    rightPos[rand],
                    null);
                
                go.GetComponentInChildren<SelectItem>().Init(info);
                go.GetComponentInChildren<DragObjToMakeKind>().kind = info.kind;
            }
            else
            {
                ItemInfo info = new ItemInfo(kind,
                unselect[rand],
                select[rand],
                rightPos[rand],
                rightPosForward[rand]);

                go.GetComponentInChildren<SelectItem>().Init(info);
                go.GetComponentInChildren<DragObjToMakeKind>().kind = info.kind;

                // Every list used is trimmed at the same index so the lists stay aligned for the
                // next draw.
                rightPosForward.Remove(rightPosForward[rand]);
            }


            unselect.Remove(unselect [rand]);
			select.Remove (select [rand]);
			rightPos.Remove (rightPos [rand]);

			SetDragObjInfo (go.GetComponentInChildren<DragObjToMakeKind>());
		}
	}

	public void SetDragObjInfo(DragObjToMakeKind dragObj){
        // On an inactive panel the item is not registered with GameManager.
        if (!gameObject.activeSelf)
        {
            return;
        }

        switch (dragObj.kind)
        {
            case ObjKind.碟子:
                GameManager.Instance.InitDragObj(dragObj, dragObj.kind, yellowTips[0], allowDistance[0], dragObj.transform.localPosition,root); 
                break;
            case ObjKind.勺子:
                GameManager.Instance.InitDragObj(dragObj, dragObj.kind, yellowTips[2], allowDistance[2],dragObj.transform.localPosition,root);
                break;
            case ObjKind.碗类:
                GameManager.Instance.InitDragObj(dragObj, dragObj.kind, yellowTips[1], allowDistance[1],dragObj.transform.localPosition,root);
                break;
            case ObjKind.杯子:
                GameManager.Instance.InitDragObj(dragObj, dragObj.kind, yellowTips[3], allowDistance[3], dragObj.transform.localPosition, root);
                break;
            default:
                break;
        }
    }
        

	//因为要摆些随机的东西在里面，所以要去掉随机的碟子类（还有勺子类之类的），所以要去掉相应元素
    private void RemoveAlreadyHaveObj(List<GameObject> lst, List<Sprite> spriteLstInBlock = null, List<Sprite> spriteLstSelect = null, List<Sprite> spriteLstInBoard = null, List<Sprite> forwardSpriteLst = null)
    {
		// The int overload excludes the upper bound, so one, two or three slots start filled,
		// always taken from the front of lst.
		int num = Random.Range (1, 4);
		for(int i=0;i<num;i++){
			lst [0].SetActive (true);

            if (spriteLstInBoard != null)
            {
                // The index drawn from the board sprites is also removed from the other lists
                // given, so those sprites are never offered as draggable items.
                int index = Random.Range(0, spriteLstInBoard.Count);
                lst[0].GetComponent<Image>().sprite = spriteLstInBoard[index];
                if (forwardSpriteLst != null)
                {
                    // Bowl slots need a child named "fore" for the front-layer sprite.
                    lst[0].transform.FindChild("fore").GetComponent<Image>().sprite = forwardSpriteLst[index];
                    forwardSpriteLst.Remove(forwardSpriteLst[index]);
                }
                spriteLstInBoard.Remove(spriteLstInBoard[index]);

                if (spriteLstInBlock != null)
                {
                    spriteLstInBlock.Remove(spriteLstInBlock[index]);
                }

                if (spriteLstSelect != null)
                {
                    spriteLstSelect.Remove(spriteLstSelect[index]);
                }
            }

            lst.Remove(lst[0]);
		}
	}

	/// <summary>
	/// 拖动的时候，元素从原来位置消失，放到准确的位置
	/// </summary>
	/// <param name="dragObj"></param>
	public void PutRightPosAfterAction(DragObjToMakeKind dragObj){
        if (this.gameObject == null || !this.gameObject.activeSelf)
        {
            return;
        }

        switch (dragObj.kind)
        {
            case ObjKind.碟子:
                ShowItem(plateLst, dragObj);
                break;
            case ObjKind.勺子:
                ShowItem(spoonLst, dragObj);
                break;
            case ObjKind.碗类:
                ShowItem(bowlLst, dragObj);
                break;
            case ObjKind.杯子:
                // A cup slot is shown without changing its sprite, since cup items carry no placed
                // sprite.
                if (cupLst != null)
                {
                    cupLst[0].SetActive(true);
                    cupLst.Remove(cupLst[0]);
                }
                break;
            default:
                break;
        }

		// Each group has one item per slot left after prefilling, so the lists empty when every
		// created item has been placed.
		if(plateLst.Count==0 && bowlLst.Count==0 && spoonLst.Count==0 && cupLst.Count == 0){

			ShowWord.instance.ShowTips ();

			PlayerPrefs.SetInt ("pool", 1);
			MusicManager.instance.PlaySound ("goodJob1", false);
		}
	}

    /// <summary>
    /// Fills the first slot of lst with the item's placed sprite, and its "fore" child when the
    /// item has a front sprite as bowls do, then removes that slot.
    /// </summary>
    private void ShowItem(List<GameObject> lst,DragObjToMakeKind dragObj)
    {
        if (lst != null)
        {
            lst[0].SetActive(true);
            SelectItem item = dragObj.GetComponent<SelectItem>();
            lst[0].GetComponent<Image>().sprite = item.SpriteInRightPos;
            if (item.SpriteInRightPosForward != null)
            {
                lst[0].transform.FindChild("fore").GetComponent<Image>().sprite = item.SpriteInRightPosForward;
            }
            lst.Remove(lst[0]);
        }
    }

	/// <summary>
	/// 回到主菜单
	/// </summary>
	public void OnClickToGoBack()
	{
		GameManager.Instance.HidePanel("CupBoard");
	}
}
