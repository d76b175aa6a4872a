using System;
using UnityEngine;
using NLib;

/// <summary>
/// The start: sets up the managers and loads the first scene. Going to the background (or quitting)
/// saves the data and schedules the reminders; coming back syncs the schedulers and the player.
/// </summary>
public class GameMain : MonoBehaviour
{
    private UIPauseWindow m_pauseWindow;

    private void Start()
    {
        MonoSingleton<GameMsgManager>.instance.initialize();

        var container = new GameSceneLoadingContainer();
        container.add(new GameLoadingItemLoadScene(eScene.Logo, new GameLoadSceneData()));
        container.start();
    }

    private void OnApplicationPause(bool pause)
    {
        PlayScene playScene;
        bool isPlay = MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene(eScene.Play, out playScene);
        if (pause)
        {
            save();
            if (isPlay)
            {
                playScene.fishingMgr.player.pauseTwenner();
            }
            m_pauseWindow = MonoSingleton<GameUIManager>.instance.openPauseWindow(new UIGameWindowCreateData());
        }
        else
        {
            LocalNotification.cancelAll();
            if (isLoaded())
            {
                NonMonoSingleton<User>.instance.userAquarium.syncScheduler();
                NonMonoSingleton<User>.instance.userShopFreeGold.syncScheduler();
            }
            if (isPlay)
            {
                playScene.fishingMgr.player.resumeTwenner();
            }
            if (m_pauseWindow != null)
            {
                m_pauseWindow.onClose();
            }
        }
    }

    private void OnApplicationQuit()
    {
        save();
    }

    /// <summary>
    /// The parts save each change themselves; this writes every key once more, as last read back, and
    /// schedules the aquarium and daily reserve reminders.
    /// </summary>
    private void save()
    {
        if (isLoaded() == false)
        {
            return;
        }

        var serializer = new UserDataSerializer();
        serializer.readAllData();
        serializer.writeAllData();

        schedule("Aquarium", NonMonoSingleton<User>.instance.userAquarium.getNotifyTime());
        schedule("DailyReserve", NonMonoSingleton<User>.instance.userDailyReserve.getNotifyTime());
    }

    private void schedule(string id, DateTime? time)
    {
        if (time.HasValue)
        {
            LocalNotification.schedule(id, time.Value);
        }
    }

    /// <summary>
    /// The saved data is in User once the LoadData scene has read it.
    /// </summary>
    private bool isLoaded()
    {
        return NonMonoSingleton<User>.instance.userInfo != null;
    }
}
