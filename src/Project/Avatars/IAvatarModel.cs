using UnityEngine;

namespace Project.Avatars
{
	/// <summary>
	/// A sound clip goes with each animation. IsAnimating lets callers wait until the animation
	/// ends.
	/// </summary>
	public interface IAvatarModel
	{
		// Сообщает что модель выполняет анимацию
		// Полезно при выполнении подолгу выполняющихся задач для анимации спинера "Ждите"
		bool IsAnimating();

		// Выполняет анимацию модели со звуком
		void AnimateModel(string animationName, AudioClip soundClip);
	}
}
