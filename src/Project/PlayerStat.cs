/*
 * Running totals of play time, score and items, serialized to JSON; Include adds another set of
 * stats and Exclude subtracts one, so a session's stats can be folded into a total or taken back
 * out.
 */
using Newtonsoft.Json;

namespace Project
{
	[JsonObject(MemberSerialization.OptIn)]
	public class PlayerStat
	{
		[JsonProperty("duration")]
		private float _duration = 0f;
		[JsonProperty("score")]
		private int _score = 0;
		[JsonProperty("items")]
		private ItemsData _items = new ItemsData();
		
		public float Duration {
			get { return _duration; }
		} 
		
		public int Score {
			get { return _score; }
		}
		
		public ItemsData Items {
			get { return _items; }
		}

		public void Reset () {
			_score = 0;
			_duration = 0f;
			_items.Clear();
		}
		
		public void Include (PlayerStat other) {
			_score = _score + other.Score;
			_duration = _duration + other.Duration;
			_items.AddOther(other.Items);
		}
		
		public void Exclude (PlayerStat other) {
			_score = _score - other.Score;
			_duration = _duration - other.Duration;
			_items.RemoveOther(other.Items);
		}
		
	}
}
