using UnityEngine;

/// <summary>
/// The mascot's word shown when a room is finished; hidden again whenever a panel closes.
/// </summary>
public class ShowWord : MonoBehaviour
{
    private static ShowWord _instance;
    public static ShowWord instance { get { return _instance; } }

    public GameObject word;

    void Awake()
    {
        _instance = this;
    }

    public void ShowTips()
    {
        word.SetActive(true);
    }

    public void HideTips()
    {
        word.SetActive(false);
    }
}
