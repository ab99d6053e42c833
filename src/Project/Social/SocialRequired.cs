/*
 * Keeps its object active only while SocialData is available.
 */
using UnityEngine;

namespace Project.Social
{
	public class SocialRequired : MonoBehaviour
	{
		private void Awake()
		{
			// Subscribed in Awake rather than OnEnable, so the handler keeps running while this
			// object is inactive and can reactivate it.
			SocialData.OnCurrentChanged += HandleSocialChanged;
		}
		
		private void OnDestroy()
		{
			SocialData.OnCurrentChanged -= HandleSocialChanged;
		}

		private void Start()
		{
			HandleSocialChanged();
		}
		
		private void HandleSocialChanged()
		{			
			gameObject.SetActive(SocialData.IsAvailable());
		}
	}
}
