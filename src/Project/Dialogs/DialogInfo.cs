/*
 * An asset holding a dialog's title and text keys and its prefab. Dialog.ShowDialog localizes the
 * keys through LocalizationController.GetText.
 */
using UnityEngine;
using Project.Services;

namespace Project.Dialogs
{
	public class DialogInfo : ScriptableObject
	{
		[Tooltip("Заголовок")]
		public string title;
		
		[Tooltip("Текст")]
		[Multiline(3)]
		public string text;

		[Tooltip("Префаб")]
		public GameObject prefab;
	}
}
