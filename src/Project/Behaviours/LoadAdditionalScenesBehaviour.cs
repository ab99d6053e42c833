/*
 * After an optional delay, loads each named scene additively, one after another and skipping empty
 * names, then waits a frame and destroys its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Behaviours
{
	/// <summary>
	/// Компонент, загружающий доп. сцены и убирающий себя
	/// </summary>
public class LoadAdditionalScenesBehaviour : MonoBehaviour {
	
	[SerializeField]
	private string[] scenes;
	[SerializeField]
	private float delay;
	
	#region Unity event functions 
	void Start () {
		StartCoroutine( Load () );
	}
	#endregion
	
	
	private IEnumerator Load() {
		
		// A delay of zero or less starts loading at once.
		if( delay > 0 ) {
			yield return new WaitForSeconds( delay );
		}
		
		foreach( var sceneName in scenes ) {
			if( string.IsNullOrEmpty( sceneName ) ) {
				continue;
			}
			
			yield return Application.LoadLevelAdditiveAsync(sceneName);
		}

		yield return null;

		Destroy( gameObject );
	}
}
}
