/*
 * Tutorial step that, after the fade-in, waits frame by frame until the play scene player's
 * acceleration drops to 0.35 or below, then opens the observe-map window.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ObserveFishTutorial : Tutorial
{
    [SerializeField] private DOTweenPath m_observePathPrefab;

    private void Awake()
    {
        NLib.Console.assert(m_observePathPrefab != null);
    }

    public override void initialize(TutorialCreateData createData)
    {
        base.initialize(createData);
    }

    protected override void begin()
    {
        StartCoroutine(coWait());
    }

    private IEnumerator coWait()
    {
        PlayScene playScene;
        if (GameSceneManager.instance.tryGetCurrentScene(eScene.Play, out playScene))
        {
            while (playScene.fishingMgr.player.acceleration > 0.35)
            {
                yield return null;
            }
            // Completion and close run only from this callback, so the step stays open until the
            // window invokes it.
            GameUIManager.instance.openObserveMapWindow(() =>
            {
                complete();
                close();
            });
        }
    }
}
