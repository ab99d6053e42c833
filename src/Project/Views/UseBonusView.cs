using System;
using UnityEngine;

namespace Project.Views
{
	/// <summary>
	/// Offers an item for more time: the count of items, the offer text and a use button.
	/// </summary>
	public class UseBonusView : MonoBehaviour
	{
		[SerializeField]
		GameObject amountLabel;
		[SerializeField]
		GameObject textLabel;
		[SerializeField]
		GameObject useButton;

		public int Amount
		{
			set { UIHelper.SetText(amountLabel, "x" + value); }
		}

		public string Text
		{
			set { UIHelper.SetText(textLabel, value); }
		}

		public Action OnUseBonus { get; set; }

		void OnEnable()
		{
			UIHelper.AttachOnClick(useButton, HandleUseButtonClick);
		}

		void OnDisable()
		{
			UIHelper.DetachOnClick(useButton, HandleUseButtonClick);
		}

		void HandleUseButtonClick(GameObject sender)
		{
			if (OnUseBonus != null)
			{
				OnUseBonus();
			}
		}
	}
}
