using UnityEngine;

namespace Project.Parental
{
	/// <summary>
	/// The gate's question label and its answer buttons (each with a label).
	/// </summary>
	public class ParentalGateView : MonoBehaviour
	{
		public GameObject question;
		public GameObject[] answers;
	}
}
