// Stand-in for I2 Localization (I2.Loc): the class I2 generates into a project, holding the terms the game's code reads.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>
        /// Every property below passes its term through here; a term missing from the file comes
        /// back as its own name, whereas I2's GetTranslation gives null.
        /// </summary>
        public static string Get(string Term) { return LocalizationManager.GetTranslation(Term); }

        public static string Achievements { get { return Get("Achievements"); } }
        public static string BlackOut_Boost { get { return Get("BlackOut Boost"); } }
        public static string Done { get { return Get("Done"); } }
        public static string Goals_GoalReached { get { return Get("Goals_GoalReached"); } }
        public static string Inspector_Boost { get { return Get("Inspector Boost"); } }
        public static string PLAYER { get { return Get("PLAYER"); } }
        public static string Rewind_Boost { get { return Get("Rewind Boost"); } }
        public static string Sorry_no_videos_avaliable_now { get { return Get("Sorry no videos avaliable now"); } }
        public static string Tutorial_AddAnother { get { return Get("Tutorial_AddAnother"); } }
        public static string Tutorial_Finish { get { return Get("Tutorial_Finish"); } }
        public static string Tutorial_StartPlacing { get { return Get("Tutorial_StartPlacing"); } }
        public static string Tutorial_WaitTurn { get { return Get("Tutorial_WaitTurn"); } }
        public static string Watch { get { return Get("Watch"); } }

        public static class Butons
        {
            public static string Cancel { get { return Get("Butons/Cancel"); } }
            public static string Leave { get { return Get("Butons/Leave"); } }
        }

        public static class Captions
        {
            public static string Captions_FirstPurchaseBonus { get { return Get("Captions/Captions_FirstPurchaseBonus"); } }
            public static string Captions_Oponent { get { return Get("Captions/Captions_Oponent"); } }
        }

        public static class Descriptions
        {
            public static string Descriptions_PurchaseRemoveAds { get { return Get("Descriptions/Descriptions_PurchaseRemoveAds"); } }
            public static string Descriptions_WatchVideo { get { return Get("Descriptions/Descriptions_WatchVideo"); } }
        }

        public static class GameResult
        {
            public static string DRAW { get { return Get("GameResult/DRAW"); } }
            public static string LOSE { get { return Get("GameResult/LOSE"); } }
        }

        public static class Notifications
        {
            public static string Notification_League_Caption_Ending { get { return Get("Notifications/Notification_League_Caption_Ending"); } }
            public static string Notification_League_Desc_Ended { get { return Get("Notifications/Notification_League_Desc_Ended"); } }
            public static string Notification_Reminder_24Hour_Caption { get { return Get("Notifications/Notification_Reminder_24Hour_Caption"); } }
            public static string Notification_Reminder_72Hour_Caption { get { return Get("Notifications/Notification_Reminder_72Hour_Caption"); } }
            public static string Notifications_DailyBonus_Caption { get { return Get("Notifications/Notifications_DailyBonus_Caption"); } }
            public static string Notifications_DailyBonus_Desc { get { return Get("Notifications/Notifications_DailyBonus_Desc"); } }
            public static string Notifications_Energy_is_Full_1_caption { get { return Get("Notifications/Notifications_Energy_is_Full_1_caption"); } }
            public static string Notifications_Energy_is_Full_1_desc { get { return Get("Notifications/Notifications_Energy_is_Full_1_desc"); } }
            public static string Notifications_League_Caption_Ended { get { return Get("Notifications/Notifications_League_Caption_Ended"); } }
            public static string Notifications_League_Desc_Ending { get { return Get("Notifications/Notifications_League_Desc_Ending"); } }
            public static string Notifications_New_Game_unlocked_caption { get { return Get("Notifications/Notifications_New_Game_unlocked_caption"); } }
            public static string Notifications_New_Game_unlocked_desc { get { return Get("Notifications/Notifications_New_Game_unlocked_desc"); } }
        }
    }
}
