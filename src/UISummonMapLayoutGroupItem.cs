/*
 * One map section of the summon list. initialize reads the map id from the create data, shows the
 * map name and mini icon, then initializes the nested summon layout group with the same map id so
 * it lists that map's summons. refresh and Dispose are passed on to the nested group as well as to
 * the base.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UISummonMapLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    // ================================================================
    // public variable
    // ================================================================
    public int mapTableId;
}

public class UISummonMapLayoutGroupItem : UILayoutGroupItem
{
    // ================================================================
    // member variable
    // ================================================================
    [SerializeField]
    private Text m_textName;
    [SerializeField]
    private Image m_imgMapIcon;
    [SerializeField]
    private UISummonLayoutGroup m_summonLayoutGroup;

    private int m_mapTableId;

    // ================================================================
    // system method
    // ================================================================
    private void Awake()
    {
        Console.assert(m_textName != null);
        Console.assert(m_imgMapIcon != null);
        Console.assert(m_summonLayoutGroup != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        var castedCreateData = createData as UISummonMapLayoutGroupItemCreateData;
        m_mapTableId = castedCreateData.mapTableId;

        var mapRow = GameTableManager.instance.getRow<MapRow>((int)eTable.Map, m_mapTableId);
        m_textName.setText(StringHelper.get(mapRow.mapNameId));
        m_imgMapIcon.sprite = ResourceManager.instance.getSprite(mapRow.iconMiniName);

        initializeSummonLayoutGroup();
    }

    private void initializeSummonLayoutGroup()
    {
        var createData = new UISummonLayoutGroupCreateData();
        createData.mapTableId = m_mapTableId;
        m_summonLayoutGroup.initialize(createData);
    }

    public override void refresh()
    {
        base.refresh();

        // Base refresh runs first, then the nested group's, so the summon cards update whenever
        // this section refreshes.
        m_summonLayoutGroup.refresh();
    }

    protected override void Dispose(bool disposing)
    {
        // Only a call with disposing true releases the nested summon group, and it is released
        // before the base item.
        if (disposing)
        {
            m_summonLayoutGroup.Dispose();
            base.Dispose(disposing);
        }
    }
}
