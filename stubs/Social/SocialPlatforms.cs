// Stand-in for Unity's UnityEngine.SocialPlatforms interfaces (sign-in stand-in: only the members the game uses).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        string id { get; }
        bool underage { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        void ReportProgress(Action<bool> callback);
    }

    public interface IScore
    {
    }

    public interface ILeaderboard
    {
        string id { get; set; }
    }
}
