// Stand-in for the platform's game service (leaderboard): prints the score posted.
public class GameSocialManager : NLib.MonoSingleton<GameSocialManager>
{
    public void setLeaderboard(long score)
    {
        System.Console.WriteLine("[Social] leaderboard " + score);
    }
}
