/*
 * Tutorial step closed by tapping its block layer or pressing Escape. initialize fills the
 * description from descId, leaving it empty when the id is 0 or less, and routes block clicks to
 * onClick. Taps count only after a 0.3 second real-time delay that follows the fade-in, when
 * Escape polling also starts. The first counted tap clears the flag, shows a pooled tap effect at
 * the pointer, completes, fires m_tapEvent and closes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TapTutorial : Tutorial
{
    [SerializeField] private UnityEvent m_tapEvent;
    [SerializeField] private Text m_textDesc;
    [SerializeField] private UIWindowBlock m_block;
    private bool m_isDoneTapDelay;

    private void Awake()
    {
        NLib.Console.assert(m_textDesc != null);
        NLib.Console.assert(m_block != null);
    }

    public override void initialize(TutorialCreateData createData)
    {
        base.initialize(createData);

        m_textDesc.setText(m_tutorialRow.descId > 0 ? StringHelper.get(m_tutorialRow.descId) : string.Empty);

        m_block.setOnClick(onClick);
    }

    protected override void begin()
    {
        StartCoroutine(coTapDelay());
    }

    private void onClick()
    {
        if (m_isDoneTapDelay)
        {
            // Rejects the tap only while a fade and a delay are both running at the same time.
            if (isTweening == false || isDelay == false)
            {
                m_isDoneTapDelay = false;

                UICommonEffect tapEffect = GamePoolManager.instance.pop<UICommonEffect>(ePool.TapEffect);
                if (tapEffect != null)
                {
                    tapEffect.initialize(NLib.UGUIHelper.mouseToScreenSpacePosition(GameUIManager.instance.getCanvas()) ,Vector3.zero, Vector3.one);
                }

                complete();

                if (m_tapEvent != null)
                {
                    m_tapEvent.Invoke();
                }
                
                close();
            }
        }
    }

    private IEnumerator coEscapeDelay()
    {
        while (true)
        {
            // Escape is ignored while the skip confirmation window is open.
            if (Input.GetKeyUp(KeyCode.Escape) && isOpenSkipWindow == false)
            {
                onClick();
                break;
            }

            yield return null;
        }
    }

    private IEnumerator coTapDelay()
    {
        yield return new WaitForSecondsRealtime(0.3f);

        m_isDoneTapDelay = true;

        StartCoroutine(coEscapeDelay());
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            base.Dispose(disposing);
        }
    }
}
