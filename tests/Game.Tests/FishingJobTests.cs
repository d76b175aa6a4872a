/*
 * Drives a booted game through the inputs a player gives, then checks the result in the user data,
 * the fishing state and the screen text that GameRun.screen prints. press and hold set the mouse
 * position and button, call the touch panel's pointer handler and step frames. cast, fishUntil,
 * reelIn and idle build on them to take fishing from Idle through a cast and back to Idle. Each
 * test boots its own game, and restart quits and boots again on the same save file, so a test can
 * check what was written. The engine and the singletons are shared, which is why the assembly runs
 * these tests one at a time.
 */
using System;
using System.Linq;
using NLib;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Moving the boat, a catch, a failed catch, a summon, a tutorial step and its skip, pause and resume:
    /// each through the touch panels, buttons and windows a player uses on a booted game.
    /// </summary>
    public class FishingJobTests
    {
        /// <summary>
        /// These are getters rather than fields, so each read goes back to the singletons and the
        /// current scene. After a restart the tests reach the newly booted game and hold none of
        /// the old one's objects.
        /// </summary>
        static User user { get { return User.instance; } }
        static UIPlayScene uiPlay { get { return GameSceneManager.instance.getCurrentUI<UIPlayScene>(); } }
        /// <summary>
        /// Reached through GameRun.playScene, so player and hook are valid only while the Play
        /// scene is current.
        /// </summary>
        static Player player { get { return GameRun.playScene.fishingMgr.player; } }
        static FishHook hook { get { return player.fishHook; } }

        static void press(UITouchPanel panel, float x, bool down)
        {
            // The y stays at the middle of the screen, so only x decides where the touch lands:
            // 900 and 100 on the move panel, 540 on the fishing button.
            Input.SetMousePosition(new Vector3(x, Screen.height * 0.5f, 0f));
            // Input is set before the handler is called, so the handler and the following frame
            // both see the new position and button state.
            Input.SetMouseButton(0, down);
            if (down) panel.onPointerDown(); else panel.onPointerUp();
            // One frame lets the game react to the change before the caller goes on.
            EngineLoop.Step();
        }

        static void hold(UITouchPanel panel, float x, float seconds)
        {
            press(panel, x, true);
            // The hold covers as many frames of EngineLoop.frameStep as the seconds need, so
            // durations are counted in engine frames, not wall time.
            GameRun.run(seconds);
            press(panel, x, false);
        }

        /// <summary>Holds the fishing button for the power gauge and lets go: the hook flies, lands and sinks.</summary>
        static void cast(float power)
        {
            // The hold lasts power / 1.2 seconds: cast(0.6f) holds the button for 0.5 seconds,
            // cast(1) for about 0.83 seconds.
            hold(uiPlay.uiPlayBottom.uiPlayFishingButton, 540, power / 1.2f);
            Assert.True(GameRun.until(() => GameRun.fishingState() == FishingStateMachine.eCase.Reeling, 5), "the hook did not land");
            // A fish waiting at the surface may take the hook as it lands, before it sinks.
            Assert.True(GameRun.until(() => hook.position.y < 0 || GameRun.fishingState() != FishingStateMachine.eCase.Reeling, 2), "the hook did not sink");
        }

        /// <summary>Casts until the hook brings back what is waited for; an empty hook is reeled in and cast again, as a player does.</summary>
        static void fishUntil(float power, Func<bool> condition)
        {
            // At most five casts. The condition is checked before each one, so a condition that is
            // already true casts nothing; the assertion after the loop prints the screen if five
            // casts brought nothing.
            for (int i = 0; i < 5 && !condition(); i++)
            {
                cast(power);
                // Waits up to 12 seconds for a bite, or for the awaited window itself, which can
                // appear with no fish left on the hook.
                GameRun.until(() => hook.hangedFish != null || condition(), 12);
                // Reeling in and going idle happen only while the condition is false, so the
                // window that meets it stays open for the caller to read and close.
                if (!condition()) reelIn(condition);
                if (!condition()) idle();
            }
            Assert.True(condition(), "no fish came: " + GameRun.screen());
        }

        /// <summary>Holds the fishing button to reel in until fishing is idle again.</summary>
        static void reelIn(Func<bool> stop)
        {
            press(uiPlay.uiPlayBottom.uiPlayFishingButton, 540, true);
            // stop ends the hold as soon as the caller's window appears, before fishing is back at
            // Idle; otherwise the wait is up to 30 seconds. The release follows either way.
            GameRun.until(() => GameRun.fishingState() == FishingStateMachine.eCase.Idle || stop(), 30);
            press(uiPlay.uiPlayBottom.uiPlayFishingButton, 540, false);
        }

        /// <summary>Back at Idle, the windows it opens (the daily reward until it is booked) are closed.</summary>
        static void idle()
        {
            Assert.True(GameRun.until(() => GameRun.fishingState() == FishingStateMachine.eCase.Idle, 10), "fishing is not idle");
            // A second of frames after Idle gives the windows that Idle opens time to appear
            // before closeWindows looks for them.
            GameRun.run(1);
            GameRun.closeWindows();
        }

        static void restart(string save)
        {
            // The quit comes first so that the running game writes its save; GameRun.start then
            // resets the engine and boots on that same file.
            Application.Quit();
            GameRun.start(save);
            GameRun.run(1);
            GameRun.closeWindows();
        }

        #region jobs
        [Fact]
        public void holdingTheMovePanelMovesTheBoatWithinTheBoatsAndThenTheMapsLimit()
        {
            GameRun.startPlayer();
            var panel = uiPlay.uiMoveTouchPanel;
            float boatEnd = user.userStatus.boatMove;
            Assert.Equal(0f, player.position.x);

            // One second of holding on the right moves the boat clear of 0, yet leaves it at least
            // 0.1 short of the boat's end.
            hold(panel, 900, 1);
            Assert.Equal(FishingStateMachine.eCase.Move, GameRun.fishingState());
            Assert.InRange(player.position.x, 0.1f, boatEnd - 0.1f);
            // Thirty seconds is enough to reach the end, where the position equals the boat's
            // limit exactly.
            hold(panel, 900, 30);
            Assert.Equal(boatEnd, player.position.x);
            idle();

            // A boat that goes further is stopped by the map.
            user.userBoat.acquire(3);
            // Boat 3 is equipped, and half a second of frames runs before the next hold.
            user.userBoat.equip(3);
            GameRun.run(0.5f);
            hold(panel, 900, 30);
            idle();
            float mapEnd = GameTableManager.instance.getRow<MapRow>(eTable.Map, user.userMap.curMapId).moveEndPosX;
            // The map's end lies short of the new boat's reach, so the stop at mapEnd comes from
            // the map and not from the boat.
            Assert.True(mapEnd < user.userStatus.boatMove);
            Assert.Equal(mapEnd, player.position.x);

            // A minute of holding on the left side takes the boat back to 0 and no further.
            hold(panel, 100, 60);
            Assert.Equal(0f, player.position.x);
        }

        [Fact]
        public void aCastHookIsBittenAndReeledInIntoTheCarryCatalogAndQuestsSpendingTheEquippedItem()
        {
            string save = GameRun.startPlayer();
            // Option item 3 goes into the BaitGrade slot; the catch is expected to use it up, as
            // checked below.
            user.userOptionItem.acquire(3);
            user.userOptionItem.equip(eAbilityType.BaitGrade, 3);

            fishUntil(0.6f, () => GameRun.ui<UISuccessWindow>() != null);
            // The net was empty before this catch, so the first carried entry is the fish just
            // caught.
            var carried = user.userCarry.getEnumerator();
            carried.MoveNext();
            int fishId = carried.Current.fishTableId;
            // The caught fish is no stronger than the player, and its name is on the success
            // window.
            Assert.True(GameTableManager.instance.getRow<FishRow>(eTable.Fish, fishId).power <= user.userStatus.power);
            Assert.Contains("m_textName: " + StringHelper.get(GameTableManager.instance.getRow<FishRow>(eTable.Fish, fishId).nameId), GameRun.screen());
            Assert.Equal(1, user.userCarry.count);
            Assert.True(user.userCatalog.containFish(fishId));
            // For each quest slot, the catch counts for the quest exactly when the quest's fish
            // list holds its id. isListed is ORed over the whole list, so a duplicate id changes
            // nothing.
            foreach (var slot in new[] { eQuestSlot.Normal, eQuestSlot.Hard })
            {
                var listed = GameTableManager.instance.getRow<QuestRow>(eTable.Quest, user.userQuest.getQuestId(slot)).getFishEnumerator();
                bool isListed = false;
                while (listed.MoveNext()) isListed |= listed.Current == fishId;
                Assert.Equal(isListed, user.userQuest.containFishId(slot, fishId));
            }
            // The equipped item is spent: none are left and the BaitGrade slot is empty.
            Assert.Equal(0, user.userOptionItem.getCount(3));
            Assert.False(user.userOptionItem.isEquip(eAbilityType.BaitGrade));
            GameRun.ui<UISuccessWindow>().onClose();
            idle();
            Assert.Contains("m_carryText: 1/", GameRun.screen());

            // After a quit and a boot on the same save, the carried fish, the catalog entry and
            // the caught count of 1 all remain.
            restart(save);
            Assert.Equal(1, user.userCarry.count);
            Assert.True(user.userCatalog.containFish(fishId));
            Assert.Equal(1, user.userInfo.caughtFishCount);
        }

        [Fact]
        public void aFishTooBigForTheBaitTakesItShowsTheFailedWindowAndFishingIsIdleAgain()
        {
            GameRun.startPlayer();
            // Out where the medium fish, too big for the default bait, swim; the small ones keep off the guarded bait.
            user.userOptionItem.acquire(1);
            // Item 1 guards the bait, and thirty seconds of holding right take the boat out to the
            // end before fishing.
            user.userOptionItem.equip(eAbilityType.BaitGuard, 1);
            hold(uiPlay.uiMoveTouchPanel, 900, 30);
            idle();
            fishUntil(1, () => GameRun.ui<UIFailedWindow>() != null);
            // The message asks for bigger bait and names the grade string looked up at
            // (int)eSizeType.Medium - 1.
            Assert.Contains("m_textFishing: " + StringHelper.get(eString.NeedBiggerBait, eStringGrade.get((int)eSizeType.Medium - 1)), GameRun.screen());
            // The fish is gone from the hook, and fishing comes back to Idle on its own, with no
            // reelIn.
            Assert.Null(hook.hangedFish);
            Assert.True(GameRun.until(() => GameRun.fishingState() == FishingStateMachine.eCase.Idle, 10), "the hook did not come back");
            idle();
            // After the failure nothing is carried and item 1 is no longer equipped.
            Assert.Equal(0, user.userCarry.count);
            Assert.False(user.userOptionItem.isEquip(1));
        }

        [Fact]
        public void aSummonBringsTheBossIntoTheFieldUntilItsTimeRunsOut()
        {
            GameRun.startPlayer();
            // Summon row 1 lists conditions, each a fish id and how many of that fish must be
            // added.
            var row = GameTableManager.instance.getRow<SummonRow>(eTable.Summon, 1);
            var conditions = row.getConditionEnumerator();
            // The fish are added one at a time. After a tenth of a second the screen shows the
            // running count: 1/3, 2/3 and then 3/3 for a condition of three.
            while (conditions.MoveNext())
                for (int i = 0; i < conditions.Current.count; ++i)
                {
                    user.userSummon.addFish(conditions.Current.fishId);
                    GameRun.run(0.1f);
                    Assert.Contains("m_textConditionCount: " + (i + 1) + "/" + conditions.Current.count, GameRun.screen());
                }
            // The boss is the single Fish, active or not, whose summonTableId is the row's id; it
            // stays inactive until summoned.
            Fish boss = GameRun.playScene.mapMgr.GetComponentsInChildren<Fish>(true).Single(f => f.summonTableId == row.id);
            Assert.False(boss.gameObject.activeSelf);

            // Book window, summon tab, the row's item, then the confirmation, with frames run
            // between steps so each window can open.
            GameRun.ui<UIPlayBottom>().onOpenBookWindow();
            GameRun.run(1);
            GameRun.ui<UIBookWindow>().onTabSummon();
            GameRun.run(0.5f);
            GameRun.ui<UIBookWindow>().GetComponentsInChildren<UISummonLayoutGroupItem>().Single(x => x.tableId == row.id).onSummon();
            GameRun.run(1);
            GameRun.ui<UIMessageWindow>().onClickYes();
            // The observe window shows the summoned fish's name. The row becomes the current
            // summon, the boss is active and summoned, and the condition count goes back to 0.
            Assert.True(GameRun.until(() => GameRun.ui<UIObserveSummonWindow>() != null, 5), GameRun.screen());
            Assert.Contains("m_textName: " + StringHelper.get(GameTableManager.instance.getRow<FishRow>(eTable.Fish, row.summonFishId).nameId), GameRun.screen());
            Assert.Equal(row.id, user.userSummon.curSummonedId);
            Assert.True(boss.gameObject.activeSelf && boss.isSummoned);
            user.userSummon.getConditionCount(row.id, out int cur, out int _);
            Assert.Equal(0, cur);

            // The time stands still while the observe window is open and runs once it is closed.
            var work = GameSchedulerManager.instance.GetScheduleWork(eScheduleWorkType.Summon, row.id);
            // The schedule runs on the wall clock, so a real 1.1 seconds is slept. With the
            // observe window open, the remaining time still lies within one second of the full
            // summonTime.
            System.Threading.Thread.Sleep(1100);
            GameRun.run(0.5f);
            Assert.InRange(work.RemainingTime.TotalSeconds, row.summonTime - 1, row.summonTime);
            GameRun.ui<UIObserveSummonWindow>().onClose();
            GameRun.run(1);
            // Once the window is closed, the same real second takes more than one second off the
            // remaining time.
            System.Threading.Thread.Sleep(1100);
            GameRun.run(0.5f);
            Assert.True(work.RemainingTime.TotalSeconds < row.summonTime - 1);
            // SyncScheduleWork is given a time summonTime seconds from now. Within two seconds of
            // frames after it, the summon is over and the boss is inactive again.
            GameSchedulerManager.instance.SyncScheduleWork(eScheduleWorkType.Summon, row.id, DateTime.Now.AddSeconds(row.summonTime));
            GameRun.run(2);
            Assert.False(user.userSummon.isCurSummoned);
            Assert.False(boss.gameObject.activeSelf);
        }

        [Fact]
        public void aTutorialStepEndsByThePlayersMoveAndTheSkipEndsThemAll()
        {
            string save = GameRun.start();
            GameRun.run(1);
            // Skipping the cartoon starts the first tutorial step, which is ended here by a click
            // on its window block.
            GameRun.ui<UICartoon>().onSkip();
            Assert.True(GameRun.until(() => TutorialManager.instance.isRunning, 10));
            GameRun.run(1);
            TutorialManager.instance.current.GetComponentsInChildren<UIWindowBlock>()[0].onClick();
            // current is null between steps, hence the ?. operator. Step 2 is the one that waits
            // for a move.
            Assert.True(GameRun.until(() => TutorialManager.instance.current?.tableId == 2, 5), "no move tutorial");
            GameRun.closeWindows();

            // Three seconds of moving end step 2 and bring step 3, and step 2 is stored as
            // completed.
            hold(uiPlay.uiMoveTouchPanel, 900, 3);
            Assert.True(GameRun.until(() => TutorialManager.instance.current?.tableId == 3, 5), "the move did not end the step");
            Assert.True(user.userTutorial.isCompleted(2));

            // Step 3 opens the map observing window, and closing it brings step 4.
            Assert.True(GameRun.until(() => GameRun.ui<UIObserveMapWindow>() != null, 10));
            GameRun.ui<UIObserveMapWindow>().onClose();
            Assert.True(GameRun.until(() => TutorialManager.instance.current?.tableId == 4, 5), "no step after the observing");
            GameRun.run(1);
            // Here the skip is confirmed through a UIMessageWindow, while startPlayer confirms its
            // skip at the first step through a UIImageMessageWindow.
            TutorialManager.instance.current.onSkipAll();
            GameRun.run(0.5f);
            GameRun.ui<UIMessageWindow>().onClickYes();
            Assert.True(GameRun.until(() => GameRun.isPlaying() && !TutorialManager.instance.isRunning && GameRun.fishingState() == FishingStateMachine.eCase.Idle, 10));
            GameRun.closeWindows();
            Assert.True(user.userTutorial.isAllCompleted);
            // After the skip every tutorial is complete and the time scale stands at 1.
            Assert.Equal(1f, Time.timeScale);

            // After a reboot on the save, no tutorial runs and the fishing button is active.
            restart(save);
            Assert.False(TutorialManager.instance.isRunning);
            Assert.True(uiPlay.uiPlayBottom.uiPlayFishingButton.gameObject.activeSelf);
        }

        [Fact]
        public void goingToTheBackgroundSavesAndSchedulesTheReminderWhichComingBackCancels()
        {
            string save = GameRun.startPlayer();
            // Booking the daily reserve sets an end time, kept as the string the reminder is
            // checked against.
            user.userDailyReserve.reserve();
            string reserveEnd = user.userDailyReserve.reserveEndTime;
            // The pause writes every key again.
            System.IO.File.Delete(save);

            // A paused engine stands for the app going to the background. The pause window opens,
            // and the last scheduled notification is the DailyReserve reminder at the booked end
            // time.
            EngineLoop.SetPaused(true);
            GameRun.run(0.5f);
            Assert.NotNull(GameRun.ui<UIPauseWindow>());
            var reminder = LocalNotification.scheduled.Last();
            Assert.Equal("DailyReserve", reminder.Key);
            Assert.Equal(DateTime.Parse(reserveEnd), reminder.Value);

            // Resuming closes the pause window and leaves no notification scheduled.
            EngineLoop.SetPaused(false);
            GameRun.run(1);
            Assert.Null(GameRun.ui<UIPauseWindow>());
            Assert.Empty(LocalNotification.scheduled);

            // The file written at the pause, before the quit writes it again.
            string paused = save + ".paused";
            // restart quits first, and the quit writes the save again. Booting on a copy taken now
            // shows that the pause alone wrote the reserve time.
            System.IO.File.Copy(save, paused);
            restart(paused);
            Assert.Equal(reserveEnd, user.userDailyReserve.reserveEndTime);
        }
        #endregion

        #region rules
        [Fact]
        public void aFishTooStrongForTheRodGetsAwayFromBaitBigEnoughForIt()
        {
            GameRun.startPlayer();
            // With a bronze hook the medium fish fit the bait but are too strong for the first rod; the guard keeps the small ones off.
            user.userOptionItem.acquire(1);
            user.userOptionItem.equip(eAbilityType.BaitGuard, 1);
            user.userOptionItem.acquire(3);
            user.userOptionItem.equip(eAbilityType.BaitGrade, 3);
            hold(uiPlay.uiMoveTouchPanel, 900, 30);
            idle();
            // With item 3 equipped, the bait is Small for these casts.
            Assert.Equal(eSizeType.Small, user.userStatus.eBaitSize);

            fishUntil(1, () => GameRun.ui<UIFailedWindow>() != null);
            // The message names the rod level that the rod table asks for the power of fish 3.
            int level = GameTableManager.instance.getTable<RodTable>(eTable.Rod).getNeedLevelByPower(GameTableManager.instance.getRow<FishRow>(eTable.Fish, 3).power);
            Assert.Contains("m_textFishing: " + StringHelper.get(eString.NeedMoreRodLevel, level), GameRun.screen());
            // The failure is counted once as a failure by power, and the net stays empty.
            Assert.Equal(1, user.userInfo.fishingFailedCountByPower);
            Assert.Equal(0, user.userCarry.count);

            // The fish took the bronze hook: the bait stays the default once fishing is idle again, until the ad recovers its grade.
            Assert.True(GameRun.until(() => GameRun.fishingState() == FishingStateMachine.eCase.Idle, 10), "the hook did not come back");
            // A second after Idle, the bait is back at its default size and the BaitGrade slot is
            // empty.
            GameRun.run(1);
            Assert.Equal(user.userStatus.eDefaultBaitSize, user.userStatus.eBaitSize);
            Assert.False(user.userOptionItem.isEquip(eAbilityType.BaitGrade));
            // The failed window's ad recovery brings the Small bait back within two seconds.
            GameRun.ui<UIFailedWindow>().onAdsRecovery();
            GameRun.run(2);
            Assert.Equal(eSizeType.Small, user.userStatus.eBaitSize);
        }

        [Fact]
        public void aFullNetCastsNothing()
        {
            GameRun.startPlayer();
            while (user.userCarry.count < user.userStatus.maxCarry) user.userCarry.addFish(1);

            // The net has been filled with fish 1 up to maxCarry. Pressing shows the net-full
            // message, and after the release fishing is still Idle, so no cast began.
            press(uiPlay.uiPlayBottom.uiPlayFishingButton, 540, true);
            GameRun.run(0.5f);
            Assert.Contains(StringHelper.get(eString.FishnetFull), GameRun.screen());
            press(uiPlay.uiPlayBottom.uiPlayFishingButton, 540, false);
            GameRun.run(1);
            Assert.Equal(FishingStateMachine.eCase.Idle, GameRun.fishingState());
        }

        [Fact]
        public void aMapLoadedUnderTheBookWindowFishesOnceItsWindowsAreClosed()
        {
            GameRun.startPlayer();
            // Map 2 is acquired, then chosen as the second item on the book window's map tab and
            // confirmed.
            user.userMap.acquire(2);
            GameRun.ui<UIPlayBottom>().onOpenBookWindow();
            GameRun.run(1);
            GameRun.ui<UIBookWindow>().onTabMap();
            GameUIManager.instance.getCanvas().GetComponentsInChildren<UIMapLayoutGroupItem>()[1].onClick();
            GameRun.run(1);
            GameRun.ui<UIMessageWindow>().onClickYes();
            // Up to 30 seconds for the load to end in Play on map 2; idle then closes the windows
            // left open.
            Assert.True(GameRun.until(() => GameRun.isPlaying() && user.userMap.curMapId == 2, 30));
            idle();

            // One second of holding must move the boat, which happens only if time runs again once
            // the windows are closed.
            float x = player.position.x;
            hold(uiPlay.uiMoveTouchPanel, 900, 1);
            Assert.True(x < player.position.x, "the boat does not move: time stands still");
        }
        #endregion
    }
}
