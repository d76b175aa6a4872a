using UnityEngine;
using NLib;

/// <summary>
/// The current quest on the play screen's top, over the quest mini layout group.
/// </summary>
public class UIQuestMini : MonoBehaviour
{
    [SerializeField] private UIQuestMiniLayoutGroup m_uiQuestMiniLayoutGroup;

    private void Awake()
    {
        Console.assert(m_uiQuestMiniLayoutGroup != null);
    }

    public void initialize()
    {
        m_uiQuestMiniLayoutGroup.initialize(new UILayoutGroupCreateData());
    }

    public void refresh()
    {
        m_uiQuestMiniLayoutGroup.refresh();
    }
}
