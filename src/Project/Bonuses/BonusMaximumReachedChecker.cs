/*
 * Polls the bonus's MaximumReached flag each frame and shows the configured dialog with a
 * BonusDialogContext when the flag is set.
 */
using UnityEngine;
using System.Collections;
using Project.Bonuses;
using Project.Dialogs;

namespace Project.Bonuses
{
	public class BonusMaximumReachedChecker : MonoBehaviour 
	{
		[SerializeField]
		[Tooltip("Бонус")]
		private BonusInfo bonus;
		[SerializeField]
		private DialogInfo dialog;

		private bool _showing;

		void Start()
		{
		}

		void Update()
		{
			if(bonus == null)
			{
				return;
			}
			if(!_showing && bonus.MaximumReached)
			{
				StartCoroutine(ShowDialog());
			}
		}

		private IEnumerator ShowDialog()
		{
			// The flag is cleared before the dialog opens, and _showing blocks new dialogs until
			// this one finishes, so each raise of the flag shows one dialog.
			_showing = true;
			bonus.MaximumReached = false;
			yield return StartCoroutine(Dialog.ShowDialog(dialog, new BonusDialogContext(bonus)));
			_showing = false;
		}
	}
}
