/*
 * Declares modal result values, a dialog event callback and the dialog context contract.
 */
using UnityEngine;

namespace Project.Dialogs
{
	public enum ModalResultEnum
	{
		None,
		Ok,
		Cancel,
	}

	public delegate void DialogEventDelegate(Dialog dialog);

	public interface IDialogContext
	{
		void InitDialog(GameObject content);
		ModalResultEnum ModalResult { get; set; }
	}
}
