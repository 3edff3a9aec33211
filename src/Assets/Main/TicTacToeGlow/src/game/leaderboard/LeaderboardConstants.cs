/*
 * Holds the storage and timer keys, timer durations, thresholds and range-keyed coefficient tables
 * that the leaderboard bot simulation reads. Each LeaderboardPerformance table is a list of
 * LeaderboardScorePerformance bands, and each band has a _RangeFrom, a _RangeTo and a list of
 * _Performances. The calculations pass a score, a score difference or a rank to GetPerformance to
 * get a coefficient. The timer keys and durations feed the TimeManager calls that gate a refresh,
 * and the bot constants set slow-zone push-back, big-jump odds and minimum gains in UpdateScore.
 * Named values such as STOP, DOUBLE and COEFFICIENT_OF_BOT_EFECTIVITY appear as entries inside the
 * tables, so changing one changes every band that lists it.
 */
namespace Assets.Main.TicTacToeGlow.src.game.leaderboard
{
  public static class LeaderboardConstants
  {
    public const string LEADERBOARD_STORAKE_KEY = "LeaderboardStore";
    /// <summary>
    /// RefreshLeaderbordBasedOnTimer creates this timer when it is absent and recreates it after it
    /// expires, both times with a duration derived from LEADERBOARD_REFRESH_TIMMER_VALUE; the key
    /// must stay distinct from the league timer key.
    /// </summary>
    public const string LEADERBOARD_TIMMER_KEY = "LeaderboardTimer";
    /// <summary>
    /// A refresh after the refresh timer expires happens only while TimeManager reports the timer
    /// under this key as not expired.
    /// </summary>
    public const string LEADERBOARD_LEAGUE_TIMMER_KEY = "LeaderboardLeagueTimer";
    public const string LEADERBOARD_LONG_INACTIVYTY_TIMMER_KEY = "LeaderboardLongTimer";
    public const float LEADERBOARD_LONG_INACTIVYTY_TIMMER_VALUE = 432000; //5 days
    /// <summary>
    /// 86400, one day in the same unit as the 5-day value above.
    /// </summary>
    public const float LEADERBOARD_LEAGUE_TIMMER_VALUE = 1440 * 60;
    /// <summary>
    /// 14400, four hours in that unit. The refresh timer subtracts ((int)league / 2) * 3600 from
    /// it, so league 1 keeps 14400 while leagues 2 and 3 both get 10800.
    /// </summary>
    public const float LEADERBOARD_REFRESH_TIMMER_VALUE = 240 * 60;
    public const int DAILY_BONUS_NOTIFICATION_ID = 1557;
    public const int WINS_NEEDED_TO_DISPLAY_LEADERBOARD = 8;
    public const int SCORE_NEEDED_TO_DISPLAY_LEADERBOARD = 30;
    /// <summary>
    /// 50; this is also the upper bound of the first band in
    /// COEFFICIENT_OF_MULTIPLICATION_BASED_ON_SCORE and NEW_LEADERBOARD_TOP_SCORE_PERCENTAGE, so
    /// changing the board size shifts those score bands as well.
    /// </summary>
    public const int LEADERBOARD_NUMBER_OF_PLAYERS = 50;
    public const int LEAGUE_ADVANCING_RANK = 3;
    /// <summary>
    /// These named multipliers are used as table entries. In BOT_PERFORMANCES a STOP entry makes
    /// GetNewScore return 0 for that rank. HALF and HALF_DOWN share the value 0.5.
    /// </summary>
    public const float STOP = 0f;
    public const float NORMAL = 1f;
    public const float DOUBLE = 2f;
    public const float TRIPPLE = 3f;
    public const float QUAD = 4f;
    public const float HALF_ADD = 1.5f;
    public const float HALF_DOWN = 0.5f;
    public const float QUARTER = 0.25f;
    public const float HALF = 0.5f;
    public const float THREE_QUARTERS = 0.75f;
    public const int PLAYER_MINIMUM_POSITION = 40;

    /// <summary>
    /// These evaluate to 60, 0.035 and 0.0008. The float literal in 8 / 10000f matters, because two
    /// int operands would divide to 0.
    /// </summary>
    public const int START = 60;
    public const float DOWN = 3.5f / 100;
    public const float DOUBLE_DOWN = 8 / 10000f;

    public const float REQUIRED_MINIMUM = 3;


    //LEADERBOARD CONSTANTS

