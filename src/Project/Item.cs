using UnityEngine;

namespace Project
{
	/// <summary>
	/// A kind of item a game lets the player collect; the asset name is its id.
	/// </summary>
	public class Item : ScriptableObject
	{
		public string id
		{
			get { return name; }
		}
	}
}
