using UnityEngine;

namespace Galrinex.VrPlayer
{
    /// <summary>
    /// The home menu.
    /// </summary>
    public class HomeMenuPage : BasePage
    {
        /// <summary>
        /// 主菜单放大
        /// </summary>
        public static void MenuBig()
        {
            GameObject.Find("UIRoot/WorldRoot/HomeMenuPage").GetComponent<Animator>().SetTrigger("Big");
        }
    }
}
