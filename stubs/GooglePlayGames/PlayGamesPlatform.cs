// Stand-in for the Google Play Games plug-in (a sign-in and leaderboard service, not rebuilt):
// Authenticate signs in as the account named in the environment variable GPLAY_USER and fails when
// it is unset; each leaderboard keeps every player's best score and prints them when shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;
        readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
        string user;

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        internal static void Reset() { instance = null; }

        public static PlayGamesPlatform Activate() { return Instance; }

        public void Authenticate(Action<bool> callback)
        {
            string account = Environment.GetEnvironmentVariable("GPLAY_USER");
            user = string.IsNullOrEmpty(account) ? null : account;
            callback(user != null);
        }

        public bool IsAuthenticated() { return user != null; }

        public void SignOut() { user = null; }

        public string GetUserDisplayName() { return user ?? ""; }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user == null) { callback(false); return; }
            if (!boards.TryGetValue(board, out Dictionary<string, long> scores)) boards[board] = scores = new Dictionary<string, long>();
            if (!scores.TryGetValue(user, out long best) || score > best) scores[user] = score;
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            if (user == null) { Console.WriteLine("[PlayGames] leaderboard " + board + ": not signed in"); return; }
            boards.TryGetValue(board, out Dictionary<string, long> scores);
            Console.WriteLine("[PlayGames] leaderboard " + board + ": " + string.Join(", ",
                (scores ?? new Dictionary<string, long>()).OrderByDescending(s => s.Value).Select(s => s.Key + " " + s.Value)));
        }
    }
}
