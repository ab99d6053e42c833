/*
 * The current player: owns the progress and global stats objects, reads identity from the social
 * profile when one is available, and derives rank data from total stars through the shared rank
 * table.
 */
using Project.Social;

namespace Project
{
	public class Player : IPlayer
	{
		/** за все игры */
		private IPlayerProgress _progress = new PlayerProgress();
		/** по всем играм */
		private PlayerStat _globalStat = new PlayerStat();
		
		public IPlayerProgress Progress {
			get { return _progress; }
		}
		
		public PlayerStat GlobalStat {
			get { return _globalStat; }
		}
		
		/// <summary>
		/// Both identity properties return an empty string without a social session, and cloud sync
		/// treats an empty ProfileId as not signed in.
		/// </summary>
		public string ProfileId {
			get {
				if (SocialData.IsAvailable()) {
					return SocialData.Current.Profile.ProfileId;
				}
				return string.Empty;
			}
		}
		
		public string PlayerName {
			get {
				if (SocialData.IsAvailable()) {
					return SocialData.Current.Profile.FirstName + " " + SocialData.Current.Profile.LastName;
				}
				return string.Empty;
			}
		}
		
		public int GetRank () {
			return PlayerRank.current.GetRankIndexByAmount(Progress.TotalStars);
		}
		
		public string GetRankName () {
			return PlayerRank.current.GetRankNameByAmount(Progress.TotalStars);
		}
		
		public float GetRankProgress () {
			return PlayerRank.current.GetNextRankCompletion(Progress.TotalStars);
		}
		
		public int GetCompletedAchievementsCount () {
			return Progress.GetCompletedAchievements().Length;
		}
	}
}
