using UnityEngine;

namespace Project.Behaviours
{
public class ClearNavHistoryBehaviour : MonoBehaviour {

	/// <summary>
	/// Placed in a scene so that entering it discards all back-navigation history.
	/// </summary>
	private void Start() {

		App.NavigationHistoryClear();
	}
}
}
