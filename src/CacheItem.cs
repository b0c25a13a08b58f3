/*
 * Binds one pooled row of the offline download list to a CacheModel and keeps its cover, texts and
 * buttons in step with the download state. InitItem stores the model, rewires the buttons, records
 * the download in CachePageRequest's shared lists, starts loading the cover from the network or a
 * local file, and lets SetInterface choose what shows from curState. Clear returns the row to its
 * prefab look so the object can be bound again. Pause and resume go to the platform device through
 * BaseDevice and set the shared AppConst.isPause flag, and play builds a VideoData and loads the
 * player scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Galrinex.VrPlayer;
using Galrinex.VrPlayer.Internal;
using Galrinex.VrPlayer.Model;
using Galrinex.VrPlayer.Event;
using Galrinex.VrPlayer.Device;
public class CacheItem
{
    /// <summary>
    /// 缓存Image
    /// </summary>
    private RawImage image;
    /// <summary>
    /// 中间的遮罩
    /// </summary>
    private Image imgCover;
    /// <summary>
    /// 显示电影的名称
    /// </summary>
    private Text txtName;
    /// <summary>
    /// 显示电影的百分比
    /// </summary>
    private Text txtPercent;
    /// <summary>
    /// 显示下载速度或状态
    /// </summary>
    private Text txtSpeed;
    /// <summary>
    /// 下载中显示的按钮，点击暂停
    /// </summary>
    private Button btnDownload;
    /// <summary>
    /// 暂停时显示的按钮，点击继续下载
    /// </summary>
    private Button btnPause;
    /// <summary>
    /// 播放视频
    /// </summary>
    private Button btnPlay;
    /// <summary>
    /// 射线点击和射击点击事件
    /// </summary>
    private EventTrigger groupSystem;
    /// <summary>
    /// 视频类别
    /// </summary>
    private VideoType videoType;

    /// <summary>
    /// Root transform of the row, cached so OnClickItem can reset its local z.
    /// </summary>
    private Transform tra;
    /// <summary>
    /// 背景Logo
    /// </summary>
    private GameObject logo;

    private static Dictionary<string, int> jx;
    /// <summary>
    /// 构造函数，初始化相关数据
    /// </summary>
    /// <param name="obj"></param>
    public CacheItem(GameObject obj)
    {
        // Child lookups are relative paths under BtnGroup; optional parts that are missing leave
        // their field null, while Logo and the BtnGroup RawImage are reached without a check and
        // must exist.
        ItemObj = obj;
        this.tra = obj.transform;
        this.groupSystem = obj.GetComponent<EventTrigger>();
        this.logo=obj.transform.FindChild("BtnGroup/Logo").gameObject;
        Transform txtNameTra = obj.transform.FindChild("BtnGroup/TxtTitle");
        if (null != txtNameTra)
        {
            txtName = txtNameTra.GetComponent<Text>();
        }
        LogUtil.Log( "++++++++++++++++++++++++++txtName");
        Transform txtPerTra = obj.transform.FindChild("BtnGroup/TxtPercent");
        if (null != txtPerTra)
        {
            txtPercent = txtPerTra.GetComponent<Text>();
        }
        Transform txtSpeedTra = obj.transform.FindChild("BtnGroup/TxtSpeed");
        if (null != txtSpeedTra)
        {
            txtSpeed = txtSpeedTra.GetComponent<Text>();
        }
        LogUtil.Log( "++++++++++++++++++++++++++txtPercent");
        Transform btnDown = obj.transform.FindChild("BtnGroup/BtnDownload");
        if (null != btnDown)
        {
            btnDownload =btnDown.GetComponent<Button>();
        }
        LogUtil.Log( "++++++++++++++++++++++++++btnDownload");
        Transform btnPause = obj.transform.FindChild("BtnGroup/BtnPause");
        if (null != btnPause)
        {
            this.btnPause = btnPause.GetComponent<Button>();
        }
        LogUtil.Log( "++++++++++++++++++++++++++btnPause");
        Transform btnPlay = obj.transform.FindChild("BtnGroup/BtnPlay");
        if (null != btnPlay)
        {
            this.btnPlay = btnPlay.GetComponent<Button>();
        }
        LogUtil.Log("++++++++++++++++++++++++++btnPlay");
        Transform imgCover = obj.transform.FindChild("BtnGroup/ImgCover");
        if (null != imgCover)
        {
            this.imgCover=imgCover.GetComponent<Image>();
        }
        LogUtil.Log("++++++++++++++++++++++++++imgCover");
        image = obj.transform.FindChild("BtnGroup").GetComponent<RawImage>();
        // The prefab's own texture is kept as the baseline: any other texture on the image was
        // loaded by this row and is destroyed when it is replaced or cleared.
        DefaultImage = image.texture;
        
    }
    public GameObject ItemObj { get; private set; }
    /// <summary>
    /// Null while the row is cleared; the cover callbacks compare it by reference with the model
    /// they were started for, to detect a rebind.
    /// </summary>
    public CacheModel ItemData { get; private set; }
    public Texture2D CacheImage { get; protected set; }
    protected Texture DefaultImage { get; set; }
    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        // Clearing ItemData first makes any cover request still in flight discard its texture
        // instead of drawing onto a recycled row.
        ItemData = null;
        this.logo.SetActive(true);
        ItemObj.GetComponent<EventTrigger>().enabled = false;
        this.imgCover.gameObject.SetActive(false);
        txtPercent.text = default(string);
        txtSpeed.text = default(string);
        txtName.text = default(string);
        this.btnDownload.gameObject.SetActive(false);
        this.btnPause.gameObject.SetActive(false);
        this.btnPlay.gameObject.SetActive(false);
        this.btnPlay.onClick.RemoveAllListeners();
        this.btnPlay.gameObject.SetActive(false);
        // Only a texture this row loaded is destroyed, never the prefab texture, which is put back
        // afterwards.
        if (image.texture != DefaultImage)
        {
            GameObject.DestroyImmediate(image.texture, true);
        }
        image.texture = DefaultImage;

    }
    /// <summary>
    /// 初始化Item
    /// </summary>
    /// <param name="data"></param>
    public void InitItem(CacheModel data)
    {
        ItemData = data;
        // The root trigger is enabled here before SetInterface runs, because SetInterface turns
        // the same component off again for states 0, 1, 2 and 4.
        ItemObj.GetComponent<EventTrigger>().enabled = true;
        // All three button listeners are removed before new ones are added, so a recycled row
        // never keeps a handler for an earlier download.
        this.btnDownload.onClick.RemoveAllListeners();
        this.btnPause.onClick.RemoveAllListeners();
        this.btnPlay.onClick.RemoveAllListeners();
        this.btnPlay.onClick.AddListener(StartPlay);
        this.btnPause.onClick.AddListener(OnClickPause);
        this.btnDownload.onClick.AddListener(OnClickDownload);
        this.btnPlay.gameObject.SetActive(false);
       // A download is listed once, however often its row is bound again.
       if (!CachePageRequest.url.Contains(ItemData.url))
       {
           // url and title are parallel lists, so both are appended together to keep each title at
           // the same index as its url.
           CachePageRequest. url.Add(ItemData.url);
           CachePageRequest.title.Add(ItemData.title);
       }

       LogUtil.Log("+++++++++++++++++++CachePageRequest.url" + CachePageRequest.url.Count);
        if (ItemData.image.StartsWith("http"))
        {
            NetworkManager.Instance.Request(ItemData.image, (tex) =>
            {
                // A cover that arrives after the row was cleared or bound to another download is
                // destroyed, not shown.
                if (ItemData != data)
                {
                    GameObject.DestroyImmediate(tex, true);
                    return;
                }
                if (image.texture != DefaultImage)
                {
                    GameObject.DestroyImmediate(image.texture, true);
                }
                CacheImage = tex;
                logo.SetActive(false);
                image.texture = CacheImage;
            });
        }
        else
        {
            // CacheItem is not a MonoBehaviour, so the local load coroutine is hosted on
            // UIRoot.Instance.
            UIRoot.Instance.StartCoroutine(LoadLocalImage("file://" + ItemData.image, (tex) =>
            {
                if (ItemData != data)
                {
                    GameObject.DestroyImmediate(tex, true);
                    return;
                }
                if (image.texture != DefaultImage)
                {
                    GameObject.DestroyImmediate(image.texture, true);
                }
                CacheImage = tex;
                logo.SetActive(false);
                image.texture = CacheImage;
            }));

        }
        // Texts and buttons are set right away, without waiting for the cover to arrive.
        SetInterface();

    }
    /// <summary>
    ///  加载本地图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="onRespond"></param>
    /// <returns></returns>
    private IEnumerator LoadLocalImage(string url, Action<Texture2D> onRespond)
    {
        // Yielding the WWW suspends the coroutine until the load finishes; its texture is then
        // handed to the callback.
        WWW wwwData = new WWW(url);
        yield return wwwData;
        if (onRespond != null)
        {
            onRespond(wwwData.texture);
        }
    }
    /// <summary>
    ///单击item复位位置
    /// </summary>
    protected void OnClickItem() 
    {
       tra.localPosition = new Vector3(tra.localPosition.x, tra.localPosition.y, 0);
    }
    /// <summary>
    /// 开始播放
    /// </summary>
    private void StartPlay()
    {
        // Panorama and 3D selection ids are cleared before the shared selectedVideoData is
        // replaced.
        AppConst.panoID = null;
        AppConst.panoChildID = null;
        AppConst.threeID = null;
        PanoramaPage.isFirst = false;
        VideoData data = new VideoData();
        data.name = ItemData.title;
        data.sd_url = string.Empty;
        // Only the HD slot carries a URL, the downloaded local file, and definition is set to HD
        // to match it.
        data.hd_url = ItemData.localurl;
        data.uhd_url = string.Empty;
        data.type = GetVideoType(ItemData.title);
        data.definition = Definition.HD;
        // Interactive videos are recognised by the _ISINTER marker inside the title.
        data.is_interaction = ItemData.title.Contains("_ISINTER");
        data.scripts = ItemData.scripts;
        data.targetSceneID=1;
        AppConst.selectedVideoData = data;
        // The scene is chosen from the VideoData's own type, after the data is stored in
        // AppConst.selectedVideoData.
        AppManager.LoadLevel(data.GetVideoType());
    }
    /// <summary>
    /// 获取视频类别
    /// </summary>
    /// <param name="title"></param>
    /// <returns></returns>
    public string GetVideoType(string title)
    {
        // Markers are tested in a fixed order and the first match wins; the returned name drops
        // the leading hyphen. For example "Movie-3d_left_right" yields "3d_left_right", and a
        // title with no marker yields "vr".
        string result = string.Empty;
        if (title.Contains("-vr_letf_right" ))
            result ="vr_letf_right" ;
        else if (title.Contains("-vr_top_bottom" ))
            result ="vr_top_bottom" ;
        else  if (title.Contains("-3d_left_right" ))
            result ="3d_left_right" ;
        else  if (title.Contains("-3d_top_bottom" ))
            result ="3d_top_bottom" ;
        else if (title.Contains("-180_top_bottom" ))
            result ="180_top_bottom" ;
        else if (title.Contains("-180_left_right" ))
            result ="180_left_right" ;
        else if (title.Contains("-2d_common" ))
            result ="2d_common" ;
        else if (title.Contains("-2d_cinema" ))
            result ="2d_cinema" ;
        else
            result ="vr" ;
        return result;
    }
    /// <summary>
    /// 检查网络后继续下载
    /// </summary>
    private void OnClickPause() 
    {
        // Resuming goes through Utils.CheckNetState, which is given StartLoad as its callback.
        Utils.CheckNetState(StartLoad); 
    
    }

    /// <summary>
    /// 继续下载
    /// </summary>
    private void StartLoad()
    {
        AppConst.isPause = false;
        BaseDevice.GetDevice().ContinueDownload(ItemData.url);
    }
    /// <summary>
    /// 暂停下载
    /// </summary>
    private void OnClickDownload()
    {
        // The buttons and texts switch to the paused look at once, before the device call, so the
        // row matches state "4" without waiting for a refresh.
        AppConst.isPause = true;
        LogUtil.Log("点击了暂停，调用暂停方法");
        this.btnPause.gameObject.SetActive(true);
        this.btnDownload.gameObject.SetActive(false);
        // The prefix check keeps repeated clicks from stacking the downloaded label in front of
        // the percentage.
        if(!txtPercent.text.Contains("已下载："))
        {
            txtPercent.text = "已下载：" + txtPercent.text;
        }
        txtSpeed.text = "暂停";
        BaseDevice.GetDevice().PauseDownload(ItemData.url);
    }
    /// <summary>
    /// 界面设置
    /// </summary>
    private void SetInterface()
    {
        
        // Every bind resets the shared pause flag, whatever state is being shown.
        AppConst.isPause = false;
        LogUtil.Log("+++++++++++++++++++++SetInterface");
        // A missing title text ends setup here, leaving the cover, percentage and buttons as they
        // were.
        if (null == txtName)
        {
            return;
        }
        txtName.text = ItemData.title;
        LogUtil.Log("++++++++++++++++txtName.text" + txtName.text);
        // curState is a string code; a value outside "0" to "4" changes nothing beyond the title.
        // Example: state "1" with pecent 42 shows "42%", the speed from the model and btnDownload.
        switch (ItemData.curState)
        {
            // Waiting: the cover shows with a waiting label and no button is visible.
            case "0":
                this.imgCover.gameObject.SetActive(true);
                txtPercent.text = "等待下载...";
                txtSpeed.text = string.Empty;
                this.btnDownload.gameObject.SetActive(false);
                this.btnPause.gameObject.SetActive(false);
                this.btnPlay.gameObject.SetActive(false);
                this.btnPlay.enabled = false;
                groupSystem.enabled = false;
                break;
            // Downloading: btnDownload shows, and its click pauses the download.
            case "1":
                this.imgCover.gameObject.SetActive(true);
                txtPercent.text = ItemData.pecent+"%";
                txtSpeed.text = ItemData.speed;
                this.btnDownload.gameObject.SetActive(true);
                this.btnPause.gameObject.SetActive(false);
                this.btnPlay.gameObject.SetActive(false);
                this.btnPlay.enabled = false;
                groupSystem.enabled = false;
                break;
            // Same texts as "1", but btnPause shows, and its click resumes.
            case "2":
                this.imgCover.gameObject.SetActive(true);
                txtPercent.text = ItemData.pecent+"%";
                txtSpeed.text = ItemData.speed;
                this.btnDownload.gameObject.SetActive(false);
                this.btnPause.gameObject.SetActive(true);
                this.btnPlay.gameObject.SetActive(false);
                this.btnPlay.enabled = false;
                groupSystem.enabled = false;
                break;
            // The only state that hides the cover and enables the root trigger and btnPlay;
            // btnPlay is enabled while its object stays inactive.
            case "3":
                txtPercent.text = string.Empty;
                txtSpeed.text = string.Empty;
                this.imgCover.gameObject.SetActive(false);
                this.btnPlay.gameObject.SetActive(false);
                this.btnDownload.gameObject.SetActive(false);
                this.btnPause.gameObject.SetActive(false);
                groupSystem.enabled = true;
                this.btnPlay.enabled = true;
                break;
            // Paused: the percentage gets the downloaded prefix, the speed text shows the paused
            // label, and btnPause offers resume.
            case "4":
                 this.imgCover.gameObject.SetActive(true);
                txtPercent.text = "已下载：" + ItemData.pecent+"%";
                txtSpeed.text = "暂停";
               this.btnDownload.gameObject.SetActive(false);
               this.btnPause.gameObject.SetActive(true);
                this.btnPlay.gameObject.SetActive(false);
                groupSystem.enabled = false;
                this.btnPlay.enabled = false;
                break;              
        }
    }
}
