using System.Collections.Generic;
using UnityEngine;
using NLib;

/// <summary>
/// The sea of the current map: the fish whose habitat it is swim in it, each around its own spot,
/// and the summon fish of its summons wait hidden until summoned. Bigger fish live deeper.
/// </summary>
public class FishingFieldMap : FieldMap
{
    // From the port's edge out to beyond the map's move end by the longest cast.
    [SerializeField] private float m_startX = 6f;
    [SerializeField] private float m_castReachX = 15f;
    [SerializeField] private float m_depthBySize = 3f;
    [SerializeField] private int m_countPerFish = 3;

    private FishHook m_hook;
    private int m_lastUid;

    public override void initialize()
    {
        int mapId = NonMonoSingleton<User>.instance.userMap.curMapId;
        m_hook = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>().fishingMgr.player.fishHook;

        var gameTableManager = NonMonoSingleton<GameTableManager>.instance;
        var rows = new List<FishRow>();
        gameTableManager.getTable<FishTable>(eTable.Fish).forEach<FishRow>((id, row) =>
        {
            // Boss fish come only through a summon.
            if (row.active && row.fishType != eFishType.Boss && row.habitatMapIds.Contains(mapId))
            {
                for (int i = 0; i < m_countPerFish; ++i)
                {
                    rows.Add(row);
                }
            }
        });

        // The fish are spread evenly over the field in table order, the first rows nearest the port.
        Rect area = getFieldArea();
        for (int i = 0; i < rows.Count; ++i)
        {
            addFish(rows[i], area.xMin + (i + 0.5f) * area.width / rows.Count).setStateCase(Fish.eState.Patrol);
        }

        var userSummon = NonMonoSingleton<User>.instance.userSummon;
        gameTableManager.getTable<SummonTable>(eTable.Summon).forEach<SummonRow>((id, row) =>
        {
            if (row.mapId != mapId)
            {
                return;
            }

            Fish fish = addFish(gameTableManager.getRow<FishRow>(eTable.Fish, row.summonFishId), Random.Range(area.xMin, area.xMax));
            fish.summonTableId = row.id;
            // A summon still running from before the scene was loaded keeps its fish out.
            bool isSummoned = userSummon.isCurSummoned && userSummon.curSummonedId == row.id;
            fish.setActiveSummon(isSummoned, true);
            if (isSummoned)
            {
                fish.setStateCase(Fish.eState.Patrol);
            }
        });
    }

    public override Rect getFieldArea()
    {
        float endX = NonMonoSingleton<GameTableManager>.instance.getRow<MapRow>(eTable.Map, NonMonoSingleton<User>.instance.userMap.curMapId).moveEndPosX + m_castReachX;
        float depth = m_depthBySize * (int)eSizeType.Large + 1f;
        return new Rect(m_startX, -depth, endX - m_startX, depth);
    }

    /// <summary>
    /// Each fish gets a spot of its own at x, an anchor it goes back under when it respawns; its
    /// size sets its depth band.
    /// </summary>
    private Fish addFish(FishRow row, float x)
    {
        var anchor = new GameObject("FishSpot").transform;
        anchor.SetParent(transform);
        anchor.position = new Vector3(x, -Random.Range(m_depthBySize * ((int)row.eSizeType - 1) + 1f, m_depthBySize * (int)row.eSizeType + 1f), 0f);

        Fish fish = MonoSingleton<ResourceManager>.instance.instantiate<Fish>(getFishPath(row.id), anchor);
        fish.uid = ++m_lastUid;

        var createData = new FishCreateData();
        createData.target = m_hook;
        createData.createType = Fish.eCreateType.None;
        fish.initialize(createData);

        m_fishes.Add(fish);
        return fish;
    }

    public Fish getFish(int uid)
    {
        return m_fishes.Find(x => x.uid == uid);
    }

    /// <summary>
    /// Brings out the summon's fish and returns it, or null when this map has none.
    /// </summary>
    public Fish getSummonFish(int summonTableId, int fishTableId)
    {
        Fish fish = m_fishes.Find(x => x.summonTableId == summonTableId && x.tableId == fishTableId);
        if (fish != null)
        {
            fish.setActiveSummon(true, false);
        }
        return fish;
    }

    /// <summary>
    /// Shows or hides every fish of the summon except the one with ignoreUid.
    /// </summary>
    public void setIgnoreActiveSummon(int ignoreUid, int summonTableId, bool active, bool immediate)
    {
        for (int i = 0; i < m_fishes.Count; ++i)
        {
            if (m_fishes[i].summonTableId == summonTableId && m_fishes[i].uid != ignoreUid)
            {
                m_fishes[i].setActiveSummon(active, immediate);
            }
        }
    }
}
