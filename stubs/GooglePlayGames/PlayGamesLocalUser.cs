// Stand-in for the Play Games plug-in's local user: the device's player ("Player") signs in and out.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        private readonly PlayGamesPlatform platform;
        private Texture2D avatar;

        internal PlayGamesLocalUser(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        public bool authenticated { get { return platform.IsAuthenticated(); } }
        /// <summary>
        /// The name and id are fixed, where the plug-in returns the signed-in account's.
        /// </summary>
        public string userName { get { return authenticated ? "Player" : string.Empty; } }
        public string id { get { return authenticated ? "1" : string.Empty; } }

        public Texture2D image
        {
            get
            {
                if (!authenticated) return null;
                return avatar ?? (avatar = new Texture2D(96, 96));
            }
        }

        public void Authenticate(Action<bool> callback)
        {
            platform.Authenticate(callback);
        }
    }
}
