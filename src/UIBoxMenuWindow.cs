using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIBoxMenuWindowCreateData : UIGameWindowCreateData {
}

// 장비함 팝업: 장착 아이템과 업그레이드 버튼
public class UIBoxMenuWindow : UIGameWindow {

	[SerializeField] private UIEquippedOptionItemLayoutGroup m_uiEquippedOptionItemLayoutGroup;
	[SerializeField] private GameObject m_objUpgradeMarker;

	void Awake() {
		Console.assert( m_uiEquippedOptionItemLayoutGroup != null );
		Console.assert( m_objUpgradeMarker != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		m_uiEquippedOptionItemLayoutGroup.initialize( new UILayoutGroupCreateData() );
		refreshMarker();
	}

	/// <summary>
	/// Lit when the rod, reel or fishing line can be upgraded, as the play bottom marker is.
	/// </summary>
	public void refreshMarker() {
		var user = NonMonoSingleton<User>.instance;
		m_objUpgradeMarker.SetActive( user.userRod.canUpgrade() || user.userReel.canUpgrade() || user.userFishLine.canUpgrade() );
	}

	public void onOpenUpgradeWindow() {
		MonoSingleton<GameUIManager>.instance.openUpgradeWindow( new UIGameWindowCreateData() );
	}

	/// <summary>
	/// The window stays in memory, so its rows are dropped here and rebuilt on the next open.
	/// </summary>
	override protected void Dispose( bool disposing ) {
		if( disposing ) {
			m_uiEquippedOptionItemLayoutGroup.Dispose();
			base.Dispose( disposing );
		}
	}
}
