/*
 * Pulses the cleaner's scale in an endless yoyo tween while idle and pauses it during a drag; the
 * animator's "switch" trigger fires at both drag start and drag end.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
public class FloorCleaner : MonoBehaviour, IBeginDragHandler,IEndDragHandler
{
    public Animator cleanerAnimtor;
    Tweener tween;
    private void Start()
    {
        tween = transform.DOScale(new Vector3(1.2f, 1.2f, 0.8f), 1f).SetLoops(-1, LoopType.Yoyo);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        tween.Pause();
        cleanerAnimtor.SetTrigger("switch");
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        cleanerAnimtor.SetTrigger("switch");
        tween.Play();
    }
}
