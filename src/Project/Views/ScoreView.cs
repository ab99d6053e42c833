/*
 * Displays a score that counts up smoothly to each new target and drops at once when the target
 * falls. SetScore only records the target and the start value. Update lerps the shown number
 * toward the target over changeSpeed seconds and writes it through UpdateLabel, which skips
 * unchanged values.
 */
using UnityEngine;
using Project.Events;

namespace Project.Views
{
    public class ScoreView : MonoBehaviour
    {
        [SerializeField]
        private string format = "000";
        [Tooltip("Время изменения значения в секундах")]
        [SerializeField]
        private float changeSpeed = 1f;

        [SerializeField]
        private AudioClip changingSound;

        [SerializeField]
        private AudioClip changedSound;

        private UILabel _label;
        private int _score;
        private int _prevScore;
        private float _changingTime;
        /// <summary>
        /// Starts at -1 so the first UpdateLabel always writes, even for a score of 0.
        /// </summary>
        private int _displayedScore = -1;

        private void Start()
        {
            _label = GetComponentInChildren<UILabel>();
            UpdateLabel(_score);
        }

        private void Update()
        {
            if (_label == null)
            {
                return;
            }

            if (_score == _displayedScore)
            {
                return;
            }

            if (_score < _displayedScore)
            {
                // Decreases skip the animation and show the new value at once.
                UpdateLabel(_score);
                return;
            }

            if (_score > _displayedScore)
            {
                _changingTime += Time.deltaTime;
                // Lerp clamps its factor to 1, so the count ends exactly on the target. Example:
                // from 100 to 200 with changeSpeed 1, the label shows 150 after 0.5 s.
                UpdateLabel(Mathf.RoundToInt(Mathf.Lerp(_prevScore, _score, _changingTime / changeSpeed)));
                return;
            }
        }

        /// <summary>
        /// Sets the score.
        /// </summary>
        /// <param name="value">Value.</param>
        public void SetScore(int value)
        {
            // The same score again leaves a running count-up alone. A new target mid-animation
            // restarts from the previous target, not from the value on screen.
            if (value == _score)
            {
                return;
            }
            _prevScore = _score;
            _score = value;
            _changingTime = 0f;
        }

        private void UpdateLabel(int value)
        {
            if (_label == null)
            {
                return;
            }

            if (_displayedScore == value)
            {
                return;
            }

            _label.text = value.ToString(format);
            _displayedScore = value;
        }
    }
}
