namespace Galrinex.VrPlayer
{
    /// <summary>
    /// The details page of a video set; its data is a HomeToDetailsData.
    /// </summary>
    public class DetailsPage : BasePage
    {
    }
}
