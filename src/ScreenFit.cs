using UnityEngine;

public class ScreenFit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Matches the canvas width and four times its height, making this rect a tall scrollable
        // area.
        GetComponent<RectTransform>().sizeDelta = new Vector2(GameManager.Instance.canvas.GetComponent<RectTransform>().rect.width, GameManager.Instance.canvas.GetComponent<RectTransform>().rect.height * 4);
    }
}
