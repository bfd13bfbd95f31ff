using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The yellow target frame: blinks while enabled, and is fully opaque again once disabled.
/// </summary>
public class Yellowtips : MonoBehaviour
{
    private Tweener blink;

    void OnEnable()
    {
        blink = GetComponent<Image>().DOFade(0.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    void OnDisable()
    {
        blink.Kill();
        Image image = GetComponent<Image>();
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
    }
}
