/*
 * Fills a fish detail popup from the Fish table row whose id comes in the create data. It sets
 * price, name and description, adds one mini map item per habitat map, and initializes the
 * embedded fish item view with the same id.
 */
using UnityEngine;

using UnityEngine.UI;
using NLib;

public class UIFishInfoWindowCreateData : UIGameWindowCreateData {
	public int	tableId;
}

// 물고기 정보 보기 팝업
public class UIFishInfoWindow : UIGameWindow {

	[SerializeField] private UIFishLayoutGroupItem m_fishLayoutGroupItem;
	[SerializeField] private UILayoutGroup m_mapMiniLayoutGroup;
	[SerializeField] private Text m_textName;
	[SerializeField] private Text m_textDesc;
	[SerializeField] private Text m_textPrice;

	private int m_tableId;
	
	void Awake() {
		Console.assert( m_fishLayoutGroupItem != null );
		Console.assert( m_mapMiniLayoutGroup != null );
		Console.assert( m_textName != null );
		Console.assert( m_textDesc != null );
		Console.assert( m_textPrice != null );
	}

	/// <summary>
	/// The id is kept in m_tableId and is also read again from data when the fish item is built.
	/// </summary>
	public override void initialize( UIWindowCreateData createData ) {	
		base.initialize( createData );

		var data = createData as UIFishInfoWindowCreateData;

		m_tableId = data.tableId;

		var fishRow = GameTableManager.i.getRow<FishRow>( (int)eTable.Fish, m_tableId );

		m_textPrice.setText( fishRow.price.intComma() );
		m_textName.setText( StringHelper.get( fishRow.nameId ) );
		m_textDesc.setText( StringHelper.get( fishRow.descId ) );

		// The layout group is initialized before any items are added to it.
		m_mapMiniLayoutGroup.initialize( new UILayoutGroupCreateData() );

		// Adds one UIMapMiniLayoutGroupItem per habitat map id yielded by the row's enumerator; a
		// fish with no habitats leaves the group empty.
		var enumerator = fishRow.getHabitatMapIdsEnumerator();
		while( enumerator.MoveNext() ) {
			var mapMiniCreateData = new UIMapMiniLayoutGroupItemCreateData();
			mapMiniCreateData.mapTableId = enumerator.Current;

			m_mapMiniLayoutGroup.addItem<UIMapMiniLayoutGroupItem>( mapMiniCreateData );
		}
			
	
		var fishCreateData = new UIFishLayoutGroupItemCreateData();
		fishCreateData.tableId = data.tableId;
		m_fishLayoutGroupItem.initialize( fishCreateData );
	}
}
