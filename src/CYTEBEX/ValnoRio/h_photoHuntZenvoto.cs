using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    /// <summary>
    /// The mascot's bubble with the picture of the squirrel that has come out; it goes with the
    /// squirrel.
    /// </summary>
    public class h_photoHuntZenvoto : MonoBehaviour
    {
        private static h_photoHuntZenvoto _instance;

        [SerializeField]
        private GameObject picture;

        void Awake()
        {
            _instance = this;
            picture.SetActive(false);
        }

        public static void ShowPicture()
        {
            if (_instance)
                _instance.picture.SetActive(true);
        }

        public static void HidePicture()
        {
            if (_instance)
                _instance.picture.SetActive(false);
        }
    }
}
