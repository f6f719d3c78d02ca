// Stand-in for UnityEngine.Debug (Unity 4 engine API): logs go to the console and the host's log.
using UnityStandIn;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Host.Say(Text(message)); }
		public static void LogWarning(object message) { Host.Say("Warning: " + Text(message)); }
		public static void LogError(object message) { Host.Say("Error: " + Text(message)); }

		// Lines in the editor's scene view; nothing is drawn here.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}
