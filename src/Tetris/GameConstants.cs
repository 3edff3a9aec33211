/*
 * Holds shared static values: names of stored keys, reward counts, encryption password and salt,
 * leaderboard ids for each platform, share texts, and store and social page links. None are
 * readonly, so any code can reassign them at runtime.
 */
using UnityEngine;

namespace Tetris
{
    public static class GameConstants
    {
        //Level
        public static int LEVEL_TO_LOAD;
        
        /// <summary>
        /// Key names; renaming one means values saved under the old name are no longer read back.
        /// </summary>
        public static string GLOBALSTARS_STRING = "star_count";
        public static string BESTSCORE_STRING = "best_score";
        public static string CURRENTSCORE_STRING = "current_score";
        public static string LEVELSTARS_STRING = "level_star_count";
        public static string LEVEL_STRING = "level";
        public static string POLY_STRING = "poly";
        public static string CURRENTPOLY_STRING = "current_poly";
        public static string RATE_SHOW_STRING = "rate_done";
        public static string GAMEOVER_COUNT_STRING = "gameover_count";
        public static string IS_FACEBOOK_DONE_STRING = "isFacebookDone";
        public static string IS_INSTAGRAM_DONE_STRING = "isInstagramDone";
        public static string SOCIAL_COUNT_STRING = "social_count";

        /// <summary>
        /// Reward amounts, kept beside the done flags and counter keys above.
        /// </summary>
        public static int RATEUS_COUNT = 10;
        public static int FACEBOOK_COUNT = 15;
        public static int INSTAGRAM_COUNT = 15;

        /// <summary>
        /// Stars granted for a video ad.
        /// </summary>
        public static int VIDEOAD_STARS = 10;

        /// <summary>
        /// Password and salt must stay the same as when stored data was encrypted, or that data
        /// cannot be decrypted.
        /// </summary>
        public static string ENCRYPTION_PASSWORD = "YOUR_ENCRYPTION_PASSWORD";
        public static string ENCRYPTION_SALT = "YOUR_ENCRYPTION_SALT";

        /// <summary>
        /// Pick the id that matches the running platform.
        /// </summary>
        public static string LEADERBOARD_ID_ANDROID = "YOUR_ANDROID_LEADERBOARD_ID"; //Android Best
        public static string LEADERBOARD_ID_IOS = "YOUR_IOS_LEADERBOARD_ID"; //iOS Best

        public static string SHARE_SUBJECT = "Beat My Score";
        public static string SHARE_TITLE = "Beat My Score";
        /// <summary>
        /// The Android and iOS texts differ only in the link they carry.
        /// </summary>
        public static string SHARE_TEXT = "Can You Beat My Score in SIX! TETRIS https://six.example/android";
        public static string SHARE_TEXT_IOS = "Can You Beat My Score in SIX! TETRIS https://six.example/ios";

        public static string INSTAGRAM_URL = "https://www.instagram.com/sixgamestudio/";
        public static string FACEBOOK_URL = "https://www.facebook.com/sixgamestudio";
        /// <summary>
        /// Uses the market scheme, which Android opens in the store app.
        /// </summary>
        public static string ANDROID_STORE_URL = "market://details?id=com.example.six";
        public static string IOS_STORE_URL = "https://six.example/ios";
    }
}
