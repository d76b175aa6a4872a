/*
 * Cutscene panel that plays until the user skips it. Awake moves the letterbox blocks inward on
 * taller screens, starts an input-polling loop and schedules the skip button to fade in after five
 * seconds. A mouse press shows the button again. Escape or the button itself runs onSkip, which
 * marks the cartoon as shown, fades the panel to opaque, hides the content, fades back and posts a
 * message to switch the play state to Intro before destroying this object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UICartoon : UIPanel
{
    [SerializeField]
    private Image               m_imgPanel;
    [SerializeField]
    private Button              m_btnSkip;
    [SerializeField]
    private GameObject          m_objCutContent;
    [SerializeField]
    private RectTransform       m_rectTopBlock;
    [SerializeField]
    private RectTransform       m_rectBottomBlock;

    private bool                m_isTweeningSkipButton;

    private void Awake()
    {
        Console.assert(m_imgPanel != null);
        Console.assert(m_btnSkip != null);
        Console.assert(m_objCutContent != null);
        Console.assert(m_rectTopBlock != null);
        Console.assert(m_rectBottomBlock != null);

        float deviceWidth = Screen.width;
        float deviceHeight = Screen.height;
        var ratio = deviceHeight / deviceWidth;

        // The ratio is height over width: 1080/1920 = 0.5625 leaves the blocks in place, while
        // 1536/2048 = 0.75 moves the top block down 60 and the bottom block up 60.
        if (0.6f <= ratio)
        {
            var topAnchodPosition = m_rectTopBlock.anchoredPosition;
            var bottomAnchodPosition = m_rectBottomBlock.anchoredPosition;

            topAnchodPosition.y -= 60;
            bottomAnchodPosition.y += 60;

            m_rectTopBlock.anchoredPosition = topAnchodPosition;
            m_rectBottomBlock.anchoredPosition = bottomAnchodPosition;
        }

        StartCoroutine(coUpdate());

        tweenSkipButton(5);
    }

    private void tweenSkipButton(float delay)
    {
        m_btnSkip.DOKill();
        // While the flag is set, further calls start no new fade. It is cleared only by the last
        // callback of the fade-out, which also disables the button again, so a later press can
        // start a new cycle.
        if (!m_isTweeningSkipButton)
        {
            m_isTweeningSkipButton = true;

            m_btnSkip.interactable = false;

            TweenHelper.fadeCanvasGroup(m_btnSkip.gameObject, 0, 1, 1.5f, true, Ease.Linear, () =>
            {
                m_btnSkip.interactable = true;
            }, () =>
            {
                m_btnSkip.DOKill();
                TweenHelper.fadeCanvasGroup(m_btnSkip.gameObject, 1, 0, 1.5f, true, Ease.Linear, null, () =>
                {
                    m_btnSkip.interactable = false;
                    m_isTweeningSkipButton = false;
                }, 1.5f);
            }, delay
            );
        }
    }

    public void onSkip()
    {
        NonMonoSingleton<User>.instance.userInfo.isShowCartoon = true;
        m_btnSkip.interactable = false;
        m_btnSkip.gameObject.SetActive(false);

        MonoSingleton<SoundManager>.instance.stop(eResource.BgmCartoon, 1f);

        // SetUpdate(true) runs both fades on unscaled time, so they finish even when the time
        // scale is zero.
        m_imgPanel.DOFade(1, 1).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            m_objCutContent.SetActive(false);
            m_imgPanel.DOFade(0, 1).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
                                                                                    {
                                                                                        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgSetPlayState(PlayStateMachine.eCase.Intro));
                                                                                        Object.Destroy(this.gameObject);
                                                                                    }
            );
        });
    }

    private IEnumerator coUpdate()
    {
        // Input is ignored for the first three real-time seconds. Once isShowCartoon is true after
        // a skip, the loop keeps running but reacts to nothing.
        yield return new WaitForSecondsRealtime(3);

        while (true)
        {
            if (NonMonoSingleton<User>.instance.userInfo.isShowCartoon == false)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    onSkip();
                }
                if (Input.GetMouseButton(0))
                {
                    tweenSkipButton(0);
                }
            }
            yield return null;
        }
    }
}
