/*
 * A net popup listing the carried fish with their count against the carry limit and their total
 * sell price. refresh rebuilds the fish list and both labels. onSellAll asks for confirmation,
 * then pays the gold, empties the net and posts messages that clear and refresh the list, and
 * another button opens the aquarium send window.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

// 뜰채 팝업: 잡은 물고기 판매, 어항으로 보내기
public class UICarryWindow : UIGameWindow {

	[SerializeField] private UIFishLayoutGroup m_uiFishLayoutGroup;
	[SerializeField] private Text m_textCount;
	[SerializeField] private Text m_textPrice;

	void Awake() {
		Console.assert( m_uiFishLayoutGroup != null );
		Console.assert( m_textCount != null );
		Console.assert( m_textPrice != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var fishCreateData = new UIFishLayoutGroupCreateData();
		fishCreateData.type = UIFishLayoutGroup.eType.Carry;
		m_uiFishLayoutGroup.initialize( fishCreateData );

		refresh();
	}

	public override void refresh() {
		var user = NonMonoSingleton<User>.instance;

		m_uiFishLayoutGroup.refresh();
		// Carried fish over the carry limit, e.g. 3/10.
		m_textCount.setText( string.Format( "{0}/{1}", user.userCarry.count, user.userStatus.maxCarry ) );
		m_textPrice.setText( getSellPrice().intComma() );
	}

	public void removeItems() {
		m_uiFishLayoutGroup.removeAll();
	}

	/// <summary>
	/// The carried fish's total price plus the equipped crew's bonus, as an aquarium fish sells.
	/// </summary>
	private int getSellPrice() {
		int price = NonMonoSingleton<User>.instance.userCarry.getPrice();
		var crewRow = NonMonoSingleton<GameTableManager>.instance.getRow<CrewRow>( (int)eTable.Crew, NonMonoSingleton<User>.instance.userCrew.equipId );

		// A price of 1000 with goldBonusRate 0.1 gives 1000 + 100 = 1100; the int cast drops any
		// fraction.
		return (int)( price + price * crewRow.goldBonusRate );
	}

	/// <summary>
	/// Asks once, then sells every carried fish; an empty net does nothing.
	/// </summary>
	public void onSellAll() {
		if( NonMonoSingleton<User>.instance.userCarry.count <= 0 ) {
			return;
		}

		// The price is computed before asking, so the gold paid is the amount shown in the
		// question.
		int price = getSellPrice();
		MonoSingleton<GameMsgManager>.instance.addMsg( new MsgYesNoMessageWindow( StringHelper.get( eString.AskSellAll, price.intComma() ), () => {
			NonMonoSingleton<User>.instance.userCurrency.increaseGold( price );
			NonMonoSingleton<User>.instance.userCarry.sellFish();

			// The list is cleared and refreshed through messages rather than direct calls on this
			// window.
			MonoSingleton<GameMsgManager>.instance.addMsg( new MsgUIRemoveAllCarryFish() );
			MonoSingleton<GameMsgManager>.instance.addMsg( new MsgUIRefreshCarry() );
		}, null, null ) );
	}

	public void onOpenSendAquariumWindow() {
		MonoSingleton<GameUIManager>.instance.openSendAquariumWindow( new UISendAquariumWindowCreateData() );
	}

	override protected void Dispose( bool disposing ) {
		if( disposing ) {
			m_uiFishLayoutGroup.Dispose();
			base.Dispose( disposing );
		}
	}
}
