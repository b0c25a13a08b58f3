namespace Galrinex.VrPlayer.Device
{
    /// <summary>
    /// The device that the player runs on: its downloads and its viewer.
    /// </summary>
    public abstract class BaseDevice
    {
        static BaseDevice device;

        public static BaseDevice GetDevice()
        {
            if (null == device)
            {
                device = new PhoneDevice();
            }
            return device;
        }

        /// <summary>
        /// 继续下载
        /// </summary>
        public abstract void ContinueDownload(string url);
        /// <summary>
        /// 暂停下载
        /// </summary>
        public abstract void PauseDownload(string url);
        /// <summary>
        /// 畸变校正方式，与GvrViewer.DistortionCorrectionMethod编号相同
        /// </summary>
        public abstract int GetDistortionType();
        /// <summary>
        /// 当前眼镜的参数
        /// </summary>
        public abstract GlassInfo GetGlassInfo();
        /// <summary>
        /// 视场角的修正值
        /// </summary>
        public abstract int GetDeltaFov();
    }

    /// <summary>
    /// A VR viewer's settings.
    /// </summary>
    public class GlassInfo
    {
        public int fov;
    }
}
