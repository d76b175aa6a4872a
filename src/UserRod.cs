/*
 * Tracks the fishing rod's level as a Rod table row id, beginning at row 1, and caches that row's
 * power, which userStatus.calculate copies as the player's power. upgrade moves along the current
 * row's nextId, reports the new level as an analytics user property, saves the id and recalculates
 * status. On load, setData forces the stored id into the range from 1 to the row count before
 * reading power from that row.
 */
using Firebase.Analytics;
using NLib;

public class UserRod : UserBase
{
    private float m_power;

    private int m_tableId = 1;
    public int tableId => m_tableId;
    public float power => m_power;
    
    /// <summary>
    /// Both properties read the current row again on each access.
    /// </summary>
    public int level => NonMonoSingleton<GameTableManager>.instance.getRow<RodRow>(eTable.Rod, m_tableId).level;
    public int upgradePrice => NonMonoSingleton<GameTableManager>.instance.getRow<RodRow>(eTable.Rod, m_tableId).upgradePrice;
    
    public override void initialize()
    {
        base.initialize();
        
        RodRow rodRow = NonMonoSingleton<GameTableManager>.instance.getRow<RodRow>(eTable.Rod, 1);
        
        m_tableId = rodRow.id;
        m_power = rodRow.power;
    }

    /// <summary>
    /// A row with no positive nextId ends the chain, so calling this at the top level changes
    /// nothing.
    /// </summary>
    public void upgrade()
    {
        if (0 < m_tableId)
        {
            RodRow currRow = NonMonoSingleton<GameTableManager>.instance.getRow<RodRow>(eTable.Rod, m_tableId);
            if ( 0 < currRow.nextId)
            {
                RodRow nextRow = NonMonoSingleton<GameTableManager>.instance.getRow<RodRow>(eTable.Rod, currRow.nextId);
                m_tableId = nextRow.id;
                m_power = nextRow.power;
                
                FirebaseAnalytics.setUserPropertyUpgrade("User_Rod", nextRow.level);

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

        RodRow currRow = NonMonoSingleton<GameTableManager>.instance.getRow<RodRow>(eTable.Rod, m_tableId);

        if (NonMonoSingleton<User>.instance.userCurrency.canDecreaseGold(currRow.upgradePrice))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Max is reached when the id equals the row count, for example id 8 in an 8-row table.
    /// </summary>
    public bool isMaxLevel()
    {
        RodTable table = NonMonoSingleton<GameTableManager>.instance.getTable<RodTable>(eTable.Rod);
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
        
        UserRodData.Data userData = data as UserRodData.Data;
        // A saved id of 0 or less becomes 1; with 8 rows, a saved 9 becomes 8.
        int maxLv = NonMonoSingleton<GameTableManager>.instance.getTable<RodTable>(eTable.Rod).rowCount;
        // 만약 테이블 상의 최대 userRod.id 보다 데이터상 userRodId 가
        // 더 크다면 테이블 상의 최대 userRodId, 아니라면 데이터상 userRodId
        m_tableId = maxLv < userData.tableId ? maxLv : userData.tableId <= 0 ? 1 : userData.tableId;
        
        RodRow rodRow = NonMonoSingleton<GameTableManager>.instance.getRow<RodRow>(eTable.Rod, m_tableId);
        m_power = rodRow.power;
    }

    public override void saveData()
    {
        if (!isInitialized)
        {
            return;
        }
        
        UserRodData.Data data = new UserRodData.Data();
        data.tableId = m_tableId;

        UserDataSerializer userDataSerializer = new UserDataSerializer();
        userDataSerializer.setData<UserRodData, UserRodData.Data>(eUserDataKey.Rod, data);
    }
}
