/*
 * Runs the bed-making task. Init deals random unrepeated sprites to the loose cloth, picks one
 * look for each bedside piece, and sets every piece up as a draggable through GameManager. Every
 * drop reports to PutRightPosAfterAction, which counts it and shows the monkey or pillow in its
 * place. Update polls the drop count and the bed sprite, and on the first frame both are met it
 * shows praise and saves a flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//桌子上摆放小猴子和枕头，并清理桌子上的杂乱的东西
public class BedsMade : MonoBehaviour
{
    public GameObject monkey;
    public GameObject pillow;
    public GameObject monkeyAtRightPos;
    public GameObject pillowAtRightPos;
    public GameObject[] cloth;//衣服


    public List<Sprite> clothSpritesUnSelect;//没选中时的衣服的图片资源
    public List<Sprite> clothSpritesSelect;//选中时衣服的图片资源


    public GameObject clothOnBedsideLeft;//床的左边的衣服，此服务单可以拖动,深色系
    public Sprite[] clothOnBedsideLeftUnSelectSprite;

    public Sprite[] clothOnBedsideLeftSelectSprite;

    public GameObject clothOnBedsideRight;//浅色系
    public Sprite[] clothOnBedsideRUnselectSprite;

    public Sprite[] clothOnBedsideRSelectSprite;



    public GameObject yellowTips;
    public Vector2 allowDistance;
    public Transform root;

    public Image bed;
    public Sprite bedSprite;



    //bgm
    private void Start()
	{

        Init();

        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlayBedRoomSound("welcomebedsmade");
            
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
		//桌子上摆放的东西
		monkey.GetComponent<SelectItem> ().Init (monkey.GetComponent<ItemInfo>());
		// The monkey and pillow use the ItemInfo components already on them and are not set up as
		// draggables here, unlike the cloth below.
		pillow.GetComponent<SelectItem> ().Init (pillow.GetComponent<ItemInfo>());
		int clothNum = cloth.Length;

		//1 桌子上摆放小猴子和枕头
		//2 桌子上的东西每次随机摆放（小猴子和枕头除外）
		//3 桌子上的东西都可以拖动，拖动之后放到桌子下面的硬件上


		for (int i = 0; i < clothNum; i++)
		{
			// Each piece takes a random sprite pair that is then removed, so no two pieces look
			// alike; both sprite lists must stay parallel and hold at least cloth.Length entries.
			int index = Random.Range (0, clothSpritesUnSelect.Count);
			
			cloth [i].SetActive (true);
            ItemInfo tmpinfo = new ItemInfo(ObjKind.通用类, clothSpritesUnSelect[index], clothSpritesSelect[index], null, null);

            cloth[i].GetComponent<SelectItem>().Init(tmpinfo);
            DragObjToMakeKind drag= cloth[i].GetComponent<DragObjToMakeKind>();

            GameManager.Instance.InitDragObj(drag, tmpinfo.kind, yellowTips, allowDistance, cloth[i].transform.localPosition, root, true, false,false);


            clothSpritesSelect.Remove(clothSpritesSelect[index]);
			clothSpritesUnSelect.Remove (clothSpritesUnSelect[index]);
		}

        // The bedside pieces choose from fixed arrays without removing anything. With the monkey
        // and pillow, they make up the four extra drops that the completion check adds to
        // cloth.Length.
        InitBedsideCloth(clothOnBedsideLeft, clothOnBedsideLeftUnSelectSprite, clothOnBedsideLeftSelectSprite);

        InitBedsideCloth(clothOnBedsideRight, clothOnBedsideRUnselectSprite, clothOnBedsideRSelectSprite);



    }


    private void InitBedsideCloth(GameObject cloth,Sprite[] unselect, Sprite[] select)
    {
        int index = Random.Range(0, unselect.Length);

        ItemInfo tmpinfo = new ItemInfo(ObjKind.通用类, unselect[index], select[index], null, null);

        cloth.GetComponent<SelectItem>().Init(tmpinfo);
        DragObjToMakeKind drag = cloth.GetComponent<DragObjToMakeKind>();

        GameManager.Instance.InitDragObj(drag, tmpinfo.kind, yellowTips, allowDistance, cloth.transform.localPosition, root, true, false, false);
    }


    /// <summary>
    /// Every drop increments collectNum whatever its kind; only 猴子 and 枕头 also reveal their placed
    /// counterpart.
    /// </summary>
    public void PutRightPosAfterAction(DragObjToMakeKind  dragObj)
    {
        if (gameObject == null || gameObject.activeSelf == false)
            return;

        collectNum++;


        switch (dragObj.kind)
        {
            case ObjKind.猴子:
                monkeyAtRightPos.SetActive(true);
                break;
            case ObjKind.枕头:
                pillowAtRightPos.SetActive(true);
                break;
            default:

                break;
        }

    }

    /// <summary>
    /// Polls each frame because completion also depends on the bed's sprite, which this class never
    /// assigns.
    /// </summary>
    private void Update()
    {
        // Done when cloth.Length + 4 drops have happened (for example 5 shirts give 9) and the bed
        // shows the made sprite; isFinished keeps the praise, save and sound to a single time, even
        // after the word popup is hidden.
        if (collectNum == cloth.Length + 2 + 2 && bed.sprite == bedSprite && !ShowWord.instance.word.activeSelf && !isFinished)
        {
            isFinished = true;
            ShowWord.instance.ShowTips();
            PlayerPrefs.SetInt("bedsmade", 1);
            MusicManager.instance.PlaySound("goodJob1", false);
        }
    }

    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("BedsMade");
    }




    /// <summary>
    /// Written by PutRightPosAfterAction and read by Update.
    /// </summary>
    int collectNum = 0;
    private bool isFinished = false;
}
