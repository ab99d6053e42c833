/*
 * The gate runs as a coroutine on the async executor. A new multiplication goal is wrapped in a
 * dialog context and the dialog is awaited; then the callback gets true only for an Ok result.
 */
using System;
using System.Collections;
using Project.Dialogs;
using UnityEngine;

namespace Project.Parental
{
	/// <summary>
	/// A question only a grown-up answers, shown as a dialog: the right answer passes the gate, a
	/// wrong one or no answer does not.
	/// </summary>
	public static class ParentalGate
	{
		const string PREFAB_PATH = "Parental/ParentalGate";

		public static void ShowGate(Action<bool> onResult)
		{
			JalbeBex.MGAsyncExecutor.ProcessRequest(Process(onResult), "ParentalGate");
		}

		static IEnumerator Process(Action<bool> onResult)
		{
			var context = new GateContext(new MultiplicationGoal());
			yield return Dialog.ShowDialog(Resources.Load<GameObject>(PREFAB_PATH), context);
			if (onResult != null)
			{
				onResult(context.ModalResult == ModalResultEnum.Ok);
			}
		}

		class GateContext : DialogContext
		{
			readonly IParentalGateGoal _goal;

			public GateContext(IParentalGateGoal goal)
			{
				_goal = goal;
			}

			public override void InitDialog(GameObject content)
			{
				var view = content.GetComponentInChildren<ParentalGateView>();
				if (view == null)
				{
					// Without the view no question can be shown, so the gate fails at once.
					ModalResult = ModalResultEnum.Cancel;
					return;
				}
				// A new question is made each time the dialog opens, before its answers are drawn.
				_goal.Generate();
				UIHelper.SetText(view.question, _goal.GetQuestion());
				// One answer is drawn for each button, so answers[i] stays in range.
				var answers = _goal.GetAnswers(view.answers.Length);
				for (int i = 0; i < view.answers.Length; i++)
				{
					// Declared inside the loop, so each click handler checks its own button's
					// answer.
					var answer = answers[i];
					UIHelper.SetText(view.answers[i], answer);
					UIHelper.AttachOnClick(view.answers[i], (sender) => {
						ModalResult = _goal.CheckAnswer(answer) ? ModalResultEnum.Ok : ModalResultEnum.Cancel;
					});
				}
			}
		}
	}
}
