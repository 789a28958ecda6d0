// The style-sheet store: named style sheets and their rows for each check (exclusion words,
// find/replace pairs, settings), kept in the user's style database through System.Data.SqlServerCe.
// The store owns its schema and makes its tables itself (the database file that ships may be empty):
//   Styles (Name)
//   Items  (ID, Style, Test, FindText, ReplaceText, Exclude, Comment, Entry, OptionIndex, OptionText)
// A row with an Entry is a setting (OptionIndex is the position of OptionText in
// PunctuationSigns.BespokeOptions of its check); otherwise it is a find/replace pair, an exclusion,
// or both.
// Export file (UTF-8 text): per exported sheet, a header line made of the two hidden marker strings
// around the sheet's name (AdvancedForm looks for the same markers), then one line a row with the
// eight columns Test..OptionText separated by tabs (backslash, tab and line breaks escaped as \\ \t
// \r \n). Exporting without overwrite adds the sheet to the end of the file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BitFactory.Logging;
using TorvoTor.PerfectIt.Tests;

namespace TorvoTor.PerfectIt.Styles
{
	public class Definitions
	{
		public enum DataBaseAction { Create, NewStyle, DelStyle }

		private const string strColumns = "Test, FindText, ReplaceText, Exclude, Comment, Entry, OptionIndex, OptionText";

		public MemoryLogger logger;
		public bool blnHitError;
		// When set, the database file and its tables are made, if missing, before each use.
		public bool CheckDatabases;
		public bool readOnly;
		public string CurrentStyle;
		// Filled by BespokeExists for one check of CurrentStyle.
		public string strExclude;
		public string[,] arrFindReplace;
		public string[,] arrSettings;
		// Rows of a file without the export marker, kept by blnVerifyPerfectItOldFile for UpgradeOldStyle.
		private string strOldRows;

		public Definitions(MemoryLogger memlog)
		{
			logger = memlog;
		}

		private static string strDatabase
		{
			get
			{
				string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				return Path.Combine(strAppData, IxvoTro.Properties.Settings.Default.AppSettingsFolder, IxvoTro.Properties.Settings.Default.StyleDatabaseFile);
			}
		}

		/// <summary>
		/// Reads the rows of CurrentStyle for one check into strExclude ('¬' before and after each
		/// word), arrFindReplace ([find, replace, comment] rows) and arrSettings ([entry, option
		/// index, option text] rows, in the order they were made). True when the sheet has an
		/// exclusion, a pair or a chosen setting (option other than 0) for the check.
		/// </summary>
		public bool BespokeExists(int test)
		{
			bool blnBespoke = false;
			strExclude = String.Empty;
			arrFindReplace = new string[0, 3];
			arrSettings = new string[0, 3];

			Run(cn =>
			{
				DataRow[] rows = Select(cn, "SELECT " + strColumns + " FROM Items WHERE Style = @p0 AND Test = @p1 ORDER BY ID", CurrentStyle, test).Select();
				DataRow[] rowsPairs = rows.Where(dr => (string)dr["Entry"] == "" && ((string)dr["FindText"] != "" || (string)dr["ReplaceText"] != "")).ToArray();
				DataRow[] rowsSettings = rows.Where(dr => (string)dr["Entry"] != "").ToArray();
				string[] arrExcluded = rows.Select(dr => (string)dr["Exclude"]).Where(s => s != "").ToArray();

				if (arrExcluded.Length > 0)
				{
					strExclude = "¬" + string.Join("¬", arrExcluded) + "¬";
				}

				arrFindReplace = new string[rowsPairs.Length, 3];
				for (int i = 0; i < rowsPairs.Length; i++)
				{
					arrFindReplace[i, 0] = (string)rowsPairs[i]["FindText"];
					arrFindReplace[i, 1] = (string)rowsPairs[i]["ReplaceText"];
					arrFindReplace[i, 2] = (string)rowsPairs[i]["Comment"];
				}

				arrSettings = new string[rowsSettings.Length, 3];
				for (int i = 0; i < rowsSettings.Length; i++)
				{
					arrSettings[i, 0] = (string)rowsSettings[i]["Entry"];
					arrSettings[i, 1] = rowsSettings[i]["OptionIndex"].ToString();
					arrSettings[i, 2] = (string)rowsSettings[i]["OptionText"];
				}

				blnBespoke = arrExcluded.Length > 0 || rowsPairs.Length > 0 || rowsSettings.Any(dr => Convert.ToInt32(dr["OptionIndex"]) != 0);
			});

			return blnBespoke;
		}

