using UnityEngine;

namespace Project.Adv
{	
	public interface IAdvService
	{
		/// <summary>
		/// Callers query this before ShowAdv when choosing among several services.
		/// </summary>
		bool IsAvailable();

		// далее идёт свойства для выбора при последовательном вызове
		float GetWeight();

		// Показать рекламу
		void ShowAdv();
	}
}
