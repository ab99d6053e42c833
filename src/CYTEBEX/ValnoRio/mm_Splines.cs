/*
 * Publishes itself as a static instance and, at Start, collects the Bezier splines under its
 * transform for bees to follow.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio {
	public class mm_Splines : MonoBehaviour {
		public static mm_Splines inst;

		public BezierSpline[] splines;

		void Awake() {
			inst = this;
		}

		void Start () {
			splines = transform.GetComponentsInChildren<BezierSpline>();

		}

		void Update () {
		
		}
	}
}
