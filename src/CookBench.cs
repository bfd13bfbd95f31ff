/*
 * Runs a kitchen bench tidying game. Init randomly spreads the bottle and utensil sprites over the
 * items to clean and the already-filled slots, and gives each draggable its tip and allowed
 * distance. PutRightPosAfterAction moves a dropped item into the nearest empty slot of its group
 * and removes that slot. Update watches the slot lists: when both are empty the first lid
 * animation plays, placing that lid lets the second play, and when the second lid's object becomes
 * inactive the game finishes once.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 流理台（厨房）收纳物品场景
/// </summary>
public class CookBench : MonoBehaviour {

	/// <summary>
	/// Empty slots; each list shrinks as slots are filled, and both reaching zero starts the lid
	/// sequence.
	/// </summary>
	public List<Image> objCollectPing;
	public List<Sprite> pingSprites;
	public List<Image> objCollectChan;
	public List<Sprite> chanSprites;

	public Image[] pingNeedCleanImage;
	public Image[] chanNeedCleanImage;

	public List<Image> objAlreadyHaveImage;

	public GameObject[] objCollectGuoGai;
    public DOTweenAnimation[] GuoGaiAnim;

	private bool IsStartPutGuoGai1=false;
	private bool IsPutGuoGai1Completed=false;

	public GameObject[] yellowTips;
	public Vector2[] allowDistance;
	public Transform root;

	/// <summary>
	/// Utensil slots chosen in InitChan to start filled; indexed by i there, so it must be empty
	/// when Init runs.
	/// </summary>
	private List<Image> objAlreadyRandomHave=new List<Image>();

	public Sprite guoshaoSprite;

	private bool isFinished = false;
    public void OnDisable()
    {
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.StopOtherSound();
        }

        // The string form matches the string-based StartCoroutine, which is the only way a named
        // stop reaches it.
        StopCoroutine("PlayDropSound");
    }
	void Start () {
        Init();

        if(MusicManager.instance != null){
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");

            MusicManager.instance.PlayCookSoundByOtherAudio("welcomecookbench");

            StartCoroutine("PlayDropSound");
        }
	}

    IEnumerator PlayDropSound(){
        yield return new WaitForSeconds(1.2f);

        MusicManager.instance.PlayHallSoundByAudio("shoesDrop");
    }

	/// <summary>
	/// 初始化
	/// </summary>
	void Init()
	{
		InitPing ();
		InitChan ();
		SetItemYellowTips ();
	}

	void InitChan()
	{
		
		// Two random utensil slots are taken out of objCollectChan, shown, and given distinct
		// random sprites, so fewer slots remain to be filled.
		for(int i=0;i<2;i++){
			int rand = Random.Range (0, objCollectChan.Count);
			objAlreadyRandomHave.Add (objCollectChan[rand]);
			objCollectChan.Remove (objCollectChan [rand]);

			objAlreadyRandomHave [i].gameObject.SetActive (true);

			int indexSprite = Random.Range(0, chanSprites.Count);
			objAlreadyRandomHave [i].sprite = chanSprites [indexSprite];
			chanSprites.Remove (chanSprites [indexSprite]);
		}

		for(int i=0;i< chanNeedCleanImage.Length; i++)
		{
			// Sprites are drawn without repeats; the name checks run before Remove because index
			// refers to the current list. Other sprites keep the kind set on the object.
			int index = Random.Range (0, chanSprites.Count);
			chanNeedCleanImage[i].sprite = chanSprites [index];
			if (chanSprites [index].name == "type2_3") {
				chanNeedCleanImage [i].GetComponent<DragObjToMakeKind> ().kind = ObjKind.锅勺;
			}
			if (chanSprites [index].name == "type2_4") {
				chanNeedCleanImage [i].GetComponent<DragObjToMakeKind> ().kind = ObjKind.打蛋器;
			}
			chanSprites.Remove (chanSprites [index]);

		}
	}

	void InitPing()
	{
		// Dirty bottles get sprites first, and the already-present bottles take distinct ones from
		// what is left.
		int needCleanNum = pingNeedCleanImage.Length;
		for(int i=0;i<needCleanNum;i++){
			int rand = Random.Range (0, pingSprites.Count);
			pingNeedCleanImage[i].sprite=pingSprites[rand];
			pingSprites.Remove (pingSprites [rand]);
		}

		int haveObjNum=objAlreadyHaveImage.Count; 
		for (int i = 0; i < haveObjNum; i++) {
			int rand=Random.Range (0, pingSprites.Count);
			objAlreadyHaveImage [i].sprite = pingSprites [rand];
			pingSprites.Remove (pingSprites [rand]);
		}
	}

	void SetItemYellowTips()
	{
		int pingNum = pingNeedCleanImage.Length;
		int chanNum = chanNeedCleanImage.Length;

		for (int i = 0; i < pingNum; i++) {
			DragObjToMakeKind item = pingNeedCleanImage [i].GetComponent<DragObjToMakeKind> ();
			item.yellowTips = yellowTips [0];
			item.allowDistance = allowDistance [0];
		}

		for (int i = 0; i < chanNum; i++) {
			DragObjToMakeKind item = chanNeedCleanImage [i].GetComponent<DragObjToMakeKind>();
			item.yellowTips=yellowTips[1];
			item.allowDistance = allowDistance [1];
		}

        // Lid i uses tip and distance entry 2+i, so both arrays need two entries beyond the bottle
        // and utensil ones.
        int guoGaiNum = GuoGaiAnim.Length;
		for (int i = 0; i < guoGaiNum; i++) {
            DragObjToMakeKind item = GuoGaiAnim[i].GetComponent<DragObjToMakeKind>();
			item.yellowTips = yellowTips [2 + i];
			item.allowDistance = allowDistance [2+i];
		}
	}

	void Update()
	{
		// The flag makes the first lid animation start only once.
		if(objCollectPing.Count==0 && objCollectChan.Count==0 &&!IsStartPutGuoGai1){
			
			IsStartPutGuoGai1 = true;

            GuoGaiAnim[0].DOPlay();
		}

		if(objCollectPing.Count==0 && objCollectChan.Count==0 &&IsPutGuoGai1Completed){
			
			GuoGaiAnim[1].DOPlay();

		}

        // Completion is detected by the second lid object becoming inactive; isFinished keeps the
        // tips, save and sound to a single run.
        if (!GuoGaiAnim[1].gameObject.activeSelf && !isFinished) {
			isFinished = true;

			ShowWord.instance.ShowTips ();

			PlayerPrefs.SetInt ("cookbench",1);
			MusicManager.instance.PlaySound ("goodJob1", false);
		}
	}

	public void PutRightPosAfterAction(DragObjToMakeKind item)
    {
        if (this.gameObject == null || !this.gameObject.activeSelf)
        {
            return;
        }
		// The dropped item's sprite is copied into the slot, so the slot shows what was dragged.
		Sprite sprite = item.gameObject.GetComponent <Image>().sprite;
		Vector3 currPos = item.transform.position;
		if(item.kind==ObjKind.瓶类){
			List<Vector3> posList = TransImageLstToVec3Lst (objCollectPing);
			// The nearest empty slot is chosen by world position; -1 ends the call without placing
			// anything.
			int minIndex=GameManager.Instance.CalcMinDistance (currPos, posList);
			if (minIndex == -1) {
				return;
			}
			objCollectPing [minIndex].gameObject.SetActive (true);
			objCollectPing [minIndex].sprite = sprite;
			objCollectPing.Remove (objCollectPing [minIndex]);

		}
		if(item.kind==ObjKind.锅铲类 || item.kind==ObjKind.打蛋器 || item.kind==ObjKind.锅勺){
			List<Vector3> posList = TransImageLstToVec3Lst (objCollectChan);
			int minIndex=GameManager.Instance.CalcMinDistance (currPos, posList);
			if (minIndex == -1) {
				return;
			}
			objCollectChan [minIndex].gameObject.SetActive (true);
			// A sprite named "type2_6" is shown in the slot as guoshaoSprite instead of itself.
			if (sprite.name == "type2_6") {
				objCollectChan [minIndex].sprite = guoshaoSprite;
			} else {
				objCollectChan [minIndex].sprite = sprite;
			}
			objCollectChan.Remove (objCollectChan [minIndex]);

		}
		if(item.kind==ObjKind.锅盖1){
			objCollectGuoGai [0].SetActive (true);
			// Read by Update to start the second lid animation.
			IsPutGuoGai1Completed = true;
		}
		if(item.kind==ObjKind.锅盖2){
			objCollectGuoGai [1].SetActive (true);
		}
	}

	/// <summary>
	/// Positions keep the list order, so the index from CalcMinDistance maps straight back to the
	/// Image list.
	/// </summary>
	List<Vector3> TransImageLstToVec3Lst(List<Image> lst)
	{
		List<Vector3> posList = new List<Vector3> ();
		int num = lst.Count;
		for (int i = 0; i < num; i++) {
			posList.Add (lst [i].transform.position);
		}
		return posList;
	}

	/// <summary>
	/// 回到主菜单
	/// </summary>
	public void OnClickToGoBack()
	{
		MusicManager.instance.PlayBtnSound();

		GameManager.Instance.HidePanel("CookBench");
	}
}
