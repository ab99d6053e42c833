/*
 * Provides ad frequency settings as a lazily loaded, shared settings asset.
 */
using UnityEngine;

namespace Project.Adv
{
	public class AdvSettings : ScriptableObject 
	{
		private static AdvSettings _current = null;
	
		public static AdvSettings current
		{
			get
			{
				// Loads the AdvSettings asset from Resources on first use. If it is absent, a
				// default instance is created, with showEveryNthRequest = 1 and no no-ads good, so
				// current never returns null.
				if (_current == null) _current = Resources.Load<AdvSettings>("AdvSettings");
				if (_current == null) _current = ScriptableObject.CreateInstance<AdvSettings>();
				return _current;
			}
		}
	
		[Header("Common")]
		[Tooltip("Товар, наличие которого отключает рекламу")]
		public Good noAdvGood;
		[Tooltip("Указывает сколько запросов пропустить перед тем, как показать рекламу")]
		public int showEveryNthRequest = 1;
	}
}
