// Stand-in for the Flurry analytics plugin's FlurryAndroid (written from the game's calls): says what it
// was asked and keeps it; nothing is sent out.
using System.Collections.Generic;
using UnityStandIn;

public static class FlurryAndroid
{
	// The API keys of the sessions started, the last user id set, and every event logged with its parameters.
	public static readonly List<string> Sessions = new List<string>();
	public static string UserId;
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void onStartSession(string apiKey, bool enableLogging, bool enableCrashReporting)
	{
		Sessions.Add(apiKey);
		Host.Say("[Flurry] session started for " + apiKey);
	}

	public static void setUserID(string userId)
	{
		UserId = userId;
		Host.Say("[Flurry] user id " + userId);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Dictionary<string, string> copy = parameters == null ? new Dictionary<string, string>() : new Dictionary<string, string>(parameters);
		Events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, copy));
		Host.Say("[Flurry] event " + eventName + (copy.Count > 0 ? " (" + copy.Count + " parameters)" : ""));
	}

	internal static void Clear()
	{
		Sessions.Clear();
		UserId = null;
		Events.Clear();
	}
}
