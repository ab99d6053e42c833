using System.Collections.Generic;
using System.Linq;
using Project.Controllers;
using UnityEngine;

namespace Project.Parental
{
	/// <summary>
	/// Asks for the product of two numbers from 2 to 9, which a grown-up knows and a small child
	/// does not.
	/// </summary>
	public class MultiplicationGoal : IParentalGateGoal
	{
		int _a;
		int _b;

		public void Generate()
		{
			_a = Random.Range(2, 10);
			_b = Random.Range(2, 10);
		}

		public string GetQuestion()
		{
			return string.Format(LocalizationController.GetText("PARENTAL_QUESTION"), _a, _b);
		}

		/// <summary>
		/// The right answer and count - 1 different wrong ones, in random order.
		/// </summary>
		public string[] GetAnswers(int count)
		{
			var answers = new List<int> { _a * _b };
			while (answers.Count < count)
			{
				var wrong = _a * _b + Random.Range(-10, 11);
				if (wrong > 0 && !answers.Contains(wrong))
				{
					answers.Add(wrong);
				}
			}
			var result = answers.Select(x => x.ToString()).ToArray();
			result.Shuffle();
			return result;
		}

		public bool CheckAnswer(string answer)
		{
			return answer == (_a * _b).ToString();
		}
	}
}
