// Stand-in for the Facebook SDK (Facebook.Unity): init, login, logout and link sharing. No network and
// no dialogs: Init calls back at once, login succeeds at once with the asked permissions, and a share
// completes at once as a dialog that was not cancelled, had no error and returned no post id.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result);

    public interface ILoginResult { }

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public sealed class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        static AccessToken() { UnityEngine.Engine.Resetting += () => CurrentAccessToken = null; }

        public IEnumerable<string> Permissions { get; private set; }

        internal AccessToken(IEnumerable<string> permissions) { Permissions = new List<string>(permissions ?? new string[0]); }
    }

    public static class FB
    {
        sealed class LoginResult : ILoginResult { }

        sealed class ShareResult : IShareResult
        {
            public bool Cancelled { get { return false; } }
            public string Error { get { return null; } }
            public string PostId { get { return null; } }
        }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            if (callback != null) callback(new ShareResult());
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken(permissions);
            if (callback != null) callback(new LoginResult());
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }
    }
}
