/*
 * Floor scene panel: starts the sub-scene music and welcome sound on Start, stops music and other
 * sounds when disabled, and hides the "Floor" panel from its back button.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{
    void Start()
    {
        //播放音效
        if (MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlayBedRoomSound("welcomeFloor");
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
    //返回大厅
    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("Floor");
    }
}
