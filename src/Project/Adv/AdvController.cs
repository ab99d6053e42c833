/*
 * On each scene load, consumes a pending ad request and shows an ad on every Nth request, unless
 * the player owns the configured no-ads good.
 */
using UnityEngine;
using Project.Events;
using Project.Managers;
using Project.Services;

namespace Project.Adv
{
	public class AdvController : MonoBehaviour 
	{
		private int _processedRequests;

		private void Start() 
		{
	
		}

		private void OnLevelWasLoaded(int levelId) 
		{
			var settings = AdvSettings.current;
		
			if (AdvService.Requested)
			{
				AdvService.ClearRequest();
				_processedRequests++;
			
				bool showAd = false;
				// With showEveryNthRequest = 3, the third, sixth and later multiples show ads;
				// with 1 or less, every request shows one.
				if (_processedRequests >= settings.showEveryNthRequest)
				{
					_processedRequests = 0;
					showAd = true;
				}

				if (showAd && settings.noAdvGood != null)
				{
					// Owning the no-ads good suppresses the ad, but the counter has already been
					// reset.
					showAd = !StoreService.HasItem(settings.noAdvGood.itemId);
				}
			
				if (showAd) 
				{
					ShowAd();
				}
			}		
		}

		private void ShowAd()
		{
			AdvService.ShowAdv();
		}
	}
}
