using System;
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    /// <summary>
    /// A single background tile that shows one of its objects and, at random, one backdrop element.
    /// </summary>
    public class mm_scrollableTile : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] backdropElements;
        [SerializeField]
        private GameObject[] objects;
        [SerializeField]
        private bool shuffleByProgress;

        private void Awake()
        {
        }

        private void InstantiateBackdropElements()
        {
            if (this.backdropElements.Length != 0)
            {
                GameObject[] backdropElements = this.backdropElements;
                for (int i = 0; i < backdropElements.Length; i++)
                {
                    GameObject eEl = backdropElements[i];
                    if (eEl.activeSelf)
                    {
                        eEl.SetActive(false);
                    }
                }
                // There is a 50% chance of showing one backdrop element, placed at a random local
                // x between 0 and 1.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    GameObject obj2 = this.backdropElements[UnityEngine.Random.Range(0, this.backdropElements.Length)];
                    obj2.transform.localPosition = new Vector3(UnityEngine.Random.Range(0f, 1f), obj2.transform.localPosition.y, obj2.transform.localPosition.z);

                    obj2.SetActive(true);
                }
            }
        }

        public void Shuffle()
        {
            int num = 0;
            this.InstantiateBackdropElements();
            if (this.shuffleByProgress)
            {
                // By progress, the visible object changes every 15 seconds since the level loaded
                // and cycles through the list.
                num = ((int)(Time.timeSinceLevelLoad / 15f)) % this.objects.Length;
            }
            else
            {
                num = UnityEngine.Random.Range(0, this.objects.Length);
            }
            // Exactly one object stays active; the objects array must not be empty, or the modulo
            // or random range fails.
            for (int i = 0; i < this.objects.Length; i++)
            {
                this.objects[i].SetActive(i == num);
            }
        }

        private void Start()
        {
            this.Shuffle();
        }
    }
}
