// Stand-in for the platform's game service (leaderboard): records and prints the score posted.
public class GameSocialManager : NLib.MonoSingleton<GameSocialManager>
{
    public long leaderboardScore { get; private set; }

    public void setLeaderboard(long score)
    {
        leaderboardScore = score;
        System.Console.WriteLine("[Social] leaderboard " + score);
    }
}
