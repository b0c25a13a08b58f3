/*
 * Shows a world-UI page. It finds the object under UIRoot/WorldRoot named after the page class,
 * creating that object with the component when absent, then activates the page and sets its data.
 */
using UnityEngine;
using Galrinex.VrPlayer.Internal;

namespace Galrinex.VrPlayer
{
    public static class UIManager
    {
        /// <summary>
        /// 显示页面：UIRoot/WorldRoot下以页面类名命名的对象，没有时创建
        /// </summary>
        public static void ShowPage<T>(object data) where T : BasePage, new()
        {
            Transform worldRoot = UIRoot.Instance.transform.FindChild("WorldRoot");
            // FindChild matches inactive children too, so a hidden page is reused rather than
            // created again.
            Transform pageTra = worldRoot.FindChild(typeof(T).Name);
            T page;
            if (null == pageTra)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                obj.transform.parent = worldRoot;
                page = obj.AddComponent<T>();
            }
            else
            {
                page = pageTra.GetComponent<T>();
            }
            page.gameObject.SetActive(true);
            page.data = data;
        }
    }
}
