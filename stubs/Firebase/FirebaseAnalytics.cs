/*
 * Stand-in for the Firebase Analytics service (not the service): events and screens are printed
 * to the host log.
 */
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name) => Host.Print("LogEvent " + name);
		public static void SetCurrentScreen(string screenName, string screenClass) => Host.Print("SetCurrentScreen " + screenName);
	}
}
