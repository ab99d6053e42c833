/*
 * Shows the player's progress toward the next rank in a progress view, found among its children if
 * none is assigned. The view is refreshed at start and then once per second.
 */
using UnityEngine;
using Project.Views;

namespace Project.Progresses
{
	public class PlayerRankProgress : MonoBehaviour
	{
		[SerializeField]
		private ProgressView view;

		void Start () {
			if (view == null) {
				view = GetComponentInChildren<ProgressView>();
			}
			UpdateView();
			InvokeRepeating("UpdateView", 1f, 1f);
		}
		
		void UpdateView () {
			if (view != null) {
				view.SetProgress(App.Player.GetRankProgress());
			}
		}
		
	}
}
