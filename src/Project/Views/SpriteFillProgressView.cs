/*
 * Copies progress each frame into the fill amount of a UISprite, a UITexture or both, found on the
 * same object at Start; either one may be absent.
 */
using UnityEngine;
using Project.Progresses;

namespace Project.Views
{
	public class SpriteFillProgressView : ProgressView
	{
		private UISprite sprite;
		private UITexture tex;

		void Start () {
			sprite = GetComponent<UISprite>();
			tex = GetComponent<UITexture>();
		}
		
		void Update () {
			if (sprite != null) {
				sprite.fillAmount = GetProgress();
			}
			if (tex != null) {
				tex.fillAmount = GetProgress();
			}
		}
	}
}
