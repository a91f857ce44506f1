namespace WelroRix.Unity
{
	/// <summary>
	/// Categories of log entries; <see cref="DebugHelper"/> writes the name upper-cased before the message.
	/// </summary>
	public enum LogPrefix
	{
		/// <summary>
		/// Networking logs.
		/// </summary>
		Network
	}
}
