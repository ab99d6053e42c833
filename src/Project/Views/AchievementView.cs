/*
 * Shows an achievement's title and formatted description, plus its picture and completion markers
 * once it is completed. Clicking opens a detail dialog built from a prefab with an
 * AchievementDialogContext. The view refreshes on Start, and otherwise only when a caller sets
 * Achievement and then calls UpdateView.
 */
using UnityEngine;
using Project.Dialogs;

namespace Project.Views
{
	public class AchievementView : MonoBehaviour
	{
		[SerializeField]
		private GameObject title;
		[SerializeField]
		private GameObject description;
		[SerializeField]
		private GameObject picture;
		
		[SerializeField]
		private GameObject detailViewPrefab;

		[SerializeField]
		private GameObject[] completedElements;


		private Achievement _achievement;

		private void Start()
		{
			UpdateView();
		}

		public Achievement Achievement
		{
			get { return _achievement; }
			set { _achievement = value; }
		}

		public void UpdateView()
		{
			// With no achievement, both texts read N/A and the picture is cleared and disabled.
			if (_achievement == null)
			{
				UIHelper.SetText(title, "N/A");
				UIHelper.SetText(description, "N/A");
				UIHelper.SetTexture(picture, null);
				UIHelper.SetEnabled(picture, false);
			}
			else
			{
				if (_achievement != null)
				{
					UIHelper.SetText(title, _achievement.title);
					UIHelper.SetText(description, _achievement.FormatText(_achievement.description));

					// Completion is looked up in the player's progress by id, which is the
					// achievement's asset name.
					if (App.Player.Progress.AchievementIsCompleted(_achievement.id))
					{
						UIHelper.SetEnabled(picture, true);
						UIHelper.SetTexture(picture, _achievement.GetPicture());

						UIHelper.Activate(completedElements, true);
					}
					else
					{
						// An incomplete achievement keeps its texts, but its picture and completed
						// markers are hidden.
						UIHelper.SetEnabled(picture, false);
						UIHelper.Activate(completedElements, false);
					}
				}
			}
		}

		private void OnClick()
		{
			// Without a detail prefab, clicks do nothing.
			if (detailViewPrefab == null) return;
			ShowDetailView();	
		}

		private void ShowDetailView()
		{
			var context = new AchievementDialogContext(Achievement);
			// The dialog coroutine runs on this view, so Unity stops it if this object is
			// deactivated or destroyed.
			StartCoroutine(Dialog.ShowDialog(detailViewPrefab, context));
		}

		public static AchievementView GetView(GameObject target)
		{
			if (target == null) return null;
			// Searches the target and its active children, and returns the first view found or
			// null.
			return target.GetComponentInChildren<AchievementView>();
		}
	}
}
