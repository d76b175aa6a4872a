/*
 * Shows the level and upgrade price of three gear parts and buys their upgrades. refresh writes
 * each part's labels through setPart. Each button handler reads its part's state and hands it to
 * upgrade, together with the part's own upgrade method. upgrade makes the purchase and then
 * refreshes every label.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

// 업그레이드 팝업: 낚싯대, 릴, 낚싯줄
public class UIUpgradeWindow : UIGameWindow {

	[SerializeField] private Text m_textRodLevel;
	[SerializeField] private Text m_textRodPrice;
	[SerializeField] private Text m_textReelLevel;
	[SerializeField] private Text m_textReelPrice;
	[SerializeField] private Text m_textFishLineLevel;
	[SerializeField] private Text m_textFishLinePrice;

	void Awake() {
		Console.assert( m_textRodLevel != null );
		Console.assert( m_textRodPrice != null );
		Console.assert( m_textReelLevel != null );
		Console.assert( m_textReelPrice != null );
		Console.assert( m_textFishLineLevel != null );
		Console.assert( m_textFishLinePrice != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		refresh();
	}

	public override void refresh() {
		var user = NonMonoSingleton<User>.instance;

		setPart( m_textRodLevel, m_textRodPrice, user.userRod.level, user.userRod.upgradePrice, user.userRod.isMaxLevel() );
		setPart( m_textReelLevel, m_textReelPrice, user.userReel.level, user.userReel.upgradePrice, user.userReel.isMaxLevel() );
		setPart( m_textFishLineLevel, m_textFishLinePrice, user.userFishLine.level, user.userFishLine.upgradePrice, user.userFishLine.isMaxLevel() );
	}

	/// <summary>
	/// At the top of the chain the price reads Max.
	/// </summary>
	private void setPart( Text textLevel, Text textPrice, int level, int price, bool isMax ) {
		// For example, level 3 reads Lv.3.
		textLevel.setText( string.Format( "Lv.{0}", level ) );
		textPrice.setText( isMax ? StringHelper.get( eString.Max ) : price.intComma() );
	}

	public void onUpgradeRod() {
		var rod = NonMonoSingleton<User>.instance.userRod;
		// All three values are read before upgrade runs, so the gold taken is the price of the
		// level being bought, not of the one after it; rod.upgrade is bound to this rod.
		upgrade( rod.isMaxLevel(), rod.canUpgrade(), rod.upgradePrice, rod.upgrade );
	}

	public void onUpgradeReel() {
		var reel = NonMonoSingleton<User>.instance.userReel;
		upgrade( reel.isMaxLevel(), reel.canUpgrade(), reel.upgradePrice, reel.upgrade );
	}

	public void onUpgradeFishLine() {
		var fishLine = NonMonoSingleton<User>.instance.userFishLine;
		upgrade( fishLine.isMaxLevel(), fishLine.canUpgrade(), fishLine.upgradePrice, fishLine.upgrade );
	}

	/// <summary>
	/// The part is upgraded before the gold is taken, so the markers the gold change refreshes
	/// already see the new level. Short of gold, the shortfall window opens instead.
	/// </summary>
	private void upgrade( bool isMax, bool canUpgrade, int price, System.Action upgrade ) {
		// A maxed part does nothing here and opens no window.
		if( isMax ) {
			return;
		}

		var currency = NonMonoSingleton<User>.instance.userCurrency;
		if( canUpgrade ) {
			upgrade();
			currency.decreaseGold( price );
			refresh();
		}
		else {
			// The amount passed is the gap between price and gold; for example, a price of 500
			// with 320 gold opens the window with 180.
			MonoSingleton<GameUIManager>.instance.openNotEnoughGoldWindow( System.Math.Abs( price - currency.gold ) );
		}
	}
}
