using NLib;

/// <summary>
/// One item per crew in the crew table, keyed by crew table id.
/// </summary>
public class UICrewLayoutGroup : UILayoutGroup
{
    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);

        var enumerator = NonMonoSingleton<User>.instance.userCrew.getCrewsEnumerator();
        while (enumerator.MoveNext())
        {
            var crewLayoutGroupItemCreateData = new UICrewLayoutGroupItemCreateData();
            crewLayoutGroupItemCreateData.tableId = enumerator.Current.Key;

            addItem<UICrewLayoutGroupItem>(crewLayoutGroupItemCreateData);
        }
    }
}
