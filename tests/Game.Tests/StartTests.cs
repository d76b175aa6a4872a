/*
 * Drives the running game through GameRun. The first test starts a new game, skips the intro
 * cartoon and waits for tutorial 1, then quits. It restarts from the save string returned by the
 * first start and expects tutorial 1 again with no cartoon. The second test starts a player and
 * searches the screen dump for the carry counter.
 */
using System.Linq;
using NLib;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void aNewGameShowsTheCartoonThenTheTutorialWhichASavedGameResumes()
        {
            string save = GameRun.start();
            GameRun.run(1);
            Assert.NotNull(GameRun.ui<UICartoon>());
            GameRun.ui<UICartoon>().onSkip();
            Assert.True(GameRun.until(() => TutorialManager.instance.isRunning, 10));
            Assert.Equal(1, TutorialManager.instance.current.tableId);
            Application.Quit();

            GameRun.start(save);
            Assert.True(GameRun.until(() => TutorialManager.instance.isRunning, 10));
            Assert.Null(GameRun.ui<UICartoon>());
            Assert.Equal(1, TutorialManager.instance.current.tableId);
        }

        [Fact]
        public void aPlayerPastTheTutorialsSeesThePlayUi()
        {
            GameRun.startPlayer();
            string screen = GameRun.screen();
            Assert.True(screen.Contains("m_carryText: 0/"), screen);
        }
    }
}
