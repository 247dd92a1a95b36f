// Stand-in for the Unity engine: AnimationClip and RuntimeAnimatorController (a clip's length and its end event)
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        internal float m_length;
        internal string m_endEvent;
        internal Vector3 m_rootSpeed;
        public float length => m_length;
    }

    public class RuntimeAnimatorController : Object
    {
        internal List<AnimationClip> m_clips = new List<AnimationClip>();
        public AnimationClip[] animationClips => m_clips.ToArray();
    }

    internal sealed class ClipRun
    {
        internal AnimationClip clip;
        internal float time;
        internal bool ended;

        internal static AnimationClip Find(IEnumerable<AnimationClip> clips, string name)
        {
            foreach (var c in clips) if (c.name == name) return c;
            return null;
        }

        // Advances the clip; at its end the end event runs on the object's scripts, like an animation event.
        internal void Advance(GameObject go, float dt)
        {
            if (ended) return;
            time += dt;
            if (time < clip.m_length) return;
            ended = true;
            if (!string.IsNullOrEmpty(clip.m_endEvent)) go.SendMessage(clip.m_endEvent, null, SendMessageOptions.RequireReceiver);
        }
    }
}
