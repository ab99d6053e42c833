using UnityEngine;

namespace Project.Behaviours
{
	public class MaskedBehaviour : MonoBehaviour
	{
		[SerializeField]
		private GameObject maskPrefab;

		private GameObject _maskInstance;

		void Start()
		{

		}

		void Update()
		{

		}

		void OnEnable()
		{
			showMask();
		}

		void OnDisable()
		{
			hideMask();
		}

		/// <summary>
		/// Creates at most one mask instance per component; enabling again reuses it while the
		/// instance still exists.
		/// </summary>
		private void showMask()
		{
			if(maskPrefab == null)
			{
				return;
			}
			if(_maskInstance == null)
			{
				//создаем экземпляр маски
				_maskInstance = Instantiate(maskPrefab);
			}
		}

		/// <summary>
		/// The mask goes with the panel; showing the panel again makes a new one.
		/// </summary>
		private void hideMask()
		{
			if(_maskInstance != null)
			{
				Destroy(_maskInstance);
				_maskInstance = null;
			}
		}
	}
}
