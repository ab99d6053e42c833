/*
 * Counts bee hits, plays the funny animation on every tenth, and restarts the count at zero.
 */
using UnityEngine;

public class mm_Bee_counter : MonoBehaviour {
	public static mm_Bee_counter Instance;
	public int beeCount;

	void Awake() { Instance = this; }

	public void HitOneMoreBee()
	{
		beeCount++;
		if (beeCount == 10) {
			ZenvotoNewAnimator.Instance.PlayFunnyAnim ();
			beeCount = 0;
		}
	}
}
