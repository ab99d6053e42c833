/*
 * A dialog context that carries a bonus. After the base setup, it hands the bonus to the first
 * BonusView found in the dialog content and refreshes that view; content without a view is left as
 * is.
 */
using UnityEngine;

namespace Project.Dialogs
{
    public class BonusDialogContext : DialogContext
    {
        public BonusDialogContext(Bonuses.BonusInfo bonus)
        {
            Bonus = bonus;
        }

        public Bonuses.BonusInfo Bonus { get; private set; }

        public override void InitDialog(GameObject content)
        {
            base.InitDialog(content);
            Bonuses.Views.BonusView view = Bonuses.Views.BonusView.GetView(content);
            if (view != null)
            {
                view.Bonus = Bonus;
                view.UpdateView();
            }
        }
    }
}
