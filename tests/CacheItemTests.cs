/*
 * Checks how a cache row shows a download record and how it reacts to its buttons. xUnit makes a
 * new class instance for each test, so each test wraps a fresh cache row in one CacheItem. Bind
 * then passes a CacheModel through InitItem. The tests then check the row's child objects, the
 * downloads map on the device, and static values in AppConst and CachePageRequest. That static
 * state is not cleared between tests. So tests either compare against a count taken before binding
 * or set the values they check first.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Galrinex.VrPlayer;
using Galrinex.VrPlayer.Device;
using Galrinex.VrPlayer.Model;
using Xunit;

public class CacheItemTests : SceneTest
{
    readonly GameObject row = Scene.CacheRow();
    readonly CacheItem item;
    /// <summary>
    /// The cast expects GetDevice to return a PhoneDevice, and throws otherwise. The tests read its
    /// downloads map to see what the pause and resume buttons did.
    /// </summary>
    readonly PhoneDevice device = (PhoneDevice)BaseDevice.GetDevice();

    public CacheItemTests()
    {
        item = new CacheItem(row);
    }

    /// <summary>
    /// Each call makes a url with a new Guid, so each bind adds its own entry to
    /// CachePageRequest.url. The default title is read by the play test as type 180_top_bottom with
    /// interaction on. The percent 42 and speed 1MB/s feed every expected text below.
    /// </summary>
    CacheModel Bind(string state, string title = "Film-180_top_bottom_ISINTER", string image = null)
    {
        CacheModel data = new CacheModel { url = "http://localhost/" + Guid.NewGuid() + ".mp4", title = title,
            image = image ?? Cover("local cover"), localurl = "/sdcard/film.mp4", curState = state, pecent = "42", speed = "1MB/s" };
        item.InitItem(data);
        return data;
    }

    /// <summary>
    /// Each row gives curState, the expected percent and speed texts, and the one button that
    /// should be shown. State 3 expects no texts, a hidden cover and a clickable row.
    /// </summary>
    [Theory]
    [InlineData("0", "等待下载...", "", "")]
    [InlineData("1", "42%", "1MB/s", "BtnDownload")]
    [InlineData("2", "42%", "1MB/s", "BtnPause")]
    [InlineData("3", "", "", "")]
    [InlineData("4", "已下载：42%", "暂停", "BtnPause")]
    public void BindShowsTheStateAndListsTheDownload(string state, string percent, string speed, string button)
    {
        // CachePageRequest.url is static and keeps entries from earlier tests, so only growth by
        // one from this count is checked.
        int listed = CachePageRequest.url.Count;
        CacheModel data = Bind(state);
        Assert.Equal(data.title, Text(row, "BtnGroup/TxtTitle"));
        Assert.Equal(percent, Text(row, "BtnGroup/TxtPercent"));
        Assert.Equal(speed, Text(row, "BtnGroup/TxtSpeed"));
        foreach (string btn in new[] { "BtnDownload", "BtnPause", "BtnPlay" })
        {
            // An empty button name matches none of the three, so states 0 and 3 must hide every
            // button.
            Assert.Equal(btn == button, Shown(row, "BtnGroup/" + btn));
        }
        Assert.Equal(state != "3", Shown(row, "BtnGroup/ImgCover"));
        Assert.Equal(state == "3", row.GetComponent<EventTrigger>().enabled);
        Assert.Equal(listed + 1, CachePageRequest.url.Count);
        Assert.Equal(data.url, CachePageRequest.url[listed]);
        Assert.Equal(data.title, CachePageRequest.title[CachePageRequest.title.Count - 1]);
    }

    [Fact]
    public void LocalCoverIsReadFromItsFileAndHidesTheLogo()
    {
        // Cover writes the text to a temp file, and Bytes reads the texture bytes back as UTF-8.
        // Matching text shows the item loaded that exact file.
        Bind("1", image: Cover("from disk"));
        Assert.Equal("from disk", Bytes(item.CacheImage));
        // Same instance: the RawImage on BtnGroup must show the item's own CacheImage.
        Assert.Same(item.CacheImage, row.transform.FindChild("BtnGroup").GetComponent<RawImage>().texture);
        Assert.False(Shown(row, "BtnGroup/Logo"));
    }

    [Fact]
    public void HttpCoverComesThroughTheNetworkManager()
    {
        // Serve returns a loopback http url that answers one request, so this cover has to be
        // fetched over HTTP.
        Bind("1", image: Serve("served cover"));
        Assert.Equal("served cover", Bytes(row.transform.FindChild("BtnGroup").GetComponent<RawImage>().texture));
    }

    [Fact]
    public void PauseAddsThePrefixOnceAndPausesTheDevice()
    {
        CacheModel data = Bind("1");
        // Two clicks check that the prefix is not doubled; the percent text must read prefix plus
        // 42% just once.
        Click(row, "BtnGroup/BtnDownload");
        Click(row, "BtnGroup/BtnDownload");
        Assert.Equal("已下载：42%", Text(row, "BtnGroup/TxtPercent"));
        Assert.Equal("暂停", Text(row, "BtnGroup/TxtSpeed"));
        Assert.True(Shown(row, "BtnGroup/BtnPause"));
        Assert.False(Shown(row, "BtnGroup/BtnDownload"));
        Assert.True(AppConst.isPause);
        // The device keeps one state string per url, and pausing must record paused under the
        // bound url.
        Assert.Equal("paused", device.downloads[data.url]);
    }

    [Fact]
    public void ResumeContinuesOnlyWhenTheNetworkIsReachable()
    {
        CacheModel data = Bind("2");
        // With no network, the resume click must not register the url with the device at all.
        // After the switch to mobile data, the same click must start it.
        Application.internetReachability = NetworkReachability.NotReachable;
        Click(row, "BtnGroup/BtnPause");
        Assert.False(device.downloads.ContainsKey(data.url));
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Click(row, "BtnGroup/BtnPause");
        Assert.Equal("downloading", device.downloads[data.url]);
    }

    [Fact]
    public void PlayingAFinishedDownloadLoadsTheLevelOfItsKind()
    {
        // Both ids are set first so the test can see that playing a finished item clears them.
        AppConst.panoID = "pano";
        AppConst.threeID = "three";
        CacheModel data = Bind("3");
        Click(row, "BtnGroup/BtnPlay");
        VideoData video = AppConst.selectedVideoData;
        Assert.Equal(data.title, video.name);
        // hd_url takes the local path, not the remote url, so playback uses the downloaded file.
        Assert.Equal(data.localurl, video.hd_url);
        Assert.Equal("180_top_bottom", video.type);
        Assert.True(video.is_interaction);
        Assert.Equal("VR180", Application.loadedLevelName);
        Assert.Null(AppConst.panoID);
        Assert.Null(AppConst.threeID);
        // The same row is rebound with a title lacking the _ISINTER ending, which must turn
        // interaction off and load TwoD.
        Bind("3", "Film-2d_common");
        Click(row, "BtnGroup/BtnPlay");
        Assert.False(AppConst.selectedVideoData.is_interaction);
        Assert.Equal("TwoD", Application.loadedLevelName);
    }

    [Fact]
    public void TheTitleSuffixGivesTheTypeAndTheTypeItsKind()
    {
        // Each row holds a title, the type GetVideoType should take from it, and the VideoType
        // name for that type. The last row shows that a title without a dash falls back to vr.
        string[,] cases =
        {
            { "a-vr_letf_right", "vr_letf_right", "VR" }, { "a-vr_top_bottom", "vr_top_bottom", "VR" },
            { "a-3d_left_right", "3d_left_right", "ThreeD" }, { "a-3d_top_bottom", "3d_top_bottom", "ThreeD" },
            { "a-180_top_bottom", "180_top_bottom", "VR180" }, { "a-180_left_right", "180_left_right", "VR180" },
            { "a-2d_common", "2d_common", "TwoD" }, { "a-2d_cinema", "2d_cinema", "Cinema" }, { "a", "vr", "VR" },
        };
        for (int i = 0; i < cases.GetLength(0); i++)
        {
            string type = item.GetVideoType(cases[i, 0]);
            Assert.Equal(cases[i, 1], type);
            // The expected type also goes through VideoData.GetVideoType, so both mappings are
            // checked together.
            Assert.Equal(cases[i, 2], new VideoData { type = type }.GetVideoType().ToString());
        }
    }

    [Fact]
    public void ClearDestroysTheLoadedCoverAndKeepsTheDefault()
    {
        // The texture present before binding is the row's default, and it must survive Clear.
        RawImage image = row.transform.FindChild("BtnGroup").GetComponent<RawImage>();
        Texture defaultImage = image.texture;
        Bind("1");
        Texture2D loaded = item.CacheImage;
        item.Clear();
        // Unity objects compare equal to null once destroyed, so == null shows that Clear
        // destroyed the loaded cover.
        Assert.True(loaded == null);
        Assert.False(defaultImage == null);
        Assert.Same(defaultImage, image.texture);
        Assert.Null(item.ItemData);
        Assert.Null(Text(row, "BtnGroup/TxtTitle"));
        Assert.True(Shown(row, "BtnGroup/Logo"));
        Assert.False(Shown(row, "BtnGroup/BtnDownload"));
        Assert.False(row.GetComponent<EventTrigger>().enabled);
    }
}
