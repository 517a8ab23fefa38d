// Stand-in for the engine's social API (UnityEngine.SocialPlatforms): Social forwards to the
// platform a plug-in activates; before one is activated every call answers false.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }

    public static class Social
    {
        class NoUser : ILocalUser
        {
            public bool authenticated => false;
            public string userName => "";
            public void Authenticate(Action<bool> callback) => callback(false);
        }

        /// <summary>
        /// Null here until a platform is set; in Unity the getter picks a default platform for the
        /// target on first read, so it never gives null.
        /// </summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser => Active != null ? Active.localUser : new NoUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Active != null) Active.ReportScore(score, board, callback);
            else callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (Active != null) Active.ReportProgress(achievementID, progress, callback);
            else callback(false);
        }

        public static void ShowAchievementsUI() => Active?.ShowAchievementsUI();
    }
}
