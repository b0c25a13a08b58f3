using UnityEngine;
using UnityEngine.UI;
using Galrinex.VrPlayer;
using Galrinex.VrPlayer.Event;
using Galrinex.VrPlayer.Model;
using Xunit;

public class ListItemTests : SceneTest
{
    readonly GameObject channelRow = Scene.ListRow(true);
    readonly GameObject collectRow = Scene.ListRow(false);
    readonly ChannelListItem channel;
    readonly CollectItem collect;

    public ListItemTests()
    {
        channel = new ChannelListItem(channelRow);
        collect = new CollectItem(collectRow);
    }

    /// <summary>
    /// Builds a set whose first video is 3d_top_bottom, so playing it selects id first and opens
    /// ThreeD. The posters are passed through as given, so tests can vary their count.
    /// </summary>
    static DetailModel Set(string desc, params string[] posters)
    {
        return new DetailModel { id = "set", name = "Set", desc = desc, description = "director", actors = "actors",
            tags = "tags", video_time = "10:00", numbers = "2", post_url = posters,
            videos = new[] { new VideoData { id = "first", type = "3d_top_bottom" }, new VideoData { id = "second", type = "vr" } } };
    }

    /// <summary>
    /// The record's own video is 2d_cinema, which the play test expects to open the Cinema level.
    /// </summary>
    LocalRecordModel Favourite()
    {
        LocalRecordModel data = new LocalRecordModel { id = "fav", videoName = "Favourite", description = "About it",
            imagePath = "file://" + Cover("favourite cover"), video = new VideoData { id = "fav", type = "2d_cinema" } };
        collect.InitItem(data);
        return data;
    }

    static RawImage Image(GameObject row)
    {
        return row.transform.FindChild("ImgChannel").GetComponent<RawImage>();
    }

    [Fact]
    public void ChannelRowShowsThePosterChosenByCountAndTheName()
    {
        string first = "file://" + Cover("first");
        channel.InitItem(Set("short", first));
        Assert.Equal("first", Bytes(Image(channelRow).texture));
        // One poster shows that file, while two show the second, so the chosen poster depends on
        // the count.
        channel.InitItem(Set("short", first, "file://" + Cover("second")));
        Assert.Equal("second", Bytes(Image(channelRow).texture));
        Assert.Same(channel.CacheImage, Image(channelRow).texture);
        Assert.False(Shown(channelRow, "ImgChannel/Logo"));
        Assert.Equal("Set", Text(channelRow, "TxtName"));
    }

    [Fact]
    public void ChannelDescriptionIsCutPastTenCharacters()
    {
        string poster = "file://" + Cover("poster");
        // Ten characters pass unchanged. Eleven are cut to the first nine plus three dots, for
        // twelve characters in all.
        channel.InitItem(Set("0123456789", poster));
        Assert.Equal("0123456789", Text(channelRow, "TxtInfo"));
        channel.InitItem(Set("0123456789A", poster));
        Assert.Equal("012345678...", Text(channelRow, "TxtInfo"));
    }

    [Fact]
    public void FavouriteRowShowsItsCoverNameAndDescription()
    {
        Favourite();
        Assert.Equal("favourite cover", Bytes(Image(collectRow).texture));
        Assert.Equal("Favourite", Text(collectRow, "TxtName"));
        Assert.Equal("About it", Text(collectRow, "TxtInfo"));
    }

    [Fact]
    public void EntryOpensTheDetailsPageWithTheRowsData()
    {
        // With two posters the cover is the second file, while videoId still comes from the set's
        // first video.
        channel.InitItem(Set("desc", "file://" + Cover("a"), "file://" + Cover("b")));
        Click(channelRow, "BtnEntry");
        GameObject page = GameObject.Find("UIRoot/WorldRoot/DetailsPage");
        HomeToDetailsData data = (HomeToDetailsData)page.GetComponent<DetailsPage>().data;
        Assert.Equal("first", data.videoId);
        Assert.Equal("set", data.vSetId);
        Assert.Same(channel.CacheImage, data.videoImg);
        Assert.NotNull(data.videoImg);
        Assert.False(data.isRecommand);
        // The home menu page's animator must have received the Big trigger when details opened.
        Assert.Equal("Big", GameObject.Find("UIRoot/WorldRoot/HomeMenuPage").GetComponent<Animator>().lastTrigger);

        // GameObject.Find sees only active objects, so the second click must reactivate this same
        // page.
        page.SetActive(false);
        Favourite();
        Click(collectRow, "BtnEntry");
        Assert.Same(page, GameObject.Find("UIRoot/WorldRoot/DetailsPage"));
        data = (HomeToDetailsData)page.GetComponent<DetailsPage>().data;
        Assert.Equal("fav", data.videoId);
        Assert.Same(collect.CacheImage, data.videoImg);
        // A favourite entry sets isRecommand to true; the channel entry above set it to false.
        Assert.True(data.isRecommand);
    }

    [Fact]
    public void ChannelPlayClearsTheSelectionsOfPagesNotShown()
    {
        // With PanormaPage present and active, play keeps panoID. threeID, which has no page here,
        // is cleared.
        GameObject pano = Scene.Add("PanormaPage", GameObject.Find("UIRoot/WorldRoot").transform);
        AppConst.panoID = "pano";
        AppConst.threeID = "three";
        channel.InitItem(Set("desc", "file://" + Cover("poster")));
        Click(channelRow, "BtnPlay");
        Assert.Equal("pano", AppConst.panoID);
        Assert.Null(AppConst.threeID);
        Assert.Equal("first", AppConst.selectedVideoData.id);
        Assert.Same(channel.CacheImage, AppConst.selectedVideoImage);
        Assert.Equal("ThreeD", Application.loadedLevelName);
        // Once the pano page is hidden, the next play clears panoID as well.
        pano.SetActive(false);
        Click(channelRow, "BtnPlay");
        Assert.Null(AppConst.panoID);
    }

    [Fact]
    public void FavouritePlayPlaysItsOwnVideo()
    {
        LocalRecordModel data = Favourite();
        Click(collectRow, "BtnPlay");
        // Same instance: the favourite's VideoData is handed on unchanged.
        Assert.Same(data.video, AppConst.selectedVideoData);
        Assert.Same(collect.CacheImage, AppConst.selectedVideoImage);
        Assert.Equal("Cinema", Application.loadedLevelName);
    }

    [Fact]
    public void ClearResetsBothRowsAndDestroysTheirCovers()
    {
        Texture channelDefault = Image(channelRow).texture;
        Texture collectDefault = Image(collectRow).texture;
        channel.InitItem(Set("desc", "file://" + Cover("poster")));
        Favourite();
        Texture2D channelCover = channel.CacheImage;
        Texture2D collectCover = collect.CacheImage;
        channel.Clear();
        collect.Clear();
        // == null uses Unity's destroyed-object check, so these pass only if Clear destroyed each
        // cover.
        Assert.True(channelCover == null);
        Assert.True(collectCover == null);
        Assert.Same(channelDefault, Image(channelRow).texture);
        Assert.Same(collectDefault, Image(collectRow).texture);
        Assert.True(Shown(channelRow, "ImgChannel/Logo"));
        Assert.Null(Text(channelRow, "TxtName"));
        Assert.Null(Text(collectRow, "TxtInfo"));
        // Clear also puts the channel row's animator back to Normal.
        Assert.Equal("Normal", channelRow.GetComponent<Animator>().lastTrigger);
    }
}
