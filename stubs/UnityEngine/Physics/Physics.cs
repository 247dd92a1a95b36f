// Stand-in for the Unity engine: Physics queries (there is no collision geometry, so nothing is hit)
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end) => false;
    }
}
