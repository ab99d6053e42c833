/*
 * Shows the gameplay timer as minutes and seconds, and flashes the label when the time jumps up or
 * falls into the low range. Each frame of play passes the context's timer value to UpdateLabel.
 * UpdateLabel compares it with the previous frame's value and may start the accent coroutine. A
 * shared flag lets only one accent run at a time.
 */
using UnityEngine;
using System.Collections;

namespace Project.HUD
{
    /// <summary>
    /// Отображение времени в игре.
    /// Связывает время и таблицу на экране.
    /// </summary>
    public class GameTimeHUD : HUDBehaviour
    {
        /// <summary>
        /// Upper bound, in seconds, of the low-time range; values in (0, overValue] flash red.
        /// </summary>
        [SerializeField]
        private float overValue = 5f;

        private UILabel _timeLabel;
        private float _prevValue;
        private bool _accenting;

        private void Start()
        {
            _timeLabel = GetComponentInChildren<UILabel>();
            UpdateLabel(0);
        }

        private void UpdateLabel(float timeValue)
        {
            // A rise counts as added time only after a positive value, so the first frame after 0
            // does not flash green.
            if (_prevValue > 0 && timeValue > _prevValue)
            {
                accentIncrease();
            }

            var timerIsLow = timeValue > 0f && timeValue <= overValue;

            if (timerIsLow)
            {
                accentTimeIsLow();
            }

            if (_timeLabel != null)
            {
                // Example: 125.7 floors to 125, giving 2 min and 5 s, shown as "  2:05".
                var min = Mathf.FloorToInt(timeValue) / 60;
                var sec = Mathf.FloorToInt(timeValue) % 60;

                _timeLabel.text = string.Format("  {0:0}:{1:00}", min, sec);
            }

            _prevValue = timeValue;
        }

        private void Update()
        {
            if (!Gameplay.IsPlaying)
            {
                return;
            }

            UpdateLabel(Gameplay.Context.Time.TimerValue);
        }

        private void accentIncrease()
        {
            if (_timeLabel == null)
            {
                return;
            }

            if (_accenting)
            {
                return;
            }

            StartCoroutine(accent(Color.green, 1f));
        }

        private void accentTimeIsLow()
        {
            if (_timeLabel == null)
            {
                return;
            }

            if (_accenting)
            {
                return;
            }

            StartCoroutine(accent(Color.red, 0.5f));
        }

        private IEnumerator accent(Color color, float accentTime)
        {
            _accenting = true;

            var oldColor = _timeLabel.color;

            _timeLabel.transform.localScale = Vector3.one * 1.3f;
            _timeLabel.color = color;

            LeanTween.scale(_timeLabel.gameObject, Vector3.one, 1f);

            yield return new WaitForSeconds(accentTime);

            _timeLabel.color = oldColor;

            // Pads a short flash so each accent, cooldown included, lasts 1 s; red low-time
            // accents therefore pulse at most once a second.
            if (accentTime < 1f)
            {
                yield return new WaitForSeconds(1f - accentTime);
            }

            _accenting = false;
        }
    }
}
