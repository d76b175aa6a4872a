/*
 * Adds one item per boat the user holds, giving each the enumerator's key as its table id.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;
using DG.Tweening;

public class UIBoatLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    public int tableId;
}

public class UIBoatLayoutGroup : UILayoutGroup
{
    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize (createData);

        // Items appear in the order this enumerator yields the user's boats.
        var enumerator = User.instance.userBoat.getBoatsEnumerator();

        while (enumerator.MoveNext())
        {
            UIBoatLayoutGroupItemCreateData boatLayoutGroupItemCreateData = new UIBoatLayoutGroupItemCreateData();

            boatLayoutGroupItemCreateData.tableId = enumerator.Current.Key;

            addItem<UIBoatLayoutGroupItem>(boatLayoutGroupItemCreateData);
        }
    }
}
