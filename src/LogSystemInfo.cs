/*
 * Writes one multi-line log entry describing the host machine's operating system, CPU, GPU with
 * its graphics memory size, and system memory size, once when the component awakes.
 */
using System.Text;
using UnityEngine;

public class LogSystemInfo : MonoBehaviour
{
	private void Awake()
	{
		LogInfo();
	}

	private void LogInfo()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine("SYSTEM INFO");
		stringBuilder.AppendLine("OS: " + SystemInfo.operatingSystem);
		stringBuilder.AppendLine("CPU: " + SystemInfo.processorType);
		stringBuilder.AppendLine($"GPU: {SystemInfo.graphicsDeviceName} | VRAM: {SystemInfo.graphicsMemorySize}");
		stringBuilder.AppendLine($"MEMORY: {SystemInfo.systemMemorySize}");
		Debug.Log(stringBuilder.ToString());
	}
}