		/// <summary>
		/// Adds a row to a sheet: an exclusion or a find/replace pair (not twice), or, when
		/// settingEntry is given, the choice settingOption for that entry.
		/// </summary>
		public void AddItem(int test, string style, string find, string replace, string exclude, string settingEntry, string settingOption)
		{
			Run(cn =>
			{
				if (string.IsNullOrEmpty(settingEntry))
				{
					AddRow(cn, style, test, find, replace, exclude, String.Empty);
				}
				else
				{
					int intOption = Array.IndexOf(new PunctuationSigns().BespokeOptions(test), settingOption);
					PutSetting(cn, style, test, settingEntry, intOption, settingOption, true);
				}
			});
		}

		/// <summary>The names of the style sheets that contain filter, in order.</summary>
		public string[] GetTables(string filter)
		{
			var names = new List<string>();
			Run(cn =>
			{
				foreach (DataRow dr in Select(cn, "SELECT Name FROM Styles WHERE instr(Name, @p0) > 0 ORDER BY Name", filter).Rows)
				{
					names.Add((string)dr["Name"]);
				}
			});
			return names.ToArray();
		}

		/// <summary>
		/// Create: makes the database, if missing, and the sheet, if missing. NewStyle: makes a new
		/// sheet; a name that exists already is an error. DelStyle: removes the sheet and its rows.
		/// A new sheet starts with the setting rows of every check. (Every caller passes extra empty.)
		/// </summary>
		public void DatabaseDo(DataBaseAction action, string style, string extra)
		{
			Run(cn =>
			{
				bool blnExists = Count(cn, "SELECT COUNT(*) FROM Styles WHERE Name = @p0", style) > 0;

				if (action == DataBaseAction.DelStyle)
				{
					Execute(cn, "DELETE FROM Items WHERE Style = @p0", style);
					Execute(cn, "DELETE FROM Styles WHERE Name = @p0", style);
				}
				else if (blnExists && action == DataBaseAction.NewStyle)
				{
					throw new InvalidOperationException("A style sheet named " + style + " exists already.");
				}
				else if (!blnExists)
				{
					Execute(cn, "INSERT INTO Styles (Name) VALUES (@p0)", style);
					AddSettingRows(cn, style);
				}
			}, action == DataBaseAction.Create);
		}

		public void MakeSureMyStyleExists()
		{
			if (!string.IsNullOrEmpty(CurrentStyle))
			{
				DatabaseDo(DataBaseAction.Create, CurrentStyle, String.Empty);
			}
		}

		/// <summary>The sheets cannot be changed when the database file is read-only.</summary>
		public void CheckIfReadOnly()
		{
			readOnly = File.Exists(strDatabase) && (File.GetAttributes(strDatabase) & FileAttributes.ReadOnly) != 0;
		}

		/// <summary>The next free row ID, from which the editor numbers its new rows.</summary>
		public int GetUID()
		{
			int intUID = 1;
			Run(cn => intUID = Count(cn, "SELECT COALESCE(MAX(ID), 0) + 1 FROM Items"));
			return intUID;
		}

		/// <summary>Gives every sheet the setting rows it lacks (sheets made before a check had them).</summary>
		public void AddExtraRows()
		{
			Run(cn =>
			{
				foreach (DataRow dr in Select(cn, "SELECT Name FROM Styles").Rows)
				{
					AddSettingRows(cn, (string)dr["Name"]);
				}
			});
		}

		/// <summary>After the database is first copied, brings every sheet up to the rows of this version.</summary>
		public void AutoUpgradeStyles()
		{
			AddExtraRows();
		}

		/// <summary>Makes a new sheet from the rows of an export file.</summary>
		public void Import(string style, string file)
		{
			DatabaseDo(DataBaseAction.NewStyle, style, String.Empty);

			if (!blnHitError && !Combine(style, file))
			{
				blnHitError = true;
				logger.Log(LogSeverity.Error, file + " is not an exported style sheet.");
			}
		}

