using UnityEngine;

namespace Galrinex.VrPlayer.Internal
{
    /// <summary>
    /// Turns the view by dragging the screen, for when the gyro is off.
    /// </summary>
    public class DragScreenView : MonoBehaviour
    {
        public bool DragEnable { get; set; }

        /// <summary>
        /// 按DragEnable开启或关闭拖动
        /// </summary>
        public void Refresh()
        {
            enabled = DragEnable;
        }
    }
}
