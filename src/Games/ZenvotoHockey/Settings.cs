/*
 * Holds the hockey game's inspector-edited configuration, split into serializable groups. The
 * groups cover the round, the puck, the conveyor, UI references and object references. A Settings
 * component registers itself in Awake in the shared reference holder. Other components read the
 * groups through its getters in their Start, for example the puck speed and the base score value.
 */
using UnityEngine.UI;
using UnityEngine;
using Project;

namespace Games.ZenvotoHockey
{
    [System.Serializable]
    public class PuckSettings
    {
        [Tooltip("Скорость движения шайбы")]
        public float speed;
    }

    [System.Serializable]
    public class ConveyorSettings
    {
        [Tooltip("Панель в которой конвейер создает шайбы")]
        public Transform parent;
        [Tooltip("Позиция на которую перемещаются шайбы с конвейера")]
        public Transform target;
        /// <summary>
        /// The default below is a local position, and whatever the inspector stores replaces it.
        /// </summary>
        [Tooltip("Позиция шайб на конвейере")]
        public Vector3 puckPossition = new Vector3(0, -395, -71);
    }

    [System.Serializable]
    public class GameSettings
    {
        [Tooltip("Время игрового процесса (По умолчанию)")]
        public float time;
        /// <summary>
        /// The base value for penguin hits: the penguin awards it per hit and five times it on a
        /// third hit in a row.
        /// </summary>
        [Tooltip("Добавочные очки за забитую шайбу")]
        public int scoreValue = 0;
        [Tooltip("Добавочное время при поднятии бонуса")]
        public float bonusClockValue = 0;
        [Tooltip("Добавочные очки при поднятии бонуса")]
        public int bonusStarValue = 0;
        [Tooltip("Зкаждая 'instGoldPuckWhen' шайба - золотая шайба")]
        public int instGoldPuckWhen;
        [Tooltip("Зкаждая 'instStarBonusWhen' шайба - бонус звезда")]
        public int instStarBonusWhen;
        [Tooltip("Зкаждая 'instClockBonusWhen' шайба - бонус часы")]
        public int instClockBonusWhen;
    }

    [System.Serializable]
    public class UIObjects
    {
        [Tooltip("Текст таймера")]
        public Text timerText;
        [Tooltip("Текст таймера по середине")]
        public Text screenTimerText;
        [Tooltip("Текст очков")]
        public Text scoreText;
        [Tooltip("ТПанель паузы")]
        public GameObject pausePanel;
        [Tooltip("Панель конца игры")]
        public GameObject endGamePanel;
        [Tooltip("Панель обучалки")]
        public GameObject tutorialsPanel;
        [Tooltip("Интерфейс")]
        public GameObject canvasInterface;
}

    [System.Serializable]
    public class ObjectsGame
    {
        [Tooltip("Обычная шайба")]
        public Transform puck;
        [Tooltip("Золотая шайба")]
        public Transform goldPuck;
        [Tooltip("Снежок")]
        public Transform snowBall;
        [Tooltip("Бонус звезда")]
        public Transform starBonus;
        [Tooltip("Бонус часы")]
        public Transform clockBonus;
    }

    /// <summary>
    /// The getters return the serialized group instances themselves, so a change made through one
    /// is seen by every other reader.
    /// </summary>
    public class Settings : MonoBehaviour
    {
        [Tooltip("Настройки игрового процесса")]
        public GameSettings gameSettings;
        [Tooltip("Настройки шайбы")]
        public PuckSettings puckSettings;
        [Tooltip("Настройки конвейера")]
        public ConveyorSettings conveyorSettings;
        [Tooltip("UI объекты")]
        public UIObjects uiObjects;
        [Tooltip("Объекты игрового процесса")]
        public ObjectsGame objectsGame;

        private void Awake()
        {
            // Set in Awake so PuckController and PenguinController can read it in their Start.
            ObjectRiferences.settings = this;
        }

        public PuckSettings GetPuckSettings()
        {
            return puckSettings;
        }

        public GameSettings GetGameSettings()
        {
            return gameSettings;
        }

        public UIObjects GetUiObjects()
        {
            return uiObjects;
        }

        public ObjectsGame GetObjectGame()
        {
            return objectsGame;
        }

        public ConveyorSettings GetConveyorSettings()
        {
            return conveyorSettings;
        }
    }
}
