/*
 * Shows a dialog prefab as a coroutine that ends once the dialog's modal result is set, and keeps
 * a count of open dialogs. ShowDialog instantiates the prefab, makes sure it has a
 * DialogController, hands over the context, then polls context.ModalResult each frame.
 * DialogController or CloseDialog sets that result and destroys the dialog. The count rises and
 * falls with DialogController's OnEnable and OnDisable, and DialogMode reports whether any dialog
 * is open.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Project.Services;
using Project.Events;
using Project.Controllers;
using Project.Views;

namespace Project.Dialogs
{
	public class Dialog
	{
		private static int _modeCounter = 0;

		public static void EnterDialogMode()
		{
			++_modeCounter;
		}

		public static void ExitDialogMode()
		{
			// An unmatched exit is ignored, so the count never drops below zero.
			if (_modeCounter > 0)
			{
				--_modeCounter;
			}
		}

		public static bool DialogMode
		{
			get { return _modeCounter > 0; }
		}

		public static IEnumerator ShowDialog(GameObject prefab, IDialogContext context = null)
		{
			if (prefab == null)
			{
				yield break;
			}

			var dialogInstance = GameObject.Instantiate(prefab);
			var dc = DialogController.GetController(dialogInstance);

			// The caller reads the result from this context. A default context is made when none
			// is given.
			if (context == null)
			{
				context = new DialogContext();
			}

			dc.SetContext(context);

			while (context.ModalResult == ModalResultEnum.None)
			{
				yield return null;
			}

			// One extra frame lets the Destroy issued on close take effect before the caller goes
			// on.
			yield return null;
		}

		public static IEnumerator ShowDialog(DialogInfo info, IDialogContext context = null, Dictionary<string, string> replaceTitle = null, Dictionary<string, string> replaceText = null)
		{
			if (info == null)
			{
				yield break;
			}

			if (info.prefab == null)
			{
				yield break;
			}

			var dialogInstance = GameObject.Instantiate(info.prefab);
			var dc = DialogController.GetController(dialogInstance);
			
			if (context == null)
			{
				context = new DialogContext();
			}
			var view = MessageDialogView.GetView(dc.content);

			if (view != null)
			{
				// Title and text keys are localized first, falling back to the key itself. Each
				// replacement then substitutes its key in turn; for example, {stars_count} becomes
				// the star count text.
				var title = LocalizationController.GetText(info.title);
				var text = LocalizationController.GetText(info.text);
				if (replaceTitle != null)
				{
					title = replaceTitle.Aggregate(title, (current, replace) => current.Replace(replace.Key, replace.Value));
				}
				if (replaceText != null)
				{
					text = replaceText.Aggregate(text, (current, replace) => current.Replace(replace.Key, replace.Value));
				}
				view.Title = title;
				view.Text = text;

				view.UpdateView();
			}

			dc.SetContext(context);

			while (context.ModalResult == ModalResultEnum.None)
			{
				yield return null;
			}

			yield return null;
		}

		public static void CloseDialog(GameObject dialogInstance, ModalResultEnum modalResult)
		{
			if (dialogInstance == null)
			{
				return;
			}
			// Parents are searched too, so any object inside a dialog can close it.
			var dialogController = dialogInstance.GetComponentInParent<DialogController>();

			if (dialogController != null)
			{
				dialogController.Close(modalResult);
			}
		}

		static string GetText()
		{
			return string.Empty;
		}
	}
}
