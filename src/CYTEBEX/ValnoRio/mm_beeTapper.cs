/*
 * Drives one bee from spawn to death. Each frame it pauses its walker and animator with the game,
 * points its eyes at a fixed spot and faces its sprite toward its travel. At the end of its spline
 * it lands at the barrel, drinks for 2 to 3 seconds, then sinks away and dies as flown. At zero
 * health, Update grants the effect's reward if the bee was in flight, then plays effects,
 * decrements aliveBees and destroys it.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio {
	public class mm_beeTapper : mm_basicTapObject {
		public GameObject additionalAsset;
		public AudioClip birthSound;
		public AudioClip deathSound;
		public GameObject[] tapPoof;
		public GameObject[] deathPoof;
		public enum beeEffects {score, time, gold, tnt};
		public int health = 1;
		public bool CountAsFunnySound = true;
		
		public GameObject eye1;
		public GameObject eye2;
		private Vector3 eye1pos;
		private Vector3 eye2pos;
		public float eye1dist;
		public float eye2dist;
		private Vector3 target = new Vector3(0, -300, 0);
		
		private float sitTimer;
		private SplineWalker walker;
		private Animator anim;
		private bool beeFlown = false;
		
		public beeEffects beeEffect;
		public int reward;
		public bool beeLanded = false;
		
		private float oldPos;
		private Vector3 initialScale;
		private Transform sprite;
		public bool AlwaysFunny = false;
		public Transform Transf;
		private  mm_BeesGameRules _rules;
		private bool isDrunk = false;

		void Start () {

			// The cast means these bees need an mm_BeesGameRules as the rules instance.
			_rules = (mm_BeesGameRules) mm_BeesGameRules.inst;
			Transf = transform;

			if (eye1) eye1pos = eye1.transform.localPosition;
			if (eye2) eye2pos = eye2.transform.localPosition;

			walker = GetComponent<SplineWalker>();
			sprite = transform.FindChild("sprite");
			anim = sprite.GetComponent<Animator>();
			initialScale = sprite.transform.localScale;
			if (birthSound) _rules.audio.PlayOneShot(birthSound);

			if (additionalAsset) {
				GameObject go = Instantiate(additionalAsset);
				mm_follower f = go.GetComponent<mm_follower>();
				if (f) f.target = transform;
			}
		}

		void Update () {
			walker.enabled = !Project.Gameplay.Paused && !beeLanded;

			if (!Project.Gameplay.Paused) {
				anim.speed = beeLanded && sitTimer > 0 ? 0 : 1;
			} else {
				anim.speed = 0;
			}
			
			if (eye1 && eye2) {
				// Only the x offset is kept; its sign follows the sprite's x scale, so the eye
				// still leans the right way when the sprite is mirrored.
				Vector3 eyex1 = (eye1.transform.parent.TransformPoint(target) - eye1pos).normalized * eye1dist;
				eyex1.z = 0;
				eyex1.y = 0;
				eyex1.x *= -sprite.localScale.x;
				eye1.transform.localPosition = eye1pos + eyex1;
				
				Vector3 eyex2 = (eye2.transform.parent.TransformPoint(target) - eye2pos).normalized * eye2dist;
				eyex2.z = 0;
				eyex2.y = 0;
				eyex2.x *= -sprite.localScale.x;
				eye2.transform.localPosition = eye2pos + eyex2;
			}


			if (health <= 0) {
				// Bees that have landed give no reward, so only bees hit in flight score.
				if (!beeLanded) {
					switch (beeEffect) {
					case beeEffects.score:
						_rules.applyScoreChange(reward, transform.position);
						break;
					case beeEffects.time:
						ZenvotoNewAnimator.Instance.PlayFunnyAnim();
						_rules.applyTimeChange(reward, transform.position);
						HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, transform.parent, transform.position, 150f).Destroy(1.5f);
						break;
					case beeEffects.gold:
						ZenvotoNewAnimator.Instance.PlayFunnyAnim();
						_rules.applyScoreChange(reward, transform.position);
						HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, transform.parent, transform.position, 150f).Destroy(1.5f);
						break;
					case beeEffects.tnt:
						ZenvotoNewAnimator.Instance.PlayFunnyAnim();
						foreach (mm_beeTapper bee in FindObjectsOfType<mm_beeTapper>())
						{
							float distance = Vector3.Distance(Transf.position, bee.Transf.position);
							// Every bee within 400 units, this one included, drops to zero health
							// and dies on its own next Update, which can set off other boom bees.
							if (distance < 400) bee.health = 0;
						}

						_rules.BoomBeeKilled();
						break;
					}
				}
				// A bee that flew off after drinking is no hit.
				if (AlwaysFunny && !beeFlown) {
					ZenvotoNewAnimator.Instance.PlayFunnyAnim();
				} else if (CountAsFunnySound && !beeFlown)
					mm_Bee_counter.Instance.HitOneMoreBee();


				if (deathPoof != null && deathPoof.Length > 0) {
					GameObject go = deathPoof[Random.Range(0, deathPoof.Length)];
					Instantiate(go, transform.position, Quaternion.identity);
				}
				if (deathSound && !beeFlown) _rules.audio.PlayOneShot(deathSound);

				_rules.aliveBees--;
				Destroy(gameObject);
                enabled = false;
            } else {
                // Progress above 0.99 counts as the spline's end; the landing branch runs once,
                // adding to the barrel and setting a 2.0 to 3.0 s sit time.
                if ((walker.progress > 0.99f)) {
					if (!beeLanded) {
						mm_barrel.inst.addBee();
						sitTimer = UnityEngine.Random.Range(20f, 30f) / 10f;
					}

					beeLanded = true;
				}
			}

			if (beeLanded) {
				if (sitTimer > 0) {
					sitTimer -= Project.Gameplay.Context.Time.DeltaTime;
					// isDrunk limits the honey sound to one request per bee.
					if (!isDrunk)
					{
						BeeSounds.Instance.PlayHoneySound();
						isDrunk = true;
					}
				} else {
					// After sitting, the bee sinks 200 units per second; below y -600 it dies as
					// flown, with no hit count and no death sound.
					transform.Translate(0, -200 * Project.Gameplay.Context.Time.DeltaTime, 0);
					ZenvotoNewAnimator.Instance.PlaySadAnim();
				}

				if (transform.position.y < -600)
				{
					if (AlwaysFunny) ZenvotoNewAnimator.Instance.PlaySadAnim();
					
					health = 0;
				    beeFlown = true;
				}
					
			}
			if (!Project.Gameplay.Paused && !beeLanded) {
				// The original scale is kept while moving left; otherwise the sprite is mirrored
				// in x.
				if (oldPos > transform.position.x) {
					sprite.localScale = initialScale;
				} else {
					sprite.localScale = new Vector3(-initialScale.x, initialScale.y, initialScale.z);
				}
				oldPos = transform.position.x;
			}
		}
		
		public override void tapAction() {
			// A tap on a landed bee kills it outright, and since it has landed, Update gives no
			// reward.
			if (beeLanded) health = 0;
			if (health <= 0 || Project.Gameplay.Paused) return;
			base.tapAction();
			anim.SetTrigger("tap");
			IdleCounter.Instance.OnTap();
			health--;
			
			// The tap poof plays only on non-lethal taps; Update spawns the death poof for the
			// lethal one.
			if (health > 0 && tapPoof != null && tapPoof.Length > 0) {
				GameObject go = tapPoof[Random.Range(0, tapPoof.Length)];
				Instantiate(go, transform.position, Quaternion.identity);
			}
		}

		private void OnDestroy()
		{
			// Clears the boom-bee slot whenever a boom bee is destroyed, including after flying
			// off.
			if (beeEffect == beeEffects.tnt) _rules.boomBeesSpawn = 0;
		}
	}
}
