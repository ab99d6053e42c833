using UnityEngine;
using Project.Services;

namespace Project.Controllers
{
	/// <summary>
	/// The daily-bonus screen: names the five days, and the take button gives the good of the day
	/// the player can take today, marks the bonus taken and moves on.
	/// </summary>
	public class DailyBonusController : MonoBehaviour
	{
		[SerializeField]
		Views.DailyBonusItemView[] days;

		[SerializeField]
		GameObject takeButton;

		[SerializeField]
		NavigationInfo nextNavigation;

		void Start()
		{
			for (int i = 0; i < days.Length; i++)
			{
				days[i].SetDayName(string.Format(LocalizationController.GetText("DAY"), i + 1));
			}
			UIHelper.AttachOnClick(takeButton, HandleTakeButton);
		}

		void HandleTakeButton(GameObject sender)
		{
			UIHelper.DetachOnClick(takeButton, HandleTakeButton);
			var settings = DailyBonusSettings.current;
			var goods = new[] { settings.day1Item, settings.day2Item, settings.day3Item, settings.day4Item, settings.day5Item };
			for (int day = 1; day <= goods.Length; day++)
			{
				if (DailyBonus.Current.CanTakeToday(day, goods.Length))
				{
					StoreService.GiveItem(goods[day - 1].itemId, 1);
					DailyBonus.Current.Taken();
					break;
				}
			}
			App.Navigate(nextNavigation);
		}
	}
}
