/*
 * Hall buttons, each opening one sub-scene panel by name through GameManager.ShowPanel.
 */
using UnityEngine;

public class Hall : MonoBehaviour
{
    public void OnClickToDv()
    {
        GameManager.Instance.ShowPanel("Dv");
    }
    public void OnClickToShoes()
    {
        GameManager.Instance.ShowPanel("Shoes");
    }
    public void OnClickToSofa()
    {
        GameManager.Instance.ShowPanel("Sofa");
    }
    public void OnClickToWindow()
    {
         GameManager.Instance.ShowPanel("Window");
    }
}
