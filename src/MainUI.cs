/*
 * Runs the start screen. While idle it loops the start music and shakes the start button about
 * every 2.5 seconds. After the button is pressed, it scrolls the house view from top to bottom
 * over five seconds. As the scroll position enters each of four bands, that band's smoke puff and
 * mouse appear and animate. When a puff has faded, the matching houseNormal image takes its
 * houseMess sprite. Near the bottom it waits two seconds and closes the MainUI panel through
 * GameManager. The smoke, mouse, animator and house arrays are used together by index 0 to 3.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainUI : MonoBehaviour
{
    private bool isStartGame;
    public ScrollRect house;
    public GameObject[] smoke;
    public GameObject[] mouse;
    public Image[] houseNormal;
    public Sprite[] houseMess;
    private bool isScrollGO;
    public Animator[] mouseAnimtor;
    public Animator[] smokeAnimator;
    public Transform startBtn;
    private float timer;
    private bool isMouseSmile;
    private float shakeTimer;
    private bool showHomePanel;

    public void SetGameStart()
    {
        MusicManager.instance.PlayBtnSound();
        // Repeat presses only play the click and stop the shake. On the first press, the clear
        // flag stops the looping start music on the shared source before the smile clip plays, and
        // scrolling starts 0.8 seconds later.
        StopCoroutine("ShakeBtn");
        if (!isStartGame)
        {
            isStartGame = true;
            MusicManager.instance.PlayStartSound("startMouseSmile", true);
            Invoke("SetScrollGo", 0.8f);
        }
    }

    private void Start()
    {
        MusicManager.instance.PlayBGM("startBgMusic");
        StartCoroutine("PlayAiZhengLi");
        StartCoroutine("ShakeBtn");
    }

    private IEnumerator PlayAiZhengLi()
    {
        yield return new WaitForSeconds(0.8f);
        MusicManager.instance.PlayStartSound("aizhengli");
    }

    private void SetScrollGo()
    {
        isScrollGO = true;
    }

    private IEnumerator ShakeBtn()
    {
        // The two-second wait means a single run gives one shake; Update keeps restarting it.
        yield return new WaitForSeconds(2f);
        startBtn.DOShakeScale(1f, 0.3f, 10, 90f);
        MusicManager.instance.PlaySound("btnJump");
    }

    private void Update()
    {
        shakeTimer += Time.deltaTime;
        // Restarting the two-second coroutine every 2.5 seconds gives one shake per 2.5 seconds
        // until the game starts; before the start, Update returns after this block.
        if (shakeTimer > 2.5f && !isStartGame)
        {
            shakeTimer = 0f;
            StopCoroutine("ShakeBtn");
            StartCoroutine("ShakeBtn");
        }

        if (!isStartGame)
        {
            return;
        }

        if (isScrollGO)
        {
            timer += Time.deltaTime;
            // Lerp clamps its factor, so the position moves from 1 to 0 over 5 seconds and then
            // holds. It reaches 0.7 at 1.5 seconds, 0.45 at 2.75 seconds and 0.2 at 4 seconds.
            house.verticalNormalizedPosition = Mathf.Lerp(1f, 0f, timer * 0.2f);
            // This fires on the first scrolling frame, when the position is still near 1, and
            // isMouseSmile limits it to once.
            if (house.verticalNormalizedPosition > 0.75f && !isMouseSmile)
            {
                isMouseSmile = true;
                smokeAnimator[0].SetBool("smokeShow", true);
                mouseAnimtor[0].SetBool("mouseRun", true);
                mouse[0].transform.DOLocalMoveX(125f, 2.5f);
                MusicManager.instance.PlayStartSound("startMouseRun");
            }
        }

        // The band checks run on every frame after the press, even before scrolling begins.
        // Positions in the gaps between bands, such as 0.7 to 0.75, trigger nothing.
        float scrollPos = house.verticalNormalizedPosition;

        if (scrollPos <= 1f && scrollPos > 0.75f && !smoke[0].activeSelf)
        {
            smoke[0].SetActive(true);
            mouse[0].SetActive(true);
        }

        if (scrollPos <= 0.7f && scrollPos > 0.5f && !smoke[1].activeSelf)
        {
            smoke[1].SetActive(true);
            mouse[1].SetActive(true);
            smokeAnimator[1].SetBool("smokeShow", true);
            mouseAnimtor[1].SetBool("mouseRun", true);
            mouse[1].transform.DOLocalMoveX(-155f, 2.5f);
            MusicManager.instance.PlayStartSound("startMouseRun");
        }

        if (scrollPos <= 0.45f && scrollPos > 0.25f && !smoke[2].activeSelf)
        {
            smoke[2].SetActive(true);
            mouse[2].SetActive(true);
            smokeAnimator[2].SetBool("smokeShow", true);
            mouseAnimtor[2].SetBool("mouseRun", true);
            mouse[2].transform.DOLocalMoveX(150f, 2.5f);
            MusicManager.instance.PlayStartSound("startMouseRun");
        }

        if (scrollPos <= 0.2f && scrollPos > 0f && !smoke[3].activeSelf)
        {
            // The last band also needs the puff's Image alpha above 0.9 before it fires.
            if (smoke[3].GetComponent<Image>().color.a > 0.9f)
            {
                smoke[3].SetActive(true);
                mouse[3].SetActive(true);
                smokeAnimator[3].SetBool("smokeShow", true);
                mouseAnimtor[3].SetBool("mouseRun", true);
                mouse[3].transform.DOLocalMoveX(-155f, 2.5f);
                MusicManager.instance.PlayStartSound("startMouseRun");
            }
        }

        for (int i = 0; i < 4; i++)
        {
            // A puff whose Image alpha has dropped below 0.1 is hidden along with its mouse, and
            // the house image at the same index swaps sprites.
            if (smoke[i].GetComponent<Image>().color.a < 0.1f && smoke[i].activeSelf)
            {
                smoke[i].SetActive(false);
                mouse[i].SetActive(false);
                houseNormal[i].sprite = houseMess[i];
            }
        }

        // The position drops below 0.01 at about 4.95 seconds, and the flag stops the two-second
        // Invoke from being queued again on every later frame.
        if (house.verticalNormalizedPosition < 0.01f && !showHomePanel)
        {
            showHomePanel = true;
            Invoke("OnClickToGoBack", 2f);
        }
    }

    private void OnClickToGoBack()
    {
        GameManager.Instance.HidePanel("MainUI");
    }
}
