using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The home map's vertical house scroll; tells which floor is in view, 0 at the top.
/// </summary>
public class GameLevelSelect : MonoBehaviour
{
    private static GameLevelSelect _instance;
    public static GameLevelSelect instance { get { return _instance; } }

    private const int floorNum = 4;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The floor nearest the scroll position: verticalNormalizedPosition 1 is the top floor (0),
    /// 0 the bottom one (3).
    /// </summary>
    public int GetLevelIndex()
    {
        float pos = GetComponent<ScrollRect>().verticalNormalizedPosition;
        return Mathf.Clamp(Mathf.RoundToInt((1f - pos) * (floorNum - 1)), 0, floorNum - 1);
    }
}
