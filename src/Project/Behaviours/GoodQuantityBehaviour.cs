/*
 * Shows or hides its own GameObject by comparing a good's store balance with a threshold, on start
 * and on every good event.
 */
using UnityEngine;
using Project.Events;
using Project.Services;

namespace Project.Behaviours
{
/// <summary>
/// Компонент, показывающий и скрывающий компоненты в зависимости от количетва перемен (мешочков) в хранилище.
/// </summary>
public class GoodQuantityBehaviour : MonoBehaviour, IEventListener<GoodEvent> {
	
	[SerializeField]
	[Tooltip("Товар")]
	private Good good;
	[Tooltip("Баланс больше которого элемент будет показан/скрыт")]
	[SerializeField]
	private int balance;
	[Tooltip("Если включено, то будет отображаться. Если выключено, то будет скрываться")]
	[SerializeField]
	private bool inverse;
	
	#region EventSystem 
	void IEventListener<GoodEvent>.HandleEvent( GoodEvent e ) {
		check();
	}
	
	/// <summary>
	/// Registered in Awake and removed in OnDestroy rather than on enable and disable, so a hidden
	/// object still hears good events and can show itself again.
	/// </summary>
	void Awake() {
		
		Notification<GoodEvent>.AddListener( this );
	}
	
	void OnDestroy() {
		
		Notification<GoodEvent>.RemoveListener( this );
	}
	#endregion
	
	#region Unity event functions 
	void Start () {
		check();
	}
	#endregion
	
	private void check() {
		
		if( good == null ) {
			return;
		}
		
		// For example, a threshold of 0 with 1 item in stock shows the object, and inverse hides
		// it instead.
		var success = StoreService.GetBalance(good.itemId) > balance;
		if( inverse ) {
			success = !success;
		}
		gameObject.SetActive( success );
	}
}
}
