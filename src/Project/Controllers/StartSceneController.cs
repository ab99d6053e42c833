/*
 * The start button leads to the daily bonus screen or to the next screen.
 */
using UnityEngine;

namespace Project.Controllers
{
	public class StartSceneController : MonoBehaviour
	{
		[SerializeField]
		GameObject startButton;

		[SerializeField]
		NavigationInfo dailyBonusNavigation;

		[SerializeField]
		NavigationInfo nextNavigation;

		void Start()
		{
			UIHelper.AttachOnClick(startButton, HandleStartButton);
		}

		void OnEnable()
		{

		}

		void OnDisable()
		{

		}

		void HandleStartButton(GameObject obj)
		{
			// The handler detaches itself on the first click, so repeated clicks cannot navigate
			// twice.
			UIHelper.DetachOnClick(startButton, HandleStartButton);
			GoNext();
		}

		void GoNext()
		{
			// The daily bonus screen is chosen only when its navigation is set and active and
			// today's bonus, by UTC date, is not taken yet.
			if (dailyBonusNavigation != null && dailyBonusNavigation.active && !DailyBonus.Current.IsTakenToday())
			{
				App.Navigate(dailyBonusNavigation);
			}
			else
			{
				App.Navigate(nextNavigation);
			}
		}


	}
}