		/// <summary>Writes a sheet to the export file, replacing the file or adding to its end.</summary>
		public void Export(string style, string file, bool overwrite)
		{
			Run(cn =>
			{
				using (var sw = new StreamWriter(file, !overwrite, new UTF8Encoding(false)))
				{
					sw.WriteLine(ResourceStrings.fEnUs(1446250290) + style + ResourceStrings.fEnUs(1446248634));
					foreach (DataRow dr in Select(cn, "SELECT " + strColumns + " FROM Items WHERE Style = @p0 ORDER BY ID", style).Rows)
					{
						sw.WriteLine(string.Join("\t", dr.ItemArray.Select(o => Escape(o.ToString()))));
					}
				}
			});
		}

		/// <summary>
		/// Adds the rows of an export file to a sheet: pairs and exclusions it does not have yet, and
		/// settings for entries it has not chosen. False when the file holds no export marker.
		/// </summary>
		public bool Combine(string style, string file)
		{
			bool blnMarked = false;
			Run(cn =>
			{
				string content = File.ReadAllText(file, Encoding.UTF8);
				blnMarked = content.IndexOf(ResourceStrings.fEnUs(1446248634)) > -1;
				if (blnMarked)
				{
					AddRows(cn, style, content);
				}
			});
			return blnMarked;
		}

		/// <summary>
		/// A file without the export marker that holds only rows (as written before the marker line)
		/// can still be taken in: its rows are kept for UpgradeOldStyle. strFirstRow receives the
		/// first row, strRowCount the number of rows.
		/// </summary>
		public bool blnVerifyPerfectItOldFile(string content, ref string strRowCount, ref string strFirstRow)
		{
			string[] arrLines = Lines(content);
			if (arrLines.Length == 0 || !arrLines.All(IsRow))
			{
				return false;
			}

			strOldRows = content;
			strFirstRow = arrLines[0];
			strRowCount = arrLines.Length.ToString();
			return true;
		}

		/// <summary>
		/// Adds rows without the export marker to a sheet, made new first when blnNewStyle is set;
		/// with no rows given, those kept by blnVerifyPerfectItOldFile.
		/// </summary>
		public void UpgradeOldStyle(string style, bool blnNewStyle, string strRows)
		{
			if (blnNewStyle)
			{
				DatabaseDo(DataBaseAction.NewStyle, style, String.Empty);
			}

			if (!blnHitError)
			{
				Run(cn => AddRows(cn, style, string.IsNullOrEmpty(strRows) ? strOldRows : strRows));
			}
		}

		#region rows

		// The default setting rows: one per entry of each check's BespokeStyleDescriptions, at
		// option 0; a sheet that has fewer rows for a check gets the entries past those it has.
		private static void AddSettingRows(SqlCeConnection cn, string style)
		{
			var signs = new PunctuationSigns();
			for (int test = 0; test < 33; test++)
			{
				string[] arrEntries = signs.BespokeStyleDescriptions(test);
				string strOption = signs.BespokeOptions(test)[0];
				int intHave = Count(cn, "SELECT COUNT(*) FROM Items WHERE Style = @p0 AND Test = @p1 AND Entry <> ''", style, test);

				for (int i = intHave; i < arrEntries.Length; i++)
				{
					if (arrEntries[i] != null)
					{
						Insert(cn, style, test, "", "", "", "", arrEntries[i], 0, strOption);
					}
				}
			}
		}

		private static void AddRows(SqlCeConnection cn, string style, string content)
		{
			foreach (string strLine in Lines(content).Where(IsRow))
			{
				string[] f = strLine.Split('\t').Select(Unescape).ToArray();
				int test = int.Parse(f[0]);

				if (f[5] == "")
				{
					AddRow(cn, style, test, f[1], f[2], f[3], f[4]);
				}
				else
				{
					PutSetting(cn, style, test, f[5], int.Parse(f[6]), f[7], false);
				}
			}
		}

		private static void AddRow(SqlCeConnection cn, string style, int test, string find, string replace, string exclude, string comment)
		{
			if (Count(cn, "SELECT COUNT(*) FROM Items WHERE Style = @p0 AND Test = @p1 AND FindText = @p2 AND ReplaceText = @p3 AND Exclude = @p4 AND Entry = ''", style, test, find, replace, exclude) == 0)
			{
				Insert(cn, style, test, find, replace, exclude, comment, "", 0, "");
			}
		}

