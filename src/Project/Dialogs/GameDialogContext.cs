/*
 * Carries a Game into a dialog: InitDialog hands it to the GameView found from the content and
 * refreshes that view.
 */
using UnityEngine;
using Project.Views;

namespace Project.Dialogs
{
	public class GameDialogContext:DialogContext
	{		
		public GameDialogContext(Game game)
		{
			Game=game;
		}
		public Game Game {get;private set;}
		
		public override void InitDialog (GameObject content)
		{
			base.InitDialog (content);
			var view=GameView.GetView(content);
			if(view!=null)
			{
				view.Game=Game;
				view.UpdateView();
			}
		}
	}
}
