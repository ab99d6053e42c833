/*
 * Runs one dialog instance. On Start it resets the context's result to None, calls InitDialog with
 * the content object and scales the content from half size to full over OPEN_TIME. Update and
 * Close destroy the dialog once a result is set, which ends the ShowDialog coroutine watching the
 * same context.
 */
using UnityEngine;
using Project.Services;
using Project.Analytics;

namespace Project.Dialogs
{
	public class DialogController : MonoBehaviour
	{
		private const float OPEN_TIME = 0.3f;
		private const float CLOSE_TIME = 0.2f;
		
		public GameObject content;

		IDialogContext _context = new DialogContext();

		void Awake()
		{
		}

		void Start()
		{
			if (content == null)
			{
				content = new GameObject("Content");
				content.transform.parent = transform;
			}

			// Start runs after the SetContext call made right after the dialog is created, so this
			// clears any result already on the context passed in.
			_context.ModalResult = ModalResultEnum.None;
			_context.InitDialog(content);
			
			content.transform.localScale = Vector3.one * 0.5f;
			LeanTween.scale(content, Vector3.one, OPEN_TIME).setEase(LeanTweenType.easeSpring);
		}

		void Update()
		{
			if (_context != null && _context.ModalResult != ModalResultEnum.None)
			{
				internalClose();
			}
		}

		void OnEnable()
		{
			Dialog.EnterDialogMode();
		}

		void OnDisable()
		{
			Dialog.ExitDialogMode();
		}

		public void SetContext(IDialogContext context)
		{
			// A null context is ignored, so the current one is kept.
			if (context == null)
			{
				return;
			}

			_context = context;
		}

		public void Close(ModalResultEnum result)
		{
			_context.ModalResult = result;
			internalClose();
		}
		
		void internalClose()
		{
			_context = null;
			Destroy(gameObject);
		}

		public static DialogController GetController(GameObject obj)
		{
			if (obj == null)
			{
				return null;
			}

			var controller = obj.GetComponent<DialogController>();
			if (controller == null)
			{
				// Objects without a controller get one added, so this never returns null for a
				// non-null object.
				controller = obj.AddComponent<DialogController>();
			}
			return controller;
		}
	}
}
