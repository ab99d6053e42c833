/*
 * Each frame shows the serialized target while Dialog.DialogMode is true and hides it otherwise,
 * calling SetActive only when the two differ.
 */
using UnityEngine;

namespace Project.Dialogs
{
	public class DialogModeTargetSwitcher:MonoBehaviour	
	{
		[SerializeField]private GameObject target;
		public DialogModeTargetSwitcher ()
		{
		}
		void Start()
		{
		}
		void Update()
		{
			if(target!=null)
			{
				UpdateTarget ();
			}
		}
		void UpdateTarget()
		{
			if(target==null)
			{
				return;
			}
			
			if(target.activeSelf!=Dialog.DialogMode)
			{
				target.SetActive(Dialog.DialogMode);		
			}
		}
	}
}
