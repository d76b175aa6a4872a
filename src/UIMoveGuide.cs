using UnityEngine;
using NLib;

/// <summary>
/// Left and right arrows over the sea that show where the boat can still move.
/// </summary>
public class UIMoveGuide : MonoBehaviour
{
    [SerializeField] private GameObject m_objLeft;
    [SerializeField] private GameObject m_objRight;

    private void Awake()
    {
        Console.assert(m_objLeft != null);
        Console.assert(m_objRight != null);
    }

    /// <summary>
    /// At the port edge (x 0) only the right arrow shows, at the move end only the left one.
    /// </summary>
    public void refresh()
    {
        PlayScene playScene;
        if (MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene(eScene.Play, out playScene))
        {
            Player player = playScene.fishingMgr.player;
            float endX = Mathf.Min(player.mapMoveEndPosX, player.boatMoveEndPosX);
            m_objLeft.SetActive(0f < player.position.x);
            m_objRight.SetActive(player.position.x < endX);
        }
    }
}
