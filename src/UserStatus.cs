/*
 * Holds the player's derived fishing stats. calculate rebuilds them from the line, reel, rod and
 * boat parts of User and from Common table values; the reel, rod and option item classes call it
 * after their own changes. It also refills bait HP and picks the default bait size: Small when the
 * consecutive-login bait reward has been taken, otherwise NONE. Only the default bait size is
 * saved and loaded.
 */
using System;
using NLib;

public class UserStatus : UserBase
{
    private float m_power;
    private float m_length;
    private float m_reelSpeed;
    private float m_hangedReelSpeed;
    private int m_baitHp;
    private int m_curBaitHp;
    private float m_boatSpeed;
    private float m_boatMove;
    private int m_maxCarry;
    
    private eSizeType m_eBaitSize;
    private eSizeType m_eDefaultBaitSize;

    public float power => m_power;
    public float length => m_length;
    public float reelSpeed => m_reelSpeed;
    public int baitHp => m_baitHp;
    public float hangedReelSpeed => m_hangedReelSpeed;
    public float boatSpeed => m_boatSpeed;
    public float boatMove => m_boatMove;
    public int curBaitHp => m_curBaitHp;
    public int maxCarry => m_maxCarry;

    /// <summary>
    /// These overrides last only until the next calculate, which rewrites power and length.
    /// </summary>
    public float cheatPower
    {
        set
        {
            m_power = value;
        }
    }
    
    public float cheatLength
    {
        set
        {
            m_length = value;
        }
    }

    /// <summary>
    /// Values at or below the default are raised to the default; every set posts a bait color
    /// refresh, even when the size does not change.
    /// </summary>
    public eSizeType eBaitSize
    {
        get { return m_eBaitSize; }
        set
        {
            if (value <= m_eDefaultBaitSize)
            {
                m_eBaitSize = m_eDefaultBaitSize;
            }
            else
            {
                m_eBaitSize = value;
            }

            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgRefreshBaitColor(m_eBaitSize));
        }
    }

    public eSizeType eDefaultBaitSize => m_eDefaultBaitSize;
    public override void initialize()
    {
        base.initialize();
    }

    /// <summary>
    /// Each bite costs one HP and plays the bite sound. The damage text shows only while HP stays
    /// above 0, so dropping from 1 to 0 shows nothing, and HP is held at 0.
    /// </summary>
    public void setDamage()
    {
        m_curBaitHp--;
        
        MonoSingleton<SoundManager>.instance.play(eResource.SeBite, SoundType.SE);
        
        if (0 < m_curBaitHp)
        {
            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIPopTriggerTextEffect(UITriggerTextEffect.Type.Damage, m_curBaitHp.ToString()));
        }
        else
        {
            m_curBaitHp = 0;
        }
    }

    public void resetBaitSize()
    {
        eBaitSize = m_eDefaultBaitSize;
        NLib.Console.trace(m_eBaitSize.ToString());
    }

    public void resetBaitHp()
    {
        m_curBaitHp = m_baitHp;
    }

    public void calculate()
    {
        m_reelSpeed = NonMonoSingleton<GameTableManager>.instance.getRow<CommonRow>(eTable.Common, (int)(eCommon.FullReelSpeed)).floatVlaue;
        m_hangedReelSpeed = NonMonoSingleton<GameTableManager>.instance.getRow<CommonRow>(eTable.Common, (int)(eCommon.HangedReelSpeed)).floatVlaue;
        float lineLength = NonMonoSingleton<User>.instance.userFishLine.length;
        float reelPercent = NonMonoSingleton<User>.instance.userReel.lengthPercent;
        // The reel percent scales the line length: a line of 100 with 0.2 gives 120.
        m_length = lineLength + (lineLength * reelPercent);
        m_power = NonMonoSingleton<User>.instance.userRod.power;
        m_baitHp =  NonMonoSingleton<GameTableManager>.instance.getRow<CommonRow>(eTable.Common, (int)(eCommon.Bait_Hp)).intValue;
        // Every recalculation, including one after an equip or upgrade, refills current bait HP.
        m_curBaitHp = m_baitHp;
        
        BoatRow boatRow = NonMonoSingleton<GameTableManager>.instance.getRow<BoatRow>(eTable.Boat, NonMonoSingleton<User>.instance.userBoat.equipId);
        m_boatSpeed = boatRow.speed;
        m_maxCarry = boatRow.carry;
        m_boatMove = boatRow.move;


        // The current bait size is not touched here; resetBaitSize applies the new default through
        // the setter.
        m_eDefaultBaitSize = NonMonoSingleton<User>.instance.userContinuousLoginBait.isGetReward ? eSizeType.Small : eSizeType.NONE;
    }
    
    /// <summary>
    /// Assigns the bait fields directly, bypassing the eBaitSize setter, so no color refresh
    /// message is posted on load.
    /// </summary>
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
        
        UserStatusData.Data userData = data as UserStatusData.Data;

        m_eDefaultBaitSize = (eSizeType)userData.defulatBaitSize;
        m_eBaitSize = m_eDefaultBaitSize;
    }    
    
    public override void saveData()
    {
        if (!isInitialized)
        {
            return;
        }
        
        UserStatusData.Data data = new UserStatusData.Data();
        data.defulatBaitSize = (int)m_eDefaultBaitSize;
        
        UserDataSerializer userDataSerializer = new UserDataSerializer();
        userDataSerializer.setData<UserStatusData, UserStatusData.Data>(eUserDataKey.Status, data);
    }
}
