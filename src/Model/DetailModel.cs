namespace Galrinex.VrPlayer.Model
{
    /// <summary>
    /// A video set of a channel list.
    /// </summary>
    public class DetailModel
    {
        public string id;
        public string name;
        public string desc;
        public string description;
        public string actors;
        public string tags;
        public string video_time;
        public string numbers;
        /// <summary>
        /// 海报地址
        /// </summary>
        public string[] post_url;
        public VideoData[] videos;
    }
}
