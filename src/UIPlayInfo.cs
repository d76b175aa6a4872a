/*
 * Play scene info bar with two gauges: carried fish against capacity, and continuous-login bait
 * progress. initialize checks its references and calls refresh, which redraws both gauges from the
 * user singleton. fillLoginGauge decides whether to record the login step. When it does,
 * runLoginWork advances the login data and tweens the gauge to the new ratio. On completion it
 * applies the reward if it has just been earned and reports true to the caller. Every other path
 * reports false without changing anything.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NLib;
using Console = NLib.Console;

/// <summary>
/// 플레이씬 인포 UI
/// </summary>
public class UIPlayInfo : UIPanel
{
    #region Fields
    [SerializeField]
    private Image               m_loginGauge;

    [SerializeField]
    private Text                m_loginCountText;

    [SerializeField]
    private GameObject          m_continousLoginPanel;
    
    [SerializeField]
    private Image               m_carryGauge;               // 캐리 게이지

    [SerializeField]
    private Text                m_carryText;                // 캐리 텍스트
    #endregion

    #region UIGameWindow
    /// <summary>
    /// 초기화
    /// </summary>
    public override void initialize()
    {
        base.initialize();
        Console.assert(m_carryGauge != null);
        Console.assert(m_carryText != null);

        Console.assert(m_loginGauge != null);
        Console.assert(m_loginCountText != null);
        Console.assert(m_continousLoginPanel != null);

        refresh();
    }

    /// <summary>
    /// 새로고침
    /// </summary>
    public override void refresh()
    {
        base.refresh();
        refreshLogin();
        refreshCarry();
    }
    #endregion

    #region Main
    /// <summary>
    /// 로그인 새로고침
    /// </summary>
    public void refreshLogin()
    {
        // Once the reward has been taken, the login panel is hidden. Otherwise the gauge and the
        // text both show day over reward day: 3 of 7 fills to about 0.43 and reads 3/7.
        if ( NonMonoSingleton<User>.instance.userContinuousLoginBait.isGetReward == true )
        {
            m_continousLoginPanel.SetActive(false);
        }
        else
        {
            float cur = NonMonoSingleton<User>.instance.userContinuousLoginBait.day;
            float max = NonMonoSingleton<User>.instance.userContinuousLoginBait.rewardDay;

            m_loginGauge.fillAmount = cur / max;
            m_loginCountText.setText(string.Format("{0}/{1}", cur, max));
        }
    }

    /// <summary>
    /// 캐리 새로고침
    /// </summary>
    public void refreshCarry()
    {
        m_carryText.setText(string.Format("{0}/{1}", NonMonoSingleton<User>.instance.userCarry.count
            , NonMonoSingleton<User>.instance.userStatus.maxCarry));

        // The float cast keeps the ratio fractional: 7 carried of 10 gives 0.7 rather than the
        // integer result 0.
        m_carryGauge.fillAmount = NonMonoSingleton<User>.instance.userCarry.count / (float)NonMonoSingleton<User>.instance.userStatus.maxCarry;
    }
    #endregion

    #region Events
    /// <summary>
    /// Event : 상점 열기 버튼 
    /// </summary>
    public void onOpenShopWindow()
    {
        UIShopWindowCreateData cd = new UIShopWindowCreateData();
        cd.tabId = 3;
        MonoSingleton<GameUIManager>.instance.openShopWindow(cd);
    }

    /// <summary>
    /// Event : 뜰채 버튼
    /// </summary>
    public void onOpenCarryWindow()
    {
        MonoSingleton<GameUIManager>.instance.openCarryWindow(new UIGameWindowCreateData());
    }

    /// <summary>
    /// Event : 로그인 버튼 이벤트
    /// </summary>
    public void onOpenContinuosLoginWindow()
    {
        MonoSingleton<GameUIManager>.instance.openContinuousLoginBaitWindow(new UIGameWindowCreateData());
    }

    /// <summary>
    /// 로그인 게이지 채우기
    /// </summary>
    public void fillLoginGauge(Action<bool> callback)
    {
        bool isGet = NonMonoSingleton<User>.instance.userContinuousLoginBait.isGetReward; 

        if ( isGet == false )
        {
            // The login step runs when the day count is still 0 or when isLoginDone returns true.
            // If isLoginDone returns false, the callback gets false and nothing changes.
            if ( NonMonoSingleton<User>.instance.userContinuousLoginBait.day == 0 )
            {
                runLoginWork(callback);
            }
            else if ( NonMonoSingleton<User>.instance.userContinuousLoginBait.isLoginDone() == false )
            {
                if ( callback != null )
                {
                    callback(false);
                }
            }
            else
            {
                runLoginWork(callback);
            }
        }
        else
        {
            if ( callback != null )
            {
                callback(false);
            }
        }
    }

    /// <summary>
    /// 로그인 일 수 채우기
    /// </summary>
    private void runLoginWork(Action<bool> callback)
    {
        // doneLogin runs first, so the day count read below already includes this login.
        NonMonoSingleton<User>.instance.userContinuousLoginBait.doneLogin();

        float curDay = NonMonoSingleton<User>.instance.userContinuousLoginBait.day;
        float maxDay = NonMonoSingleton<User>.instance.userContinuousLoginBait.rewardDay;
        
        // The tween starts from what the gauge currently shows, so only the newly added part is
        // animated.
        float start = m_loginGauge.fillAmount;
        float end = curDay / maxDay;

        TweenHelper.fillAmount(m_loginGauge, start, end, 0.8f, true, complete: () =>
        {
            refreshLogin();

            // The reward state is read again after the tween. If the reward is set, the status is
            // recalculated and saved, and an unset bait size falls back to the default size.
            if ( NonMonoSingleton<User>.instance.userContinuousLoginBait.isGetReward == true )
            {
                MonoSingleton<GameUIManager>.instance.openImageToastWindow(StringHelper.get(eString.MsgGetLoginBonus), eSprite.IconGrade1);
                NonMonoSingleton<User>.instance.userStatus.calculate();
                NonMonoSingleton<User>.instance.userStatus.saveData();
                FirebaseAnalytics.logEvent("EventGetLoginBait");

                // 미끼 사이즈가 설정 안된 경우 기본 사이즈로 설정.
                if (NonMonoSingleton<User>.instance.userStatus.eBaitSize == eSizeType.NONE)
                    NonMonoSingleton<User>.instance.userStatus.eBaitSize = NonMonoSingleton<User>.instance.userStatus.eDefaultBaitSize;
            }

            // The callback gets true only after the 0.8-second tween has completed.
            if ( callback != null )
            {
                callback(true);
            }
        });
    }
    #endregion
}
