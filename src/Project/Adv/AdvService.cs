/*
 * Keeps a static list of ad providers and a pending-request flag. Buttons set the flag,
 * AdvController clears it on scene load and may call ShowAdv, and providers add and remove
 * themselves as they are enabled and disabled. ShowAdv uses the first registered provider, while
 * GetServiceToShow chooses among the available providers by weight.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Adv
{
	public class AdvService
	{
		private static bool _requested = false;
		private static List<IAdvService> _services = new List<IAdvService>();
		private static int _lastUsedIndex = -1;
	
		public static void Request()
		{
			_requested = true;
			Debug.Log("Adv requested");
		}

		public static void ClearRequest()
		{
			_requested = false;
			Debug.Log ("Adv request clear");
		}

		public static bool Requested
		{
			get { return _requested; }
		}

		public static void AddService(IAdvService service)
		{
			// The Contains check keeps each provider in the list once, even if it registers again.
			if (!_services.Contains(service))
			{
				_services.Add(service);
		
			}
		}

		public static void RemoveService(IAdvService service)
		{
			_services.Remove(service);
		}

		public static void ShowAdv()
		{
			if (_services.Count == 0) return;
		
			IAdvService service = _services[0];

			if (service != null)
			{		
				service.ShowAdv();
			}
		}

		public static IAdvService GetServiceToShow()
		{
			// Returns null when no provider is registered or when none reports itself available.
			if (_services.Count == 0) return null;

			float maxWeight = 0;

			List<IAdvService> onlyReadyServices = new List<IAdvService>();
			List<IAdvService> weightedServices = new List<IAdvService>();

			foreach (var service in _services)
			{
				// Available providers join the weighted pool until the summed weight reaches 10.
				// Later available providers go to a second pool, which is picked from uniformly
				// and takes precedence whenever it is non-empty.
				if (maxWeight < 10)
				{
					if (service.IsAvailable()) //если она доступна
					{			
						maxWeight += service.GetWeight(); //увеличиваем шанс на вывод (вес)
						weightedServices.Add(service); //и добавляем в выводилку
					}
				}
				else if (service.IsAvailable()) onlyReadyServices.Add(service);
			}

			//Если в списке выводимых есть сервисы, то выводим один из них
			if (onlyReadyServices.Count > 0)
			{
				// Random.Range with int arguments excludes the upper bound, so every index is
				// valid.
				var chosen = onlyReadyServices[Random.Range(0, onlyReadyServices.Count)];
				Debug.Log("AD SERVICE " + chosen.GetType().FullName);
				return chosen;
			}

			//Выводимый по весу ряд
			if (weightedServices.Count > 0)
			{
				//Из диапозона выводимого ряда рандомно выбираем одного
				float roll = Random.Range(0f, maxWeight);
				// The roll is matched against running weight totals. With two providers of weight
				// 7, maxWeight is 14: a roll of 5 falls under 7 and picks the first, and a roll of
				// 9 picks the second.
				float includeMax = 0;

				//Ищем выводимого по его весу
				foreach (var currService in weightedServices)
				{
					includeMax += currService.GetWeight(); //накапливаем границу выпадания в массиве
					Debug.Log("AD SERVICE Полный вывод:" + currService.GetType().FullName + "   Значение: " + roll + "  Граница: " + includeMax);
					if (roll <= includeMax)
					{
						Debug.Log("AD SERVICE " + currService.GetType().FullName + "   Значение: " + roll + "  Граница: " + includeMax);
						return currService;//Выводим его
					}
				}
			}
		
			return null;
		}
	}
}
