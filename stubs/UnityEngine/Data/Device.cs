// Stand-in for UnityEngine.Screen, SystemInfo, DeviceType, QualitySettings, Profiler, RuntimePlatform,
// iPhoneGeneration and Social (Unity 4 engine API): the machine's own values where it has them.
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityStandIn;

namespace UnityEngine
{
	public static class Screen
	{
		internal static int w = 1024, h = 768;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool fullScreen { get; set; }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		// The first line of a file that may be missing, or null.
		static string Read(string path, string prefix)
		{
			try
			{
				foreach (string line in File.ReadLines(path))
					if (prefix == null) return line.Trim();
					else if (line.StartsWith(prefix)) return line.Substring(line.IndexOf(':') + 1).Trim();
			}
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
			return null;
		}

		public static string deviceModel { get { return Read("/sys/devices/virtual/dmi/id/product_name", null) ?? RuntimeInformation.OSArchitecture.ToString(); } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static string processorType { get { return Read("/proc/cpuinfo", "model name") ?? RuntimeInformation.ProcessArchitecture.ToString(); } }
		// In megabytes.
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		// Nothing is drawn, so there is no graphics device.
		public static string graphicsDeviceName { get { return "none"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsPixelFillrate { get { return 0; } }
	}

	public static class QualitySettings
	{
		internal static int level;

		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Profiler
	{
		// Bytes the managed heap holds.
		public static uint GetMonoUsedSize() { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); }
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

	public enum iPhoneGeneration { Unknown }

	public static class Social
	{
		public static void ShowAchievementsUI() { Host.Say("Social: showing the achievements UI"); }
		public static void ShowLeaderboardUI() { Host.Say("Social: showing the leaderboard UI"); }
	}
}
