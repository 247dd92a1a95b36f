// Stand-in for the Unity engine: Animator (keeps state and IK values; plays host-given clips)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftHand = 2, RightHand = 3 }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        internal float m_normalizedTime;
        public bool IsName(string name) => m_name == name;
        public float normalizedTime => m_normalizedTime;
    }

    public class Animator : Behaviour, ITick
    {
        [NonSerialized] RuntimeAnimatorController m_own;
        [NonSerialized] string m_state = "";
        [NonSerialized] ClipRun m_run;
        [NonSerialized] Dictionary<AvatarIKGoal, (float pw, float rw, Vector3 p, Quaternion r)> m_ik = new Dictionary<AvatarIKGoal, (float, float, Vector3, Quaternion)>();
        [NonSerialized] internal float m_lookAtWeight;
        [NonSerialized] internal Vector3 m_lookAtPosition;

        public float speed { get; set; } = 1f;
        [NonSerialized] Vector3 m_deltaPosition;
        public Vector3 deltaPosition => m_deltaPosition;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get
            {
                if (gameObject.m_clips.Count == 0) return null;
                if (m_own == null) m_own = new RuntimeAnimatorController { name = gameObject.name };
                m_own.m_clips = gameObject.m_clips;
                return m_own;
            }
        }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_state = stateName;
            var clip = ClipRun.Find(gameObject.m_clips, stateName);
            // An unknown state stops playback silently here; Unity logs a warning that the state
            // could not be found.
            if (clip == null) { m_run = null; return; }
            float t = float.IsInfinity(normalizedTime) ? 0f : normalizedTime * clip.m_length;
            m_run = new ClipRun { clip = clip, time = t };
        }
        /// <summary>
        /// The layer index is ignored here; Unity reports the state of the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            m_name = m_state,
            m_normalizedTime = m_run == null || m_run.clip.m_length <= 0f ? 0f : m_run.time / m_run.clip.m_length
        };

        (float pw, float rw, Vector3 p, Quaternion r) Ik(AvatarIKGoal g) => m_ik.TryGetValue(g, out var v) ? v : (0f, 0f, Vector3.zero, Quaternion.identity);
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { var v = Ik(goal); v.pw = value; m_ik[goal] = v; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { var v = Ik(goal); v.rw = value; m_ik[goal] = v; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { var v = Ik(goal); v.p = goalPosition; m_ik[goal] = v; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { var v = Ik(goal); v.r = goalRotation; m_ik[goal] = v; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) => Ik(goal).p;
        public void SetLookAtWeight(float weight) => m_lookAtWeight = weight;
        public void SetLookAtPosition(Vector3 lookAtPosition) => m_lookAtPosition = lookAtPosition;

        internal override void OnLive(bool on)
        {
            if (!on) { m_run = null; return; }
            if (gameObject.m_clips.Count > 0) Play(gameObject.m_clips[0].name);
        }

        void ITick.Tick()
        {
            float dt = Time.deltaTime * speed;
            m_run?.Advance(gameObject, dt);
            if (m_destroyed || !m_live) return;
            // Root motion: the playing state's clip moves the root at its own speed (world space, this frame).
            m_deltaPosition = m_run != null ? transform.rotation * (m_run.clip.m_rootSpeed * dt) : Vector3.zero;
            World.SendToBehaviours(gameObject, m => m.OnAnimatorMove);
            World.SendToBehaviours(gameObject, m => m.OnAnimatorIK, 0);
        }
    }
}
