/*
 * Connects the game to Google Play Games Services for sign-in, leaderboard scores and score
 * achievements. GpgsIds holds the achievement and leaderboard IDs. GPGS registers itself in
 * GameState during Awake so that other scripts can reach it. In Start it builds a configuration,
 * activates the Play Games platform as the Social backend and begins sign-in. After that,
 * SendScore and UnlockAchievement are called at the end of each round, and the Show methods open
 * the platform's own screens.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;


public static class GpgsIds
{


    public const string achievement_50_points = "YOUR_ACHIEVEMENT_50_POINTS_ID";
    public const string achievement_25_points = "YOUR_ACHIEVEMENT_25_POINTS_ID";
    public const string achievement_100_points = "YOUR_ACHIEVEMENT_100_POINTS_ID";
    public const string achievement_150_points = "YOUR_ACHIEVEMENT_150_POINTS_ID";
    public const string leaderboard_cycle = "YOUR_LEADERBOARD_ID";
    public const string achievement_10_points = "YOUR_ACHIEVEMENT_10_POINTS_ID";
}

public class GPGS : MonoBehaviour
{
  


    void Awake()
    {
        GameState.GpgsService = this;
    }

	// Use this for initialization
	void Start () {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .RequireGooglePlus()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        // The callback ignores its result, so a failed sign-in is neither reported nor retried
        // here.
        Social.localUser.Authenticate((bool success) =>
        {
    
        });
	}

    public void SendScore(int iScore)
    {

        // The score is posted to the single leaderboard in GpgsIds, and the callback ignores
        // whether the post succeeded.
        Social.ReportScore(iScore, GpgsIds.leaderboard_cycle, (bool success) =>
        {
        });

    }

    public void ShowLeaderBoard()
    {
       
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {

        Social.ShowAchievementsUI();
    }

    public void UnlockAchievement(int iScore)
    {

       

        // Each threshold is checked on its own rather than with else-if, so every reached tier is
        // reported. A score of 60 reports the 10, 25 and 50 point achievements at 100 percent, and
        // a score of 9 reports none.
        if(iScore>=10)
        {

            Social.ReportProgress(GpgsIds.achievement_10_points, 100.0f, (bool success) =>
            {
            });
        }
        if (iScore >= 25)
        {

            Social.ReportProgress(GpgsIds.achievement_25_points, 100.0f, (bool success) =>
            {
            });
        }
        if (iScore >= 50)
        {

            Social.ReportProgress(GpgsIds.achievement_50_points, 100.0f, (bool success) =>
            {
            });
        }
        if (iScore >= 100)
        {

            Social.ReportProgress(GpgsIds.achievement_100_points, 100.0f, (bool success) =>
            {
            });
        }
        if (iScore >= 150)
        {

            Social.ReportProgress(GpgsIds.achievement_150_points, 100.0f, (bool success) =>
            {
            });
        }



    }
}
