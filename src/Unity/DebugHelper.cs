using System;
using UnityEngine;

namespace WelroRix.Unity
{
	/// <summary>
	/// Wraps Unity's <see cref="Debug"/> logging in types to easily identify different <see cref="LogPrefix"/>.
	/// </summary>
	public static class DebugHelper
	{
		#region Public Methods

		/// <inheritdoc cref="Debug.Log(object, Object)"/>
		/// <param name="_message"><inheritdoc cref="Debug.Log(object, Object)" path="/param[@name='message']"/></param>
		/// <param name="_ePrefix"><see cref="LogPrefix"/> of the log.</param>
		/// <param name="_context"><inheritdoc cref="Debug.Log(object, Object)" path="/param[@name='context']"/></param>
		public static void Log(object _message, LogPrefix _ePrefix, UnityEngine.Object _context = null)
		{
			// The message is written as "PREFIX: message", with the prefix name upper-cased.
			// Example: a member named Network logs as "NETWORK: message". The context object is
			// passed through so selecting the entry in the Console highlights it.
			Debug.Log($"{strGetPrefix(_ePrefix)}: {_message}", _context);
		}

		/// <inheritdoc cref="Debug.Log(object, Object)"/>
		/// <param name="_message"><inheritdoc cref="Debug.Log(object, Object)" path="/param[@name='message']"/></param>
		/// <param name="_context"><inheritdoc cref="Debug.Log(object, Object)" path="/param[@name='context']"/></param>
		public static void Log(object _message, UnityEngine.Object _context = null)
		{
			// Overloads without a prefix hand the message to Debug unchanged.
			Debug.Log(_message, _context);
		}

		/// <inheritdoc cref="Debug.LogWarning(object, Object)"/>
		/// <param name="_message"><inheritdoc cref="Debug.LogWarning(object, Object)" path="/param[@name='message']"/></param>
		/// <param name="_ePrefix"><see cref="LogPrefix"/> of the log.</param>
		/// <param name="_context"><inheritdoc cref="Debug.LogWarning(object, Object)" path="/param[@name='context']"/></param>
		public static void LogWarning(object _message, LogPrefix _ePrefix, UnityEngine.Object _context = null)
		{
			// Same format as Log, but written as a warning.
			Debug.LogWarning($"{strGetPrefix(_ePrefix)}: {_message}", _context);
		}

		/// <inheritdoc cref="Debug.LogWarning(object, Object)"/>
		/// <param name="_message"><inheritdoc cref="Debug.LogWarning(object, Object)" path="/param[@name='message']"/></param>
		/// <param name="_context"><inheritdoc cref="Debug.LogWarning(object, Object)" path="/param[@name='context']"/></param>
		public static void LogWarning(object _message, UnityEngine.Object _context = null)
		{
			Debug.LogWarning(_message, _context);
		}

		/// <inheritdoc cref="Debug.LogError(object, Object)"/>
		/// <param name="_message"><inheritdoc cref="Debug.LogError(object, Object)" path="/param[@name='message']"/></param>
		/// <param name="_ePrefix"><see cref="LogPrefix"/> of the log.</param>
		/// <param name="_context"><inheritdoc cref="Debug.LogError(object, Object)" path="/param[@name='context']"/></param>
		public static void LogError(object _message, LogPrefix _ePrefix, UnityEngine.Object _context = null)
		{
			// Same format as Log, but written as an error.
			Debug.LogError($"{strGetPrefix(_ePrefix)}: {_message}", _context);
		}

		/// <inheritdoc cref="Debug.LogError(object, Object)"/>
		/// <param name="_message"><inheritdoc cref="Debug.LogError(object, Object)" path="/param[@name='message']"/></param>
		/// <param name="_context"><inheritdoc cref="Debug.LogError(object, Object)" path="/param[@name='context']"/></param>
		public static void LogError(object _message, UnityEngine.Object _context = null)
		{
			Debug.LogError(_message, _context);
		}

		/// <inheritdoc cref="Debug.LogException(Exception, Object)"/>
		/// <param name="_exception"><inheritdoc cref="Debug.LogException(Exception, Object)" path="/param[@name='exception']"/></param>
		/// <param name="_context"><inheritdoc cref="Debug.LogException(Exception, Object)" path="/param[@name='context']"/></param>
		public static void LogException(Exception _exception, UnityEngine.Object _context = null)
		{
			// Exceptions are logged as they are, with no prefix, so the stack trace stays intact.
			Debug.LogException(_exception, _context);
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Returns a string representing the <paramref name="_ePrefix"/>, stringified to upper case.
		/// </summary>
		/// <param name="_ePrefix">Prefix to stringify.</param>
		/// <returns>Upper case string of the passed <paramref name="_ePrefix"/>.</returns>
		private static string strGetPrefix(LogPrefix _ePrefix)
		{
			// ToUpper uses the current culture, so the prefix text can differ between locales. A
			// value not defined in LogPrefix prints as its number.
			return _ePrefix.ToString().ToUpper();
		}

		#endregion Private Methods
	}
}
