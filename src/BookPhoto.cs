/*
 * Runs the photo-wall task. Init shuffles the shadow images onto the wall slots and matches each
 * loose photo to the slot holding its shadow. Each drop paints the photo into its slot and sets a
 * new target for the scroll view, which Update eases toward. The fifth drop finishes the task.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//墙上挂照片
public class BookPhoto : MonoBehaviour
{
	public List<Image> photoOutWall;//外面的显示墙上的影子
	public List<Image> photoInWall;
	public List<Sprite> photoSpritesUnselect;//外面的区域上的几个照片
	public List<Sprite> photoSpritesSelect;//外面的，选中了时需要放大显示
	public List<Sprite> photoSpritesInWall;//内部区域需要显示的照片
	public List<Sprite> photoShadow;//阴影的图片
	public List<Vector2> allowDistance;//允许拖动的距离
    public Transform root;

   

    public ScrollRect rect;


    private int collectNum=0;
    List<GameObject> photoInWallSortBySprite = new List<GameObject>();
    List<Vector2> allowDis = new List<Vector2>();
    /// <summary>
    /// Scroll targets indexed by collectNum: drops one to four move the view 0.25 at a time, so
    /// after the second photo the target is 0.5.
    /// </summary>
    float[] scrollRectValue = new float[] { 0, 0.25f, 0.5f, 0.75f, 1 };

    private float targetValue;

    //bgm
    private void Start()
    {

        Init();

        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlaySchoolRoomSoundByOtherAudio("welcomeBookRoom");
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
        //1 点击挂钩图上面的挂放照片的地方放大显示
        //2 显示空钩图片和目前挂放的照片图片，挂放照片图片在钩图片的上方
        //3 既照片放在空钩图片和钩图片的中间

        for (int i = 0, j = photoShadow.Count; i < j; i++)
        {
            // Shadow i goes to a random wall slot, and that slot's allowDistance entry moves with
            // it, so photoInWallSortBySprite[i] and allowDis[i] both belong to shadow i.
            int index = Random.Range(0, photoInWall.Count);
            photoInWall[index].sprite = photoShadow[i];

            photoInWallSortBySprite.Add(photoInWall[index].gameObject);
            photoInWall.Remove(photoInWall[index]);

            allowDis.Add(allowDistance[index]);
            allowDistance.RemoveAt(index);
        }

        for (int i = 0, j = photoSpritesUnselect.Count; i < j; i++)
        {
            int index = Random.Range(0, photoOutWall.Count);

            // Photo i gets kind 照片_1 + i and targets the wall slot holding shadow i; only its
            // outer position is random.
            ItemInfo tmpIteminfo = new ItemInfo(ObjKind.照片_1 + i, photoSpritesUnselect[i], photoSpritesSelect[i], photoSpritesInWall[i], null);
            photoOutWall[index].GetComponent<SelectItem>().Init(tmpIteminfo);

            GameManager.Instance.InitDragObj(photoOutWall[index].GetComponent<DragObjToMakeKind>(), ObjKind.照片_1 + i, photoInWallSortBySprite[i], allowDis[i],
                photoOutWall[index].transform.localPosition, root, false, false, false);
            photoOutWall.Remove(photoOutWall[index]);
        }



    }

    public void PutRightPosAfterAction(DragObjToMakeKind dragObj)
    {
        if (gameObject == null || gameObject.activeSelf == false)
            return;

        // The target slot, reached through dragObj.yellowTips and set up in Init from that photo's
        // wall slot, takes the photo's in-wall sprite.
        dragObj.yellowTips.GetComponent<Image>().sprite = dragObj.GetComponent<SelectItem>().SpriteInRightPos;
        collectNum++;
        // Drops one to four only scroll; the fifth drop ends the task.
        if (collectNum < 5)
        {
            targetValue = scrollRectValue[collectNum];
        }
        else {
            ShowWord.instance.ShowTips();
            PlayerPrefs.SetInt("bookphoto", 1);
            MusicManager.instance.PlaySound("goodJob1", false);
        }

    }

    private void Update()
    {
        if (rect.horizontalNormalizedPosition != targetValue)
        {
            // Each frame closes a deltaTime*4 share of the remaining gap, so at 60 fps the view
            // moves about 7% closer per frame.
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targetValue, Time.deltaTime * 4);
        }
    }


    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("BookPhoto");
    }
}
