/*
 * Decides which games are open. A game opens if it is already open, needs no stars, or the player
 * owns the unlimited or all-levels good. It also opens if the player's earned stars plus the store
 * balance of the stars good meet its requirement. Check runs at Start, on progress updates or
 * synchronizations, and on balance changes of any of the three goods.
 */
using Project.Managers;
using Project.Events;
using Project.Services;
using UnityEngine;

namespace Project.Checkers
{
    public class GameOpenChecker : MonoBehaviour, IEventListener<PlayerEvent>, IEventListener<GoodEvent>
    {
        [Header("Required goods")]
        [SerializeField]
        public Good unlimitedGood;
        [SerializeField]
        public Good allLevelsGood;
        [SerializeField]
        public Good starsGood;

        #region IEventListener<PlayerEvent> implementation

        void IEventListener<PlayerEvent>.HandleEvent(PlayerEvent e)
        {
            if (e.Special == PlayerEvent.PROGRESS_UPDATED || e.Special == PlayerEvent.PROGRESS_SYNCHRONIZED)
            {
                Check();
            }
        }
        #endregion

        #region IEventListener<GoodEvent> implementation

        void IEventListener<GoodEvent>.HandleEvent(GoodEvent e)
        {
            if (e.Special == GoodEvent.BALANCE_CHANGED)
            {
                // An unassigned good is skipped, so it never matches an event.
                if ((starsGood != null && starsGood.itemId == e.ItemId) ||
                    (allLevelsGood != null && allLevelsGood.itemId == e.ItemId) ||
                    (unlimitedGood != null && unlimitedGood.itemId == e.ItemId))
                {
                    Check();
                }
            }
        }

        #endregion

        void Start()
        {
            Check();
        }

        void OnEnable()
        {
            Notification<PlayerEvent>.AddListener(this);
            Notification<GoodEvent>.AddListener(this);

        }

        void OnDisable()
        {
            Notification<PlayerEvent>.RemoveListener(this);
            Notification<GoodEvent>.RemoveListener(this);
        }

        public void Check()
        {
            //проверяем есть ли товары палностью открывающие меню
            bool opened = false;
            if (unlimitedGood != null)
            {
                //проверяем наличие неограниченного предмета
                opened = StoreService.HasItem(unlimitedGood.itemId);
            }
            // The all-levels good is checked only when the unlimited good has not already opened
            // everything.
            if (!opened && allLevelsGood != null)
            {
                //проверяем наличие предмета открывающего все уровни
                opened = StoreService.HasItem(allLevelsGood.itemId);
            }
            //получаем количество собранных звезд + количество звезд в магазине
            int stars = App.Player.Progress.Stars;
            // Example: 5 earned stars plus a store balance of 3 gives 8, enough for a game that
            // requires 8.
            if (starsGood != null)
            {
                stars += StoreService.GetBalance(starsGood.itemId);
            }
            // Every game is checked with the same flag and star total, so one purchase can open
            // several games in one pass. Each of those games raises its own event, and the last
            // one processed ends up as LastOpenedGame.
            Game[] games = App.GameManager.GetAllGames();
            foreach (Game game in games)
            {
                CheckGame(game, opened, stars);
            }
        }

        private void CheckGame(Game game, bool allOpened, int stars)
        {
            GameResult result = App.Player.Progress.GetGameResult(game.id);
            // This method never closes a game: an already opened result returns early.
            if (result.opened)
            {
                //ничего не меняем, игра была открыта
                return;
            }
            //проверяем может быть игра открывается без требований
            bool opened = App.GameManager.GetRequiredStars(game) == 0 || allOpened;
            // A game opened without stars or by an unlocking good is marked open silently; only a
            // star unlock raises BECAME_AVAILABLE and sets LastOpenedGame.
            if (opened)
            {
                result.opened = opened;
            }
            else
            {
                //проверяем набранное количество звезд
                opened = App.GameManager.GetRequiredStars(game) <= stars;
                if (opened)
                {
                    //обновляем статус игры
                    result.opened = opened;
                    //генерируем событие - игра стала доступной
                    Notification<GameEvent>.Notify(new GameEvent(game, GameEvent.BECAME_AVAILABLE));
                    //устанавливаем игру как последнюю доступную это для перехода суда
                    HappenedEvents.Global.LastOpenedGame = game;
                }
            }
        }
    }
}
