using System;
using System.IO;
using System.Linq;
using NLib;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Boots the game the way the host does (a fresh engine, the start object, frames at the frame step) and
    /// reaches its UI as the host's calls do.
    /// </summary>
    public static class GameRun
    {
        /// <summary>Starts the game on the given save file (a new one if none) and runs until the Play scene is up.</summary>
        public static string start(string saveFile = null)
        {
            EngineLoop.Reset();
            saveFile = saveFile ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            PlayerPrefs.filePath = saveFile;
            new GameObject("GameMain").AddComponent<GameMain>();
            Assert.True(until(() => isPlaying(), 30), "the Play scene did not come up");
            return saveFile;
        }

        /// <summary>A new player past the cartoon and the tutorials (skipped with the skip button and its confirmation), fishing in the Play scene.</summary>
        public static string startPlayer()
        {
            string saveFile = start();
            run(1);
            ui<UICartoon>().onSkip();
            Assert.True(until(() => TutorialManager.instance.isRunning, 10), "no tutorial after the cartoon");
            closeWindows();
            TutorialManager.instance.current.onSkipAll();
            run(0.5f);
            ui<UIImageMessageWindow>().onClickYes();
            run(0.5f);
            Assert.True(until(() => isPlaying() && fishingState() == FishingStateMachine.eCase.Idle, 30), "fishing did not start");
            closeWindows();
            return saveFile;
        }

        public static bool isPlaying()
        {
            return !GameSceneManager.instance.isLoading && GameSceneManager.instance.tryGetCurrentScene(eScene.Play, out PlayScene _);
        }

        public static PlayScene playScene { get { return GameSceneManager.instance.getCurrentScene<PlayScene>(); } }

        public static FishingStateMachine.eCase fishingState()
        {
            return playScene.fishingMgr.getCurStateCase();
        }

        public static void run(float seconds)
        {
            for (float t = 0; t < seconds; t += EngineLoop.frameStep) EngineLoop.Step();
        }

        public static bool until(Func<bool> condition, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += EngineLoop.frameStep)
            {
                if (condition()) return true;
                EngineLoop.Step();
            }
            return condition();
        }

        /// <summary>The active component of that type on the UI canvas (the topmost of several), as the host's call finds it.</summary>
        public static T ui<T>() where T : Component
        {
            return GameUIManager.instance.getCanvas().GetComponentsInChildren<T>().LastOrDefault();
        }

        /// <summary>Closes every open window as its close button does, and lets the closing run out.</summary>
        public static void closeWindows()
        {
            for (int i = 0; i < 10 && GameUIManager.instance.windowCount > 0; i++)
            {
                ui<UIGameWindow>().onClose();
                run(1);
            }
        }

        /// <summary>What the game prints while the action runs.</summary>
        public static string printed(Action action)
        {
            var log = new StringWriter();
            var stdout = System.Console.Out;
            System.Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                System.Console.SetOut(stdout);
            }
            return log.ToString();
        }

        public static string screen()
        {
            return EngineLoop.DescribeScreen() + "windows: " + string.Join(", ", GameUIManager.instance.getWindowNames());
        }
    }
}
