using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UISendAquariumWindowCreateData : UIGameWindowCreateData {
}

/// <summary>
/// Moves carried fish into the free slots of the current aquarium: one by a touch on it, or as many
/// as fit at once.
/// </summary>
public class UISendAquariumWindow : UIGameWindow {

	[SerializeField] private UIFishLayoutGroup m_uiFishLayoutGroup;
	[SerializeField] private Text m_textSlot;

	void Awake() {
		Console.assert( m_uiFishLayoutGroup != null );
		Console.assert( m_textSlot != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var fishCreateData = new UIFishLayoutGroupCreateData();
		fishCreateData.type = UIFishLayoutGroup.eType.Carry;
		m_uiFishLayoutGroup.initialize( fishCreateData );

		refresh();
	}

	/// <summary>
	/// Shows the aquarium's fish over its acquired slots, e.g. 3/5.
	/// </summary>
	public override void refresh() {
		var user = NonMonoSingleton<User>.instance;
		int aquariumId = user.userInfo.curAquariumId;

		m_uiFishLayoutGroup.refresh();
		m_textSlot.setText( string.Format( "{0}/{1}", user.userAquarium.getFishcount( aquariumId ), user.userAquarium.getSlotCount( aquariumId ) ) );
	}

	public void sendFish( UserCarry.CarryItem item ) {
		var user = NonMonoSingleton<User>.instance;
		int aquariumId = user.userInfo.curAquariumId;

		if( user.userAquarium.canAddFish( aquariumId ) ) {
			user.userAquarium.addFish( aquariumId, item.fishTableId );
			user.userCarry.removeFish( item );
			onSent();
		}
		else {
			MonoSingleton<GameUIManager>.instance.openToastWindow( StringHelper.get( eString.AquariumFull ) );
		}
	}

	/// <summary>
	/// Sends the carried fish in order until the free slots run out.
	/// </summary>
	public void onSendAll() {
		var user = NonMonoSingleton<User>.instance;
		int aquariumId = user.userInfo.curAquariumId;

		if( user.userAquarium.canAddFish( aquariumId ) == false ) {
			MonoSingleton<GameUIManager>.instance.openToastWindow( StringHelper.get( eString.AquariumFull ) );
			return;
		}

		int count = System.Math.Min( user.userCarry.count, user.userAquarium.getSlotCount( aquariumId ) - user.userAquarium.getFishcount( aquariumId ) );
		var items = new UserCarry.CarryItem[count];
		var fishIds = new int[count];
		var enumerator = user.userCarry.getEnumerator();
		for( int i = 0; i < count && enumerator.MoveNext(); ++i ) {
			items[i] = enumerator.Current;
			fishIds[i] = enumerator.Current.fishTableId;
		}

		user.userAquarium.addFishes( aquariumId, fishIds );
		for( int i = 0; i < count; ++i ) {
			user.userCarry.removeFish( items[i] );
		}
		onSent();
	}

	/// <summary>
	/// The carry window and the play info show the smaller net.
	/// </summary>
	private void onSent() {
		refresh();
		MonoSingleton<GameMsgManager>.instance.addMsg( new MsgUIRefreshCarry() );
	}

	override protected void Dispose( bool disposing ) {
		if( disposing ) {
			m_uiFishLayoutGroup.Dispose();
			base.Dispose( disposing );
		}
	}
}
