using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WelroRix.Unity
{
	/// <summary>
	/// Class handling debug editing via <see cref="StringBuilder"/>.
	/// </summary>
	public static class DebugWriter
	{
		/// <summary>
		/// The path where the serialized debug files are going to be.
		/// </summary>
		public const string c_strGenerationDataPath = "GenerationData";

		/// <summary>
		/// The debug data that is written to file.
		/// </summary>
		private static StringBuilder DebugStringBuilder = new StringBuilder();

		#region Editing the StringBuilder

		/// <summary>
		/// Appends a string after a line break to the end of the StringBuilder.
		/// </summary>
		/// <param name="_strDebugLine">The string to append.</param>
		public static void AddDebugLine(string _strDebugLine)
		{
			//Add a line break.
			DebugStringBuilder.Append("\n");
			//Add the line.
			DebugStringBuilder.Append(_strDebugLine);
		}

		/// <summary>
		/// Inserts a string after a line break at the specified index in the StringBuilder.
		/// </summary>
		/// <param name="_iIndex">Marker after which the insertion will occur.</param>
		/// <param name="_strDebugLine">The string to insert.</param>
		public static void InsertDebugLine(int _iIndex, string _strDebugLine)
		{
			// Every entry starts with a line break, so the text begins with "\n" and index
			// positions count those breaks. An index outside 0 to Length makes Insert throw.
			DebugStringBuilder.Insert(_iIndex, "\n" + _strDebugLine);
		}

		/// <summary>
		/// Inserts a list of strings, each after a line break at the specified index in the StringBuilder.
		/// </summary>
		/// <param name="_iIndex">Marker after which the insertion will occur.</param>
		/// <param name="_strDebugLines">The list of strings to insert.</param>
		/// <param name="_strCategoryDescriptionStart">Optional: A string that will be inserted after the initial line break.</param>
		/// <param name="_strCategoryDescriptionEnd">Optional: A string that will be inserted after the last list item.</param>
		public static void InsertDebugList(int _iIndex, List<string> _strDebugLines, string _strCategoryDescriptionStart = null, string _strCategoryDescriptionEnd = null)
		{
			// Every piece goes in at the same index and pushes earlier ones back. So the end text
			// goes in first, then the lines in reverse, then the start text. Example: lines A, B
			// with start S and end E give "\nS\nA\nB\nE".
			if (!string.IsNullOrEmpty(_strCategoryDescriptionEnd))
			{
				DebugStringBuilder.Insert(_iIndex, "\n" + _strCategoryDescriptionEnd);
			}

			//Insert the strings in reverse order.
			for (int i = _strDebugLines.Count - 1; i >= 0; i--)
			{
				DebugStringBuilder.Insert(_iIndex, "\n" + _strDebugLines[i]);
			}

			if (!string.IsNullOrEmpty(_strCategoryDescriptionStart))
			{
				DebugStringBuilder.Insert(_iIndex, "\n" + _strCategoryDescriptionStart);
			}
		}

		/// <summary>
		/// Replaces a string marker with a list of strings, each on a new line.
		/// </summary>
		/// <param name="_strReplaceMarker">The string marker to replace.</param>
		/// <param name="_strDebugLines">The list of strings to replace the marker with.</param>
		/// <param name="_strCategoryDescriptionStart">Optional: A string used as the start of the category description.</param>
		/// <param name="_strCategoryDescriptionEnd">Optional: A string used as the end of the category description.</param>
		public static void ReplaceByDebugList(string _strReplaceMarker, List<string> _strDebugLines, string _strCategoryDescriptionStart = null, string _strCategoryDescriptionEnd = null)
		{
			// The block is built once, so every occurrence of the marker gets the same text. An
			// absent marker leaves the builder unchanged.
			string strReplaceString = string.Empty;
			if (!string.IsNullOrEmpty(_strCategoryDescriptionStart))
			{
				strReplaceString += "\n" + _strCategoryDescriptionStart;
			}

			for (int i = 0; i < _strDebugLines.Count; i++)
			{
				strReplaceString += "\n" + _strDebugLines[i];
			}

			if (!string.IsNullOrEmpty(_strCategoryDescriptionEnd))
			{
				strReplaceString += "\n" + _strCategoryDescriptionEnd;
			}

			// The block starts with a line break, so its first line never joins text that stands
			// before the marker.
			DebugStringBuilder.Replace(_strReplaceMarker, strReplaceString);
		}

		/// <summary>
		/// Appends a list of strings, each after a line break to the end of the StringBuilder.
		/// </summary>
		/// <param name="_strDebugLines">The list of strings to append.</param>
		/// <param name="_strCategoryDescriptionStart">Optional: A string that will be appended after the initial line break.</param>
		/// <param name="_strCategoryDescriptionEnd">Optional: A string that will be appended after the last list item.</param>
		public static void AddDebugList(List<string> _strDebugLines, string _strCategoryDescriptionStart = null, string _strCategoryDescriptionEnd = null)
		{
			// Same layout as InsertDebugList, but appended at the end. An empty list with no
			// descriptions adds nothing.
			if (!string.IsNullOrEmpty(_strCategoryDescriptionStart))
			{
				DebugStringBuilder.Append("\n" + _strCategoryDescriptionStart);
			}

			for (int i = 0; i < _strDebugLines.Count; i++)
			{
				//Add a line break.
				DebugStringBuilder.Append("\n" + _strDebugLines[i]);
			}

			if (!string.IsNullOrEmpty(_strCategoryDescriptionEnd))
			{
				DebugStringBuilder.Append("\n" + _strCategoryDescriptionEnd);
			}
		}

		#endregion Editing the StringBuilder

		#region Handling files

		/// <summary>
		/// Deletes the oldest files in a folder based on a specified file extension and
		/// keeps the count of files below/equal a specified value by deleting the oldest ones.
		/// </summary>
		/// <param name="_strPath">The path to the folder where the files are located.</param>
		/// <param name="_strExtension">The file extension to match the files to be deleted.</param>
		/// <param name="_iDeleteAboveCount">The count of files to keep in the folder.</param>
		public static void DeleteOldestFilesInPathOfExtensionAboveCount(string _strPath, string _strExtension, int _iDeleteAboveCount)
		{
			// A missing folder is not an error; nothing is deleted.
			if (!Directory.Exists(_strPath))
			{
				return;
			}
			// The extension is used as a search pattern, so it needs a wildcard such as "*.txt". A
			// bare extension only matches a file of exactly that name.
			if (Directory.GetFiles(_strPath, _strExtension).Length <= _iDeleteAboveCount)
			{
				return;
			}

			// Sorted newest first, so Skip keeps the newest files and deletes the rest. Example: 7
			// files with a count of 5 delete the 2 oldest, and a count of 0 deletes every match.
			FileInfo[] arFilesToDelete = new DirectoryInfo(_strPath).GetFiles(_strExtension).OrderByDescending(x => x.LastWriteTime).Skip(_iDeleteAboveCount)
				.ToArray();
			foreach (FileInfo fileInfo in arFilesToDelete)
			{
				fileInfo.Delete();
			}
		}

		/// <summary>
		/// Writes the <see cref="DebugStringBuilder"/> to a file with the specified path and file name.
		/// Optionally clears the <see cref="DebugStringBuilder"/> after writing.
		/// </summary>
		/// <param name="_strPath">The path of the directory where the file will be created.</param>
		/// <param name="_strFileName">The name of the file to be created.</param>
		/// <param name="_bClearStringBuilder">Optional: Specify whether to clear the StringBuilder after writing. Default is true.</param>
		/// <returns>save file path</returns>
		public static string WriteToFile(string _strPath, string _strFileName, bool _bClearStringBuilder = true)
		{
			// An existing file with the same name is overwritten.
			string sFilePath = Path.Combine(_strPath, _strFileName);

			//Create folder if it does not exist yet.
			Directory.CreateDirectory(_strPath);
			//Create the file.
			File.WriteAllText(path: sFilePath, contents: DebugStringBuilder.ToString());

			// Clearing happens only after the write returns. If writing throws, the collected
			// lines stay in the builder.
			if (_bClearStringBuilder)
			{
				ClearDebugLines();
			}

			// The returned path is relative whenever _strPath is, as with c_strGenerationDataPath.
			return sFilePath;
		}

		/// <summary>
		/// Clears the debug lines stored in the DebugStringBuilder.
		/// </summary>
		public static void ClearDebugLines()
		{
			// Drops all pending text, including any markers still waiting for ReplaceByDebugList.
			DebugStringBuilder.Clear();
		}

		#endregion Handling files
	}
}
