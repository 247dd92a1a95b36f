// Builds the Intro scene: introControl loads the menu after ten seconds.
using UnityEngine;

namespace Host
{
    public static class IntroScene
    {
        public static void Build()
        {
            SceneKit.Obj("Intro", null, typeof(introControl));
        }
    }
}
