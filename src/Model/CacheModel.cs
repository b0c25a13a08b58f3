namespace Galrinex.VrPlayer.Model
{
    /// <summary>
    /// One download of the download queue.
    /// </summary>
    public class CacheModel
    {
        public string url;
        public string title;
        /// <summary>
        /// 封面：以http开头的网络地址，否则是本地文件路径
        /// </summary>
        public string image;
        public string localurl;
        public string scripts;
        /// <summary>
        /// 0 等待，1 下载中，2 和 4 暂停，3 完成
        /// </summary>
        public string curState;
        public string pecent;
        public string speed;
    }
}
