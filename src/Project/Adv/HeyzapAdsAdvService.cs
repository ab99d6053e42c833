/*
 * Adapts the Heyzap interstitial SDK to IAdvService. It registers with AdvService while enabled,
 * and on Start it starts the SDK if the network isn't initialized yet and a key is set.
 */
using Heyzap;
using UnityEngine;

namespace Project.Adv
{
	public class HeyzapAdsAdvService : MonoBehaviour, IAdvService
	{
		[Header("Heyzap Options")]
		public string heyzapSdkKey = "YOUR_HEYZAP_SDK_KEY";
	
		#region IAdvService implementation

		bool IAdvService.IsAvailable ()
		{
			return HZInterstitialAd.IsAvailable();
		}

		float IAdvService.GetWeight ()
		{
			// A fixed weight of 7, used by AdvService.GetServiceToShow in its weighted pick.
			return 7f;
		}

		void IAdvService.ShowAdv ()
		{
			// Does nothing when no interstitial is available at the moment of the call.
			if (HZInterstitialAd.IsAvailable())
			{
				Debug.Log("UnityAds show");
				HZInterstitialAd.Show();
			}
		}
	
		#endregion
	
		private void Start ()
		{
			if (!HeyzapAds.IsNetworkInitialized(HeyzapAds.Network.HEYZAP) && !string.IsNullOrEmpty(heyzapSdkKey))
			{
				HeyzapAds.Start(heyzapSdkKey, HeyzapAds.FLAG_NO_OPTIONS);
			}
		}
	
		private void OnEnable()
		{
			AdvService.AddService(this);
		}
	
		private void OnDisable()
		{
			AdvService.RemoveService(this);
		}
	}
}
