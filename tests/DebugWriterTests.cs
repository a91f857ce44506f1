/*
 * Tests DebugWriter's static line buffer and its file helpers against a fresh nested temp folder.
 * Because the buffer is static, the first test clears it before building text, so lines left over
 * from other callers do not leak in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelroRix.Unity;
using Xunit;

namespace WelroRix.Tests
{
	public class DebugWriterTests
	{
		/// <summary>
		/// A new GUID for each test-class instance keeps runs apart. The "nested" level does not
		/// exist yet, so the tests show that writing creates the missing folders.
		/// </summary>
		private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "DebugWriterTests", Guid.NewGuid().ToString("N"), "nested");

		[Fact]
		public void BuiltText_IsWrittenToANewFolder_ThenClearedUnlessKept()
		{
			DebugWriter.ClearDebugLines();
			DebugWriter.AddDebugLine("first");
			DebugWriter.AddDebugList(new List<string> { "a", "b" }, "Start", "End");
			DebugWriter.AddDebugLine("MARK");
			DebugWriter.InsertDebugLine(0, "top");
			DebugWriter.InsertDebugList(4, new List<string> { "x", "y" }, "S", "E");
			// The MARK line is replaced by the list, with the null header showing as the empty
			// line before r1 in the expected text.
			DebugWriter.ReplaceByDebugList("MARK", new List<string> { "r1", "r2" }, null, "done");

			// WriteToFile returns the full path of the file it wrote.
			string strPath = DebugWriter.WriteToFile(m_strFolder, "log.txt", false);
			Assert.Equal(Path.Combine(m_strFolder, "log.txt"), strPath);
			string strExpected = "\ntop\nS\nx\ny\nE\nfirst\nStart\na\nb\nEnd\n\nr1\nr2\ndone";
			Assert.Equal(strExpected, File.ReadAllText(strPath));

			// Kept, so the next write has the same text; that write clears it.
			DebugWriter.WriteToFile(m_strFolder, "again.txt");
			Assert.Equal(strExpected, File.ReadAllText(Path.Combine(m_strFolder, "again.txt")));
			DebugWriter.WriteToFile(m_strFolder, "empty.txt");
			Assert.Equal("", File.ReadAllText(Path.Combine(m_strFolder, "empty.txt")));
			Directory.Delete(m_strFolder, true);
		}

		[Fact]
		public void DeleteOldestFiles_KeepsTheNewestMatches()
		{
			// Called before the folder exists, so it must return without throwing on a missing
			// path.
			DebugWriter.DeleteOldestFilesInPathOfExtensionAboveCount(m_strFolder, "*.txt", 0);
			Directory.CreateDirectory(m_strFolder);
			for (int i = 0; i < 4; i++)
			{
				string strFile = Path.Combine(m_strFolder, $"f{i}.txt");
				File.WriteAllText(strFile, "");
				// Write times are one day apart, making f0 the oldest and f3 the newest.
				File.SetLastWriteTime(strFile, new DateTime(2020, 1, 1).AddDays(i));
			}
			File.WriteAllText(Path.Combine(m_strFolder, "other.log"), "");

			// A count of 2 keeps the two newest matches, f2 and f3. other.log does not match
			// "*.txt", so it stays.
			DebugWriter.DeleteOldestFilesInPathOfExtensionAboveCount(m_strFolder, "*.txt", 2);
			string[] arLeft = Directory.GetFiles(m_strFolder).Select(Path.GetFileName).OrderBy((string s) => s).ToArray();
			Assert.Equal(new[] { "f2.txt", "f3.txt", "other.log" }, arLeft);
			Directory.Delete(m_strFolder, true);
		}
	}
}
