/*
 * Binds one pooled row of the collection list to a LocalRecordModel. InitItem enables the row,
 * rewires entry and play, requests the cover from imagePath and writes the name and description.
 * Clear hides the buttons, destroys any loaded cover and restores the prefab texture. Entry opens
 * DetailsPage with a HomeToDetailsData built from the record, and play passes the record and cover
 * to DetailsPlay.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Galrinex.VrPlayer;
using Galrinex.VrPlayer.Internal;
using Galrinex.VrPlayer.Event;
using Galrinex.VrPlayer.Model;
public class CollectItem
{
    /// <summary>
    /// item的Image
    /// </summary>
    private RawImage image;
    /// <summary>
    ///Item的ImageName
    /// </summary>
    private Text txtName;
    /// <summary>
    /// Item的描述
    /// </summary>
    private Text txtInfo;
    /// <summary>
    /// 进入详情页的按钮
    /// </summary>
    private Button btnEntry;
    /// <summary>
    /// Item的Transform
    /// </summary>
    private Transform tra;
    /// <summary>
    /// 视频的信息模型
    /// </summary>
    private VideoData videoJsonData;
    /// <summary>
    /// 详情页的Model
    /// </summary>
    private HomeToDetailsData detailData;
    /// <summary>
    /// 播放按钮
    /// </summary>
    private Button btnPlay;
    /// <summary>
    /// 选择的清晰度
    /// </summary>
    private Definition selectedDefinition;
    /// <summary>
    /// 构造函数，初始化Item
    /// </summary>
    /// <param name="obj"></param>
    public CollectItem(GameObject obj)
    {
        ItemObj = obj;
        tra = obj.transform;
        image = obj.transform.FindChild("ImgChannel").GetComponent<RawImage>();
        Transform labelTitle = obj.transform.FindChild("TxtName");
        if (null != labelTitle)
        {
            txtName = labelTitle.GetComponent<Text>();
        }

        Transform label = obj.transform.FindChild("TxtInfo");
        if (label != null)
        {
            txtInfo = label.GetComponent<Text>();
        }
        btnEntry = obj.transform.FindChild("BtnEntry").GetComponent<Button>();
       GameObject btn= obj.transform.FindChild("BtnPlay").gameObject;
        if (null != btn)
        {
            btnPlay = btn.GetComponent<Button>();
        }
        // The prefab texture is kept as the baseline that Clear restores and that is never
        // destroyed.
        DefaultImage = image.texture;

    }
    public GameObject ItemObj { get; private set; }
    /// <summary>
    /// Null while cleared; the cover callback compares it by reference with the record it was
    /// started for.
    /// </summary>
    public LocalRecordModel ItemData { get; private set; }
    public Texture2D CacheImage { get; protected set; }
    protected Texture DefaultImage { get; set; }
   private  Definition SelectedDefinition
    {
        get{
            return selectedDefinition;
        }
        set{
            selectedDefinition = value;
        }
    }
    /// <summary>
    /// 初始化Item
    /// </summary>
    /// <param name="data"></param>
    public void InitItem(LocalRecordModel data)
    {
       ItemData = data;
        ItemObj.GetComponent<EventTrigger>().enabled = true;
        btnEntry.enabled = true;
        btnEntry.onClick.RemoveAllListeners();
        btnEntry.onClick.AddListener(OnClickItem);
        btnPlay.enabled = true;
        btnPlay.onClick.RemoveAllListeners();
        btnPlay.onClick.AddListener(Play);
        // A cover is requested on every bind, with imagePath passed straight to NetworkManager.
        NetworkManager.Instance.Request(ItemData.imagePath, (tex) =>
        {
            // A cover that arrives after the row was cleared or bound to another record is
            // destroyed, not shown.
            if (ItemData != data)
            {
                GameObject.DestroyImmediate(tex, true);
                return;
            }
            // A cover already applied for this record is destroyed before the new one replaces it.
            if (image.texture != DefaultImage)
            {
                GameObject.DestroyImmediate(image.texture, true);
            }
            CacheImage = tex;          
            image.texture = CacheImage;
        });
        SetVideoName();

    }
    /// <summary>
    /// 清除
    /// </summary>
    public  void Clear()
    {
        // Clearing ItemData first makes a cover still in flight discard its texture.
        ItemData = null;
        ItemObj.GetComponent<EventTrigger>().enabled = false;
        btnEntry.gameObject.SetActive(false);
        btnPlay.gameObject.SetActive(false);
         if (image.texture != DefaultImage)
        {
            GameObject.DestroyImmediate(image.texture, true);
        }
            if (txtInfo != null)
            {
                txtInfo.text = null;
            }
        txtName.text = null;
        image.texture = DefaultImage;
    }
    /// <summary>
    /// 播放视频 
    /// </summary>
    protected void Play()
    {
        // Playback gets the record itself and whatever cover CacheImage holds.
        DetailsPlay newPlay = new DetailsPlay();
        newPlay.Play(ItemData, CacheImage);
    }
    /// <summary>
    /// 点击视频进入详情页
    /// </summary>
    protected void OnClickItem() 
    {
        HomeToDetailsData detailData = new HomeToDetailsData();
        // A record carries one id, used for both videoId and vSetId.
        detailData.videoId = ItemData.id;
        LogUtil.Log("++++++++++++++data.videoId" + detailData.videoId);
        detailData.title = ItemData.videoName;
        LogUtil.Log("++++++++++++++++++data.title" + detailData.title);
        detailData.videoImg = CacheImage;
        detailData.vSetId = ItemData.id;
        detailData.imgURL=ItemData.imagePath;
        LogUtil.Log("++++++++++++++++++data.videoImg" + detailData.videoImg);
        // The record has only a description, so it fills info, director and actors alike.
        detailData.info = ItemData.description;
        LogUtil.Log("+++++++++++++++++++++++++++++data.info" + detailData.info);
        detailData.director = ItemData.description;
        LogUtil.Log("++++++++++++++++++++++++++ data.director" + detailData.director);
        detailData.actors = ItemData.description;
        LogUtil.Log("+++++++++++++++++++++++++data.actors" + detailData.actors);
        // isRecommand is set to true for every entry opened from this list.
        detailData.isRecommand = true;
        UIManager.ShowPage<DetailsPage>(detailData);
        tra.localPosition = new Vector3(tra.localPosition.x, tra.localPosition.y, 0);
    }

    private void SetVideoName()
    {
        if (null == txtName)
        {
            return;
        }
        // Returns early without a title text, leaving the description as it was.
        txtName.text = ItemData.videoName;
        txtInfo.text = ItemData.description;
    }

}
