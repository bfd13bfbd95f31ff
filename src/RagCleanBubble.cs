/*
 * Lets the rag wipe bubbles away. Start registers the static instance and caches the children
 * bubbleParent has at that moment. Each drag event then hides every cached, active bubble within
 * cleanDistance of the rag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class RagCleanBubble : MonoBehaviour, IDragHandler
{
    //单例的使用
    private static RagCleanBubble _instance;
    public static RagCleanBubble instance {
        get
        {
            return _instance;
        }
    }
    
    public float cleanDistance;
    public GameObject bubbleParent;
    private List<GameObject> bubbleLst = new List<GameObject>();

    private void Start()
    {
        _instance = this;
        GetBubbleList();
    }
    
    public void GetBubbleList()
    {
        for (int i = 0; i < bubbleParent.transform.GetChildCount(); i++)
        {
            bubbleLst.Add(bubbleParent.transform.GetChild(i).gameObject);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        for (int i = 0; i < bubbleLst.Count; i++)
        {
            // Distance is measured in 2D, so depth is ignored. Hidden bubbles stay in the list and
            // are skipped by the activeSelf check.
            if ((Vector2.Distance(bubbleLst[i].transform.position, this.transform.position) < cleanDistance) && bubbleLst[i].activeSelf)
            {
                bubbleLst[i].SetActive(false);
            }
        }
    }
}
