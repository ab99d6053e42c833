/*
 * Counts collected items and plays the shared funny animation once every AnimalsToHappy items,
 * then starts counting again from zero.
 */
namespace CYTEBEX.ValnoRio {
    using UnityEngine;

    public class AnimalCounter : MonoBehaviour {
        public static AnimalCounter Instance = null;
        private int currentAnimals;
        public int AnimalsToHappy = 8;

        private void Awake() {
            Instance = this;
        }

        public void OneMoreAnimal() {
            this.currentAnimals++;
            // Equality rather than >= means a count already past the target never fires; at 8 it
            // fires on the 8th, 16th and so on.
            if (this.AnimalsToHappy == this.currentAnimals) {
                ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                this.currentAnimals = 0;
            }
        }
    }
}
