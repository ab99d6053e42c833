/*
 * Dialog contexts hold the modal result a dialog ends with and fill the dialog's content in
 * InitDialog, which does nothing in the base class. MessageDialogContext finds a MessageDialogView
 * from the content, passes its Text and Title through LocalizationController.GetText, sets the
 * picture and refreshes the view.
 */
using UnityEngine;

namespace Project.Dialogs
{
	public class DialogContext : IDialogContext
	{
		private ModalResultEnum _modalResult;
		public virtual void InitDialog(GameObject content)
		{
			
		}
		
		public ModalResultEnum ModalResult
		{  get { return _modalResult; }
			set { _modalResult = value; }
		}
		
	}

	public class MessageDialogContext : DialogContext
	{
		public MessageDialogContext(string text)
		{
			Text=text;
		}
		
		public string Text {get;set;}
		public string Title {get;set;}
		public Texture Picture {get;set;}
		
		public override void InitDialog (GameObject content)
		{
			base.InitDialog (content);
			var view=Project.Views.MessageDialogView.GetView(content);
			if(view!=null)
			{
				view.Text=Project.Controllers.LocalizationController.GetText(Text);
				view.Title=Project.Controllers.LocalizationController.GetText(Title);
				view.Picture=Picture;
				view.UpdateView();
			}
		}
	}
}
