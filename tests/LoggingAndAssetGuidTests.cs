/*
 * Tests DebugHelper's prefixed logging, LogSystemInfo's report on Awake, and
 * AssetGuidProviderReference's equality by GUID. Log output is read through
 * TestHost.strCaptureLog.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using WelroRix.Unity;
using Xunit;

namespace WelroRix.Tests
{
	public class LoggingAndAssetGuidTests
	{
		/// <summary>
		/// A minimal provider whose GUID each test can set.
		/// </summary>
		private class GuidAsset : ScriptableObject, IAssetGuidProvider
		{
			public string strGuid { get; set; }
		}

		[Fact]
		public void DebugHelper_PrefixesUpperCased_OrPassesTheMessageOn()
		{
			string strLog = TestHost.strCaptureLog(() =>
			{
				DebugHelper.Log("connected", LogPrefix.Network);
				DebugHelper.Log("plain");
				DebugHelper.LogWarning("slow", LogPrefix.Network);
				DebugHelper.LogError("failed");
				DebugHelper.LogException(new InvalidOperationException("boom"));
			});
			string[] arLines = strLog.Split(Environment.NewLine);
			// A prefix shows as its upper-cased name followed by a colon. A message without a
			// prefix passes unchanged, and warnings and errors carry "Warning:" and "Error:" ahead
			// of the text.
			Assert.Equal(new[] { "NETWORK: connected", "plain", "Warning: NETWORK: slow", "Error: failed" }, arLines[..4]);
			Assert.Contains("InvalidOperationException: boom", arLines[4]);
		}

		[Fact]
		public void LogSystemInfo_LogsOneSystemInfoEntryOnAwake()
		{
			string strLog = TestHost.strCaptureLog(() => TestHost.Create<LogSystemInfo>());
			Assert.StartsWith("SYSTEM INFO" + Environment.NewLine + "OS: " + RuntimeInformation.OSDescription, strLog);
			Assert.Contains("CPU: " + SystemInfo.processorType, strLog);
			// The expected GPU line shows that no graphics device is present in this host.
			Assert.Contains("GPU: No graphics device | VRAM: 0", strLog);
			// The memory figure must be a positive whole number with no leading zero.
			Assert.Matches("MEMORY: [1-9][0-9]*", strLog);
		}

		[Fact]
		public void AssetGuidReference_EqualsProvidersByOrdinalGuid()
		{
			AssetGuidProviderReference<GuidAsset> reference = new AssetGuidProviderReference<GuidAsset>();
			// The reference keeps only the GUID string, in its private m_strGuid field.
			TestHost.SetFields(reference, ("m_strGuid", "ab12"));
			GuidAsset asset = ScriptableObject.CreateInstance<GuidAsset>();
			asset.strGuid = "ab12";

			Assert.True(reference.Equals(asset));
			Assert.True(reference.Equals((object)asset));
			AssetGuidProviderReference<GuidAsset> copy = new AssetGuidProviderReference<GuidAsset>();
			TestHost.SetFields(copy, ("m_strGuid", "ab12"));
			Assert.True(reference.Equals(reference) && reference.Equals(copy));
			// The hash code is the GUID string's own hash. A reference with no GUID hashes to 0,
			// as the last assertion shows.
			Assert.Equal("ab12".GetHashCode(), reference.GetHashCode());
			Assert.Equal("ab12", (string)reference);
			asset.strGuid = "AB12";
			// The comparison is ordinal and case-sensitive, so "AB12" does not match. A plain
			// string with the same text is not equal either.
			Assert.False(reference.Equals(asset));
			Assert.False(reference.Equals("ab12"));
			// Casting a null reference to string gives null instead of throwing.
			Assert.Null((string)(AssetGuidProviderReference<GuidAsset>)null);
			Assert.Equal(0, new AssetGuidProviderReference<GuidAsset>().GetHashCode());
		}
	}
}
