// Stand-in for the Play Games plug-in's helper object: runs the plug-in's callbacks on the game thread, in the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.OurUtils
{
    public class PlayGamesHelperObject : MonoBehaviour
    {
        private static PlayGamesHelperObject instance;
        private static readonly List<Action> queue = new List<Action>();

        public static void RunOnGameThread(Action action)
        {
            if (action == null) return;
            if (!instance)
            {
                GameObject go = new GameObject("PlayGamesHelperObject");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<PlayGamesHelperObject>();
            }
            queue.Add(action);
        }

        void Update()
        {
            Action[] due = queue.ToArray();
            queue.Clear();
            foreach (Action action in due)
            {
                try { action(); }
                catch (Exception e) { Debug.LogError("Exception in a Play Games callback: " + e); }
            }
        }
    }
}
