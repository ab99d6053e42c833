/*
 * Marks where a squirrel appears; an optional sprite overrides the random one.
 */
namespace CYTEBEX.ValnoRio {
    using UnityEngine;

    public class mm_squirrelSpot : MonoBehaviour {
        public Sprite squirrelSprite;
    }
}
