using UnityEngine;

public class Mirror : MonoBehaviour
{
    void Start()
    {
        // Guarded because the panel may start without a MusicManager; OnDisable has the same guard.
        if(MusicManager.instance != null)
        {
            MusicManager.instance.StopBGM();
            MusicManager.instance.PlayBGM("subSceneBgMusic");
            MusicManager.instance.PlayBedRoomSound("welcomemirror");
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

    public void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("Mirror");
    }
}
