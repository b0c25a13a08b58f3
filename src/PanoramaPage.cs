namespace Galrinex.VrPlayer
{
    /// <summary>
    /// The panorama page.
    /// </summary>
    public class PanoramaPage : BasePage
    {
        /// <summary>
        /// 是否第一次进入全景页
        /// </summary>
        public static bool isFirst;
    }
}
