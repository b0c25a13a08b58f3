using System.Collections.Generic;
using UnityEngine;
using Galrinex.VrPlayer.Model;

namespace Galrinex.VrPlayer
{
    /// <summary>
    /// What the pages and the player share.
    /// </summary>
    public static class AppConst
    {
        /// <summary>
        /// 全景页选中的项
        /// </summary>
        public static string panoID;
        public static string panoChildID;
        /// <summary>
        /// 3D页选中的项
        /// </summary>
        public static string threeID;
        /// <summary>
        /// 下载是否暂停
        /// </summary>
        public static bool isPause;
        /// <summary>
        /// 要播放的视频
        /// </summary>
        public static VideoData selectedVideoData;
        /// <summary>
        /// 要播放的视频的封面
        /// </summary>
        public static Texture2D selectedVideoImage;
    }

    public static class AppManager
    {
        /// <summary>
        /// 加载播放该类别视频的场景，场景以类别命名
        /// </summary>
        public static void LoadLevel(VideoType type)
        {
            Application.LoadLevel(type.ToString());
        }
    }

    /// <summary>
    /// The downloads that the download page has listed.
    /// </summary>
    public static class CachePageRequest
    {
        public static List<string> url = new List<string>();
        public static List<string> title = new List<string>();
    }

    /// <summary>
    /// Plays a video from a row.
    /// </summary>
    public class DetailsPlay
    {
        /// <summary>
        /// 播放视频集的第一个视频
        /// </summary>
        public void Play(DetailModel data, Texture2D cover)
        {
            Play(data.videos[0], cover);
        }

        /// <summary>
        /// 播放收藏的视频
        /// </summary>
        public void Play(LocalRecordModel data, Texture2D cover)
        {
            Play(data.video, cover);
        }

        void Play(VideoData data, Texture2D cover)
        {
            AppConst.selectedVideoData = data;
            AppConst.selectedVideoImage = cover;
            AppManager.LoadLevel(data.GetVideoType());
        }
    }
}
