/*
 * Tutorial step that stops time on initialize and shows its OK button; onClick restores time scale
 * 1, hides the spine object, records completion and closes. begin also calls onClick after five
 * real-time seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ReelingTutorial : Tutorial
{
    [SerializeField] private Button m_btnOk;
    [SerializeField] private GameObject m_objSpine;

    private void Awake()
    {
        NLib.Console.assert(m_btnOk != null);
        NLib.Console.assert(m_objSpine != null);
    }

    public override void initialize(TutorialCreateData createData)
    {
        base.initialize(createData);
        Time.timeScale = 0;
        m_btnOk.gameObject.SetActive(true);
    }

    protected override void begin()
    {
        StartCoroutine(coDelayShowButton());
    }

    private IEnumerator coDelayShowButton()
    {
        // Realtime wait, because scaled time is frozen here.
        yield return new WaitForSecondsRealtime(5.0f);
        onClick();
    }

    public void onClick()
    {
        Time.timeScale = 1;
        m_objSpine.SetActive(false);
        complete();
        close();
    }
}
