// Stand-in for the networking library (Mirror): no networking; the host sets who owns a player.
using System;
using UnityEngine;

namespace Mirror
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isOwned;
        public bool isLocalPlayer;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute { }
}
