// Builds the loading scene: LoadingSceneManager with its background per world and its tips.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Creates one canvas object carrying LoadingSceneManager and fills its fields: a background
    /// image, a tip text, three loading sprites named for the standard, sniper and world4 maps, and
    /// four tip strings. Nothing else is created or wired.
    /// </summary>
    public static class LoadingScene
    {
        public static void Build()
        {
            var go = SceneKit.UI("LoadingScreen", null, typeof(Canvas), typeof(LoadingSceneManager));
            var lm = go.GetComponent<LoadingSceneManager>();
            lm.Background = SceneKit.Image("Background", go.transform);
            lm.tootlTip = SceneKit.Text("Tip", go.transform);
            lm.images = new[] { SceneKit.Sprite("loading_standard"), SceneKit.Sprite("loading_sniper"), SceneKit.Sprite("loading_world4") };
            lm.toolTips = new[] { "Aim for the head: headshots pay three times.", "Upgrade your weapons in the armory.",
                "Grenades hit every zombie near the blast.", "Every fourth mission ends with a boss." };
        }
    }
}
