/*
 * A book popup with four tabs for quests, the fish catalog, maps and summon maps, each backed by a
 * layout group built once in initialize. selectTab shows one group and hides the rest, and
 * refreshMarker lights tab markers from the user's quest, map and summon state; it is public so it
 * can be run again. The catalog count label appears only with the catalog tab, and Dispose drops
 * all four lists before the base dispose.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// tabId: 0 quests, 1 catalog, 2 maps, 3 summons.
/// </summary>
public class UIBookWindowCreateData : UIGameWindowCreateData {
	/// <summary>
	/// Tab to open with; 0 to 3 match the order of the groups in selectTab.
	/// </summary>
	public int tabId;
}

// 도감 팝업
public class UIBookWindow : UIGameWindow {

	[SerializeField] private UIQuestLayoutGroup m_uiQuestLayoutGroup;
	[SerializeField] private UIFishLayoutGroup m_uiFishLayoutGroup;
	[SerializeField] private UIMapLayoutGroup m_uiMapLayoutGroup;
	[SerializeField] private UISummonMapLayoutGroup m_uiSummonMapLayoutGroup;
	[SerializeField] private Text m_textCatalogCount;
	[SerializeField] private GameObject m_objQuestMarker;
	[SerializeField] private GameObject m_objMapMarker;
	[SerializeField] private GameObject m_objSummonMarker;

	/// <summary>
	/// Gives other code access to the summon map list.
	/// </summary>
	public UISummonMapLayoutGroup uiSummonMapLayoutGroup { get { return m_uiSummonMapLayoutGroup; } }

	void Awake() {
		Console.assert( m_uiQuestLayoutGroup != null );
		Console.assert( m_uiFishLayoutGroup != null );
		Console.assert( m_uiMapLayoutGroup != null );
		Console.assert( m_uiSummonMapLayoutGroup != null );
		Console.assert( m_textCatalogCount != null );
		Console.assert( m_objQuestMarker != null );
		Console.assert( m_objMapMarker != null );
		Console.assert( m_objSummonMarker != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		m_uiQuestLayoutGroup.initialize( new UILayoutGroupCreateData() );

		var fishCreateData = new UIFishLayoutGroupCreateData();
		fishCreateData.type = UIFishLayoutGroup.eType.Catalog;
		m_uiFishLayoutGroup.initialize( fishCreateData );

		m_uiMapLayoutGroup.initialize( new UILayoutGroupCreateData() );
		m_uiSummonMapLayoutGroup.initialize( new UILayoutGroupCreateData() );

		var userCatalog = NonMonoSingleton<User>.instance.userCatalog;
		// Catalog progress as caught over total, e.g. 12/40.
		m_textCatalogCount.setText( string.Format( "{0}/{1}", userCatalog.count, userCatalog.maxCount ) );

		// The tab is chosen before the markers are set, but markers do not depend on the tab.
		selectTab( ( createData as UIBookWindowCreateData ).tabId );
		refreshMarker();
	}

	/// <summary>
	/// Each tab shows its marker for the same reasons the play bottom book marker lights.
	/// </summary>
	public void refreshMarker() {
		var user = NonMonoSingleton<User>.instance;

		// Lit when either the normal or the hard quest slot is completed.
		m_objQuestMarker.SetActive( user.userQuest.isCompleted( eQuestSlot.Normal ) || user.userQuest.isCompleted( eQuestSlot.Hard ) );

		bool isNewMap = false;
		var enumerator = user.userMap.getEnumerator();
		while( enumerator.MoveNext() ) {
			// Once any map is acquired but not yet entered, the OR keeps the flag true for the
			// rest of the loop.
			isNewMap |= enumerator.Current.Value.isAcquired && enumerator.Current.Value.isEntry == false;
		}
		m_objMapMarker.SetActive( isNewMap );

		m_objSummonMarker.SetActive( user.userSummon.canSummon() );
	}

	public void onTabQuest() { selectTab( 0 ); }
	public void onTabCatalog() { selectTab( 1 ); }
	public void onTabMap() { selectTab( 2 ); }
	public void onTabSummon() { selectTab( 3 ); }

	private void selectTab( int tabId ) {
		// The array order defines the tab ids, so it must match the onTab handlers; an id outside
		// 0 to 3 hides every group.
		UILayoutGroup[] groups = { m_uiQuestLayoutGroup, m_uiFishLayoutGroup, m_uiMapLayoutGroup, m_uiSummonMapLayoutGroup };
		for( int i = 0; i < groups.Length; ++i ) {
			groups[i].gameObject.SetActive( i == tabId );
		}
		// Only the catalog tab, id 1, shows the count.
		m_textCatalogCount.gameObject.SetActive( tabId == 1 );
	}

	/// <summary>
	/// The window stays in memory, so every list is dropped here and rebuilt on the next open.
	/// </summary>
	override protected void Dispose( bool disposing ) {
		if( disposing ) {
			m_uiQuestLayoutGroup.Dispose();
			m_uiFishLayoutGroup.Dispose();
			m_uiMapLayoutGroup.Dispose();
			m_uiSummonMapLayoutGroup.Dispose();
			base.Dispose( disposing );
		}
	}
}
