/*
 * Binds one pooled channel card to a DetailModel: InitItem rewires the entry and play buttons,
 * requests the poster and fills in the name and a shortened description, while Clear restores the
 * prefab look and resets the animator. The poster arrives asynchronously and is applied only while
 * the card still holds the same model and downloadImg is set. The entry button opens DetailsPage
 * with the card's data and poster. The play button hands the model and poster to DetailsPlay after
 * clearing panorama or 3D ids whose pages are not active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Galrinex.VrPlayer;
using Galrinex.VrPlayer.Model;
using Galrinex.VrPlayer.Internal;
using Galrinex.VrPlayer.Event;
public class ChannelListItem
{
    /// <summary>
    /// 当前Item图片
    /// </summary>
    private RawImage image;
    /// <summary>
    /// 视频名称
    /// </summary>
    private Text txtName;
    /// <summary>
    /// 视频描述
    /// </summary>
    private Text txtInfo;
    /// <summary>
    /// 进入Item的按钮
    /// </summary>
    private Button btnEntry;
    /// <summary>
    /// 当前transform
    /// </summary>
    private Transform tra;
    /// <summary>
    /// 当前播放按钮
    /// </summary>
    private Button btnPlay;
    /// <summary>
    /// 播放，放大，缩小，动画
    /// </summary>
    Animator ant;
    GameObject logo;
    string desc;
    /// <summary>
    /// Set by InitItem and cleared by Clear; the poster callback applies its texture only while it
    /// is true.
    /// </summary>
    bool downloadImg = true;
    /// <summary>
    /// 构造函数，初始化Item
    /// </summary>
    /// <param name="obj"></param>
    public ChannelListItem(GameObject obj)
    {
        ItemObj = obj;
        ant = obj.GetComponent<Animator>();
        tra = obj.transform;
        // ImgChannel, its Logo child and BtnEntry are reached without a null check and must exist;
        // TxtName, TxtInfo and BtnPlay are optional.
        image = obj.transform.FindChild("ImgChannel").GetComponent<RawImage>();
        logo = obj.transform.FindChild("ImgChannel/Logo").gameObject;
        DefaultImage = image.texture;

        Transform labelTitle = obj.transform.FindChild("TxtName");
        if (null != labelTitle)
        {
            txtName = labelTitle.GetComponent<Text>();
        }

        Transform label = obj.transform.FindChild("TxtInfo");
        if (label != null)
        {
            txtInfo =label.GetComponent<Text>();
        }

        btnEntry = obj.transform.FindChild("BtnEntry").GetComponent<Button>();
        Transform btn = obj.transform.FindChild("BtnPlay");
        if (null != btn)
        {
            btnPlay=btn.GetComponent<Button>();
        }
        
    }
    public GameObject ItemObj { get; private set; }
    public DetailModel ItemData { get; private set; }
    public Texture2D CacheImage { get; protected set; }
    protected Texture DefaultImage { get; set; }
    /// <summary>
    /// item的相关数据初始化
    /// </summary>
    /// <param name="data"></param>
    public void InitItem(DetailModel data)
    {
        ItemData = data;
        downloadImg=true;
        ItemObj.GetComponent<EventTrigger>().enabled = true;
        btnEntry.enabled = true;
        btnEntry.gameObject.SetActive(false);
        btnEntry.onClick.RemoveAllListeners();
        btnEntry.onClick.AddListener(OnClickItem);
        btnPlay.onClick.RemoveAllListeners();
        btnPlay.onClick.AddListener(Play);
        string[] post_urlArray = data.post_url;
        // With at least two poster URLs the second is used, otherwise the first; the array must
        // hold at least one entry. OnClickItem repeats the same choice for imgURL.
        string url = post_urlArray.Length<2? post_urlArray[0].ToString():post_urlArray[1].ToString();
        // CacheImage is set where the poster is applied, so the detail page and playback receive
        // the poster once it has arrived.
        NetworkManager.Instance.Request(url, (tex) =>
        {
            // A poster that arrives after the row was cleared or bound to another set is
            // destroyed, and the current cover is kept.
            if (ItemData != data)
            {
                GameObject.DestroyImmediate(tex, true);
                return;
            }
            if (image.texture != DefaultImage)
            {
                GameObject.DestroyImmediate(image.texture, true);
            }
            if (downloadImg)
            {
                CacheImage = tex;
                image.texture = CacheImage;
                if (logo!=null)
                {
                    logo.SetActive(false);
                }
                
            }
            
        });
        
        SetVideoName();
        
    }
    /// <summary>
    /// 清除
    /// </summary>
    public void Clear()
    {
        ItemData = null;
        // Clearing both ItemData and downloadImg stops a late poster from being shown on the
        // recycled card.
        downloadImg = false;
        if (logo!=null)
        {
            logo.SetActive(true);
        }
        ItemObj.GetComponent<EventTrigger>().enabled = false;
        btnEntry.gameObject.SetActive(false);
        if (btnPlay != null)
        {
            btnPlay.gameObject.SetActive(false);
        }
        if (image.texture != DefaultImage)
        {
            GameObject.DestroyImmediate(image.texture, true);
        }
        image.texture = DefaultImage;
        if (txtInfo!=null)
        {
            txtInfo.text=null;
        }
        if (txtName!=null)
        {
            txtName.text=null;
        }
        
        
        // The trigger is set only on an initialized animator, returning the card to its Normal
        // animation state.
        if(null != ant && ant.isInitialized)
        {
            ant.SetTrigger("Normal");
        }
    }
    /// <summary>
    /// 点击item进入详情页
    /// </summary>
    protected void OnClickItem() 
    {
        HomeToDetailsData detailData = new HomeToDetailsData();
        // The first video of the set supplies videoId, so videos must not be empty; the set's own
        // id goes to vSetId.
        detailData.videoId = ItemData.videos[0].id;
        detailData.vSetId = ItemData.id;
        LogUtil.Log("++++++++++++++data.videoId" + detailData.videoId);
        detailData.title = ItemData.name;
        LogUtil.Log("++++++++++++++++++data.title" + detailData.title);
        detailData.videoImg = CacheImage;
        string[] post_urlArray = ItemData.post_url;
        detailData.imgURL = post_urlArray.Length<2? post_urlArray[0].ToString():post_urlArray[1].ToString();
        LogUtil.Log("++++++++++++++++++data.videoImg" + detailData.videoImg);
        detailData.info = ItemData.desc;
        LogUtil.Log("+++++++++++++++++++++++++++++data.info"+detailData.info);
        detailData.director = ItemData.description;
        LogUtil.Log("++++++++++++++++++++++++++ data.director" + detailData.director);
        detailData.actors = ItemData.actors;
        detailData.tags = ItemData.tags;
        detailData.time = ItemData.video_time;
        detailData.number = ItemData.numbers;
        LogUtil.Log("+++++++++++++++++++++++++data.actors" + detailData.actors);
        UIManager.ShowPage<DetailsPage>(detailData);
        // After the page opens, the home menu is enlarged, the card's local z is reset to 0, and
        // its entry and play buttons are hidden.
        HomeMenuPage.MenuBig();
        tra.localPosition = new Vector3(tra.localPosition.x, tra.localPosition.y, 0);
        btnEntry.gameObject.SetActive(false);
        btnPlay .gameObject.SetActive(false);
    }

    private void SetVideoName()
    {
        if (null == txtName)
        {
            return;
        }
        txtName.text = ItemData.name;
        desc = ItemData.desc;
        // Descriptions over 10 characters are cut to their first 9 plus "...": a 15-character text
        // becomes 9 characters and the ellipsis, while one of exactly 10 is kept whole.
        if (desc.Length >10)
        {
            desc = desc.Substring(0,9) + "...";
        }
        txtInfo.text = desc;
    }
    /// <summary>
    /// 播放视频
    /// </summary>
    protected void Play()
    {
        // Panorama ids and isFirst are kept only while the PanormaPage object is found and active;
        // otherwise they are cleared.
        GameObject pano = GameObject.Find("UIRoot/WorldRoot/PanormaPage");
        if (pano == null || !pano.activeSelf)
        {
            AppConst.panoID = null;
            AppConst.panoChildID = null;
            PanoramaPage.isFirst = false;
        }
        // Likewise threeID is cleared unless ThreeDPage is found and active.
        GameObject three = GameObject.Find("UIRoot/WorldRoot/ThreeDPage");
        if (three == null || !three.activeSelf)
        {
            AppConst.threeID = null;
        }
        DetailsPlay newPlay = new DetailsPlay();
        newPlay.Play(ItemData, CacheImage);
    }

}
