using UnityEngine;

namespace Games.ZenvotoDumplings.Core
{
    /// <summary>
    /// Scale animation slot of dumplings and collectables; nothing asks it to change a scale yet.
    /// </summary>
    public class ScaleChange : MonoBehaviour
    {
    }
}
