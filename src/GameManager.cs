/*
 * Provides scene-wide helpers for a drag-and-place game. It checks whether a dragged item sits
 * close enough to its outline target, shows and hides those outlines, finds the nearest candidate
 * position, fills in a drag item's settings, and opens or closes level panels on the canvas.
 * Instance is set in Awake, so callers must run after it. A panel opened by ShowPanel hides the
 * home object until HidePanel destroys the panel and shows home again. SetSibling and ResetSibling
 * share two fields, so each lift must be undone before another object is lifted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// ShowPanel appends the panel name to this prefix, so "Mirror" loads "GameLevel/Mirror" from a
    /// Resources folder.
    /// </summary>
    private const string GAME_LEVEL_PATH = "GameLevel/";

    /// <summary>
    /// The latest Awake overwrites this reference and nothing clears it, so reading Instance before
    /// any Awake gives null.
    /// </summary>
    private static GameManager _instance;
    public static GameManager Instance { get { return _instance; } }

    public GameObject canvas;
    public GameObject home;
    /// <summary>
    /// These hold one slot shared by SetSibling and ResetSibling; a second SetSibling before
    /// ResetSibling overwrites the first object's saved parent and index.
    /// </summary>
    private int sibling;
    private Transform parent;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 拖动检测是否位置正确
    /// </summary>
    public bool PutRightPos(DragObjToMakeKind item)
    {
        // Items flagged to use a collider are not judged by distance here and get false.
        if (item.useCollider)
        {
            return false;
        }
        else
        {
            // 参照物体
            Vector3 pos = item.transform.position;
            // If the multi-slot search below finds no free slot, this stays at the world origin
            // and the box test runs against (0,0).
            Vector3 customTarget = new Vector3();
            if (!item.isCanChangeYellowTips)
            {
                customTarget = item.yellowTips.transform.position;
            }
            else
            {
                // A child counts as a free slot when its own first child is inactive, and the last
                // free child becomes the target; each child needs a child of its own or
                // GetChild(0) throws.
                int childCount = item.yellowTips.transform.childCount;
                int posCount = 0;
                for (int i = 0; i < childCount; i++)
                {
                    Transform child = item.yellowTips.transform.GetChild(i);
                    if (!child.GetChild(0).gameObject.activeSelf)
                    {
                        posCount++;
                        customTarget = child.position;
                    }
                }

                // With two or more free slots the parent's centre is used. With one or none, the
                // tolerance becomes 1.5 by 1.2 and stays written on the item for later calls.
                if (posCount >= 2)
                {
                    customTarget = item.yellowTips.transform.position;
                }
                else
                {
                    item.allowDistance = new Vector2(1.5f, 1.2f);
                }
            }

            // The check is a per-axis box and ignores z. For example, target (2,0), item (3.2,0.5)
            // and tolerance (1.5,1.2) give distances 1.2 and 0.5, both inside, so the result is
            // true.
            float disX = Mathf.Abs(customTarget.x - pos.x);
            float disY = Mathf.Abs(customTarget.y - pos.y);
        
            if (disX <= item.allowDistance.x && disY <= item.allowDistance.y)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 隐藏黄色框框提示
    /// </summary>
    public void HideYellowTips(GameObject yellowTips, bool isCanChange = false)
    {
        // In single mode the whole outline object is toggled. In changeable mode it stays active,
        // and each child's Image and Yellowtips components are disabled instead.
        if (yellowTips.activeSelf && !isCanChange)
        {
            yellowTips.SetActive(false);
        }

        if (isCanChange)
        {
            int childCount = yellowTips.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = yellowTips.transform.GetChild(i);
                child.GetComponent<Image>().enabled = false;
                child.GetComponent<Yellowtips>().enabled = false;
            }
        }
    }

    public void ShowYellowTips(GameObject yellowTips, bool isCanChange = false)
    {
        if (!yellowTips.activeSelf && !isCanChange)
        {
            yellowTips.SetActive(true);
        }

        if (isCanChange)
        {
            int childCount = yellowTips.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = yellowTips.transform.GetChild(i);
                // Only free slots are re-enabled, by the same inactive-first-child rule
                // PutRightPos uses, so filled slots stay hidden.
                if (!child.GetChild(0).gameObject.activeSelf)
                {
                    child.GetComponent<Image>().enabled = true;
                    child.GetComponent<Yellowtips>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// 获取最近的黄色提示位置的索引
    /// </summary>
    public int CalcMinDistance(Vector3 pos, List<Vector3> collectionPos)
    {
        if (collectionPos == null)
        {
            return -1;
        }
        // Vector2.Distance drops z, and an empty list skips both loops and returns 0 rather than
        // -1.
        int len = collectionPos.Count;

        float[] distances = new float[len];

        for (int i = 0; i < len; i++)
        {
            distances[i] = Vector2.Distance(collectionPos[i], pos);
        }

        int minIndex = 0;

        for (int i = 0; i < len; i++)
        {
            // Because the test is >=, ties go to the later index; for example, distances 3, 1, 1
            // give 2.
            if (distances[minIndex] >= distances[i])
            {
                minIndex = i;
            }
        }
        return minIndex;
    }

    public void InitDragObj(DragObjToMakeKind dragObj,
        ObjKind kind, GameObject yellowTip,
        Vector2 allowDis, Vector3 startPos, 
        Transform root = null, bool neededYellowTip = true, bool useCol = false,
        bool isCanChangeYellowTip = false)
    {
        // Values are copied as given without checks; a null yellowTip only fails later in
        // PutRightPos or the show and hide helpers.
        dragObj.kind = kind;
        dragObj.yellowTips = yellowTip;
        dragObj.allowDistance = allowDis;
        dragObj.startPos = startPos;
        dragObj.isNeededYellowTips = neededYellowTip;
        dragObj.useCollider = useCol;
        dragObj.root = root;
        dragObj.isCanChangeYellowTips = isCanChangeYellowTip;
    }

    /// <summary>
    /// Loads the prefab from Resources/GameLevel/name and puts it on top of the canvas; a wrong
    /// name leaves prefab null and Instantiate throws.
    /// </summary>
    public void ShowPanel(string name)
    {
        string path = GAME_LEVEL_PATH + name;
        GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        GameObject go = GameObject.Instantiate(prefab);
        go.transform.SetParent(canvas.transform, false);
        go.transform.SetAsLastSibling();
        home.SetActive(false);
    }

    public void HidePanel(string name)
    {
        // Panels made by ShowPanel carry the "(Clone)" suffix, and the bare name covers panels
        // already in the scene; only direct children of the canvas are searched.
        Transform go = canvas.transform.FindChild(name + "(Clone)");
        if (go == null)
        {
            go = canvas.transform.FindChild(name);
        }
        if (go == null)
        {
            // When no match is found, home stays hidden and the tips are left as they are.
            return;
        }
        // Destroy runs at the end of the frame, so deactivating first hides the panel at once.
        go.gameObject.SetActive(false);
        Destroy(go.gameObject);
        home.SetActive(true);
        ShowWord.instance.HideTips();
    }

    public void SetSibling(Transform root, Transform obj)
    {
        sibling = obj.GetSiblingIndex();
        parent = obj.parent;
        obj.SetParent(root);
    }

    public void ResetSibling(Transform obj)
    {
        obj.SetParent(parent);
        // The parent is restored first because the sibling index refers to the old parent's child
        // list.
        obj.SetSiblingIndex(sibling);
    }
}
