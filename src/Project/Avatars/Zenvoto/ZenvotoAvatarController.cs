/*
 * Picks avatar moods from the store and from app events. The default mood is funny when the good
 * needed to play is in stock and sad otherwise. A bonus taken outside gameplay plays funny, a
 * cancelled or completed purchase plays sad or funny, and the start of processing plays waiting.
 * Listeners are registered only while the component is enabled.
 */
using UnityEngine;

namespace Project.Avatars.Zenvoto
{
/// <summary>
/// Контроллер настроений аватара Маши
/// </summary>
public class ZenvotoAvatarController : AvatarControllerBase, Events.IEventListener<Bonuses.Events.BonusEvent>, Events.IEventListener<Events.ShopEvent>, Events.IEventListener<Events.ProcessingEvent> {

	protected override string GetAvatarMood()
	{
		if( Services.StoreService.HasItem( AppSettings.current.goodRequiredForPlayGame.itemId ) ) {
			return "funny";
		}

		return "sad";
	}

	void Events.IEventListener<Bonuses.Events.BonusEvent>.HandleEvent( Bonuses.Events.BonusEvent e )
	{
		// Bonuses taken during a game run leave the avatar as it is.
		if( Gameplay.IsPlaying ) {
			return;
		}

		if( e.Special == Bonuses.Events.BonusEvent.TAKEN ) {
			AnimateAvatar( "funny" );
		}
	}

	void Events.IEventListener<Events.ShopEvent>.HandleEvent( Events.ShopEvent e )
	{
		if( e.Special == Events.ShopEvent.PURCHASE_CANCELED ) {
			AnimateAvatar( "sad" );
		}
		
		if( e.Special == Events.ShopEvent.PURCHASE_COMPLETE ) {
			AnimateAvatar( "funny" );
		}
	}

	void Events.IEventListener<Events.ProcessingEvent>.HandleEvent( Events.ProcessingEvent e )
	{
		if( e.Special == Events.ProcessingEvent.PROCESSING_BEGIN ) {
			// The waiting pack is loaded from Resources like any other mood; without one,
			// defaultPack plays.
			AnimateAvatar( "waiting" );
		}
	}

	private void OnEnable()
	{
		Events.Notification<Bonuses.Events.BonusEvent>.AddListener( this );
		Events.Notification<Events.ShopEvent>.AddListener( this );
		Events.Notification<Events.ProcessingEvent>.AddListener(this );
	}
	
	private  void OnDisable()
	{
		Events.Notification<Bonuses.Events.BonusEvent>.RemoveListener( this );
		Events.Notification<Events.ShopEvent>.RemoveListener( this );
		Events.Notification<Events.ProcessingEvent>.RemoveListener( this );
	}
}
}
