/*
 * Singleton that runs one tutorial at a time and chains them by table id. runTutorial looks up the
 * row, instantiates its prefab from the Tutorial resource folder under the UI canvas and
 * initializes it with close as the callback. When a tutorial calls back, close clears current,
 * destroys that tutorial and runs its nextTableId, so a row whose next id is 0 ends the chain.
 * skipAll marks every tutorial done and reloads the data scene.
 */
using System;
using UnityEngine;

public class TutorialManager : NLib.NonMonoSingleton<TutorialManager>, IDisposable
{
    private Tutorial m_current;

    public Tutorial current
    {
        get { return m_current; }
    }

    public bool isRunning
    {
        get { return (m_current != null) ? true : false; }
    }

    public void runTutorial(int tableId, bool forceRun = false)
    {
        if (tableId == 0)
        {
            return;
        }

        // forceRun skips both completion checks, so a finished step can be replayed; a chained
        // next step is never forced.
        if (forceRun == false)
        {
            if (NLib.NonMonoSingleton<User>.instance.userTutorial.isAllCompleted)
            {
                return;
            }

            if (NLib.NonMonoSingleton<User>.instance.userTutorial.isCompleted(tableId))
            {
                return;
            }
        }

        var row = NLib.NonMonoSingleton<GameTableManager>.instance.getRow<TutorialRow>((int)GameTableManager.eType.Tutorial, tableId);
        var path = NLib.FileHelper.combine("Tutorial", row.prefabName);
        m_current = ResourceManager.instance.instantiate<Tutorial>(path, GameUIManager.instance.getCanvas().transform);
        TutorialCreateData createData = new TutorialCreateData()
        {
            tutorialRow = row,
            closeCallback = close
        };

        m_current.transform.SetParent(GameUIManager.instance.getCanvas().GetComponent<RectTransform>());

        m_current.initialize(createData);
    }

    private void close(Tutorial tutorial)
    {
        // Read before Dispose destroys the tutorial.
        var nextTableId = tutorial.nextTableId;
        if (m_current == tutorial)
        {
            m_current = null;
        }

        tutorial.Dispose();

        runTutorial(nextTableId);
    }

    public void skipAll()
    {
        if (m_current != null)
        {
            FirebaseAnalytics.logEvent(string.Format("EventTutorialSkip_" + m_current.tableId));
        }

        NLib.NonMonoSingleton<User>.instance.userTutorial.completeAll();
        var container = new GameSceneLoadingContainer();
        container.add(new GameLoadingItemLoadScene(eScene.LoadData, new LoadDataLoadSceneData()
        {
            isReLoad = true
        }));
        container.start();
    }

    public void Dispose()
    {
        if (m_current != null)
        {
            m_current.Dispose();
            m_current = null;
        }
    }
}
