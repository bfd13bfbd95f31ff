/*
 * Spawns a bubble from the prefab as a UI child of this object, gives it a random sprite from
 * BubbleSprites, and places it at pos plus offset in world space.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateBubble : MonoBehaviour
{
    public GameObject bubblePrefab;
    public Sprite[] BubbleSprites;

    public GameObject CreateBubbles(Vector3 pos, Vector3 offset)
    {
        GameObject bubbles = Instantiate(bubblePrefab);
        Image bubblesImg = bubbles.GetComponent<Image>();
        bubbles.transform.SetParent(transform, false);
        bubblesImg.sprite = BubbleSprites[Random.Range(0, BubbleSprites.Length)];
        bubbles.transform.position = pos + offset;
        return bubbles;
    }
}
