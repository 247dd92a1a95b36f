// Stand-in for Unity's local user of the default platform: signing in fails, there is no game service.
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public string userName { get { return "Uninitialized"; } }
        public Texture2D image { get { return null; } }
        public bool authenticated { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            Debug.LogWarning("Authenticate: no game service on this device");
            if (callback != null) callback(false);
        }
    }
}
