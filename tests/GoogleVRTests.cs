/*
 * Checks the GoogleVR wrapper against the Cardboard rig that Scene builds. It covers how the
 * wrapper finds the rig and head, sets up the eye cameras and field of view, and switches VR mode,
 * gyro tracking, recentering, position, the rig's event system and view lock. The constructor body
 * runs after the base constructor has built the scene. Results are read back from rig children,
 * the GvrViewer singleton, the DragScreenView on MediaPlayerManager, and UIRoot.LockYaw.
 */
using UnityEngine;
using Galrinex.VrPlayer.Device;
using Galrinex.VrPlayer.Internal;
using Xunit;

public class GoogleVRTests : SceneTest
{
    /// <summary>
    /// Path from the rig root to the main camera; the eye cameras and Gaze sit below it.
    /// </summary>
    const string CamPath = "CardboardMain/Head/Main Camera";
    readonly GameObject rig = Scene.Rig();
    readonly PhoneDevice device = (PhoneDevice)BaseDevice.GetDevice();
    readonly GoogleVR vr;

    public GoogleVRTests()
    {
        vr = new GoogleVR();
    }

    /// <summary>
    /// Looked up on each access, so every check sees the component as it is after the last call.
    /// </summary>
    GvrHead Head { get { return vr.HeadObj.GetComponent<GvrHead>(); } }
    DragScreenView Drag { get { return GameObject.Find("MediaPlayerManager").GetComponent<DragScreenView>(); } }

    [Fact]
    public void SetUpMasksEachEyeWithTheOtherAndSetsTheView()
    {
        Assert.Same(rig, vr.VRObj);
        Assert.Same(rig.GetComponentInChildren<GvrHead>().transform, vr.HeadObj);
        // The left eye toggles layer 9 and the right eye layer 8, so each eye masks the layer
        // meant for the other.
        Assert.Equal(1 << 9, rig.transform.FindChild(CamPath + "/Main Camera Left").GetComponent<GvrEye>().toggleCullingMask);
        Assert.Equal(1 << 8, rig.transform.FindChild(CamPath + "/Main Camera Right").GetComponent<GvrEye>().toggleCullingMask);
        Assert.Equal((GvrViewer.DistortionCorrectionMethod)device.distortionType, GvrViewer.Instance.DistortionCorrection);
        // With the glass fov at 90, as restored below, the camera gets 85. A glass fov of 100
        // gives 95, so both values are the glass fov minus 5.
        Assert.Equal(85f, rig.transform.FindChild(CamPath).GetComponent<Camera>().fieldOfView);
        StereoController controller = rig.GetComponentInChildren<StereoController>();
        Assert.Equal(1f, controller.matchMonoFOV);
        Assert.Equal(1f, controller.matchByZoom);
    }

    [Fact]
    public void VRModeIsSwitchedThroughTheViewer()
    {
        vr.EnableVR(false);
        Assert.False(GvrViewer.Instance.VRModeEnabled);
        Assert.False(vr.IsVRMode());
        vr.EnableVR(true);
        Assert.True(vr.IsVRMode());
    }

    [Fact]
    public void GyroOffTurnsDraggingOnAndBack()
    {
        // Gyro off stops head tracking and turns dragging on; gyro on turns the drag component off
        // again.
        vr.EnableGyro(false);
        Assert.False(Head.trackRotation);
        Assert.False(Head.trackPosition);
        Assert.True(Drag.DragEnable);
        Assert.True(Drag.enabled);
        vr.EnableGyro(true);
        Assert.True(Head.trackRotation);
        Assert.False(Drag.enabled);
    }

    [Fact]
    public void RecenterPositionEventSystemAndRefreshedFov()
    {
        // Recenter should zero only the yaw, so (10, 40, 5) becomes (10, 0, 5).
        vr.HeadObj.localEulerAngles = new Vector3(10, 40, 5);
        vr.Recenter();
        Assert.Equal(new Vector3(10, 0, 5), vr.HeadObj.localEulerAngles);
        vr.SetPosition(new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 2, 3), rig.transform.position);
        vr.ActiveEventSystem(false);
        Assert.False(rig.transform.FindChild("EventSystem").gameObject.activeSelf);
        vr.ActiveEventSystem(true);
        Assert.True(rig.transform.FindChild("EventSystem").gameObject.activeSelf);
        // The fov goes back to 90 in finally, so a failed assertion cannot leave 100 on the
        // device.
        device.glass.fov = 100;
        try
        {
            vr.RefreshConfig();
            Assert.Equal(95f, rig.transform.FindChild(CamPath).GetComponent<Camera>().fieldOfView);
        }
        finally
        {
            device.glass.fov = 90;
        }
    }

    [Fact]
    public void LockingFixesTheHeadAndUnlockingFreesIt()
    {
        GameObject gaze = rig.transform.FindChild(CamPath + "/Gaze").gameObject;
        vr.HeadObj.localEulerAngles = new Vector3(10, 40, 5);
        vr.LockView(true);
        // Locking sets (345, 0, 0) whatever the earlier angles were; this is a pitch of -15 as
        // Unity reports it in the 0 to 360 range.
        Assert.Equal(new Vector3(345, 0, 0), vr.HeadObj.localEulerAngles);
        Assert.False(Head.trackRotation);
        Assert.False(gaze.activeSelf);
        Assert.True(UIRoot.LockYaw);
        vr.LockView(false);
        Assert.True(Head.trackRotation);
        Assert.True(gaze.activeSelf);
        Assert.False(UIRoot.LockYaw);
    }
}
