// Stand-in for the Facebook SDK for Unity (a sign-in service, not rebuilt): the login dialog signs in
// as the account named in the environment variable FB_USER, or is cancelled when it is unset; the
// graph answers "me?fields=name" with that name; ShareLink prints what it would share.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult { }

    public interface IShareResult : IResult { }

    class Result : ILoginResult, IGraphResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
    }

    public static class FB
    {
        static string user;
        static HideUnityDelegate hide;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return user != null; } }

        internal static void Reset()
        {
            user = null;
            hide = null;
            IsInitialized = false;
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            hide = onHideUnity;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { }

        /// <summary>The dialog hides the game while it is open.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (hide != null) hide(false);
            string account = Environment.GetEnvironmentVariable("FB_USER");
            bool cancelled = string.IsNullOrEmpty(account);
            if (!cancelled) user = account;
            if (hide != null) hide(true);
            if (callback != null) callback(new Result { Cancelled = cancelled });
        }

        public static void LogOut() { user = null; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var result = new Result();
            if (user == null) result.Error = "An active access token must be used to query information about the current user.";
            else if (query != "me?fields=name") result.Error = "Unsupported query: " + query;
            else result.ResultDictionary["name"] = user;
            if (callback != null) callback(result);
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine("[Facebook] share " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"");
            if (callback != null) callback(new Result());
        }
    }
}
