using UnityEngine;

namespace CYTEBEX.ValnoRio {
	/// <summary>
	/// Picks an index at random, each with its weight; a cap on the roll leaves out the last ones.
	/// </summary>
	public class mm_ran : MonoBehaviour {
		public int[] weights;

		public int totalValue {
			get {
				int total = 0;
				foreach (int weight in weights) total += weight;
				return total;
			}
		}

		/// <summary>
		/// Rolls below max (all the weights when max is negative) and returns the index the roll
		/// falls on.
		/// </summary>
		public int getRandomRange(int max) {
			int roll = Random.Range(0, max < 0 ? totalValue : max);
			for (int i = 0; i < weights.Length; i++) {
				roll -= weights[i];
				if (roll < 0) return i;
			}
			return weights.Length - 1;
		}
	}
}
