/*
 * Asks for confirmation with the dialog assigned in the inspector. Only an Ok result starts
 * restoring purchases through GameShop.
 */
using UnityEngine;
using System.Collections;
using Project.Dialogs;
using Project.Shop;

namespace Project.Buttons
{
	public class RestorePurchasesButton : CustomButton 
	{
        [SerializeField]
        private DialogInfo dialog;

        protected override void DoOnClick()
        {
            StartCoroutine(ask());
        }

        private IEnumerator ask()
        {
            DialogContext ctx = new DialogContext();
            yield return StartCoroutine(Dialog.ShowDialog(dialog, ctx));
            if(ctx.ModalResult == ModalResultEnum.Ok)
            {
                GameShop.RestorePurchases();
            }
        }
	}
}
