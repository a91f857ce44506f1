// Stand-in for the Unity engine's Debug, SystemInfo and Input: the console, this machine's
// details, and a mouse position the host sets.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	/// <summary>Writes each entry to the console, warnings and errors with their level first.</summary>
	public static class Debug
	{
		public static void Log(object _message, Object _context = null) => Console.WriteLine(_message);

		public static void LogWarning(object _message, Object _context = null) => Console.WriteLine("Warning: " + _message);

		public static void LogError(object _message, Object _context = null) => Console.WriteLine("Error: " + _message);

		public static void LogException(Exception _exception, Object _context = null) => Console.WriteLine("Exception: " + _exception);
	}

	/// <summary>Read from this machine; there is no graphics device here.</summary>
	public static class SystemInfo
	{
		public static string operatingSystem => RuntimeInformation.OSDescription;

		public static string processorType =>
			(File.Exists("/proc/cpuinfo") ? File.ReadLines("/proc/cpuinfo").FirstOrDefault((string l) => l.StartsWith("model name"))?.Split(':', 2)[1].Trim() : null)
			?? RuntimeInformation.ProcessArchitecture.ToString();

		public static string graphicsDeviceName => "No graphics device";

		/// <summary>In megabytes.</summary>
		public static int graphicsMemorySize => 0;

		/// <summary>In megabytes.</summary>
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
	}

	public static class Input
	{
		/// <summary>Host: set as the mouse would move it.</summary>
		public static Vector3 mousePosition { get; set; }
	}
}
