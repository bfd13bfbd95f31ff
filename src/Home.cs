/*
 * Draws the home map as item images that look messy or tidy by a PlayerPrefs flag keyed by each
 * image's name, where 0 or a missing key means messy. Items come in groups of four, one per floor,
 * so floor n covers indexes 4n to 4n+3. The refresh button resets a floor's flags, plays a smoke
 * and mouse animation, redraws that floor after 1.2 s, then keeps shaking its messy items until
 * all four flags are 1. Awake publishes the singleton; Start shows the MainUI panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Home : MonoBehaviour
{
    private static Home _instance;
    public static Home instance
    {
        get { return _instance; }
    }

    //刷新部分
    public Image[] itemImage;
    /// <summary>
    /// Parallel to itemImage and itemNormal: entry i is the messy look of image i.
    /// </summary>
    public Sprite[] itemMess;
    public Sprite[] itemNormal;

    public Transform[] smokeParent;
    public GameObject smokePrefab;

    public Transform[] mouseParent;
    public GameObject mousePrefab;

    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void OnEnable()
    {
        //启动时播放背景音乐
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("gamePlayBgMusic");
        }
        // Redraws every item on each enable, so flags changed while the panel was hidden show up
        // on return.
        RefreshHome(0, itemImage.Length);
    }
    /// <summary>
    /// 根据范围刷新地图
    /// </summary>
    /// <param name="minIndex"></param>
    /// <param name="maxIndex"></param>
    private void RefreshHome(int minIndex, int maxIndex)
    {
        for (int i = minIndex; i < maxIndex; ++i)
        {
            if (PlayerPrefs.GetInt(itemImage[i].name, 0) == 0)
            {
                itemImage[i].sprite = itemMess[i];
            }
            else
            {
                itemImage[i].sprite = itemNormal[i];
            }
        }
    }
    /// <summary>
    /// 刷新楼层
    /// </summary>
    public void OnClickToRefreshLevel()
    {
        MusicManager.instance.PlayBtnSound();
        int curFloor = GameLevelSelect.instance.GetLevelIndex();

        // Example: on floor 1 this resets the flags of images 4 to 7.
        for (int i = 0; i < 4; ++i)
        {
            PlayerPrefs.SetInt(itemImage[i + curFloor * 4].name, 0);
        }
        GameObject smoke = GameObject.Instantiate(smokePrefab);
        smoke.transform.SetParent(smokeParent[curFloor], false);
        GameObject mouse = GameObject.Instantiate(mousePrefab);
        mouse.transform.SetParent(mouseParent[curFloor], false);
        smoke.GetComponent<Animator>().SetBool("smokeShow", true);
        mouse.GetComponent<Animator>().SetBool("mouseRun", true);
        // The mouse runs to local x = -500 over 2 s, while the redraw happens at 1.2 s under the
        // smoke.
        mouse.transform.DOLocalMoveX(-500, 2f);

        MusicManager.instance.PlayStartSound("startMouseRun",false);

        StartCoroutine(RefreshLevel(curFloor));
    }
    IEnumerator RefreshLevel(int curFloor)
    {
        yield return new WaitForSeconds(1.2f);
        RefreshHome(curFloor * 4, curFloor * 4 + 4);
        // Destroys child 0 of each parent, which is the spawned smoke or mouse when these parents
        // start empty.
        Destroy(smokeParent[curFloor].GetChild(0).gameObject);
        Destroy(mouseParent[curFloor].GetChild(0).gameObject);
        ShakeShake(curFloor);
    }
    public void OnDisable()
    {
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
        }
        // Stopping by name only affects coroutines started by name, which is why ShakeShake starts
        // ShakeItem with a string.
        StopCoroutine("ShakeItem");
    }
    /// <summary>
    /// 重置存档，调试时使用
    /// </summary>
    public void ResetPlayerPrefs()
    {
        int length = itemImage.Length;
        for (int i = 0; i < length; i++)
        {
            PlayerPrefs.SetInt(itemImage[i].name, 0);
        }
        RefreshHome(0, length);
    }
    void Start()
    {
        GameManager.Instance.ShowPanel("MainUI");
    }
    private void ResetScale(int curFloor)
    {
        for (int i = 0; i < 4; ++i)
        {
            itemImage[curFloor*4 + i].transform.localScale = Vector3.one;
        }
    }
    public void ShakeShake(int curFloor)
    {
        // Stopping first keeps a single shake loop running; resetting scale undoes any shake that
        // was cut off mid-tween.
        StopCoroutine("ShakeItem");
        ResetScale(curFloor);
        StartCoroutine("ShakeItem", curFloor);
    }

    IEnumerator ShakeItem(int curFloor)
    {
        while (true)
        {
            // The loop ends only once all four items of the floor are flagged 1.
            if (PlayerPrefs.GetInt(itemImage[curFloor*4].name) == 1 && PlayerPrefs.GetInt(itemImage[curFloor*4 + 1].name) == 1 && PlayerPrefs.GetInt(itemImage[curFloor*4 + 2].name) == 1 && PlayerPrefs.GetInt(itemImage[curFloor*4 + 3].name) == 1)
                break;
            for (int i = 0; i < 4; ++i)
            {
                if (PlayerPrefs.GetInt(itemImage[curFloor*4 + i].name) == 0)
                {
                    // Each messy item waits 3 s before its shake, so with two messy items each is
                    // shaken about every 6 s.
                    yield return new WaitForSeconds(3);
                    itemImage[curFloor*4 + i].transform.DOShakeScale(1f, 0.3f, 10, 90);
                }
            }
        }
        yield return null;
    }
    //返回大厅
    public void OnClickToGoMainUI()
    {
        MusicManager.instance.PlayBtnSound();
        GameManager.Instance.ShowPanel("MainUI");
    }
}
