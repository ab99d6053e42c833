/*
 * Base for HUD widgets; Changed sends OnChanged to components on the same object and ignores
 * missing receivers.
 */
using UnityEngine;

namespace Project.HUD
{
    /// <summary>
    /// HUD отображение.
    /// </summary>
    public abstract class HUDBehaviour : MonoBehaviour
    {
        public void Changed()
        {
            SendMessage("OnChanged", SendMessageOptions.DontRequireReceiver);
        }
    }
}
