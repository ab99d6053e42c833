using Newtonsoft.Json;

namespace Project
{
	/// <summary>
	/// Serializes to JSON and fills existing objects from JSON; empty data leaves the object as it
	/// is.
	/// </summary>
	public class Object2JsonSerializer : IObjectSerializer
	{
		public string SerializeObject(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		public void PopulateObject(object obj, string data)
		{
			if (string.IsNullOrEmpty(data))
			{
				return;
			}
			JsonConvert.PopulateObject(data, obj);
		}
	}
}
