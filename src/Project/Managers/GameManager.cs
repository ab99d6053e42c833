/*
 * Keeps the ordered game list and the stars each game needs to open, which depend only on its
 * position. SetSyncData reorders the list from saved ids, or shuffles it when none are saved, and
 * then rebuilds the requirements; GetSyncData writes the ids in their current order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Project.Managers
{
	public class GameManager:ISyncData,IGameManager
	{
		struct GameRec
		{
			public int requiredStarCount;
		}
		Game[] _games;
		int _openedGamesCount;
		int _totalStarsRequired;
		
		Dictionary<Game,GameRec> _recs=new Dictionary<Game, GameRec>();
		
		public GameManager (Game[] gameList,int openedGamesCount)
		{
			// Working on a copy leaves the caller's array out of later reordering.
			_games=gameList.ToArray();
			_openedGamesCount=openedGamesCount;
			initRecs();
		}
		
		void ISyncData.SetSyncData (IObjectSerializer serializer, string data)
		{
			var list=new List<string>();
			serializer.PopulateObject(list,data);
			if(list.Count==0)
			{
				_games.Shuffle();
			}
			else
			{
				// Games missing from the saved list come first in current order, then saved games
				// in saved order, and unknown ids are dropped: games A, B, C with saved C, A give
				// B, C, A.
				var l=new List<Game>();
				foreach(var g in _games)
				{
					if(!list.Contains(g.id))
					{
						l.Add(g);
					}
				}
				foreach(var gid in list)
				{
					var g=internalGetGameById(gid);
					if(g!=null)
					{
						l.Add(g);
					}
				}
				_games=l.ToArray();
			}
			initRecs();
		}
		
		string ISyncData.GetSyncData (IObjectSerializer serializer)
		{
			var list=new List<string>();
			foreach(var g in _games)
			{
				list.Add(g.id);
			}
			return serializer.SerializeObject(list);
		}

		Game internalGetGameById (string id)
		{

			return _games.FirstOrDefault(
				(g)=>
			    {return g.id == id;}
				);
		}

		public Game GetGame (string id)
		{
			return internalGetGameById (id);
		}

		public Game[] GetAllGames ()
		{
			return _games;
		}
		
		public int GetMaxRequiredStarsCount()
		{
			return _totalStarsRequired;
		}
		
		public int GetTotalStarsCount()
		{
			return _games.Length*5;
		}
		
		public int GetRequiredStars(Game game)
		{
			// Throws KeyNotFoundException for a game not in the list.
			return _recs[game].requiredStarCount;
		}
		
		void initRecs()
		{
			_totalStarsRequired=0;
			_recs.Clear();
			
			for (int i=0;i<_games.Length ; i++) {
				var g=_games[i];
				GameRec r;
				// With openedGamesCount 2, index 0 and 1 need 0 stars, index 2 needs 8 and index 3
				// needs 12.
				if(i<_openedGamesCount)
				{
					r.requiredStarCount=0;
				}
				else
				{
					r.requiredStarCount=i*4;
				}
				_recs[g]=r;
				// Overwritten on each pass, it ends as the last game's requirement, the largest,
				// since requirements grow with index.
				_totalStarsRequired=r.requiredStarCount;

				
			}
			
			
		}
	}
}
