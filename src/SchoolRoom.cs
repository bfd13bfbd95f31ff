/*
 * Click handlers for the school room. Each asks GameManager to show one panel by name: BookRack,
 * BookTable, BookFloor or BookPhoto.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SchoolRoom : MonoBehaviour
{
    public void OnClickToBookRack()
    {
        GameManager.Instance.ShowPanel("BookRack");
    }

    public void OnClickToBookTable()
    {
        GameManager.Instance.ShowPanel("BookTable");
    }

    public void OnClickToBookFloor()
    {
        GameManager.Instance.ShowPanel("BookFloor");
    }

    public void OnClickToBookPhoto()
    {
        GameManager.Instance.ShowPanel("BookPhoto");
    }
}
