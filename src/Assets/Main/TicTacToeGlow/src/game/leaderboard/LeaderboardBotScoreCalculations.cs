/*
 * Advances the bot entries of a leaderboard on each due refresh and returns the updated board.
 * RefreshLeaderbordBasedOnTimer uses connectivity and two timers to decide whether to refresh.
 * RefreshLeaderbord then clones the board, runs UpdateScore over the bots, nudges one bot near a
 * high-placed player, grows the next- and previous-league lists, re-sorts, and may retry from the
 * original board. Bot gains come from GetNewScore and GetNewBaseScore using the
 * LeaderboardConstants tables, scaled by GetPlayerRankMultiplier.
 */
using LeaderboardScreen = Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.leaderboard
{
  public class LeaderboardBotScoreCalculations
  {
    /// <summary>
    /// A refresh runs when the refresh timer is missing, or when it has expired while the league
    /// timer has not; both paths recreate the timer first, so the next refresh waits a full period.
    /// In every other case, including being offline, the board comes back unchanged with refreshed
    /// set to false.
    /// </summary>
    public static LeaderboardVO RefreshLeaderbordBasedOnTimer(LeaderboardVO board, int scoreDiff, out bool refreshed)
    {

      if (!InternetChecker.Instance.IsInternetAvailable)
      {
        refreshed = false;
        return board;
      }

      if (!TimeManager.Instance.IsExist(LeaderboardConstants.LEADERBOARD_TIMMER_KEY))
      {
        // The duration subtracts ((int)league / 2) * 3600 using integer division: league 1 keeps
        // 14400, while leagues 2 and 3 both get 14400 - 3600 = 10800.
        TimeManager.Instance.CreateTimer(LeaderboardConstants.LEADERBOARD_TIMMER_KEY, LeaderboardConstants.LEADERBOARD_REFRESH_TIMMER_VALUE - ((int)board._League) / 2 * 60 * 60);
        refreshed = true;
        return RefreshLeaderbord(board, scoreDiff);
      }
      else if (TimeManager.Instance.IsExpired(LeaderboardConstants.LEADERBOARD_TIMMER_KEY) &&
          !TimeManager.Instance.IsExpired(LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_KEY))
      {
        TimeManager.Instance.CreateTimer(LeaderboardConstants.LEADERBOARD_TIMMER_KEY, LeaderboardConstants.LEADERBOARD_REFRESH_TIMMER_VALUE - ((int)board._League) / 2 * 60 * 60);
        refreshed = true;
        return RefreshLeaderbord(board, scoreDiff);
      }

      refreshed = false;
      return board;
    }

    public static LeaderboardVO RefreshLeaderbord(LeaderboardVO board, int scoreDiff, int repeat=0)
    {
      if (!InternetChecker.Instance.IsInternetAvailable) {
        return board;
      }

      AnalyticsHelper.LogScore("Leaderboard", "Refresh Difference", scoreDiff);
      var cloned_vo = board.Clone();

      Debug.Log("Refreshing board rendering ... " + "difference = " + scoreDiff);

      cloned_vo._LastRefreshPlayerScore = cloned_vo._Player._Score;

      var stackDay = 0f;

      var firstPlayer = cloned_vo._Players.First();

      var slowZoneSize = LeaderboardConstants.SLOW_ZONE_BASED_ON_RANK.GetPerformance(cloned_vo._Player._Rank);

      var playerMultiplier = GetPlayerRankMultiplier(cloned_vo._Player, cloned_vo._Players.Count);

      // stackDay is a sixth of the player's lead and is added to every bot's base gain: leading
      // 120 to 90 gives 30 / 6 = 5. A player scoring below the first entry gets a negative value,
      // which the clamp turns into 0.
      if (firstPlayer.Equals(cloned_vo._Player))
      {
        stackDay = (cloned_vo._Player._Score - cloned_vo._Players[1]._Score) / 6f;
      }
      else
      {
        stackDay = (cloned_vo._Player._Score - firstPlayer._Score) / 6f;
      }

      stackDay = (stackDay < 0) ? 0 : stackDay;

      UpdateScore(cloned_vo , scoreDiff, stackDay , playerMultiplier , slowZoneSize, firstPlayer);

      cloned_vo._Players = cloned_vo._Players.OrderByDescending(x => x._Score).ToList();

      // If the player sits in the top 4 + league places at index i, a bot about 1 to 3 + league -
      // i places below is picked by truncating a float draw. If that bot is fewer than 3 points
      // ahead, it gains a draw from d - 2 to d + 3 + league, where d is the absolute gap; a player
      // on 100 and a bot on 98 in league 1 give a draw from 0 to 6.
      for (var i = 0; i < 4 + (int) cloned_vo._League; i++)
      {
        if (cloned_vo._Players[i].Equals(cloned_vo._Player))
        {
          var nextPlayer = cloned_vo._Players[i + (int) Random.Range(1f, 4f + (int) cloned_vo._League - i)];
          if ((nextPlayer._Score - cloned_vo._Player._Score) < 3)
          {
            var difference = Mathf.Abs(nextPlayer._Score - cloned_vo._Player._Score);
            var random = Random.Range(difference - 2, difference + 3 + (int)cloned_vo._League);
            nextPlayer._Score += random;
          }
        }
      }

      // These lists get only the base gain, without stackDay, the rank table or the player
      // multiplier.
      cloned_vo._NextLeaguePlayers.ForEach(x => { x._Score += (int)GetNewBaseScore(x, LeaderboardConstants.COEFFICIENT_OF_BOT_EFFECTIVITY_BASED_ON_SCORE.GetPerformance(scoreDiff), scoreDiff); });
      cloned_vo._PreviousLeaguePlayers.ForEach(x => { x._Score += (int)GetNewBaseScore(x, LeaderboardConstants.COEFFICIENT_OF_BOT_EFFECTIVITY_BASED_ON_SCORE.GetPerformance(scoreDiff), scoreDiff); });
      cloned_vo.SortLeaderboardByScore();

      // Retries from the original board, not this clone, while the player fell 12 or more places
      // and repeat is at most 6, so up to seven retries can follow. scoreDiff shrinks from repeat
      // 4 onward and compounds: 100 arrives unchanged through repeat 4, then as 70, 49 and 29 at
      // repeats 5, 6 and 7.
      if (cloned_vo._Player._Move == LeaderboardMove.Down &&
      cloned_vo._Player._Rank - cloned_vo._Player._PreviousRank >= 12 &&
      repeat <= 6)
      {
        var number = repeat + 1;
        var newScore = scoreDiff;

        if (repeat > 3)
        {
          newScore = Mathf.RoundToInt(scoreDiff * 0.7f);
        }
        if (repeat == 6)
        {
          newScore = Mathf.RoundToInt(scoreDiff * 0.6f);
        }

        return RefreshLeaderbord(board , newScore , number);
      }

      return cloned_vo;
    }

    /// <summary>
    /// Only bots change here; each one is compared with firstPlayer as it was taken before the
    /// loop. A bot whose new score would land within the slow-zone gap of the leader is held back;
    /// any other bot may make a big jump or takes the normal gain.
    /// </summary>
    private static void UpdateScore(LeaderboardVO board , 
                                    int scoreDiff,
                                    float stackDay,
                                    float playerRankMultiplier,
                                    float slowZoneSize,
                                    LeaderboardScreen.PlayerScoreVO firstPlayer)
    {
      foreach (var item in board._Players)
      {
        var newScore = GetNewScore(item, scoreDiff, stackDay, playerRankMultiplier);
        if (!item.Equals(board._Player))
        {
          var slowZoneCalculation = (scoreDiff * slowZoneSize) - ((int)board._League);
          
          // Example: scoreDiff 10, player rank 3 (0.26) and league 1 give a gap of 1.6. A bot on
          // 95 gaining 8 would reach 103, which is at least 98.4 against a leader on 100. Its cap
          // of 8 - 16.6 is not above 2, so it gains 0, 3 or 6.
          if (item._Score + newScore >= firstPlayer._Score - (slowZoneCalculation > 0 ? slowZoneCalculation : Mathf.RoundToInt(LeaderboardConstants.SLOW_ZONE_PUSH_BACK_ADDITION * slowZoneSize) ))
          {
            var newScoreMaximum = (int)newScore - (slowZoneCalculation + LeaderboardConstants.SLOW_ZONE_PUSH_BACK_ADDITION);
            newScore = newScoreMaximum > 2f ? Random.Range(0f, newScoreMaximum) : Random.Range(0, 3) * 3;
            item._Score += (int)newScore;
          }
          else
          {
            var agresiveRandom = Random.Range(0, 101) * (0.75f + item._Rank / (float)board._Players.Count);
            if (agresiveRandom > 0 && agresiveRandom <= (int)LeaderboardConstants.CHANCE_OF_BIG_JUMP)
            {
              var diff = firstPlayer._Score - item._Score;
               newScore = Random.Range(diff - LeaderboardConstants.SLOW_ZONE_PUSH_BACK_ADDITION , diff + LeaderboardConstants.AGRESSIVE_PLAY_SCORE_ADDITION_MAXIMUM);
              if (newScore < 0)
              {
                newScore = 0;
              }
              item._Score += (int)newScore;
            }
            else
            {
              // Gains of 3 or more are rounded and get league * Random.Range(1, league) added. A
              // smaller gain of 2.4 in league 1 instead draws from 0 to 3.4, rounds to 0..3, is
              // multiplied by 3 and adds 0 to 9.
              item._Score += (newScore >= LeaderboardConstants.MINIMUM_SCORE_ADDITION) ? Mathf.RoundToInt(newScore) + ((int)board._League) * Random.Range(1, (int)board._League) : Mathf.RoundToInt(Random.Range(0, newScore + ((int)board._League))) * 3;
            }
          }
        }
      }
    }

    #region Private Methods

    /// <summary>
    /// A base of 4.64, stackDay 0, a rank entry of 2 and a multiplier of 1.2 give 11.136; a STOP
    /// entry gives 0.
    /// </summary>
    private static float GetNewScore(LeaderboardScreen.PlayerScoreVO player, int scoreDiff , float stackDay , float playerRankMultiplier)
    {
      var newScore = GetNewBaseScore(player, LeaderboardConstants.COEFFICIENT_OF_BOT_EFFECTIVITY_BASED_ON_SCORE.GetPerformance(scoreDiff), scoreDiff);
      var multiplier = LeaderboardConstants.BOT_PERFORMANCES.GetPerformance(player._Rank);
      return (newScore + stackDay) * multiplier * playerRankMultiplier;
    }

    /// <summary>
    /// For score 40 and scoreDiff 10: e is 0.36 and the growth term is 40 * 1.1 - 40 = 4. That
    /// gives 1.44 plus 0.64 times a draw in 3.6..6.4, so a draw of 5 yields 4.64.
    /// </summary>
    private static float GetNewBaseScore(LeaderboardScreen.PlayerScoreVO player, float playerEfectivityCoefficient, int scoreDiff)
    {
      return (
               (player._Score * LeaderboardConstants.COEFFICIENT_OF_MULTIPLICATION_BASED_ON_SCORE.GetPerformance(player._Score) - player._Score) * 
               playerEfectivityCoefficient + 
               (1 - playerEfectivityCoefficient) * Random.Range(playerEfectivityCoefficient * scoreDiff, scoreDiff - playerEfectivityCoefficient * scoreDiff) 
             );
    }

    /// <summary>
    /// With 50 players, ranks 1-12 give 1.2, 13-24 give 0.68, 25-37 give 0.45 and 38-50 give 0.3. A
    /// rank of 0 or beyond the count gives 0, which zeroes every bot's scaled gain.
    /// </summary>
    private static float GetPlayerRankMultiplier(LeaderboardScreen.PlayerScoreVO player , int numberOfPlayers)
    {
      if (player._Rank >= 1 && player._Rank < numberOfPlayers * .25f)
      {
        return 1.2f;
      }
      if (player._Rank >= numberOfPlayers * .25f && player._Rank < numberOfPlayers * .5f)
      {
        return 0.68f;
      }
      if (player._Rank >= numberOfPlayers * .5f && player._Rank < numberOfPlayers * .75f)
      {
        return 0.45f;
      }
      if (player._Rank >= numberOfPlayers * .75f && player._Rank <= numberOfPlayers)
      {
        return .3f;
      }
      return 0f;
    }

    #endregion
  }
}
