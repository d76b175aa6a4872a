/*
 * Tutorial step that guides boat movement: after the base fade-in, begin starts a coroutine that
 * checks the player's x position every frame and shows or hides the left and right hint objects
 * until x reaches 2. It then resets the move touch panel, posts a move-end message, records
 * completion and starts the fade-out close. Outside the play scene the coroutine ends at once,
 * without completing or closing.
 */
using System.Collections;
using UnityEngine;

public class MoveTutorial : Tutorial
{
    [SerializeField] private GameObject m_objLeft;
    [SerializeField] private GameObject m_objRight;

    private void Awake()
    {
        NLib.Console.assert(m_objLeft != null);
        NLib.Console.assert(m_objRight != null);
    }

    public override void initialize(TutorialCreateData createData)
    {
        base.initialize(createData);
    }

    protected override void begin()
    {
        StartCoroutine(coUpdate());
    }

    private IEnumerator coUpdate()
    {
        PlayScene playScene;
        if (GameSceneManager.instance.tryGetCurrentScene(eScene.Play, out playScene))
        {
            var player = playScene.fishingMgr.player;
            var moveTouchPanel = playScene.getUI<UIPlayScene>().uiMoveTouchPanel;
            // Comparisons are exact. At x = 0 the left hint hides and the right one shows, at
            // boatMoveEndPosX the right one hides, and at any other x below 2 the right one shows
            // while the left keeps its state.
            while (player.position.x < 2.0f)
            {
                if (player.position.x == 0)
                {
                    if (m_objLeft.activeSelf)
                    {
                        m_objLeft.SetActive(false);
                    }

                    if (!m_objRight.activeSelf)
                    {
                        m_objRight.SetActive(true);
                    }
                }
                else if (player.position.x == player.boatMoveEndPosX)
                {
                    if (m_objRight.activeSelf)
                    {
                        m_objRight.SetActive(false);
                    }
                }
                else
                {
                    if (!m_objRight.activeSelf)
                    {
                        m_objRight.SetActive(true);
                    }
                }

                yield return null;
            }

            moveTouchPanel.reset();

            GameMsgManager.instance.addMsg(new MsgRefreshMoveEnd());

            complete();

            close();
        }
    }
}
