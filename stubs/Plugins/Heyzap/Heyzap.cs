// Stand-in for the Heyzap ads SDK: an interstitial is available once the SDK has started, and showing it
// prints that it was shown (no ad network is reached).
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap {

	public class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		public const int FLAG_DISABLE_AUTOMATIC_FETCHING = 1 << 0;

		public static class Network {
			public const string HEYZAP = "heyzap";
		}

		static readonly HashSet<string> _started = new HashSet<string>();

		public static void Start( string publisherId, int options ) {
			_started.Add(Network.HEYZAP);
			Debug.Log("[Heyzap] started (" + publisherId + ")");
		}
		public static bool IsNetworkInitialized( string network ) { return _started.Contains(network); }
		internal static bool Started { get { return _started.Contains(Network.HEYZAP); } }
		/// <summary> Forgets the start (a new session). </summary>
		public static void Reset() { _started.Clear(); HZInterstitialAd.ShownCount = 0; }
	}

	public class HZInterstitialAd {
		public static int ShownCount { get; internal set; }
		public static bool IsAvailable() { return HeyzapAds.Started; }
		public static void Fetch() { }
		public static void Show() {
			if( !IsAvailable() ) return;
			ShownCount++;
			Debug.Log("[Heyzap] interstitial ad shown");
		}
	}
}
