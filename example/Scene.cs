using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Galrinex.VrPlayer;
using Galrinex.VrPlayer.Internal;

/// <summary>
/// Does the engine's part: builds the objects that the scene and the prefabs of the rows and of
/// the Cardboard rig hold, with the child paths that the scripts look up.
/// </summary>
public static class Scene
{
    public static GameObject Add(string name, Transform parent)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        return obj;
    }

    /// <summary>
    /// A button of a row starts hidden: the row's EventTrigger shows it under the viewer's gaze.
    /// </summary>
    static void Button(string name, Transform parent)
    {
        GameObject btn = Add(name, parent);
        btn.AddComponent<Button>();
        btn.SetActive(false);
    }

    /// <summary>
    /// UIRoot with its WorldRoot, the home menu, and MediaPlayerManager.
    /// </summary>
    public static void BuildUI()
    {
        GameObject uiRoot = Add("UIRoot", null);
        uiRoot.AddComponent<UIRoot>();
        GameObject menu = Add("HomeMenuPage", Add("WorldRoot", uiRoot.transform).transform);
        menu.AddComponent<HomeMenuPage>();
        menu.AddComponent<Animator>();
        Add("MediaPlayerManager", null).AddComponent<DragScreenView>();
    }

    public static GameObject CacheRow()
    {
        GameObject row = Add("CacheItem", null);
        row.AddComponent<EventTrigger>();
        GameObject group = Add("BtnGroup", row.transform);
        group.AddComponent<RawImage>().texture = new Texture2D(new byte[0]);
        Add("Logo", group.transform);
        Add("ImgCover", group.transform).AddComponent<Image>();
        foreach (string name in new[] { "TxtTitle", "TxtPercent", "TxtSpeed" })
        {
            Add(name, group.transform).AddComponent<Text>();
        }
        foreach (string name in new[] { "BtnDownload", "BtnPause", "BtnPlay" })
        {
            Button(name, group.transform);
        }
        return row;
    }

    /// <summary>
    /// The row of the channel list (with an Animator) and of the favourites share one prefab.
    /// </summary>
    public static GameObject ListRow(bool animated)
    {
        GameObject row = Add("ListItem", null);
        row.AddComponent<EventTrigger>();
        if (animated)
        {
            row.AddComponent<Animator>();
        }
        GameObject img = Add("ImgChannel", row.transform);
        img.AddComponent<RawImage>().texture = new Texture2D(new byte[0]);
        Add("Logo", img.transform);
        Add("TxtName", row.transform).AddComponent<Text>();
        Add("TxtInfo", row.transform).AddComponent<Text>();
        Button("BtnEntry", row.transform);
        Button("BtnPlay", row.transform);
        return row;
    }

    public static GameObject Rig()
    {
        GameObject rig = Add("Cardboard", null);
        Add("EventSystem", rig.transform);
        GameObject head = Add("Head", Add("CardboardMain", rig.transform).transform);
        head.AddComponent<GvrHead>();
        GameObject cam = Add("Main Camera", head.transform);
        cam.AddComponent<Camera>();
        cam.AddComponent<StereoController>();
        Add("Main Camera Left", cam.transform).AddComponent<GvrEye>();
        Add("Main Camera Right", cam.transform).AddComponent<GvrEye>();
        Add("Gaze", cam.transform);
        return rig;
    }
}
