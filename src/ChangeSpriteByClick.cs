/*
 * Each click advances index and, while index is inside itemSprites, plays a sound and shows that
 * sprite; element 0 is never set here, and extra clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSpriteByClick : MonoBehaviour {

    public Sprite[] itemSprites;

    public Image image;

    int index;

    public void OnClickToChangeSprite()
    {
        index++;
        if(index < itemSprites.Length)
        {
            MusicManager.instance.PlayBedRoomSound("beizi");
            image.sprite = itemSprites[index];
        }
    }
}
