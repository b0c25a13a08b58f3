using UnityEngine;

namespace Galrinex.VrPlayer.Event
{
    /// <summary>
    /// What a row hands on to the details page when it is opened.
    /// </summary>
    public class HomeToDetailsData
    {
        public string videoId;
        public string vSetId;
        public string title;
        public Texture2D videoImg;
        public string imgURL;
        public string info;
        public string director;
        public string actors;
        public string tags;
        public string time;
        public string number;
        /// <summary>
        /// 从收藏进入详情页
        /// </summary>
        public bool isRecommand;
    }
}
