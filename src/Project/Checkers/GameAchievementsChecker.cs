using UnityEngine;
using System.Collections.Generic;

namespace Project.Checkers
{
    /// <summary>
    /// Компонент для проверки и получения достижений
    /// </summary>
    public class GameAchievementsChecker : MonoBehaviour, IGameplayElement 
	{
		[SerializeField]
		private Game game;
        private List<Achievement> _achievementToCheck = new List<Achievement>();
        private List<Achievement> _achievementToDelete = new List<Achievement>();

		void Start () 
		{
		
		}

		void OnEnable()
		{
			Gameplay.AddElement(this);
		}
		
		void OnDisable ()
		{
			Gameplay.RemoveElement(this);
		}

		/// <summary>
		/// Reloads the list for each game start, so achievements that were removed last run are
		/// checked again.
		/// </summary>
		public virtual void GameStart (IGameplayContext context)
		{
            _achievementToCheck.Clear();
            _achievementToCheck.AddRange(App.AchievementManager.GetAchievementsForGame(game));
        }

		/// <summary>
		/// Removals wait until after the loop, so indexes stay valid while iterating.
		/// </summary>
		public virtual void GameUpdate (IGameplayContext context)
		{
            //Перебираем список достижений для игрока
			for (int i = 0; i < _achievementToCheck.Count; i++)
			{
				Achievement achievement = _achievementToCheck[i];
                if (App.Player.Progress.AchievementIsCompleted(achievement.id))
                {
                    _achievementToDelete.Add(achievement);
                    continue;
                }
                if (achievement.actualTime == 0)
                {
                    //в типе достижения НЕ указано время, его проверят по окончании игры
                    continue;
                }
                // Timed achievements are judged once their time has passed: met means completed,
                // missed means dropped for this run. Both checks need strictly more than the
                // threshold, so exactly reaching an amount does not count.
                if (context.Time.Value > achievement.actualTime)
                {
                    //время достижения наступило проверяем готовность
                    if (achievement.item != null && context.GetItemCount(achievement.item.id) > achievement.itemAmount)
                    {
                        //нужное кол-во предметов собрано
                        CompleteAchievement(achievement);
                    }
                    else if (context.Score > achievement.scoreAmount)
                    {
                        //Нужное набранное кол-во очков набрано
                        CompleteAchievement(achievement);
                    }
                    else
                    {
                        //НЕ выполнили время , которое необходимо выполнить, так что скипаем счет, он игроку не нужен в этом достижении
                        _achievementToDelete.Add(achievement);
                    }
                }
			}
            //Удаляем завершенное достижения
            if (_achievementToDelete.Count > 0)
            {
                foreach (Achievement achievementToDelete in _achievementToDelete)
                {
                    _achievementToCheck.Remove(achievementToDelete);
                }
                _achievementToDelete.Clear();
            }
        }

		/// <summary>
		/// Only untimed achievements are judged here, against the final item count or score.
		/// </summary>
		public virtual void GameFinish (IGameplayContext context)
        {
            //необходимо проверить репорты , которые УЖЕ НЕ ссылаются на время
            for (int i = 0; i < _achievementToCheck.Count; i++)
            {
                Achievement achievement = _achievementToCheck[i];
                if (App.Player.Progress.AchievementIsCompleted(achievement.id))
                {
                    continue;
                }
                if (achievement.actualTime > 0)
                {
                    //проверка репордов с учетом времени уже проведена так что скипаем
                    continue;
                }
                //в типе достижения НЕ указано время, проверяем по итогам игры
                if (achievement.item != null && context.GetItemCount(achievement.item.id) > achievement.itemAmount)
                {
                    //нужное кол-во предметов собрано
                    CompleteAchievement(achievement);
                }
                else if (context.Score > achievement.scoreAmount)
                {
                    //Нужное набранное кол-во очков набрано
                    CompleteAchievement(achievement);
                }
            }
        }

        /// <summary>
        /// Marks the achievement complete, records it for this session and broadcasts the event.
        /// </summary>
        private void CompleteAchievement(Achievement achievement)
        {
            //Выдаем выполение
            App.Player.Progress.CompleteAchievement(achievement.id);
            //Сообщаем, что мы заработали достижение
            HappenedEvents.Global.CompletedAchievements.Add(achievement);
            Events.Notification<Events.AchievementEvent>.Notify(new Events.AchievementEvent(achievement, Events.AchievementEvent.COMPLETED));
        }
	}
}
