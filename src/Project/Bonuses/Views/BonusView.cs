/*
 * Holds a BonusInfo for dialog content. GetView returns null for a null target, otherwise the
 * first BonusView on the target or its children.
 */
using UnityEngine;

namespace Project.Bonuses.Views
{
	public class BonusView : MonoBehaviour
	{
		public BonusView()
		{
		}

		public BonusInfo Bonus { get; set; }

		// Use this for initialization
		void Start () 
		{
		
		}
		
		public void UpdateView()
		{

		}

		public static BonusView GetView(GameObject target)
		{
			if(target == null)
			{
				return null;
			}
			return target.GetComponentInChildren<BonusView>();
		}
    }
}
