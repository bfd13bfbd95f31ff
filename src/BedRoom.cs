/*
 * Bedroom menu handlers: each one asks GameManager to show one sub-task panel by its name string.
 */
using UnityEngine;
using UnityEngine.UI;

public class BedRoom : MonoBehaviour {

    //床上把贡案摆平
    public void OnClickToBedGraderobe()
    {
        GameManager.Instance.ShowPanel("BedGraderobe");

    }

	//桌子上摆放小猴子和枕头
	public void OnClickToBedsMade()
	{
        GameManager.Instance.ShowPanel("BedsMade");

    }

    public void OnClickToMirror()
    {
        GameManager.Instance.ShowPanel("Mirror");

    }


    //地板上的垃圾清理
    public void OnClickToFloor()
    {
        GameManager.Instance.ShowPanel("Floor");
    }





}
