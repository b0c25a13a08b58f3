// Stand-in for the phone that the player runs on, which this project does not have: its download
// service only keeps each url's state, and its viewer settings are values that a caller may change.
using System.Collections.Generic;

namespace Galrinex.VrPlayer.Device
{
    public class PhoneDevice : BaseDevice
    {
        /// <summary>
        /// Each url's download state: "downloading" or "paused".
        /// </summary>
        public readonly Dictionary<string, string> downloads = new Dictionary<string, string>();
        public int distortionType = (int)GvrViewer.DistortionCorrectionMethod.Native;
        public GlassInfo glass = new GlassInfo { fov = 90 };
        public int deltaFov = -5;

        public override void ContinueDownload(string url)
        {
            downloads[url] = "downloading";
        }

        public override void PauseDownload(string url)
        {
            downloads[url] = "paused";
        }

        public override int GetDistortionType()
        {
            return distortionType;
        }

        public override GlassInfo GetGlassInfo()
        {
            return glass;
        }

        public override int GetDeltaFov()
        {
            return deltaFov;
        }
    }
}
