/*
 * Keeps one player's league leaderboard filled with generated bots, along with pools of players
 * held aside for the league above and the league below. The constructor picks the league from the
 * player's score, generates bots in a score band around that score, and sorts the board to assign
 * ranks. AdvancePlayer and DemotePlayer move the player by adjacent swaps after a score change.
 * AdvanceLeague moves the top and bottom three into the neighbouring pools, then promotes,
 * relegates or refills the board. Clone returns a deep copy.
 */
using LeaderboardScreen = Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Main.TicTacToeGlow.src.game.leaderboard
{
	[Serializable]
	public class LeaderboardVO
	{
		public LeaderboardVO ()
		{
			_Players = new List<LeaderboardScreen.PlayerScoreVO>();
			_NextLeaguePlayers = new List<LeaderboardScreen.PlayerScoreVO> ();
			_PreviousLeaguePlayers = new List<LeaderboardScreen.PlayerScoreVO> ();
		}

		/// <summary>
		/// Generates numberOfPlayers - 1 bots. Their lowest score is score - score/(2*league), so
		/// the gap below the player narrows as the league's integer value grows.
		/// </summary>
		public LeaderboardVO (LeaderboardScreen.PlayerScoreVO player,int numberOfPlayers)
		{
			_Player = player;
			_NumberOfPlayers = numberOfPlayers;
            _NextLeaguePlayers = new List<LeaderboardScreen.PlayerScoreVO>();
            _PreviousLeaguePlayers = new List<LeaderboardScreen.PlayerScoreVO>();
            _League = GetLeague (player._Score);
			_Players = LeaderboardHelper.CreateRandomPlayers(numberOfPlayers - 1,_Player._Score - _Player._Score/(2*(int)_League), _Player._Score + Mathf.RoundToInt(_Player._Score*LeaderboardConstants.NEW_LEADERBOARD_TOP_SCORE_PERCENTAGE.GetPerformance(_Player._Score)));
			// The player is added before sorting so that ranks are counted with the player
			// included.
			_Players.Add (_Player);
			SortLeaderboardByScore();
		}

        public LeaderboardScreen.PlayerScoreVO _Player { get; set; }
		public List<LeaderboardScreen.PlayerScoreVO> _Players { get; set; }
		public List<LeaderboardScreen.PlayerScoreVO> _NextLeaguePlayers { get; set; }
		public List<LeaderboardScreen.PlayerScoreVO> _PreviousLeaguePlayers { get; set; }
		public LeaderboardLeague _League { get; set; }
		public int _LastRefreshPlayerScore { get; set; }
		public int _NumberOfPlayers { get; set; }

        public LeaderboardVO Clone()
        {
            var clone = new LeaderboardVO();

            // The player is cloned on its own and then put in place of its cloned board entry,
            // matched by _Id. This keeps the clone's _Player and its board entry as one object,
            // which the rank and Equals logic elsewhere relies on.
            clone._Player = _Player.Clone();
            clone._League = _League;
            clone._LastRefreshPlayerScore = _LastRefreshPlayerScore;
            clone._NumberOfPlayers = _NumberOfPlayers;

            clone._Players = new List<LeaderboardScreen.PlayerScoreVO>(_Players.Select(x => x.Clone()));
            var playerIndex = clone._Players.FindIndex(x => x._Id.Equals(clone._Player._Id));
            if (playerIndex != -1)
            {
                clone._Players[playerIndex] = clone._Player;
            }
            clone._NextLeaguePlayers = new List<LeaderboardScreen.PlayerScoreVO>(_NextLeaguePlayers.Select(x => x.Clone()));
            clone._PreviousLeaguePlayers = new List<LeaderboardScreen.PlayerScoreVO>(_PreviousLeaguePlayers.Select(x => x.Clone()));

            return clone;
        }

        public void SortLeaderboardByScore()
		{
			// The pool lists are sorted but not ranked, so only _Players entries carry meaningful
			// _Rank values.
			_Players = _Players.OrderByDescending (x => x._Score).ToList ();
			_NextLeaguePlayers = _NextLeaguePlayers.OrderByDescending (x => x._Score).ToList ();
			_PreviousLeaguePlayers = _PreviousLeaguePlayers.OrderByDescending (x => x._Score).ToList ();
			
			_Players.ForEachWithindex((x,n)=>x._Rank = n+1);

		}

		/// <summary>
		/// Relies on _Player._Rank equalling its list index plus one. Example: the player is rank 5
		/// with 300 points, ranks 4 and 3 hold 250 and 280, and rank 2 holds 400. The player swaps
		/// twice and ends at rank 3, and each passed neighbour's rank goes up by one. Ties stop the
		/// climb.
		/// </summary>
		public bool AdvancePlayer()
		{
			var playerHasAdvanced = false;
			var rank = _Player._Rank;
			try{
				if(_Player._Rank>1){
					var player = _Players[_Player._Rank-2];
					rank = _Player._Rank;
					while (player._Score<_Player._Score) {

						_Players.Swap(rank-2,rank-1);
						rank--;
						player._Rank += 1;
						playerHasAdvanced = true;

						if(rank==1)
							break;

						player = _Players[rank-2];

					}
					_Player._Rank = rank;
				}
			}catch(ArgumentOutOfRangeException ex)
			{
				// Rethrows with the working rank added to the message so a mismatch between the
				// rank and the index can be traced.
				throw new ArgumentOutOfRangeException(ex.ParamName,ex.ActualValue,"Value"+ex.ActualValue +" Value 2 "+ rank + " "+ ex.Message);
			}
			return playerHasAdvanced;
		}

		/// <summary>
		/// Mirrors AdvancePlayer, moving down while the entry below scores higher, but it only
		/// walks within the first min(50, count) positions.
		/// </summary>
		public bool DemotePlayer()
		{
			var playerHasDemoted = false;
			var rank = _Player._Rank;
			try{
				if(_Player._Rank<Math.Min(50,_Players.Count)){
					var player = _Players[_Player._Rank];
					while (player._Score>_Player._Score) {

						_Players.Swap(rank-1,rank);
						rank++;
						player._Rank -= 1;
						playerHasDemoted = true;

						if(rank==1||rank==Math.Min(50,_Players.Count))
							break;

						player = _Players[rank];

					}
					_Player._Rank = rank;
				}
			}catch(ArgumentOutOfRangeException ex)
			{
				throw new ArgumentOutOfRangeException(ex.ParamName,ex.ActualValue,"Value"+ex.ActualValue +" Value 2 "+ rank + " "+ ex.Message);
			}
			return playerHasDemoted;
		}

		/// <summary>
		/// The top and bottom three are moved into the pools before the player's rank is checked.
		/// That check still uses the rank from before the removal.
		/// </summary>
		public LeaderboardMove AdvanceLeague()
		{
			var mover = LeaderboardMove.Stay; 
			int counter1 = 0, counter2 = 0;
			try {

				// League + 1 equal to Unknown marks the highest league, which has no league above
				// to send players to.
				if (_League + 1 != LeaderboardLeague.Unknown) {	
					for(int i=0;i<3;i++){
						_NextLeaguePlayers.Add(_Players[0]);
						_Players.Remove (_Players [0]);
						counter1++;
					}
				}
				
				if (_League != LeaderboardLeague.Starting) {	
					for(int i=0;i<3;i++){
						_PreviousLeaguePlayers.Add(_Players[_Players.Count - 1]);
						_Players.Remove (_Players [_Players.Count - 1]);
						counter2++;
					}
				}

			

			// On promotion, the rest of the board becomes the lower pool. The board is rebuilt
			// from new bots, whose usernames must differ from the next pool's, plus the next pool,
			// which includes the player.
			if(_Player._Rank <= 3 && _League + 1 != LeaderboardLeague.Unknown){

				_League = _League + 1;
				_PreviousLeaguePlayers.AddRange(_Players);
				_Players.Clear ();
				_Players.AddRange (LeaderboardHelper.CreateRandomPlayers(_NumberOfPlayers - _NextLeaguePlayers.Count,_Player._Score - _Player._Score/(2*(int)_League), _Player._Score+Mathf.RoundToInt(GetScoreTopInterval()),_NextLeaguePlayers.Select(x=>x._Username).ToList()));
				_Players.AddRange (_NextLeaguePlayers);
				_NextLeaguePlayers.Clear ();

				// Generated bots plus carried players can exceed the board size, so the lowest
				// scorers are trimmed.
				if (_Players.Count > _NumberOfPlayers)
				{
					RemoveRandomExcesiveBots();
				}
				mover = LeaderboardMove.Up;

			}else if(_Player._Rank > _NumberOfPlayers - 3 && _League != LeaderboardLeague.Starting)
			{
				_League = _League-1;
				_NextLeaguePlayers.AddRange(_Players);
				_Players.Clear ();
				_Players.AddRange (LeaderboardHelper.CreateRandomPlayers(_NumberOfPlayers - _PreviousLeaguePlayers.Count,_Player._Score - _Player._Score/(2*(int)_League), _Player._Score+ Mathf.RoundToInt(GetScoreTopInterval()),_PreviousLeaguePlayers.Select(x=>x._Username).ToList()));
				_Players.AddRange (_PreviousLeaguePlayers);
				_PreviousLeaguePlayers.Clear ();
				if (_Players.Count > _NumberOfPlayers) {
					RemoveRandomExcesiveBots ();
				}
				mover = LeaderboardMove.Down;
			}else{
					// When the player stays, the three slots freed at the top are refilled from
					// the lower pool if it holds at least three entries besides the ones just
					// added. Otherwise three bots are generated within half the last entry's score
					// either side of it.
					if (_NextLeaguePlayers.Any () && _League + 1 != LeaderboardLeague.Unknown) {
						if (_PreviousLeaguePlayers.Count - counter2 >= 3) {
							for(int i=0;i<3;i++){
								
								_Players.Add (_PreviousLeaguePlayers [0]);
								_PreviousLeaguePlayers.Remove (_PreviousLeaguePlayers [0]);
								

							}

						} else {
							_Players.AddRange(LeaderboardHelper.CreateRandomPlayers(3,_Players.Last ()._Score - _Players.Last ()._Score/2, _Players.Last ()._Score + _Players.Last ()._Score/2,_Players.Select(x=>x._Username).ToList()));
						}
					}
					if (_PreviousLeaguePlayers.Any () && _League != LeaderboardLeague.Starting) {
						if (_NextLeaguePlayers.Count - counter1 >= 3) {
							for(int i=0;i<3;i++){
									// The next pool is re-sorted, and entries are taken from its
									// low end, skipping the counter1 players that were just moved
									// in.
									_NextLeaguePlayers = _NextLeaguePlayers.OrderByDescending (x => x._Score).ToList ();
									_Players.Add(_NextLeaguePlayers [_NextLeaguePlayers.Count-(counter1+1)]);
									_NextLeaguePlayers.Remove (_NextLeaguePlayers[_NextLeaguePlayers.Count-(counter1+1)]);

							}
						} else {
							_Players.AddRange (LeaderboardHelper.CreateRandomPlayers (3, _Players.Last ()._Score - _Players.Last ()._Score / 2, _Players.Last ()._Score + _Players.Last ()._Score / 2, _Players.Select (x => x._Username).ToList ()));
						}
					}
					// Each pool is capped at three times the board size by removing random
					// non-player entries.
					if (_PreviousLeaguePlayers.Count > 3 * _NumberOfPlayers) {
						RemoveRandomExcesiveBots (_PreviousLeaguePlayers);
					}
					if (_NextLeaguePlayers.Count > 3 * _NumberOfPlayers) {
						RemoveRandomExcesiveBots (_NextLeaguePlayers);
					}
			}

			// Guarantees the player is on the board by replacing the last entry.
			if (!_Players.Any (x => x.Equals (_Player))) {
				_Players.Remove (_Players.Last ());
				_Players.Add (_Player);
			}
			SortLeaderboardByScore();
			} catch (System.Exception) {
				if (_Player._Rank <= 3 && _League + 1 != LeaderboardLeague.Unknown) {
					_League = _League + 1;
					_Players.Clear ();
					_Players.AddRange (LeaderboardHelper.CreateRandomPlayers(_NumberOfPlayers - 1,_Player._Score - _Player._Score/(2*(int)_League), _Player._Score + Mathf.RoundToInt(GetScoreTopInterval())));

					mover = LeaderboardMove.Up;

				} else if (_Player._Rank > _NumberOfPlayers - 3 && _League != LeaderboardLeague.Starting) {
					_League = _League-1;
					_Players.Clear ();
					_Players.AddRange (LeaderboardHelper.CreateRandomPlayers(_NumberOfPlayers - 1,_Player._Score - _Player._Score/(2*(int)_League), _Player._Score + Mathf.RoundToInt(GetScoreTopInterval())));

					mover = LeaderboardMove.Down;
				} else
				{
					_Players.Clear ();
					_Players.AddRange (LeaderboardHelper.CreateRandomPlayers(_NumberOfPlayers - 1,_Player._Score - _Player._Score/(2*(int)_League), _Player._Score + Mathf.RoundToInt(GetScoreTopInterval())));
					mover = LeaderboardMove.Stay;
				}

				_Players.Add(_Player);
				SortLeaderboardByScore();
			}
			return mover;
		}

		/// <summary>
		/// Gives the upper score margin for generated bots. The margin is halved for leagues
		/// strictly between Bronze and Platinum.
		/// </summary>
		private float GetScoreTopInterval()
		{
            var numer = 1;
            if(_League>LeaderboardLeague.Bronze && _League<LeaderboardLeague.Platinum)
            {
                numer = 2;
            }
			return _Player._Score * LeaderboardConstants.NEW_LEADERBOARD_TOP_SCORE_PERCENTAGE.GetPerformance(_Player._Score)/numer;
		}

		/// <summary>
		/// Requires more than _NumberOfPlayers entries. It keeps the top scorers, and if the player
		/// falls outside them, the player replaces the last one kept.
		/// </summary>
		private void RemoveRandomExcesiveBots()
		{
			var newList = _Players.OrderByDescending (x => x._Score).ToList ();
			newList.RemoveRange(_NumberOfPlayers,_Players.Count-_NumberOfPlayers);
			if (!newList.Contains (_Player)) {
				newList.RemoveAt (_NumberOfPlayers - 1);
				newList.Add (_Player);
			}
			_Players = newList;
		}

		/// <summary>
		/// Collects distinct random non-player entries until the excess over _NumberOfPlayers is
		/// reached, then removes them all at once so that picking stays index-stable.
		/// </summary>
		private void RemoveRandomExcesiveBots(List<LeaderboardScreen.PlayerScoreVO> players)
		{
			var removingBots = new List<LeaderboardScreen.PlayerScoreVO> ();
			while (removingBots.Count < players.Count - _NumberOfPlayers) {

					removingBots.Add (RemoveBot (players, removingBots));

			}
			removingBots.ForEach (x => players.Remove (x));
		}

		/// <summary>
		/// Redraws by recursion until it hits an entry that is neither the player nor already
		/// chosen.
		/// </summary>
		private LeaderboardScreen.PlayerScoreVO RemoveBot(List<LeaderboardScreen.PlayerScoreVO> removeFrom, List<LeaderboardScreen.PlayerScoreVO> removingBots)
		{
			var randomBot = removeFrom [Random.Range(0, removeFrom.Count)];
				if (randomBot.Equals (_Player) || removingBots.Contains(randomBot)) {
					return RemoveBot (removeFrom, removingBots);
				}
				return randomBot;
		}

		/// <summary>
		/// Lower bounds are exclusive except for Platinum. Example: 1000 gives Bronze, 1001 gives
		/// Silver, 4500 gives Platinum, and 500 or less gives Starting.
		/// </summary>
		private LeaderboardLeague GetLeague(int score)
		{
			switch(score)
			{
			case int n when (n > 500 && n <= 1000):
				return LeaderboardLeague.Bronze;
			case int n when (n > 1000 && n <= 1500):
				return LeaderboardLeague.Silver;
			case int n when (n > 1500 && n < 4500):
				return LeaderboardLeague.Gold;
			case int n when (n >= 4500):
				return LeaderboardLeague.Platinum;
			default:
				return LeaderboardLeague.Starting;

			}
		}



	}
}
