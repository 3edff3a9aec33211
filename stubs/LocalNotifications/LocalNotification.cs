// Stand-in for the Android local notifications plugin (Assets.NotificationsAndroid): a scheduled or cancelled
// notification prints one line.
using System;
using UnityEngine;

namespace Assets.NotificationsAndroid
{
    public static class LocalNotification
    {
        public static void SendNotification(int id, TimeSpan delay, string title, string message)
        {
            Print(id, (long)delay.TotalSeconds, title, message);
        }

        /// <summary>
        /// Colour, receiver, sound, vibration, lights and icon are ignored here; the real plugin
        /// applies them.
        /// </summary>
        public static void SendNotification(int id, long delaySeconds, string title, string message, Color32 bgColor,
            string receiverId = "", bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
        {
            Print(id, delaySeconds, title, message);
        }

        public static void CancelNotification(int id)
        {
            Console.WriteLine("Notification " + id + " cancelled");
        }

        private static void Print(int id, long delaySeconds, string title, string message)
        {
            Console.WriteLine("Notification " + id + " in " + delaySeconds + "s: " + title + " - " + message);
        }
    }
}
