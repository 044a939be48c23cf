// Stand-in for Unity's UnityEngine.SocialPlatforms.GameCenter (sign-in stand-in: the game imports the namespace and calls nothing in it).
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
    }
}
