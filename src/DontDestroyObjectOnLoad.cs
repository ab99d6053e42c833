/*
 * Marks the GameObject holding this component to survive scene loads, from Awake on.
 */
using UnityEngine;

public class DontDestroyObjectOnLoad : MonoBehaviour
{
	void Awake ()
	{
		Object.DontDestroyOnLoad (this.gameObject);
	}
}
