/*
 * A video record with its stream URLs and format string. GetVideoType maps the format to the
 * VideoType whose name is the scene to load.
 */
namespace Galrinex.VrPlayer.Model
{
    /// <summary>
    /// The video that the player plays.
    /// </summary>
    public class VideoData
    {
        public string id;
        public string name;
        public string sd_url;
        public string hd_url;
        public string uhd_url;
        /// <summary>
        /// 视频格式，如 vr_top_bottom、3d_left_right、2d_cinema
        /// </summary>
        public string type;
        public Definition definition;
        public bool is_interaction;
        public string scripts;
        public int targetSceneID;

        /// <summary>
        /// 由视频格式得到视频类别
        /// </summary>
        public VideoType GetVideoType()
        {
            // Order matters. "2d_cinema" reaches Cinema only because the exact match is tested
            // before StartsWith("2d"), and a format such as "vr_top_bottom" passes none of the
            // tests and falls through to VR.
            if (type.StartsWith("180"))
                return VideoType.VR180;
            if (type.StartsWith("3d"))
                return VideoType.ThreeD;
            if (type == "2d_cinema")
                return VideoType.Cinema;
            if (type.StartsWith("2d"))
                return VideoType.TwoD;
            return VideoType.VR;
        }
    }

    /// <summary>
    /// 视频类别，每一类由自己的场景播放
    /// </summary>
    public enum VideoType
    {
        VR,
        VR180,
        ThreeD,
        TwoD,
        Cinema,
    }

    /// <summary>
    /// 清晰度
    /// </summary>
    public enum Definition
    {
        HD,
    }
}
