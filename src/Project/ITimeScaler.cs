namespace Project
{
	/// <summary>
	/// Once IsDone returns true, callers need not keep calling Update or GetScale.
	/// </summary>
	public interface ITimeScaler
	{
		void Update(float deltaTime);
		float GetScale();

		// Time scaler выполнил свои задачи и в дальнейшем рассчитывать не нужно
		bool IsDone();
	}
}
