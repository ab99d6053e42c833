/*
 * Carries an achievement into a dialog. After base initialization, it passes the achievement to
 * the first AchievementView found in the content and refreshes that view.
 */
using UnityEngine;
using Project.Views;

namespace Project.Dialogs
{
	public class AchievementDialogContext : DialogContext
	{
		public AchievementDialogContext(Achievement a)
		{
			Achievement = a;	
		}

		public Achievement Achievement
		{
			get;
			private set;
		}

		public override void InitDialog(GameObject content)
		{
			base.InitDialog(content);
			var view = AchievementView.GetView(content);
			if (view != null)
			{
				view.Achievement = Achievement;
				view.UpdateView();
			}
		}
	}
}
