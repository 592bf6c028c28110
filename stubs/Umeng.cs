// Stands in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): nothing is sent anywhere; each
// call is logged with its values.
using System.Globalization;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            GA.Record("Analytics.StartWithAppKeyAndChannelId", appKey, channelId);
        }
    }

    public static class GA
    {
        /// <summary>Where a payment came from. The game only names dianxin (China Telecom), which is
        /// the source the other calls pass as the number 7.</summary>
        public enum PaySource
        {
            dianxin = 7
        }

        public static void StartLevel(string level) { Record("GA.StartLevel", level); }

        public static void FinishLevel(string level) { Record("GA.FinishLevel", level); }

        public static void FailLevel(string level) { Record("GA.FailLevel", level); }

        public static void ProfileSignOff() { Record("GA.ProfileSignOff"); }

        /// <summary>Real money paid for game coins.</summary>
        public static void Pay(double cash, int source, double coin) { Record("GA.Pay", cash, source, coin); }

        public static void Pay(double cash, PaySource source, double coin) { Record("GA.Pay", cash, source, coin); }

        /// <summary>Real money paid for an item.</summary>
        public static void Pay(double cash, PaySource source, string item, int amount, double price)
        {
            Record("GA.Pay", cash, source, item, amount, price);
        }

        /// <summary>An item bought with game coins.</summary>
        public static void Buy(string item, int amount, double price) { Record("GA.Buy", item, amount, price); }

        /// <summary>An item used up.</summary>
        public static void Use(string item, int amount, double price) { Record("GA.Use", item, amount, price); }

        internal static void Record(string call, params object[] values)
        {
            string[] parts = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                parts[i] = System.Convert.ToString(values[i], CultureInfo.InvariantCulture);
            }
            Debug.Log("Umeng " + call + "(" + string.Join(", ", parts) + ")");
        }
    }
}
