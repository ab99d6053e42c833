using System.Collections;
using UnityEngine;
using Project.Dialogs;

namespace Project.Controllers
{
	/// <summary>
	/// The results screen's reader of what happened in the round: the next-game button shows only
	/// when the round opened a game, and each completed achievement is shown in the achievement
	/// dialog, one after the other.
	/// </summary>
	public class HappenedEventsController : MonoBehaviour
	{
		[SerializeField]
		GameObject achievementDialog;

		[SerializeField]
		GameObject nextGameButton;

		IEnumerator Start()
		{
			var events = HappenedEvents.Global;
			UIHelper.Activate(nextGameButton, events.LastOpenedGame != null);
			foreach (var achievement in events.CompletedAchievements.ToArray())
			{
				yield return StartCoroutine(Dialog.ShowDialog(achievementDialog, new AchievementDialogContext(achievement)));
			}
		}
	}
}
