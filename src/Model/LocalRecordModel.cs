/*
 * A saved favourite: its id, display name, description, cover path, and the VideoData it plays.
 */
namespace Galrinex.VrPlayer.Model
{
    /// <summary>
    /// A saved favourite.
    /// </summary>
    public class LocalRecordModel
    {
        public string id;
        public string videoName;
        public string description;
        public string imagePath;
        public VideoData video;
    }
}
