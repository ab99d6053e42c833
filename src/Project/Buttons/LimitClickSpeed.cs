using UnityEngine;

namespace Project.Buttons
{
	//Компонент ограничивающий скорость нажатий на кнопку
	public class LimitClickSpeed : MonoBehaviour 
	{
		//Настройки задержки
		[Header("Delay Options")]
		[SerializeField]
		private float clicksPerSeconds = 1f;

		private float _nextClickTime;
		private float _delayBeforeNextClick;
		private Collider _col;

		void Start()
		{
			if(clicksPerSeconds <= 0)
			{
				//устанавливаем разумное значение
				clicksPerSeconds = 1f;
			}
			// A rate of 2 clicks per second gives a delay of 0.5 seconds.
			_delayBeforeNextClick = 1f / clicksPerSeconds;
			_col = collider;
		}

		/// <summary>
		/// Disabling the collider makes clicks during the delay not reach the button.
		/// </summary>
		void Update()
		{
			//если время нажатия еще не наступило, то выключаем обработку нажатия
			_col.enabled = _nextClickTime < Time.realtimeSinceStartup;
		}

		void OnClick()
		{
			//откладываем следующее нажатие
			_nextClickTime = Time.realtimeSinceStartup + _delayBeforeNextClick;
		}
	}
}
