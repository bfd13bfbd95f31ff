/*
 * Runs the floor-cleanup task. Init gives each rubbish object a random, unrepeated ground/moving
 * sprite pair and registers it as a draggable. PutRightPosAfterAction counts each drop and
 * finishes the task once every rubbish object has been dropped.
 */
using UnityEngine;
using System.Collections.Generic;


//地板上的垃圾清理
public class BookFloor : MonoBehaviour
{
	public List<GameObject> rubbishs;//五个垃圾
    public List<Sprite> rubbishGroundSprites;//地面上的垃圾
    public List<Sprite> rubbishMoveSprites;//移动时的垃圾
	public GameObject yellowTips;
    public Vector2 allowDistance;
    public Transform root;

    //bgm
    private void Start()
    {

        Init();


        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlaySchoolRoomSound("welcomeBookFloor");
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
        //1 在地板上的垃圾可以拖动到垃圾桶里面
        //2 功能实现完成以后地板上的垃圾可以第一次打开的时候随机摆放，因为每次垃圾数量是4-5个

        for (int i = 0, count = rubbishs.Count; i < count; i++)
        {
            // The chosen pair is removed afterwards, so the two sprite lists must stay parallel
            // and hold at least rubbishs.Count entries.
            int index = Random.Range(0, rubbishGroundSprites.Count);
            ItemInfo itemInfo = new ItemInfo(ObjKind.通用类, rubbishGroundSprites[index], rubbishMoveSprites[index], null, null);
            rubbishs[i].GetComponent<SelectItem>().Init(itemInfo);

            GameManager.Instance.InitDragObj(rubbishs[i].GetComponent<DragObjToMakeKind>(), ObjKind.通用类, yellowTips, allowDistance, rubbishs[i].transform.localPosition, root,true,false,false);

            rubbishGroundSprites.Remove(rubbishGroundSprites[index]);
            rubbishMoveSprites.Remove(rubbishMoveSprites[index]);
        }
    }


    private int rubbishNum = 0;
    public void PutRightPosAfterAction(DragObjToMakeKind dragObj)
    {
        //播放垃圾小时的音效
        MusicManager.instance.PlaySchoolRoomSound("bumf");
        // The count is compared with rubbishs.Count, so with five rubbish objects the fifth drop
        // saves the "bookfloor" flag and plays praise.
        rubbishNum++;
        if (rubbishNum == rubbishs.Count)
        {
            //显示动画和台词
           ShowWord.instance.ShowTips();
           PlayerPrefs.SetInt("bookfloor", 1);
           MusicManager.instance.PlaySound("goodJob1", false);
        }
    }
    
    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("BookFloor");
    }
}
