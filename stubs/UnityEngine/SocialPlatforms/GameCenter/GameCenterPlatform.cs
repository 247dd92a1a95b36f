// Stand-in for Unity's Game Center platform: only its namespace is imported by the scripts.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
    }
}
