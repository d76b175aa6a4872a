using UnityEngine;
using NLib;

/// <summary>
/// The summons on the play screen's top, over the summon map layout group (current map first).
/// </summary>
public class UISummonMini : MonoBehaviour
{
    [SerializeField] private UISummonMapLayoutGroup m_uiSummonMapLayoutGroup;

    private void Awake()
    {
        Console.assert(m_uiSummonMapLayoutGroup != null);
    }

    public void initialize()
    {
        m_uiSummonMapLayoutGroup.initialize(new UILayoutGroupCreateData());
    }

    public void refresh()
    {
        m_uiSummonMapLayoutGroup.refresh();
    }
}
