// Stand-in for Google's VR SDK for Unity, which this project does not have: the rig's components
// hold what the VR module sets, and the viewer keeps its mode and recenters the head.
using UnityEngine;

public class GvrHead : MonoBehaviour
{
    public bool trackPosition = true;
    public bool trackRotation = true;
}

public class GvrEye : MonoBehaviour
{
    public int toggleCullingMask;
}

public class StereoController : MonoBehaviour
{
    public float matchMonoFOV;
    public float matchByZoom;
}

public class GvrViewer : MonoBehaviour
{
    static GvrViewer instance;

    public enum DistortionCorrectionMethod
    {
        None,
        Native,
        Unity,
    }

    public static GvrViewer Instance
    {
        get { return instance ?? (instance = new GameObject("GvrViewer").AddComponent<GvrViewer>()); }
    }

    public bool VRModeEnabled = true;
    public DistortionCorrectionMethod DistortionCorrection;

    /// <summary>
    /// Turns each head in the scene back to face forward: its yaw goes to 0.
    /// </summary>
    public void Recenter()
    {
        foreach (GameObject obj in GameObject.scene)
        {
            GvrHead head = obj.GetComponent<GvrHead>();
            if (head != null)
            {
                Vector3 rot = head.transform.localEulerAngles;
                rot.y = 0;
                head.transform.localEulerAngles = rot;
            }
        }
    }
}

namespace Gvr.Internal
{
    /// <summary>
    /// The phone's VR device under the SDK: here Init has nothing to set up.
    /// </summary>
    public class BaseVRDevice
    {
        static readonly BaseVRDevice device = new BaseVRDevice();

        public static BaseVRDevice GetDevice()
        {
            return device;
        }

        public void Init()
        {
        }
    }
}
