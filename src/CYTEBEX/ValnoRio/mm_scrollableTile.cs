/*
 * Fills one background tile. On Start and on each Shuffle call from mm_scrollableLayer, it hides
 * every backdrop element and, half the time, shows one random element at a random local x. It then
 * activates exactly one of objects, chosen either by elapsed level time or at random.
 */
using System;
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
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
            // An empty backdrop list skips the backdrop step but still leaves the objects to
            // choose from.
            if (this.backdropElements.Length != 0)
            {
                for (int i = 0; i < this.backdropElements.Length; i++)
                {
                    GameObject element = this.backdropElements[i];
                    if (element.activeSelf)
                    {
                        element.SetActive(false);
                    }
                }
                // The integer Range returns 0 or 1, so a backdrop element shows on half of the
                // shuffles.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    GameObject element = this.backdropElements[UnityEngine.Random.Range(0, this.backdropElements.Length)];
                    // Only x is randomized, within 0..1 local units; y and z keep the prefab's
                    // values.
                    element.transform.localPosition = new Vector3(UnityEngine.Random.Range(0f, 1f), element.transform.localPosition.y, element.transform.localPosition.z);

                    element.SetActive(true);
                }
            }
        }

        public void Shuffle()
        {
            int shownIndex;
            this.InstantiateBackdropElements();
            if (this.shuffleByProgress)
            {
                // Advances one object every 15 seconds since the level loaded and cycles; at 40 s
                // with 4 objects the index is 2.
                shownIndex = ((int)(Time.timeSinceLevelLoad / 15f)) % this.objects.Length;
            }
            else
            {
                shownIndex = UnityEngine.Random.Range(0, this.objects.Length);
            }
            for (int i = 0; i < this.objects.Length; i++)
            {
                // Every other object is deactivated, so exactly one stays visible.
                this.objects[i].SetActive(i == shownIndex);
            }
        }

        private void Start()
        {
            this.Shuffle();
        }
    }
}
