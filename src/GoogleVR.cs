/*
 * Adapts the Google VR (Cardboard) rig to the BaseVRModule interface. The constructor finds the
 * head, event system, gaze and main camera under VRObj, then sets per-eye culling, the distortion
 * mode and the field of view from the platform device. The overrides forward VR mode, recentering
 * and head tracking to GvrViewer and GvrHead. LockView pins the view to a fixed pitch with head
 * tracking off.
 */
using UnityEngine;
using System.Collections;
using Galrinex.VrPlayer.Device;
using Gvr;
using Galrinex.VrPlayer.Internal;


public class GoogleVR : BaseVRModule
{
    private GvrHead head;
    Transform eventSystemObj;
    Transform gazeObj;
    Camera mainCam;

    string leftCamPath = "CardboardMain/Head/Main Camera/Main Camera Left";
    string rightCamPath = "CardboardMain/Head/Main Camera/Main Camera Right";

    DragScreenView dragger;

    public GoogleVR()
        : base("Cardboard")
    {
        head = VRObj.GetComponentInChildren<GvrHead>();
        HeadObj = head.transform;

        eventSystemObj = VRObj.transform.FindChild("EventSystem");
        gazeObj = VRObj.transform.FindChild("CardboardMain/Head/Main Camera/Gaze");
        mainCam = VRObj.transform.FindChild("CardboardMain/Head/Main Camera").GetComponent<Camera>();


        InitEyes();
        SetDistortion();
        InitFOV();
    }

    public override void EnableVR(bool enabled)
    {
        GvrViewer.Instance.VRModeEnabled = enabled;
    }

    /// <summary>
    /// Head tracking and touch dragging are kept exclusive: the DragScreenView on
    /// MediaPlayerManager is enabled exactly when tracking is off, then refreshed.
    /// </summary>
    public override void EnableGyro(bool enabled)
    {
        head.trackPosition = enabled;
        head.trackRotation = enabled;
        dragger = GameObject.Find("MediaPlayerManager").GetComponent<DragScreenView>();
        if (null != dragger)
        {
            dragger.DragEnable = !enabled;
            dragger.Refresh();
        }
    }

    public override void ClearSkybox(bool clear)
    {

    }

    public override bool IsVRMode()
    {
        return GvrViewer.Instance.VRModeEnabled;
    }

    public override void SetPosition(Vector3 position)
    {
        VRObj.transform.position = position;
    }

    public override void RefreshConfig()
    {
        InitFOV();
    }

    public override void ActiveEventSystem(bool active)
    {
        eventSystemObj.ActiveObj(active);
    }

    public override void Recenter()
    {
        GvrViewer.Instance.Recenter();
    }

    public override void LockView(bool isLock)
    {
        if (isLock)
        {
            UIRoot.Instance.StartCoroutine(LockView());
            gazeObj.ActiveObj(false);
        }
        else
        {
            gazeObj.ActiveObj(true);
            EnableGyro(true);
            Recenter();
        }
        // UIRoot.LockYaw follows the lock in both directions.
        UIRoot.LockYaw = isLock;
    }

    #region data

    void InitEyes()
    {
        GvrEye leftEye = VRObj.transform.FindChild(leftCamPath).GetComponent<GvrEye>();
        GvrEye rightEye = VRObj.transform.FindChild(rightCamPath).GetComponent<GvrEye>();

        // Each eye toggles the layer named for the other eye against the main camera's mask, so
        // the LeftEye and RightEye layers can show different content to each eye.
        leftEye.toggleCullingMask = 1 << LayerMask.NameToLayer("RightEye");
        rightEye.toggleCullingMask = 1 << LayerMask.NameToLayer("LeftEye");
    }


    void SetDistortion()
    {
        // The device's distortion type value is cast straight onto GvrViewer's
        // DistortionCorrectionMethod, so both must use the same numbering.
        GvrViewer.Instance.DistortionCorrection = (GvrViewer.DistortionCorrectionMethod)BaseDevice.GetDevice().GetDistortionType();
    }

    void InitFOV()
    {
        StereoController controller = VRObj.GetComponentInChildren<StereoController>();
        controller.matchMonoFOV = 1f;
        controller.matchByZoom = 1f;
        int baseFov = BaseDevice.GetDevice().GetGlassInfo().fov;
        int deltaFov = BaseDevice.GetDevice().GetDeltaFov();
        // Field of view is the glasses' base value plus the device delta, so 90 and 5 give 95
        // degrees; RefreshConfig reruns this.
        mainCam.fieldOfView = baseFov + deltaFov;
        Gvr.Internal.BaseVRDevice.GetDevice().Init();
        
    }

    IEnumerator LockView()
    {
        Recenter();
        // Tracking is turned off only after a 0.1 second wait that follows the recenter.
        yield return Yielders.GetWaitForSeconds(0.1f);
        EnableGyro(false);
        Vector3 rot = HeadObj.transform.localEulerAngles;
        // Pitch is forced to 345 degrees (−15) and roll to 0, while the current yaw is kept.
        rot.x = 345;
        rot.z = 0;
        HeadObj.transform.localEulerAngles = rot;
    }

    #endregion
}
