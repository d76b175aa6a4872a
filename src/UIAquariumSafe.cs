using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// 어항 금고: gold the aquarium fish earned, growing while they work, collected with a touch
/// </summary>
public class UIAquariumSafe : UIPanel
{
    #region Fields
    [SerializeField]
    private Text                m_textGold;
    #endregion

    #region UIPanel
    private void Awake()
    {
        Console.assert(m_textGold != null);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void initialize()
    {
        base.initialize();

        refresh();
        StartCoroutine(coRefresh());
    }

    /// <summary>
    /// Shows the gold expected now, so the text grows between scheduler syncs.
    /// </summary>
    public override void refresh()
    {
        int aquariumId = NonMonoSingleton<User>.instance.userInfo.curAquariumId;
        m_textGold.setText(NonMonoSingleton<User>.instance.userAquarium.getExpectedSafeGold(aquariumId, System.DateTime.Now).longComma());
    }

    /// <summary>
    /// Once a second, so a collect count has time to run down in between.
    /// </summary>
    private IEnumerator coRefresh()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1.0f);
            refresh();
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Event : 금고 수거 버튼. The safe's text counts down to zero while the gold goes to the user.
    /// </summary>
    public void onCollect()
    {
        int aquariumId = NonMonoSingleton<User>.instance.userInfo.curAquariumId;
        long gold = NonMonoSingleton<User>.instance.userAquarium.getSafeGold(aquariumId);
        if (gold <= 0)
        {
            return;
        }

        NonMonoSingleton<User>.instance.userAquarium.collectGold(aquariumId);
        MonoSingleton<TextCounterManager>.instance.run<GoldCollectTextCounterListener>(gold, 0);
    }
    #endregion
}
