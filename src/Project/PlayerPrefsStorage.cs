using UnityEngine;

namespace Project
{
	/// <summary>
	/// Keeps objects in PlayerPrefs as JSON, through their sync data when they have it. A name
	/// with nothing stored leaves the object as it is.
	/// </summary>
	public class PlayerPrefsStorage : IDataStorage
	{
		readonly IObjectSerializer _serializer = new Object2JsonSerializer();

		public void SaveObjectData(string name, object obj)
		{
			var syncData = obj as ISyncData;
			var data = syncData != null ? syncData.GetSyncData(_serializer) : _serializer.SerializeObject(obj);
			PlayerPrefs.SetString(name, data);
			PlayerPrefs.Save();
		}

		public void LoadObjectData(string name, object obj)
		{
			var data = PlayerPrefs.GetString(name, string.Empty);
			if (string.IsNullOrEmpty(data))
			{
				return;
			}
			var syncData = obj as ISyncData;
			if (syncData != null)
			{
				syncData.SetSyncData(_serializer, data);
			}
			else
			{
				_serializer.PopulateObject(obj, data);
			}
		}
	}
}
