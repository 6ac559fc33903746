// Stand-in for Google Play Games sign-in and leaderboards (GooglePlayGames and Unity's Social API):
// signs in once activated, keeps the best score reported to each board and prints what it does.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        internal static bool activated;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static void Activate() => activated = true;
        /// <summary>
        /// Opens no leaderboard screen here, unlike Play Games; it only prints the best score this
        /// stub has stored for the board.
        /// </summary>
        public void ShowLeaderboardUI(string board) => Console.WriteLine($"leaderboard {board}: best {UnityEngine.Social.best.GetValueOrDefault(board)}");
    }
}

namespace GooglePlayGames.BasicApi.SavedGame { }

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();
        internal static Dictionary<string, long> best = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board));
            Console.WriteLine($"score {score} reported to {board}");
            // Success is always reported here, while the real call passes back whether the
            // platform accepted the score.
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = GooglePlayGames.PlayGamesPlatform.activated;
            Console.WriteLine(authenticated ? "signed in to Play Games" : "sign-in failed: Play Games is not activated");
            callback(authenticated);
        }
    }
}