    public static readonly LeaderboardPerformance COEFFICIENT_OF_MULTIPLICATION_BASED_ON_SCORE = new LeaderboardPerformance
    {
          new LeaderboardScorePerformance()
          {
            // Keyed by a player's own score in GetNewBaseScore, whose growth term is score *
            // coefficient - score. A score of 40 gives 40 * 1.1 - 40 = 4, a score of 80 gives 80 *
            // 0.06 = 4.8, and a score of 200 gives 200 * 0.02 = 4. From 600 upward the 1.0 entry
            // makes the term 0. Adjacent bands share their edge values 50, 100 and 600.
            _RangeFrom = 0,
            _RangeTo = LEADERBOARD_NUMBER_OF_PLAYERS,
            _Performances = new System.Collections.Generic.List<float>()
            {
              1.1f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = LEADERBOARD_NUMBER_OF_PLAYERS,
            _RangeTo = 100,
            _Performances = new System.Collections.Generic.List<float>()
            {
              1.06f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 100,
            _RangeTo = 600,
            _Performances = new System.Collections.Generic.List<float>()
            {
              MULTIPLICATION_COEFFICIENT
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 600,
            _RangeTo = int.MaxValue,
            _Performances = new System.Collections.Generic.List<float>()
            {
              1.0f
            }
          }
    };

    /// <summary>
    /// Keyed by the refresh's scoreDiff, not by a player's score. GetNewBaseScore computes growth
    /// term * e + (1 - e) * a draw between e * scoreDiff and scoreDiff - e * scoreDiff. With
    /// scoreDiff 10, e is 0.36 and the draw lies between 3.6 and 6.4. Larger differences give a
    /// smaller e, so the random share weighs more. The same table also supplies e for the next- and
    /// previous-league lists.
    /// </summary>
    public static readonly LeaderboardPerformance COEFFICIENT_OF_BOT_EFFECTIVITY_BASED_ON_SCORE = new LeaderboardPerformance
    {
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 0,
            _RangeTo = 5,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.56f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 5,
            _RangeTo = 20,
            _Performances = new System.Collections.Generic.List<float>()
            {
              COEFFICIENT_OF_BOT_EFECTIVITY
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 20,
            _RangeTo = 100,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.26f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 100,
            _RangeTo = int.MaxValue,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.16f
            }
          }
    };

    /*
      Returns coefficient that defines player performances based on the nearest rank in leaderboard,
      Player nearest rank can be also bot, is some ranks have more or less players
    */
    public static readonly LeaderboardPerformance SLOW_ZONE_BASED_ON_RANK = new LeaderboardPerformance
    {
          new LeaderboardScorePerformance()
          {
            // RefreshLeaderbord passes the player's rank here once per refresh. UpdateScore
            // multiplies the result by scoreDiff and subtracts the league to get the slow-zone gap
            // below the leader, or uses round(15 * value) when that gap is not positive. Rank 3
            // gives 0.26, so scoreDiff 10 in league 1 yields 10 * 0.26 - 1 = 1.6.
            _RangeFrom = 0,
            _RangeTo = 5,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.26f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 5,
            _RangeTo = 15,
            _Performances = new System.Collections.Generic.List<float>()
            {
              COEFFICIENT_OF_BOT_EFECTIVITY
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 15,
            _RangeTo = 30,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.46f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 30,
            _RangeTo = 500,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.66f
            }
          }
    };


    /*
      Returns coefficient that defines player performances based on the nearest rank in leaderboard,
      Player nearest rank can be also bot, is some ranks have more or less players
    */
    public static readonly LeaderboardPerformance BOT_PERFORMANCES = new LeaderboardPerformance
    {
          new LeaderboardScorePerformance()
          {
            // GetNewScore passes each bot's own rank here and multiplies the bot's gain by the
            // result. Each band of ten ranks lists ten entries, and these bands do not share
            // edges. The top band has no STOP entries, while each lower band has four to six. A
            // STOP entry zeroes the scaled gain, though the small-gain branch of UpdateScore can
            // still add a multiple of 3.
            _RangeFrom = 1,
            _RangeTo = 10,
            _Performances = new System.Collections.Generic.List<float>()
            {
              NORMAL,
              HALF_ADD,
              HALF_ADD,
              HALF_DOWN,
              HALF_DOWN,
              NORMAL,
              DOUBLE,
              NORMAL,
              NORMAL,
              DOUBLE
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 11,
            _RangeTo = 20,
            _Performances = new System.Collections.Generic.List<float>()
            {
              NORMAL,
              DOUBLE,
              STOP,
              NORMAL,
              NORMAL,
              DOUBLE,
              STOP,
              TRIPPLE,
              STOP,
              STOP
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 21,
            _RangeTo = 30,
            _Performances = new System.Collections.Generic.List<float>()
            {
              TRIPPLE,
              TRIPPLE,
              STOP,
              STOP,
              STOP,
              STOP,
              NORMAL,
              NORMAL,
              DOUBLE,
              STOP
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 31,
            _RangeTo = 40,
            _Performances = new System.Collections.Generic.List<float>()
            {
              QUAD,
              STOP,
              STOP,
              STOP,
              DOUBLE,
              STOP,
              TRIPPLE,
              STOP,
              STOP,
              NORMAL
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 41,
            _RangeTo = 500,
            _Performances = new System.Collections.Generic.List<float>()
            {
              QUAD,
              STOP,
              STOP,
              STOP,
              TRIPPLE,
              STOP,
              STOP,
              NORMAL,
              NORMAL,
              NORMAL
            }
          }
    };


    /// <summary>
    /// Values fall from 2 to 0.1 as the key grows, across bands starting at 0, 51, 100, 500, 1000,
    /// 2000, 3000 and 6000. The first band ends at LEADERBOARD_NUMBER_OF_PLAYERS.
    /// </summary>
    public static readonly LeaderboardPerformance NEW_LEADERBOARD_TOP_SCORE_PERCENTAGE = new LeaderboardPerformance()
    {
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 0,
            _RangeTo = LEADERBOARD_NUMBER_OF_PLAYERS,
            _Performances = new System.Collections.Generic.List<float>()
            {
              DOUBLE
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 51,
            _RangeTo = 100,
            _Performances = new System.Collections.Generic.List<float>()
            {
              NORMAL
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 100,
            _RangeTo = 500,
            _Performances = new System.Collections.Generic.List<float>()
            {
              THREE_QUARTERS
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 500,
            _RangeTo = 1000,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.55f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 1000,
            _RangeTo = 2000,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.35f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 2000,
            _RangeTo = 3000,
            _Performances = new System.Collections.Generic.List<float>()
            {
              QUARTER
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 3000,
            _RangeTo = 6000,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.15f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 6000,
            _RangeTo = int.MaxValue,
            _Performances = new System.Collections.Generic.List<float>()
            {
              0.1f
            }
          }
    };

    /// <summary>
    /// Values rise from 1 to 3 as the key grows. The band edges at 500, 800, 1200 and 5000 are each
    /// shared by the bands on both sides.
    /// </summary>
    public static readonly LeaderboardPerformance MULTIPLAYER_DELAY_BASED_ON_PING_TIMEOUT = new LeaderboardPerformance()
    {
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 0,
            _RangeTo = 500,
            _Performances = new System.Collections.Generic.List<float>()
            {
              NORMAL
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 500,
            _RangeTo = 800,
            _Performances = new System.Collections.Generic.List<float>()
            {
              HALF_ADD
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 800,
            _RangeTo = 1200,
            _Performances = new System.Collections.Generic.List<float>()
            {
              1.8f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 1200,
            _RangeTo = 5000,
            _Performances = new System.Collections.Generic.List<float>()
            {
              2.5f
            }
          },
          new LeaderboardScorePerformance()
          {
            _RangeFrom = 5000,
            _RangeTo = int.MaxValue,
            _Performances = new System.Collections.Generic.List<float>()
            {
              3f
            }
          }
    };

    /// <summary>
    /// Each band covers a single key from 3 to 11, with _RangeFrom equal to _RangeTo. Each lists
    /// nine values from 1 to 4 in non-decreasing order, and larger keys reach the higher values
    /// earlier in the list.
    /// </summary>
    public static readonly LeaderboardPerformance MULTIPLAYER_DELAY_BASED_ON_BOARDD_DIMENSON = new LeaderboardPerformance()
    {
        new LeaderboardScorePerformance()
        {
          _RangeFrom = 3,
          _RangeTo = 3,
          _Performances = new System.Collections.Generic.List<float>()
          {
            1.0f,
            1.0f,
            1.0f,
            1.0f,
            1.0f,
            1.0f,
            2.0f,
            2.0f,
            3.0f
          }
        },
        new LeaderboardScorePerformance()
        {
          _RangeFrom = 4,
          _RangeTo = 4,
          _Performances = new System.Collections.Generic.List<float>()
          {
            1.0f,
            1.0f,
            1.0f,
            1.0f,
            2.0f,
            2.0f,
            3.0f,
            3.0f,
            4.0f
          }
        },
        new LeaderboardScorePerformance()
        {
          _RangeFrom = 5,
          _RangeTo = 5,
          _Performances = new System.Collections.Generic.List<float>()
          {
            1.0f,
            1.0f,
            1.0f,
            2.0f,
            2.0f,
            2.0f,
            3.0f,
            3.0f,
            4.0f
          }
        },
        new LeaderboardScorePerformance()
        {
          _RangeFrom = 6,
          _RangeTo = 6,
          _Performances = new System.Collections.Generic.List<float>()
          {
            1.0f,
            1.0f,
            1.0f,
            2.0f,
            2.0f,
            3.0f,
            3.0f,
            3.0f,
            4.0f
          }
        },
        new LeaderboardScorePerformance()
        {
          _RangeFrom = 7,
          _RangeTo = 7,
          _Performances = new System.Collections.Generic.List<float>()
          {
            1.0f,
            1.0f,
            1.0f,
            2.0f,
            2.0f,
            3.0f,
            3.0f,
            3.0f,
            4.0f
          }
        },
        new LeaderboardScorePerformance()
        {
          _RangeFrom = 8,
          _RangeTo = 8,
          _Performances = new System.Collections.Generic.List<float>()
          {
            1.0f,
            1.0f,
            2.0f,
            2.0f,
            2.0f,
            3.0f,
            3.0f,
            4.0f,
            4.0f
          }
        },
        new LeaderboardScorePerformance()
        {
          _RangeFrom = 9,
          _RangeTo = 9,
          _Performances = new System.Collections.Generic.List<float>()
          {
            1.0f,
            2.0f,
            2.0f,
            2.0f,
            2.0f,
            3.0f,
            4.0f,
            4.0f,
            4.0f
          }
        },
        new LeaderboardScorePerformance()
        {
          _RangeFrom = 10,
          _RangeTo = 10,
          _Performances = new System.Collections.Generic.List<float>()
          {
            1.0f,
            2.0f,
            2.0f,
            2.0f,
            3.0f,
            3.0f,
            4.0f,
            4.0f,
            4.0f
          }
        },
        new LeaderboardScorePerformance()
        {
          _RangeFrom = 11,
          _RangeTo = 11,
          _Performances = new System.Collections.Generic.List<float>()
          {
            2.0f,
            2.0f,
            2.0f,
            3.0f,
            3.0f,
            3.0f,
            4.0f,
            4.0f,
            4.0f
          }
        },
    };

    //BOT CONSTANTS

    public const float COEFFICIENT_OF_BOT_EFECTIVITY = 36 / 100.0f;

    /// <summary>
    /// This is the 100-600 band entry of COEFFICIENT_OF_MULTIPLICATION_BASED_ON_SCORE; C# lets a
    /// const be referenced by the tables declared before it.
    /// </summary>
    public const float MULTIPLICATION_COEFFICIENT = 1.02f;

    public const float JUMPER = 6;

    public const float AGRESSIVE_PLAY_DIFF_PLAYER_AND_BOT_BOTTOM = 3;

    public const float AGRESSIVE_PLAY_PLAYER_POSITION_WHEN_BOT_IS_AGRESSIVE = 4;

    public const int AGRESSIVE_PLAY_SCORE_ADDITION_MINIMUM = 2;

    /// <summary>
    /// This is the upper offset of a big jump. The gain is drawn between diff -
    /// SLOW_ZONE_PUSH_BACK_ADDITION and diff + 3, where diff is the leader's score minus the bot's,
    /// so the bot lands between 15 below and about 3 above the leader. Negative draws become 0.
    /// </summary>
    public const int AGRESSIVE_PLAY_SCORE_ADDITION_MAXIMUM = 3;

    public const float SLOW_ZONE_BOT_PERCENTAGE = 35 / 100.0f;

    /// <summary>
    /// UpdateScore uses 15 in three places. It is subtracted, together with the slow-zone gap, from
    /// a held-back bot's gain to cap it. It sets the fallback gap as round(15 * slow-zone value).
    /// It is also the lower offset of a big jump.
    /// </summary>
    public const int SLOW_ZONE_PUSH_BACK_ADDITION = 15;

    public const int SLOW_ZONE_MAXIMUM_ADDITION = 2;

    /// <summary>
    /// This is compared with Random.Range(0, 101) * (0.75 + rank / playerCount). The product falls
    /// in (0, 1] only when the draw is 1 and rank / playerCount is at most 0.25. So only bots in
    /// the top quarter can jump, at one chance in 101 per refresh each.
    /// </summary>
    public const int CHANCE_OF_BIG_JUMP = 1;

    /// <summary>
    /// Gains of at least 3 are rounded and get a league bonus. Smaller gains are replaced by
    /// round(Random.Range(0, gain + league)) * 3, so they always come out as multiples of 3.
    /// </summary>
    public const int MINIMUM_SCORE_ADDITION = 3;
  }
}
