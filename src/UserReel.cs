/*
 * Keeps the reel's upgrade level as a Reel table row id, starting at row 1, together with that
 * row's lengthPercent, which userStatus.calculate uses to lengthen the fishing line. upgrade
 * follows the current row's nextId, records the new level as an analytics user property, saves and
 * then recalculates status. Only the id is saved; setData clamps the loaded id into the table's
 * range and rereads lengthPercent from that row.
 */
using Firebase.Analytics;
using NLib;

public class UserReel : UserBase
{
    private float m_lengthPercent;

    private int m_tableId = 1;
    public int tableId => m_tableId;
    public float lengthPercent => m_lengthPercent;

    /// <summary>
    /// level and upgradePrice are looked up in the table on every read.
    /// </summary>
    public int level => NonMonoSingleton<GameTableManager>.instance.getRow<ReelRow>(eTable.Reel, m_tableId).level;
    public int upgradePrice => NonMonoSingleton<GameTableManager>.instance.getRow<ReelRow>(eTable.Reel, m_tableId).upgradePrice;
    
    public override void initialize()
    {
        base.initialize();
        
        ReelRow reelRow = NonMonoSingleton<GameTableManager>.instance.getRow<ReelRow>(eTable.Reel, 1);
        
        m_tableId = reelRow.id;
        m_lengthPercent = reelRow.lengthPercent;
    }

    /// <summary>
    /// Does nothing when the current row has no positive nextId, so the last row stays where it is.
    /// </summary>
    public void upgrade()
    {
        if (0 < m_tableId)
        {
            ReelRow currRow = NonMonoSingleton<GameTableManager>.instance.getRow<ReelRow>(eTable.Reel, m_tableId);
            if (0 < currRow.nextId)
            {
                ReelRow nextRow = NonMonoSingleton<GameTableManager>.instance.getRow<ReelRow>(eTable.Reel, currRow.nextId);
                m_tableId = nextRow.id;
                m_lengthPercent = nextRow.lengthPercent;
            
                FirebaseAnalytics.setUserPropertyUpgrade("User_Reel", nextRow.level);
            
                saveData();
            
                NonMonoSingleton<User>.instance.userStatus.calculate();
            }
        }
    }

    /// <summary>
    /// False at the top level, or when gold does not cover the current row's upgradePrice.
    /// </summary>
    public bool canUpgrade()
    {
        if (isMaxLevel())
        {
            return false;
        }
        
        ReelRow currRow = NonMonoSingleton<GameTableManager>.instance.getRow<ReelRow>(eTable.Reel, m_tableId);

        if (NonMonoSingleton<User>.instance.userCurrency.canDecreaseGold(currRow.upgradePrice))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Ids are compared with the number of rows, so in a table with 10 rows the reel is at max once
    /// the id reaches 10.
    /// </summary>
    public bool isMaxLevel()
    {
        ReelTable table = NonMonoSingleton<GameTableManager>.instance.getTable<ReelTable>(eTable.Reel);
        if (m_tableId >= table.rowCount)
        {
            return true;
        }

        return false;
    }
    
    public override void setData(SerializeData data)
    {
        if (!isInitialized)
        {
            return;
        }

        if (null == data)
        {
            return;
        }

        UserReelData.Data userData = data as UserReelData.Data;
        // Loaded ids at or below 0 become 1; with 10 rows, a saved 12 gives 10 and a saved 4 stays
        // 4.
        int maxLv = NonMonoSingleton<GameTableManager>.instance.getTable<ReelTable>(eTable.Reel).rowCount;
        // 만약 테이블 상의 최대 reel.id 보다 데이터상 userReelId 가
        // 더 크다면 테이블 상의 최대 reel.id, 아니라면 데이터상 userReelId
        m_tableId = maxLv < userData.tableId ? maxLv : userData.tableId <= 0 ? 1 : userData.tableId;
        
        ReelRow reelRow = NonMonoSingleton<GameTableManager>.instance.getRow<ReelRow>(eTable.Reel, m_tableId);
        m_lengthPercent = reelRow.lengthPercent;
    }

    public override void saveData()
    {
        if (!isInitialized)
        {
            return;
        }
        
        UserReelData.Data data = new UserReelData.Data();
        data.tableId = m_tableId;
        
        UserDataSerializer userDataSerializer = new UserDataSerializer();
        userDataSerializer.setData<UserReelData, UserReelData.Data>(eUserDataKey.Reel, data);
    }
}
