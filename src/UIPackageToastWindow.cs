/*
 * Turns a bought package into the toast's text. Each reward entry is looked up in the Reward
 * table: a gold reward adds a line with the gold label and its max count, the no-ads reward adds
 * the no-ads label, and other types add nothing. The lines fill the acquire message.
 */
using System.Text;
using NLib;

public class UIPackageToastWindowCreateData : UIToastWindowCreateData {
	public int rewardPackageId;
}

/// <summary>
/// A toast listing what a bought package gave, one reward a line.
/// </summary>
public class UIPackageToastWindow : UIToastWindow {

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UIPackageToastWindowCreateData;
		var rewardTable = NonMonoSingleton<GameTableManager>.instance.getTable<RewardTable>( (int)eTable.Reward );
		var packageRow = NonMonoSingleton<GameTableManager>.instance.getRow<RewardPackageRow>( (int)eTable.RewardPackage, data.rewardPackageId );

		var stringBuilder = new StringBuilder();
		foreach( var reward in packageRow.getPackageEnumerator() ) {
			var row = rewardTable.getRow<RewardRow>( reward.rewardItemId );

			if( row.rewardType == eRewardType.Gold ) {
				stringBuilder.AppendLine( StringHelper.get( eString.Gold ) + " " + row.maxCount.intComma() );
			}
			else if( row.rewardType == eRewardType.NoAds ) {
				stringBuilder.AppendLine( StringHelper.get( eString.NoAds ) );
			}
		}

		// TrimEnd drops the newline that the last AppendLine left.
		m_textDesc.setText( StringHelper.get( eString.MsgAcquire, stringBuilder.ToString().TrimEnd() ) );
	}
}
