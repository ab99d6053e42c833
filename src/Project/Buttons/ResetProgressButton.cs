/*
 * Shows a confirmation dialog and waits for it to close. Only an Ok result resets the player's
 * progress and sends PROGRESS_UPDATED; any other result leaves progress as it is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Project.Managers;
using Project.Bonuses;
using Project.Dialogs;
using Project.Events;

namespace Project.Buttons
{
	public class ResetProgressButton : CustomButton 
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
            if (ctx.ModalResult == ModalResultEnum.Ok)
            {
                App.Player.Progress.Reset();
                // GameOpenChecker listens for this event and re-evaluates which games are open.
                Notification<PlayerEvent>.Notify(new PlayerEvent(App.Player, PlayerEvent.PROGRESS_UPDATED));
            }
        }
    }
}
