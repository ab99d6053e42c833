/*
 * View for a message dialog: UpdateView writes Text, Title and Picture into the serialized objects
 * through UIHelper, in Start and whenever a context calls it.
 */
using UnityEngine;

namespace Project.Views
{
	public class MessageDialogView : MonoBehaviour
	{
		[SerializeField]
		GameObject titleLabel;
		
		[SerializeField]
		GameObject textLabel;
		
		[SerializeField]
		GameObject dialogPicture;
		
		
		void Start()
		{
			UpdateView ();
		}
		
		public string Text{get;set;}
		
		public string Title{get;set;}
		
		public Texture Picture{get;set;}
		
		public void UpdateView()
		{
			// A null or empty value leaves its label or picture unchanged.
			if(!string.IsNullOrEmpty(Text))
				UIHelper.SetText(textLabel,Text);
			
			if(!string.IsNullOrEmpty(Title))
				UIHelper.SetText(titleLabel,Title);
			
			if(Picture!=null)
				UIHelper.SetTexture(dialogPicture,Picture);
			
		}
		
		public static MessageDialogView GetView(GameObject target)
		{
			if(target==null)
			{
				return null;
			}
			
			// Searches the target and its children; a null target gives null.
			return target.GetComponentInChildren<MessageDialogView>();
		}
	}
}
