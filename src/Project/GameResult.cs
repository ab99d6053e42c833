/*
 * Holds one game's saved result and moves it to and from JSON with Json.NET. Opt-in serialization
 * writes only the members marked JsonProperty, so CollectedItems never reaches the JSON.
 */
using System;
using Newtonsoft.Json;
using Project;

namespace Project
{
	[JsonObject(MemberSerialization.OptIn)]
	[Serializable]
	public class GameResult
	{
		ItemsData _collectedItems=new ItemsData();
		public ItemsData CollectedItems{get{return _collectedItems;} }
			
		[JsonProperty("score")]		
		public int score=0;
		
		[JsonProperty("stars")]		
		public int stars=0;
		
		[JsonProperty("duration")]
		public float duration=0;
		
		[JsonProperty("realDuration")]
		public float realDuration=0;
		
		[JsonProperty("completion")]
		public float completion=0;
		
		[JsonProperty("opened")]
		public bool opened=false;
		
		[JsonProperty("changedAt")]
		public DateTime changedAt;
		
		public GameResult ()
		{
		}
		
		public void Reset()
		{			
			score = 0;
			stars=0;
			duration=0;
			realDuration=0;
			opened=false;
			_collectedItems.Clear();
			
		}
		
		public void AddScore(int value)
		{
			score += value;
		}
		
		public string ToJson()
		{
			return JsonConvert.SerializeObject(this);
		}
		
		public GameResult MakeClone ()
		{
			var result=new GameResult();
			// Because the copy goes through JSON, the clone gets an empty CollectedItems, not this
			// result's items.
			JsonConvert.PopulateObject(JsonConvert.SerializeObject(this),result);
			return result;
		}
		
		public void LoadFromJson(string str)
		{
			// Score, stars, durations, opened flag and items are cleared before the JSON fills any
			// keys it has; an empty string leaves them cleared.
			Reset ();
			if(string.IsNullOrEmpty(str))
			{
				return;
			}

			JsonConvert.PopulateObject(str,this);
		}
		
		public static GameResult CreateFromJson(string str)
		{
			if(string.IsNullOrEmpty(str))
			{
				// Unlike LoadFromJson, an empty string gives null here rather than a cleared
				// result.
				return null;
			}
			
			return JsonConvert.DeserializeObject<GameResult>(str);
		}
			
	}
}
