using UnityEngine;

namespace Galrinex.VrPlayer.Internal
{
    /// <summary>
    /// The root of the world UI. It runs the player's coroutines.
    /// </summary>
    public class UIRoot : MonoBehaviour
    {
        public static UIRoot Instance { get; private set; }
        /// <summary>
        /// 视角锁定时UI不再跟随头部的偏航
        /// </summary>
        public static bool LockYaw { get; set; }

        void Awake()
        {
            Instance = this;
        }
    }
}
