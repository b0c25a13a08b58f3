/*
 * Base for VR modules. The constructor looks up the rig's root object by name once, so that object
 * must already exist and be active. Subclasses set HeadObj and implement the VR, gyro, skybox,
 * recentering and view-lock switches.
 */
using UnityEngine;

namespace Galrinex.VrPlayer.Internal
{
    /// <summary>
    /// A VR module drives the scene's VR rig, found by its name.
    /// </summary>
    public abstract class BaseVRModule
    {
        protected BaseVRModule(string objName)
        {
            VRObj = GameObject.Find(objName);
        }

        public GameObject VRObj { get; private set; }
        /// <summary>
        /// HeadObj stays null until a subclass sets it.
        /// </summary>
        public Transform HeadObj { get; protected set; }

        public abstract void EnableVR(bool enabled);
        public abstract void EnableGyro(bool enabled);
        public abstract void ClearSkybox(bool clear);
        public abstract bool IsVRMode();
        public abstract void SetPosition(Vector3 position);
        public abstract void RefreshConfig();
        public abstract void ActiveEventSystem(bool active);
        public abstract void Recenter();
        public abstract void LockView(bool isLock);
    }
}
