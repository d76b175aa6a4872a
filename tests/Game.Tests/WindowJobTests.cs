/*
 * Drives the running game through the GameRun helpers and checks that tip, review, package,
 * new-map and cross-promotion windows open at the right moments, show the expected texts and leave
 * the expected user state. Each test starts a player, sets fields on the shared User instance
 * directly to reach a condition, then triggers the window through the same handler a player would
 * use. The opened helper waits for a window and lets its fade finish before the test touches it.
 * Tests that take the save string from startPlayer reload it with restart to check which answers
 * survive a new session.
 */
using System.Linq;
using NLib;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tip, review, package, new-map and cross-promotion windows, each opened where the game opens it:
    /// a button handler, a closing window, a purchase, or fishing coming back to idle.
    /// </summary>
    public class WindowJobTests
    {
        static User user { get { return User.instance; } }

        static T row<T>(eTable table, int id) where T : TableRow
        {
            return GameTableManager.instance.getRow<T>(table, id);
        }

        static T opened<T>() where T : Component
        {
            // Fails with a dump of the screen if the window has not appeared within the limit of
            // 10 passed to GameRun.until.
            Assert.True(GameRun.until(() => GameRun.ui<T>() != null, 10), typeof(T).Name + " is not open: " + GameRun.screen());
            // Its opening fade runs out before a player can touch it.
            GameRun.run(0.5f);
            return GameRun.ui<T>();
        }

        /// <summary>The texts a window shows, as the screen lists them.</summary>
        static string[] texts(Component window)
        {
            // Each entry reads "objectName: text", for example "m_textName: " followed by a fish
            // name, which is the form the assertions compare against.
            return window.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.name + ": " + t.text).ToArray();
        }

        /// <summary>A short move of the boat, after which fishing begins idle again and shows what is pending.</summary>
        static void moveAndBackToIdle()
        {
            var panel = GameSceneManager.instance.getCurrentUI<UIPlayScene>().uiMoveTouchPanel;
            // Presses on the move panel at x 900, halfway up the screen, and holds for half a
            // second so the drag counts as a move.
            Input.SetMousePosition(new Vector3(900, Screen.height * 0.5f, 0f));
            Input.SetMouseButton(0, true);
            panel.onPointerDown();
            GameRun.run(0.5f);
            Input.SetMouseButton(0, false);
            panel.onPointerUp();
            // Waiting for Move before Idle makes sure the Idle seen next is a fresh return, not
            // the state before the press.
            Assert.True(GameRun.until(() => GameRun.fishingState() == FishingStateMachine.eCase.Move, 2), "the boat did not move");
            Assert.True(GameRun.until(() => GameRun.fishingState() == FishingStateMachine.eCase.Idle, 10), "fishing is not idle");
        }

        static void restart(string save)
        {
            // Reloads the game from the save string that startPlayer returned, so the assertions
            // that follow test what a new session keeps.
            Application.Quit();
            GameRun.start(save);
        }

        [Fact]
        public void theBaitTipListsTheActiveFishTheBaitCanCatchEachTimeItOpens()
        {
            GameRun.startPlayer();
            // The second bait grade, as the silver hook gives.
            eSizeType size = eSizeType.Medium;
            user.userStatus.eBaitSize = size;
            // The tip is opened, closed and opened again so that the list is checked on its second
            // build, not only its first.
            GameRun.ui<UITipWordBubble>().onClick();
            opened<UIBaitTipWindow>().onClose();
            GameRun.run(1);
            GameRun.ui<UITipWordBubble>().onClick();
            var shown = texts(opened<UIBaitTipWindow>());

            Assert.Contains("m_textGrade: " + eStringGrade.get((int)size), shown);
            // Fish rows are looked up at the size one above the bait size in enum order, so Medium
            // checks the next size's active fish.
            var fishes = GameTableManager.instance.getTable<FishTable>(eTable.Fish).getRowsBySizeType(size + 1).Where(f => f.active);
            Assert.Equal(fishes.Select(f => "m_textName: " + StringHelper.get(f.nameId)), shown.Where(t => t.StartsWith("m_textName")));
        }

        [Fact]
        public void theAquariumTopsTipButtonOpensTheAquariumTip()
        {
            GameRun.startPlayer();
            GameRun.ui<UIPlayBottom>().onOpenAquarium();
            Assert.True(GameRun.until(() => !GameSceneManager.instance.isLoading && GameSceneManager.instance.tryGetCurrentScene(eScene.Aquarium, out AquariumScene _), 30));
            GameRun.run(1);
            GameRun.ui<UIAquariumTop>().onOpenTip();
            Assert.Contains("m_textDesc: " + StringHelper.get(eString.AquariumTip), texts(opened<UIAquariumTipWindow>()));
        }

        [Fact]
        public void enoughCatchesAskForAReviewOnceAndTheAnswerIsKept()
        {
            string save = GameRun.startPlayer();
            // Four catches open no review window, while five do, which places the threshold
            // between the two counts.
            user.userInfo.fishingSuccessCount = 4;
            GameUIManager.instance.openSuccessWindow(new UISuccessWindowCreateData { tableId = 1 });
            opened<UISuccessWindow>().onClose();
            GameRun.run(1);
            Assert.Null(GameRun.ui<UIReviewWindow>());

            user.userInfo.fishingSuccessCount = 5;
            GameUIManager.instance.openSuccessWindow(new UISuccessWindowCreateData { tableId = 1 });
            opened<UISuccessWindow>().onClose();
            opened<UIReviewWindow>().onReview();
            GameRun.run(1);
            Assert.True(user.userInfo.isAskReview);
            // Answering the review must close both the review and the success windows.
            Assert.True(0 == GameUIManager.instance.windowCount, GameRun.screen());

            restart(save);
            GameRun.run(1);
            GameRun.closeWindows();
            Assert.True(user.userInfo.isAskReview);
            // With the answer kept through the restart, a sixth catch must not ask again.
            user.userInfo.fishingSuccessCount = 6;
            GameUIManager.instance.openSuccessWindow(new UISuccessWindowCreateData { tableId = 1 });
            opened<UISuccessWindow>().onClose();
            GameRun.run(1);
            Assert.Null(GameRun.ui<UIReviewWindow>());
        }

        [Fact]
        public void aBoughtPackageGrantsItsRewardsAndToastsThem()
        {
            GameRun.startPlayer();
            long gold = user.userCurrency.gold;
            GameRun.ui<UIPlayInfo>().onOpenShopWindow();
            var shopRow = row<ShopRow>(eTable.Shop, 5);
            var package = opened<UIShopWindow>().GetComponentsInChildren<UIShopInAppLayoutGroupItem>().Single(i => i.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == StringHelper.get(shopRow.titleId)));

            // isPaid is set so the click completes a purchase, and the finally block clears it
            // even when the click throws, so later tests do not buy for free.
            InAppManager.instance.isPaid = true;
            try
            {
                package.onClick();
            }
            finally
            {
                InAppManager.instance.isPaid = false;
            }
            opened<UIPackageToastWindow>();

            // The rewards are found by following the shop row to its reward row, that row's reward
            // package, and each package entry back to a reward row.
            var rewards = row<RewardPackageRow>(eTable.RewardPackage, row<RewardRow>(eTable.Reward, shopRow.rewardId).rewardPackageId)
                .getPackageEnumerator().Select(p => row<RewardRow>(eTable.Reward, p.rewardItemId)).ToList();
            // Gold must grow by the sum of maxCount over the gold rewards; a package without gold
            // leaves it unchanged.
            Assert.Equal(gold + rewards.Where(r => r.rewardType == eRewardType.Gold).Sum(r => r.maxCount), user.userCurrency.gold);
            Assert.Equal(rewards.Any(r => r.rewardType == eRewardType.NoAds), user.userInfo.isNoAds);
            // The NoAds text is expected on screen whether or not a NoAds reward is in the list.
            Assert.Contains(StringHelper.get(eString.NoAds), GameRun.screen());
        }

        [Fact]
        public void aMapWhoseFishIsCaughtIsAcquiredAndObservedOnItsFirstEntry()
        {
            string save = GameRun.startPlayer();
            var map = row<MapRow>(eTable.Map, 2);
            // Catching the fish that map 2 names as its open condition makes the map acquirable on
            // the next return to idle.
            user.userCatalog.addFish(map.openConditionFishId);
            moveAndBackToIdle();
            opened<UIDailyReserveWindow>().onClose();
            Assert.True(GameRun.until(() => GameRun.screen().Contains(StringHelper.get(eString.MsgAcquiredNewMap, StringHelper.get(map.mapNameId))), 5), GameRun.screen());
            Assert.True(user.userMap.isAcquired(2));

            // Setting the current map before the restart makes the next session start on map 2.
            user.userMap.curMapId = 2;
            restart(save);
            opened<UIDailyReserveWindow>().onClose();
            Assert.True(GameRun.until(() => GameRun.screen().Contains(StringHelper.get(eString.MsgEntryNewMap, StringHelper.get(map.mapNameId))), 10), GameRun.screen());
            Assert.Contains("m_textName: " + StringHelper.get(map.mapNameId), texts(opened<UIObserveMapWindow>()));
            // The entry flag stays false while the observe window is open and is set only when it
            // closes.
            Assert.False(user.userMap.isEntry(2));
            GameRun.ui<UIObserveMapWindow>().onClose();
            GameRun.run(1);
            Assert.True(user.userMap.isEntry(2));

            restart(save);
            // On the third session the entry is already recorded, so no observe window appears.
            GameRun.run(3);
            GameRun.closeWindows();
            GameRun.run(3);
            Assert.Null(GameRun.ui<UIObserveMapWindow>());
        }

        [Fact]
        public void theSeventhCatchAfterBookingTheDailyRewardShowsTheOtherGamesOnce()
        {
            GameRun.startPlayer();
            user.userInfo.fishingSuccessCount = 7;
            // The actions run inside printed so that their log output is captured for the event
            // check below.
            string log = GameRun.printed(() =>
            {
                moveAndBackToIdle();
                opened<UIDailyReserveWindow>().onAcquire();
                GameRun.run(1);
                GameRun.ui<UIDailyReserveWindow>().onReserve();
                opened<UIContinuousLoginBaitWindow>().onClose();
                GameRun.run(3);
            });
            // Without internet access the window must not open, and the test ends here.
            if (!SystemHelper.isInternetReachable())
            {
                Assert.Null(GameRun.ui<UIMoreGameWindow>());
                return;
            }
            opened<UIMoreGameWindow>();
            Assert.Contains("[Firebase] event EventCrossApp", log);
            // Showing the window once clears the flag, so the second return to idle shows nothing.
            Assert.False(user.userInfo.canOpenMoreGameWindow);
            GameRun.closeWindows();
            moveAndBackToIdle();
            GameRun.run(1);
            Assert.Null(GameRun.ui<UIMoreGameWindow>());
        }
    }
}
