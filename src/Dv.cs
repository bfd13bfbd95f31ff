/*
 * Runs a fill-the-frame puzzle. Init shows two random frame slots with fixed sprites, leaving
 * cdsInFrame holding only the empty slots. It then gives each loose piece in cdsOutFrame an
 * ItemInfo whose shadow, horizontal and vertical sprites come from matching indexes. Each accepted
 * drop fills the empty slot nearest to where the piece landed. When none remain, the tip text
 * shows, the "dv" PlayerPrefs flag is set to 1 and a sound plays.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class Dv : MonoBehaviour
{
    public List<GameObject> cdsInFrame;
    //框内固定
    public Sprite[] staticSprite;

    /// <summary>
    /// Loose pieces; verSprites, horSprites and shadowSprites are read at the same index, so each
    /// must be at least this long.
    /// </summary>
    public List<GameObject> cdsOutFrame;
    public List<Sprite> verSprites;
    public List<Sprite> horSprites;
    public List<Sprite> shadowSprites;

    // Use this for initialization
    void Start()
    {
        Init();
        //播放音效
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlayHallSound("welcomeDv");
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

    //list初始化,随机生成
    private void Init()
    {
        int stillCount = 2;
        for (int i = 0; i < stillCount; ++i)
        {
            // Drawing from the shrinking list means the two fixed slots always differ;
            // staticSprite needs entries 0 and 1.
            int index = Random.Range(0, cdsInFrame.Count);
            cdsInFrame[index].SetActive(true);
            cdsInFrame[index].GetComponent<Image>().sprite = staticSprite[i];
            cdsInFrame.Remove(cdsInFrame[index]);
        }

        for (int i = 0, length = cdsOutFrame.Count; i < length; ++i)
        {
            ItemInfo itemInfo = new ItemInfo();
            itemInfo.spriteInBlock = shadowSprites[i];
            itemInfo.spriteInIceBox = horSprites[i];
            // The vertical sprite is what PutRightPosAfterAction shows in the filled slot.
            itemInfo.spriteInRightPos = verSprites[i];

            cdsOutFrame[i].GetComponent<SelectItem>().Init(itemInfo);

        }

    }
    //吸附测试，放置到正确的位置
    public void PutRightPosAfterAction(DragObjToMakeKind dragObj)
    {
        if(gameObject==null||!gameObject.activeSelf)
            return;
        // Positions are gathered in cdsInFrame order, so the index CalcMinDistance returns
        // addresses the same slot in cdsInFrame.
        List<Vector3> posLst = new List<Vector3>();
        for (int i = 0, length = cdsInFrame.Count; i < length; ++i)
        {
            posLst.Add(cdsInFrame[i].transform.position);
        }

        //计算最小的距离
        int minCDPos = GameManager.Instance.CalcMinDistance(dragObj.transform.position, posLst);

        cdsInFrame[minCDPos].SetActive(true);
        cdsInFrame[minCDPos].GetComponent<Image>().sprite = dragObj.GetComponent<SelectItem>().SpriteInRightPos;
        // Removing the filled slot keeps it from being chosen again; an empty list marks the
        // puzzle as done.
        cdsInFrame.Remove(cdsInFrame[minCDPos]);

        //收纳完成触发吉祥物文案
        if (cdsInFrame.Count == 0)
        {
            ShowWord.instance.ShowTips();
            PlayerPrefs.SetInt("dv", 1);
            MusicManager.instance.PlaySound("goodJob1", false);
        }

    }

    //返回大厅
    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("Dv");
    }
}
