/*
 * Queries over loaded achievements: by id, all of them, global ones, or those belonging to a given
 * game.
 */
namespace Project.Managers
{
	public interface IAchievementManager : IManager
	{
		Achievement GetAchievement(string id);
		
		Achievement[] GetGlobalAchievements();
		Achievement[] GetAchievementsForGame(Game game);
		Achievement[] GetAchievements();
	}
}
