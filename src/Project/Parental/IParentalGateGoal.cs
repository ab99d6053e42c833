namespace Project.Parental
{
	public interface IParentalGateGoal
	{
		/// <summary>
		/// Call this first, because the question, the answers and the check all come from the last
		/// generated goal.
		/// </summary>
		void Generate();

		// Вернуть вопрос на который должен ответить пользователь
		string GetQuestion();

		// Вернуть принт случайных ответов
		string[] GetAnswers(int count);

		// Проверить верность ответа
		bool CheckAnswer(string answer);
	}
}
