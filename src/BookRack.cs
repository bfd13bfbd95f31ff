/*
 * Runs the bookshelf task for four colours. Init shows zero or one book of each colour on the
 * rack, then spawns a random number of draggable books of each colour from a prefab. Each drop
 * reveals the next hidden rack book of that colour and counts down the total; the task completes
 * when the total reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class BookRack : MonoBehaviour
{
	public List<GameObject> redBooks;
	public List<GameObject> greenBooks;
	public List<GameObject> yellowBooks;
	public List<GameObject> blueBooks;

	public GameObject bookPrefab;
	public GameObject[] yellowTips;
	public Vector2[] allowDistance;
    public Transform root;
 
 
    public List<Sprite> bookOutRack;//从书架上拿下来的书
    public GameObject bookParent;

  

    //bgm
    private void Start()
    {

        Init();
        if ( MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlaySchoolRoomSoundByOtherAudio("welcomeBookRack");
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
        //1 书架随机有 2-5本书 2 每次只能拿下来每一种颜色的一本书

        InitBookInRack(redBooks);
        InitBookInRack(greenBooks);
        InitBookInRack(yellowBooks);
        InitBookInRack(blueBooks);

        // The second argument indexes bookOutRack, yellowTips and allowDistance, so those arrays
        // follow the order red, green, yellow, blue.
        InitBooksOutRack(ObjKind.红书,0,redBooks);
        InitBooksOutRack(ObjKind.绿书,1, greenBooks);
        InitBooksOutRack(ObjKind.黄书,2, yellowBooks);
        InitBooksOutRack(ObjKind.蓝书,3, blueBooks);
    }

    private void InitBooksOutRack(ObjKind kind,int bookSpriteIndex, List<GameObject> books)
    {
        // The upper bound is exclusive, so with 5 hidden books left, 2 to 4 are spawned; this
        // keeps a hidden rack slot for every spawned book.
        int num = Random.Range(2, books.Count);
        bookNum += num;//书的总数

        for (int i = 0; i < num; i++)
        {
            GameObject book = Instantiate(bookPrefab);
            // Passing false keeps the prefab's local layout under bookParent.
            book.transform.SetParent(bookParent.transform,false);
            ItemInfo info = new ItemInfo(kind, bookOutRack[bookSpriteIndex], null, null, null);
            book.GetComponentInChildren<SelectItem>().Init(info);

           DragObjToMakeKind drag= book.GetComponentInChildren<DragObjToMakeKind>();

            GameManager.Instance.InitDragObj(drag, kind, yellowTips[bookSpriteIndex], allowDistance[bookSpriteIndex], drag.transform.localPosition, root
                ,true,false,false);
        }

    }

    private void InitBookInRack(List<GameObject> books)
    {
        // Gives 0 or 1: that many books are shown at once and dropped from the list, leaving only
        // hidden slots for later drops.
        int index = Random.Range(0, 2);

        for (int i = 0; i < index; i++)
        {
            books[0].SetActive(true);
            books.Remove(books[0]);
        }
    }

    private int bookNum = 0;//书的总数

    public void PutRightPosAfterAction(DragObjToMakeKind dragObj)
    {
        if (gameObject == null || gameObject.activeSelf == false)
            return;

        // If the spawn counts were 3, 2, 4 and 2, for example, eleven drops bring this to zero.
        bookNum--;


            // Each drop reveals the first hidden book of its colour and removes it, so the next
            // drop of that colour fills the following slot.
            switch (dragObj.kind)
        {
            case ObjKind.红书:
                redBooks[0].SetActive(true);
                redBooks.Remove(redBooks[0]);
                break;
            case ObjKind.绿书:
                greenBooks[0].SetActive(true);
                greenBooks.Remove(greenBooks[0]);
                break;
            case ObjKind.黄书:
                yellowBooks[0].SetActive(true);
                yellowBooks.Remove(yellowBooks[0]);
                break;
            case ObjKind.蓝书:
                blueBooks[0].SetActive(true);
                blueBooks.Remove(blueBooks[0]);
                break;
            default:
                break;
        }

        if(bookNum == 0)
        {
            //完成
            ShowWord.instance.ShowTips();
            PlayerPrefs.SetInt("bookrack", 1);
            MusicManager.instance.PlaySound("goodJob1", false);
        }
    }

    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("BookRack");
    }
}
