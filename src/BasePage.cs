using UnityEngine;

namespace Galrinex.VrPlayer
{
    /// <summary>
    /// A page of the world UI. UIManager shows it and hands it its data.
    /// </summary>
    public abstract class BasePage : MonoBehaviour
    {
        public object data;
    }
}
