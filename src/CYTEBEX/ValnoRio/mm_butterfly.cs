/*
 * Holds a spawned butterfly's kind and reward. When a correct guess collects it, a time butterfly
 * extends the clock, and any other kind adds score, with a gold one also playing its bonus sound.
 * The butterfly destroys itself once x drops below -800 or y rises above 750.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_butterfly : MonoBehaviour
    {
        public enum TButterfly
        {
            ordinary,
            time,
            gold
        }
        
        public TButterfly butType;
        public int reward;
        // Use this for initialization
        void Start ()
        {
        
        }

        public void collectReward()
        {

            if (butType == TButterfly.time) {
				mm_basicGameRules.inst.applyTimeChange(reward, transform.position);
				ButterFlySounds.Instance.PlayTimeSound();
			} else
				mm_basicGameRules.inst.applyScoreChange(reward, transform.position);

			if (butType == TButterfly.gold)
			{
				ButterFlySounds.Instance.PlayGoldSound();
			}

        }
    
        // Update is called once per frame
        void Update ()
        {
            if (!Project.Gameplay.Paused)
                GetComponent<Animator>().speed = (Mathf.Abs(transform.position.x) < 300f) ? 0.5f : 1f;
            if (transform.position.x < -800 || transform.position.y > 750)
                Destroy(gameObject);

        }
    }
}
