using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// tabId: 0 option items, 1 boats, 2 crews, 3 shop rows (gold, ads, in-app).
/// </summary>
public class UIShopWindowCreateData : UIGameWindowCreateData {
	public int tabId;
}

// 상점 팝업
public class UIShopWindow : UIGameWindow {

	[SerializeField] private UIOptionItemLayoutGroup m_uiOptionItemLayoutGroup;
	[SerializeField] private UIBoatLayoutGroup m_uiBoatLayoutGroup;
	[SerializeField] private UICrewLayoutGroup m_uiCrewLayoutGroup;
	[SerializeField] private UIShopLayoutGroup m_uiShopLayoutGroup;
	[SerializeField] private GameObject m_objOptionItemMarker;
	[SerializeField] private GameObject m_objBoatMarker;
	[SerializeField] private GameObject m_objCrewMarker;

	public UIOptionItemLayoutGroup uiOptionItemLayoutGroup { get { return m_uiOptionItemLayoutGroup; } }
	public UIBoatLayoutGroup uiBoatLayoutGroup { get { return m_uiBoatLayoutGroup; } }
	public UICrewLayoutGroup uiCrewLayoutGroup { get { return m_uiCrewLayoutGroup; } }

	void Awake() {
		Console.assert( m_uiOptionItemLayoutGroup != null );
		Console.assert( m_uiBoatLayoutGroup != null );
		Console.assert( m_uiCrewLayoutGroup != null );
		Console.assert( m_uiShopLayoutGroup != null );
		Console.assert( m_objOptionItemMarker != null );
		Console.assert( m_objBoatMarker != null );
		Console.assert( m_objCrewMarker != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		m_uiOptionItemLayoutGroup.initialize( new UILayoutGroupCreateData() );
		m_uiBoatLayoutGroup.initialize( new UILayoutGroupCreateData() );
		m_uiCrewLayoutGroup.initialize( new UILayoutGroupCreateData() );
		m_uiShopLayoutGroup.initialize( new UILayoutGroupCreateData() );

		selectTab( ( createData as UIShopWindowCreateData ).tabId );
		refreshMarker();
	}

	/// <summary>
	/// A tab is marked while something on it can be bought with the gold held.
	/// </summary>
	public void refreshMarker() {
		var user = NonMonoSingleton<User>.instance;

		m_objOptionItemMarker.SetActive( user.userOptionItem.canAcquires() );
		m_objBoatMarker.SetActive( user.userBoat.canAcquires() );
		m_objCrewMarker.SetActive( user.userCrew.canAcquires() );
	}

	public void onTabOptionItem() { selectTab( 0 ); }
	public void onTabBoat() { selectTab( 1 ); }
	public void onTabCrew() { selectTab( 2 ); }
	public void onTabShop() { selectTab( 3 ); }

	/// <summary>
	/// Every list is hidden first, so the shown one is enabled again even if it was active, and its
	/// rows (the ad cooldown label) start on their filled data.
	/// </summary>
	private void selectTab( int tabId ) {
		UILayoutGroup[] groups = { m_uiOptionItemLayoutGroup, m_uiBoatLayoutGroup, m_uiCrewLayoutGroup, m_uiShopLayoutGroup };
		for( int i = 0; i < groups.Length; ++i ) {
			groups[i].gameObject.SetActive( false );
		}
		groups[tabId].gameObject.SetActive( true );
	}

	/// <summary>
	/// The window stays in memory, so every list is dropped here and rebuilt on the next open.
	/// </summary>
	override protected void Dispose( bool disposing ) {
		if( disposing ) {
			m_uiOptionItemLayoutGroup.Dispose();
			m_uiBoatLayoutGroup.Dispose();
			m_uiCrewLayoutGroup.Dispose();
			m_uiShopLayoutGroup.Dispose();
			base.Dispose( disposing );
		}
	}
}
