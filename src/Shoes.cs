/*
 * Sets up a shoe-pairing game. Init places each shoe pair in a random free slot, showing one shoe
 * and hiding its partner, and records that slot's yellow tip and allowed distance. It then puts
 * each ground shoe in a random free ground slot and registers it with GameManager as draggable
 * toward the tip with the same index. PutRightPosAfterAction reveals the hidden partner whose tip
 * matches the dropped object. Once every partner shows, it shows the tips, stores a "shoes" flag
 * in PlayerPrefs and plays praise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shoes : MonoBehaviour
{
    public List<Sprite> shoesLeftSprites;
    public List<Sprite> shoesRightSprites;

    public List<Image> shoesLeft;
    public List<Image> shoesRight;
    
    public List<GameObject> shoesOnGround;
    public List<Sprite> shoesOnGroundSprites;
    public List<Sprite> shoesOnMove;

    public List<GameObject> yellowTips;
    public List<Vector2> allowDistance;
    /// <summary>
    /// shoesHide, yelTips and allowDis are parallel lists: index i belongs to the pair placed in
    /// iteration i of the first loop.
    /// </summary>
    private List<GameObject> shoesHide = new List<GameObject>();
    private List<GameObject> yelTips = new List<GameObject>();
    private List<Vector2> allowDis = new List<Vector2>();
	
	public Transform root;
    void Start()
    {
        Init();
        
        //播放音乐
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlayHallSound("welcomeShoes");
        }
    }
    
    public void OnDisable()
    {
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.StopOtherSound();
        }
    }

    void Init()
    {
        //初始化三双鞋
        for (int i = 0; i < shoesLeftSprites.Count; i++)
        {
            // Picking from shrinking slot lists and removing the chosen slot means no slot is used
            // twice. For example, with three slots the second pair draws from the two that remain.
            int shoesIndex = Random.Range(0, shoesLeft.Count);
            shoesLeft[shoesIndex].sprite = shoesLeftSprites[i];
            shoesRight[shoesIndex].sprite = shoesRightSprites[i];
            //随机显示左鞋或右鞋，另一只先隐藏
            if (Random.Range(0, 2) == 0)
            {
                shoesLeft[shoesIndex].gameObject.SetActive(true);
                shoesHide.Add(shoesRight[shoesIndex].gameObject);
            }
            else
            {
                shoesRight[shoesIndex].gameObject.SetActive(true);
                shoesHide.Add(shoesLeft[shoesIndex].gameObject);
            }
            //增加初始化的黄色提示
            yelTips.Add(yellowTips[shoesIndex]);
            //增加对应的允许距离
            allowDis.Add(allowDistance[shoesIndex]);
            //移除已使用的位置，避免重复选中
            shoesLeft.Remove(shoesLeft[shoesIndex]);
            shoesRight.Remove(shoesRight[shoesIndex]);
            yellowTips.Remove(yellowTips[shoesIndex]);
            allowDistance.RemoveAt(shoesIndex);
        }
        //初始化地上的几双鞋
        for (int i = 0; i < shoesOnGroundSprites.Count; i++)
        {
            int shoesOnGroundIndex = Random.Range(0, shoesOnGround.Count);
            //根据索引生成结构体
            var info = new ItemInfo(ObjKind.泡泡鞋 + i,shoesOnGroundSprites[i], shoesOnMove[i], null, null);
            shoesOnGround[shoesOnGroundIndex].GetComponent<SelectItem>().Init(info);
            //移除已使用的地上位置，避免重复选中
            var dragKind = shoesOnGround[shoesOnGroundIndex].GetComponent<DragObjToMakeKind>();
            dragKind.kind = info.kind;
            // The drop target is yelTips[i] with allowDis[i], so ground shoe i pairs with the shoe
            // placed in iteration i of the first loop. The slot's current local position becomes
            // the drag start.
            GameManager.Instance.InitDragObj(dragKind, dragKind.kind, yelTips[i], allowDis[i], dragKind.transform.localPosition, root, false, false, false);
            shoesOnGround.Remove(shoesOnGround[shoesOnGroundIndex]);
        }
    }
    
    public void PutRightPosAfterAction(DragObjToMakeKind dragObj)
    {
        if (gameObject == null || !gameObject.activeSelf)
        {
            return;
        }
        int yelTipCount = yelTips.Count;
        for (int i = 0; i < yelTipCount; i++)
        {
            // Matching is by tip object reference, so the dropped object's tip decides which
            // hidden shoe to reveal.
            if (dragObj.yellowTips == yelTips[i])
            {
                shoesHide[i].SetActive(true);
            }
        }

        int shownNum = 0;
        for (int i = 0; i < yelTipCount; i++)
        {
            if (shoesHide[i].activeSelf)
            {
                shownNum++;
            }
        }

        // Example: with three pairs, the third reveal brings shownNum to 3 and completes the game.
        if (shownNum == yelTipCount)
        {
            ShowWord.instance.ShowTips();
            PlayerPrefs.SetInt("shoes", 1);//说明今天玩游戏的任务已经完成，晚上醒来刷新状态
            MusicManager.instance.PlaySound("goodJob1", false);
        }
    }
    
    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("Shoes");
    }
}
