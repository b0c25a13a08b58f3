/*
 * Runs the player's row scripts and VR module without a live scene. It builds the UI and the rows,
 * binds a download, a channel set and a favourite, and clicks their buttons as gaze would. After
 * each step it prints the texts, the visible buttons, the cover size and the level chosen to play.
 * It then toggles the Cardboard rig's VR, gyro and view lock. The steps share static state:
 * AppConst.selectedVideoData, UIRoot.LockYaw and the device singleton.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Galrinex.VrPlayer;
using Galrinex.VrPlayer.Device;
using Galrinex.VrPlayer.Event;
using Galrinex.VrPlayer.Internal;
using Galrinex.VrPlayer.Model;

/// <summary>
/// Does the engine's part for the player's scripts: builds the scene, binds one row of each kind,
/// clicks their buttons as the viewer's gaze would and drives the Cardboard rig, printing what
/// each shows after each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        string cover = Path.Combine(Path.GetTempPath(), "vrplayer-cover.png");
        File.WriteAllBytes(cover, Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGP4//8/AwAI/AL+hc2rNAAAAABJRU5ErkJggg=="));
        // BuildUI must run first: it creates UIRoot, whose Awake sets UIRoot.Instance, and the
        // WorldRoot that pages and image loads rely on.
        Scene.BuildUI();
        // GetDevice makes a PhoneDevice on its first call, so the cast holds and later calls
        // return this same object.
        PhoneDevice device = (PhoneDevice)BaseDevice.GetDevice();

        GameObject cacheObj = Scene.CacheRow();
        CacheItem cache = new CacheItem(cacheObj);
        // curState "1" means downloading, and image is a local path because it does not start with
        // http.
        CacheModel download = new CacheModel { url = "http://localhost/demo.mp4", title = "Demo-3d_left_right_ISINTER",
            image = cover, localurl = "/sdcard/demo.mp4", curState = "1", pecent = "42", speed = "1.2MB/s" };
        cache.InitItem(download);
        Show("download bound (state 1)", cacheObj, "BtnGroup/");
        Click(cacheObj, "BtnGroup/BtnDownload");
        Show("download paused", cacheObj, "BtnGroup/");
        // The dictionary indexer throws if no state was recorded for this url.
        Console.WriteLine("  device: " + device.downloads[download.url]);
        Click(cacheObj, "BtnGroup/BtnPause");
        Console.WriteLine("  resumed, device: " + device.downloads[download.url]);
        // Rebinding with state 3, finished, shows the row as a completed download.
        download.curState = "3";
        cache.InitItem(download);
        Show("download bound (state 3)", cacheObj, "BtnGroup/");
        Click(cacheObj, "BtnGroup/BtnPlay");
        Played();
        cache.Clear();
        Show("download cleared", cacheObj, "BtnGroup/");

        GameObject channelObj = Scene.ListRow(true);
        ChannelListItem channel = new ChannelListItem(channelObj);
        channel.InitItem(new DetailModel { id = "set1", name = "Ocean Dive", desc = "A dive along the coral reef at dawn",
            description = "J. Doe", post_url = new[] { "file://" + cover, "file://" + cover },
            videos = new[] { new VideoData { id = "v1", name = "Ocean Dive", type = "vr_top_bottom", hd_url = "http://localhost/dive.mp4" } } });
        Show("channel row bound", channelObj, "");
        Click(channelObj, "BtnEntry");
        Page();
        Console.WriteLine("  home menu trigger: " + GameObject.Find("UIRoot/WorldRoot/HomeMenuPage").GetComponent<Animator>().lastTrigger);
        Click(channelObj, "BtnPlay");
        Played();
        channel.Clear();
        Show("channel row cleared", channelObj, "");
        Console.WriteLine("  animator trigger: " + channelObj.GetComponent<Animator>().lastTrigger);

        GameObject collectObj = Scene.ListRow(false);
        CollectItem collect = new CollectItem(collectObj);
        // Type "2d_cinema" maps to VideoType.Cinema, so the level printed after play is "Cinema".
        collect.InitItem(new LocalRecordModel { id = "fav1", videoName = "City Lights-2d_cinema", description = "",
            imagePath = "file://" + cover, video = new VideoData { id = "fav1", name = "City Lights", type = "2d_cinema" } });
        Show("favourite bound", collectObj, "");
        Click(collectObj, "BtnEntry");
        Page();
        Click(collectObj, "BtnPlay");
        Played();
        collect.Clear();
        Show("favourite cleared", collectObj, "");

        // The rig is built before GoogleVR is constructed, since BaseVRModule looks its object up
        // by name only in its constructor.
        GameObject rig = Scene.Rig();
        GoogleVR vr = new GoogleVR();
        Rig("rig set up", vr);
        vr.EnableVR(false);
        Rig("VR off", vr);
        vr.EnableVR(true);
        Rig("VR on", vr);
        vr.EnableGyro(false);
        Rig("gyro off", vr);
        vr.EnableGyro(true);
        Rig("gyro on", vr);
        vr.HeadObj.localEulerAngles = new Vector3(10, 30, 5);
        vr.LockView(true);
        Rig("view locked", vr);
        vr.LockView(false);
        Rig("view unlocked", vr);
    }

    static void Click(GameObject row, string path)
    {
        Console.WriteLine("> click " + path);
        // FindChild also finds inactive children, so buttons that start hidden can still be
        // clicked.
        row.transform.FindChild(path).GetComponent<Button>().onClick.Invoke();
    }

    static void Show(string step, GameObject row, string group)
    {
        Console.WriteLine("[" + step + "]");
        foreach (string name in new[] { "TxtTitle", "TxtName", "TxtPercent", "TxtSpeed", "TxtInfo" })
        {
            // group prefixes each name: "BtnGroup/" on the download row and "" on list rows. Texts
            // a row lacks are skipped.
            Transform tra = row.transform.FindChild(group + name);
            if (tra != null)
            {
                Console.WriteLine("  " + name + ": " + tra.GetComponent<Text>().text);
            }
        }
        string[] shown = new[] { "BtnDownload", "BtnPause", "BtnPlay", "BtnEntry" }
            .Where(name => row.transform.FindChild(group + name) != null && row.transform.FindChild(group + name).gameObject.activeSelf).ToArray();
        Console.WriteLine("  buttons shown: " + (shown.Length == 0 ? "none" : string.Join(", ", shown)));
        // Takes the first RawImage found depth-first: BtnGroup's on the download row and
        // ImgChannel's on list rows. Each row was built with an empty texture, so 0 bytes means no
        // cover has replaced it.
        Texture2D tex = row.GetComponentInChildren<RawImage>().texture as Texture2D;
        Console.WriteLine("  cover: " + tex.bytes.Length + " bytes");
    }

    static void Played()
    {
        VideoData data = AppConst.selectedVideoData;
        Console.WriteLine("  playing \"" + data.name + "\" (" + data.type + ", interactive " + data.is_interaction
            + "), level " + Application.loadedLevelName);
    }

    static void Page()
    {
        // Reads the DetailsPage kept under WorldRoot, where UIManager.ShowPage places pages. The
        // cast throws if its data is not a HomeToDetailsData.
        HomeToDetailsData data = (HomeToDetailsData)GameObject.Find("UIRoot/WorldRoot/DetailsPage").GetComponent<DetailsPage>().data;
        Console.WriteLine("  details page: " + data.title + " (video " + data.videoId + ", from favourites " + data.isRecommand + ")");
    }

    static void Rig(string step, GoogleVR vr)
    {
        // The head's trackRotation shows the gyro state, and the first camera under the rig gives
        // the field of view.
        GvrHead head = vr.HeadObj.GetComponent<GvrHead>();
        Camera cam = vr.VRObj.GetComponentInChildren<Camera>();
        Console.WriteLine("[" + step + "] VR " + vr.IsVRMode() + ", fov " + cam.fieldOfView + ", gyro " + head.trackRotation
            + ", drag " + GameObject.Find("MediaPlayerManager").GetComponent<DragScreenView>().enabled
            + ", head " + vr.HeadObj.localEulerAngles + ", gaze " + vr.VRObj.transform.FindChild("CardboardMain/Head/Main Camera/Gaze").gameObject.activeSelf
            + ", LockYaw " + UIRoot.LockYaw);
    }
}
