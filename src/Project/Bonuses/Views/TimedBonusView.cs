/*
 * Refreshes a label once a second with the remaining time on the bonus's global timer, computed
 * from the cached period. While no timer exists, the label keeps its last text.
 */
using UnityEngine;
using System.Collections;
using Project.Managers;
using System;

namespace Project.Bonuses.Views
{
	public class TimedBonusView : MonoBehaviour 
	{
		[SerializeField]
		private BonusInfo bonus;
		[SerializeField]
		private GameObject timeLabel;

		private TimeSpan _bonusPeriod;

		void Start()
		{
			if(bonus != null)
			{
				_bonusPeriod = bonus.GetPeriod();
				StartCoroutine(updateTimeLabel());
			}
		}

		private IEnumerator updateTimeLabel()
		{
			while(true)
			{
				if(TimerManager.Global.HasTimer(bonus.id))
				{
					TimeSpan restTime = TimerManager.Global.GetRestTime(bonus.id, _bonusPeriod);
					// Shows whole hours, days included, so a rest time of 25 hours shows as
					// 25:00:00.
					UIHelper.SetText(timeLabel, string.Format("{0}:{1:00}:{2:00}", (int)restTime.TotalHours, restTime.Minutes, restTime.Seconds));
				}
				yield return new WaitForSeconds(1);
			}
		}
	}
}
