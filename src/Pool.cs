/*
 * Runs a bowl-washing loop. Init resets the bowl and hand, then slides the rag into place after
 * one second. Update plays the bowl's "before" animation once the rag is in place and the bowl
 * sits at its start position. After CanWash, rubbing the rag over the bowl spawns bubbles, and
 * releasing with at least 40 bubbles starts a timed chain of tap, flow, bubble and water-line
 * animations. That chain ends in ResetWaterAnim, which clears the bubbles and plays the hand's
 * "go" animation.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Pool : MonoBehaviour
{
    //bowl的总个数
    public const int bowlNum = 5;
    /// <summary>
    /// Counts the washes that have reached the water-line stage. SetWaterLineAnim increments it,
    /// and ResetObjNeededWashAndHand compares it with bowlNum.
    /// </summary>
    private int bowlNumNow;

    //做的抹布
    public GameObject rag;
    //目标位置
    public Vector3 ragStartPos;
    public DragObj dragRag;
    /// <summary>
    /// Rag position at the last spawned bubble. A new bubble needs the rag to have moved more than
    /// 0.5 units from here.
    /// </summary>
    private Vector3 lastRagPos;

    //要洗的碗
    public Image neededWashImage;
    public GameObject objneededWash;
    public DOTweenAnimation neededWashAnim;

    //要洗的脏image
    public GameObject objdirty;
    public Image dirtyImage;
    public Sprite[] dirtySprites;

    //抹布擦碗时产生的泡沫
    public CreateBubble bubble;
    
    //绿牌
    public Image tag;
    public Sprite tagOn;
    public Sprite tagOff;

    public Sprite[] neededWashSprite;

    public GameObject hand;
    public DOTweenAnimation handAnim;

    /// <summary>
    /// Set by the rag's slide-in tween. It gates the bowl's entry animation in Update.
    /// </summary>
    private bool isRagMoveFinished;
    /// <summary>
    /// Stays true while a bowl is in play, so Update restarts the "before" animation once rather
    /// than every frame. It is cleared one second after a reset.
    /// </summary>
    private bool isWashing;
    private bool isCanWash;
    private bool isCanFlowWater;
    private bool isCanGetWashed;     //表示碗池里是否有水且可以洗碗
    
    public Vector3 neededWashStartPos;//neededWashStartPos为要开始洗碗的初始位置
    public Vector3 handStartPositon;
    
    public Animator waterFlow;//流水动画
    public Animator waterFlow2;//流水动画
    public Animator waterLine;//池子的水动画
    public Yellowtips waterInPool;

    /// <summary>
    /// Holds the bubbles of the current wash, oldest first. ResetWaterAnim empties it.
    /// </summary>
    private List<GameObject> BubblesList = new List<GameObject>();

    /// <summary>
    /// Limits the "Savewater" sound to the first tap-on.
    /// </summary>
    private bool isFirstTapOn = true;
    
    public void OnDisable()
    {
        // The name string matches the StartCoroutine("ResetWaterLineAndWaterInPool") call in
        // ResetWaterAnim.
        StopCoroutine("ResetWaterLineAndWaterInPool");
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.StopOtherSound();
        }
    }

    void Init()
    {
        ResetObjNeededWashAndHand();
        lastRagPos = rag.transform.position;  //赋初值
        // Invoking by name delays the rag's slide-in by one second.
        Invoke("MoveRagToStartPos",1f);
        // Rag dragging stays off until Update sees isCanWash.
        dragRag.enabled = false;
        isCanGetWashed = false;
    }
    
    private void MoveRagToStartPos()
    {
        var tweener = rag.transform.DOLocalMove(ragStartPos, 0.8f);
        tweener.OnComplete(() => { isRagMoveFinished = true; });
    }
    
    void Start()
    {
        Init();
        
        //播放音乐
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlayCookSound("welcomePool");
        }
    }
    
    void Update()
    {
        // The position check passes because ResetNeededWash assigns neededWashStartPos directly.
        // Unity's Vector3 equality also tolerates tiny differences.
        if (isRagMoveFinished && ! isWashing && objneededWash.transform.localPosition == neededWashStartPos)
        {
            isWashing = true;
            neededWashAnim.DORestartById("before");
        }
        if (isCanWash)
        {
            dragRag.enabled = true;
            // Example: a rag 1.0 from the bowl and 0.6 from the last bubble spawns a bubble, while
            // 0.4 from the last bubble does not. This spaces the bubbles along the stroke.
            if (Vector3.Distance(rag.transform.position, objneededWash.transform.position) < 2.5 && Vector3.Distance(rag.transform.position, lastRagPos) > 0.5)
            {
                lastRagPos = rag.transform.position;
                var go = bubble.CreateBubbles(rag.transform.position, new Vector3(0, 0, 0));
                BubblesList.Add(go);
                // On the 101st bubble the oldest is destroyed, so at most 100 stay alive.
                if (BubblesList.Count > 100)
                {
                    Destroy(BubblesList[0]);
                    BubblesList.Remove(BubblesList[0]);
                }
                MusicManager.instance.PlayOtherSound("cook/bubble");
            }
            
            int BubblesNum = BubblesList.Count;
            // Finishing needs 40 bubbles and the mouse button up, so the wash ends on release
            // rather than mid-drag.
            if (BubblesNum >= 40 && ! Input.GetMouseButton(0))
            {
                isCanWash = false;
                dragRag.enabled = false;
                rag.transform.DOLocalMove(ragStartPos, 0.5f);
                isCanFlowWater = true;
            }
        }
        // isCanFlowWater is cleared at once, so the water sequence starts a single time per wash.
        if (isCanFlowWater && ! isCanWash)
        {
            isCanFlowWater = false;
            SetWaterFlowAnim();
        }
    }

    void ResetNeededWash()
    {
        objneededWash.transform.localPosition = neededWashStartPos;//重新定义要洗的位置
        neededWashImage.sprite = neededWashSprite[Random.Range(0, neededWashSprite.Length)];
        dirtyImage.sprite = dirtySprites[Random.Range(0, dirtySprites.Length)];//重新挑选一种要洗的污渍
        // Fading to 1 over zero seconds makes the stain fully opaque again after the previous wash
        // faded it out.
        dirtyImage.DOFade(1, 0);
    }

    void SetWaterFlowAnim()
    {
        if(isFirstTapOn)
        {
            isFirstTapOn = false;
            MusicManager.instance.PlayCookSoundByOtherAudio("Savewater");
        }
        
        tag.sprite = tagOn;
        MusicManager.instance.PlayCookSoundByOtherAudio("tapon");
        
        waterFlow.gameObject.SetActive(true);
        MusicManager.instance.PlayCookSoundByOtherAudio("flow");
        waterFlow.SetTrigger("IsCanWaterFlow");
        Invoke("SetWaterFlowAnim2",0.2f);
    }

    void SetWaterFlowAnim2()
    {
        waterFlow2.gameObject.SetActive(true);
        waterFlow2.SetTrigger("IsCanFlowWater2");
        //播放气泡动画
        var count = BubblesList.Count;
        for (int i = 0; i < count; i++)
        {
            // Each bubble must carry a DOTweenAnimation, and DOPlay starts its tween.
            BubblesList[i].GetComponent<DOTweenAnimation>().DOPlay();
        }
        dirtyImage.DOFade(0, 2.8f);
        Invoke("SetWaterLineAnim", 0.2f);
    }
    
    void SetWaterLineAnim()
    {
        //流水的动画
        waterLine.gameObject.SetActive(true);
        waterInPool.enabled = true;
        isCanGetWashed = true;
        Invoke("ResetWaterAnim", 3.1f);
        // Because the count rises here, ResetObjNeededWashAndHand sees it equal bowlNum on the
        // fifth pass.
        bowlNumNow++;
    }

    //关掉流水动画和绿牌，销毁泡沫
    void ResetWaterAnim()
    {
        tag.sprite = tagOff;
        MusicManager.instance.PlayCookSoundByOtherAudio("tapoff");
        waterFlow.gameObject.SetActive(false);
        waterFlow2.gameObject.SetActive(false);
        StartCoroutine("ResetWaterLineAndWaterInPool");
        
        //销毁执行完动画的两次冒泡
        int BubblesNum = BubblesList.Count;
        for (int i = 0; i < BubblesNum; i++)
        {
            Destroy(BubblesList[i]);
        }
        BubblesList.Clear();
        // SetWaterLineAnim has set isCanGetWashed by now, so the hand's "go" animation follows
        // each finished wash.
        if (isCanGetWashed)
        {
            handAnim.DORestartById("go");
        }
    }
    
    //延时关掉池子的水
    IEnumerator ResetWaterLineAndWaterInPool()
    {
        yield return new WaitForSeconds(1.0f);
        waterLine.gameObject.SetActive(false);
        waterInPool.enabled = false;
    }

    public void ResetObjNeededWashAndHand()
    {
        hand.transform.localPosition = handStartPositon;
        ResetNeededWash();
        // On the fifth bowl the panel hides and the cupboard opens instead of rearming.
        if (bowlNumNow == bowlNum)
        {
            //音效实现
            OnClickToGoBack();
            GameManager.Instance.ShowPanel("CupBoard");
        }
        else
        {
            // The one-second delay lets the new bowl settle before Update may trigger its entry
            // animation again.
            Invoke("ResetIsWashing",1f);
        }
    }

    void ResetIsWashing()
    {
        isWashing = false;
    }
    
    public void CanWash()
    {
        isCanWash = true;
    }

    public void OnClickToGoBack()
    {
        MusicManager.instance.PlayBtnSound();
        GameManager.Instance.HidePanel("Pool");
    }
}
