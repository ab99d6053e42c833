using System;

namespace Project
{
    /// <summary>
    /// Состояние бонуса, определяет выдавался ли бонус на этом устройстве.
    /// </summary>
    public class BonusState
    {
        /// <summary>
        /// Выдавался ли бонус на этом устройстве
        /// </summary>
        public bool initiated = false;
        /// <summary>
        /// Количество выданного бонуса
        /// </summary>
        public int takenAmount = 0;
        /// <summary>
        /// Дата выдачи бонуса
        /// </summary>
        public DateTime takenDate = DateTime.MinValue;

        /// <summary>
        /// Отмечаем что бонус был выдан
        /// </summary>
        /// <param name="amount"></param>
        public void Taken(int amount)
        {
            takenAmount = amount;
            takenDate = DateTime.UtcNow;
        }

        /// <summary>
        /// Получаем время, сколько времени прошло с момента выдачи бонуса
        /// </summary>
        /// <returns></returns>
        public TimeSpan GetElapsedTime()
        {
            return DateTime.UtcNow - takenDate;
        }

        /// <summary>
        /// Сбрасываем состояние бонуса
        /// </summary>
        public void Reset()
        {
            initiated = false;
            takenAmount = 0;
            takenDate = DateTime.MinValue;
        }
    }
}