		// An entry the sheet lacks is added; otherwise blnChoose sets the option of the entry, and
		// without it a chosen option only fills the first row of the entry not chosen yet.
		private static void PutSetting(SqlCeConnection cn, string style, int test, string entry, int option, string text, bool blnChoose)
		{
			if (Count(cn, "SELECT COUNT(*) FROM Items WHERE Style = @p0 AND Test = @p1 AND Entry = @p2", style, test, entry) == 0)
			{
				Insert(cn, style, test, "", "", "", "", entry, option, text);
			}
			else if (blnChoose)
			{
				Execute(cn, "UPDATE Items SET OptionIndex = @p3, OptionText = @p4 WHERE Style = @p0 AND Test = @p1 AND Entry = @p2", style, test, entry, option, text);
			}
			else if (option != 0)
			{
				Execute(cn, "UPDATE Items SET OptionIndex = @p3, OptionText = @p4 WHERE ID = (SELECT MIN(ID) FROM Items WHERE Style = @p0 AND Test = @p1 AND Entry = @p2 AND OptionIndex = 0)", style, test, entry, option, text);
			}
		}

		private static void Insert(SqlCeConnection cn, string style, int test, string find, string replace, string exclude, string comment, string entry, int option, string text)
		{
			Execute(cn, "INSERT INTO Items (Style, " + strColumns + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", style, test, find, replace, exclude, comment, entry, option, text);
		}

		private static bool IsRow(string strLine)
		{
			string[] f = strLine.Split('\t');
			return f.Length == 8 && int.TryParse(f[0], out _) && int.TryParse(f[6], out _);
		}

		private static string[] Lines(string content) => content.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

		private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

		private static string Unescape(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);

		#endregion

		#region database

		// Opens the database for one job; a failure is logged and sets blnHitError, as the callers
		// read it.
		private void Run(Action<SqlCeConnection> job, bool blnMake = false)
		{
			SqlCeConnection cn = null;
			try
			{
				cn = Connect(CheckDatabases || blnMake);
				job(cn);
			}
			catch (Exception err)
			{
				blnHitError = true;
				logger.Log(LogSeverity.Error, err);
			}
			finally
			{
				if (cn != null)
				{
					cn.Close();
					cn.Dispose();
				}
			}
		}

		private static SqlCeConnection Connect(bool blnMake)
		{
			string strConnect = new DbConnectionStringBuilder { { "Data Source", strDatabase } }.ConnectionString;

			if (blnMake && !File.Exists(strDatabase))
			{
				new SqlCeEngine(strConnect).CreateDatabase();
			}

			var cn = new SqlCeConnection();
			cn.ConnectionString = strConnect;
			cn.Open();

			if (blnMake)
			{
				Execute(cn, "CREATE TABLE IF NOT EXISTS Styles (Name TEXT PRIMARY KEY)");
				Execute(cn, "CREATE TABLE IF NOT EXISTS Items (ID INTEGER PRIMARY KEY, Style TEXT, Test INTEGER, FindText TEXT, ReplaceText TEXT, Exclude TEXT, Comment TEXT, Entry TEXT, OptionIndex INTEGER, OptionText TEXT)");
			}

			return cn;
		}

		// Values go in as parameters @p0, @p1, ... in the order given; a null is stored as "".
		private static SqlCeCommand Command(SqlCeConnection cn, string strSQL, object[] arrValues)
		{
			var cmd = new SqlCeCommand(strSQL, cn);
			for (int i = 0; i < arrValues.Length; i++)
			{
				cmd.Parameters.AddWithValue("@p" + i, arrValues[i] ?? String.Empty);
			}
			return cmd;
		}

		private static void Execute(SqlCeConnection cn, string strSQL, params object[] arrValues)
		{
			using (SqlCeCommand cmd = Command(cn, strSQL, arrValues))
			{
				cmd.ExecuteNonQuery();
			}
		}

		private static int Count(SqlCeConnection cn, string strSQL, params object[] arrValues)
		{
			using (SqlCeCommand cmd = Command(cn, strSQL, arrValues))
			{
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		private static DataTable Select(SqlCeConnection cn, string strSQL, params object[] arrValues)
		{
			var dt = new DataTable();
			new SqlCeDataAdapter(Command(cn, strSQL, arrValues)).Fill(dt);
			return dt;
		}

		#endregion
	}
}
