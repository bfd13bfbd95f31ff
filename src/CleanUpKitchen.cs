/*
 * Four button handlers, each opening one kitchen sub-panel by name through GameManager.ShowPanel:
 * Pool, CookBench, IceBox and Desk.
 */
using UnityEngine;

//点击厨房界面的按钮，显示子面板
public class CleanUpKitchen : MonoBehaviour {

	public void OnClickToWaterPool(){
        GameManager.Instance.ShowPanel("Pool");
	}

    public void OnClickToCookBench()
    {
        GameManager.Instance.ShowPanel("CookBench");
    }

    public void OnClickToIceBox()
    {
        GameManager.Instance.ShowPanel("IceBox");
    }

    public void OnClickToTable()
    {
        GameManager.Instance.ShowPanel("Desk");
    }
}
