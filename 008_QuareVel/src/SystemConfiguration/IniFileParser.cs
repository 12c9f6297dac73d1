/*
 * Reads an INI-style text file into an in-memory map keyed by section and key, lets callers read,
 * add and remove settings, and writes the map back out as text. The file constructor fills the map
 * through LoadExistingFile, which upper-cases every line, so the read methods upper-case the names
 * they are given to match. AddSetting and DeleteSetting use names exactly as passed, so the read
 * methods only find entries they touch when those names are in upper case. SaveSettings groups
 * entries by section and writes them in the order the dictionary enumerates them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Text;
using QuareVel.Exception;

namespace QuareVel.SystemConfiguration
{
	//---------------------------------------------------------------------------
	public class IniFileParser
	{
		/// <summary>
		/// Used as the dictionary key; as a struct with default equality, two pairs match only when
		/// both strings are equal, case included.
		/// </summary>
		[System.Diagnostics.DebuggerDisplay("[{Section}] {Key}")]
		private struct SectionPair
		{
			public string Section;
			public string Key;
		}

		private readonly string initializationFileName;
		/// <summary>
		/// Maps each section/key pair to its value; values added through AddSetting(section, key)
		/// are null, while loaded values never are.
		/// </summary>
		private readonly Dictionary<SectionPair, string> entries;

		//---------------------------------------------------------------------------
		public IniFileParser()
		{
			this.entries = new Dictionary<SectionPair, string>();
		}

		//---------------------------------------------------------------------------
		public IniFileParser(string fileName)
			: this()
		{
			Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(fileName));

			this.initializationFileName = fileName;

			// A missing file is reported through the exception factory as FileNotFoundException
			// instead of leaving an empty parser.
			if (FileSystem.FileSystemHelper.DoesFileExist(fileName))
			{
				this.LoadExistingFile(fileName);
			}
			else
			{
				throw ExceptionFactory.Instance.CreateException<FileNotFoundException>(
					String.Format("Unable to locate INI file {0}", fileName));
			}
		}

		//---------------------------------------------------------------------------
		public Dictionary<string, string> GetSection(string sectionName)
		{
			Dictionary<string, string> selectedEntries = new Dictionary<string, string>();

			// Loaded sections are stored upper-case, so the name is upper-cased here, as in
			// GetSetting and EnumSection.
			IEnumerable<SectionPair> selectedPairs = this.entries.Keys.Where(sp => String.CompareOrdinal(sp.Section, sectionName.ToUpper()) == 0);
			if (selectedPairs != null)
			{
				foreach (SectionPair sectionPair in selectedPairs)
				{
					string entrySetting = this.entries[sectionPair];
					// A null value is returned as an empty string, so callers of GetSection never
					// see null values.
					selectedEntries.Add(sectionPair.Key, entrySetting != null ? entrySetting : String.Empty);
				}
			}

			return selectedEntries;
		}

		//---------------------------------------------------------------------------
		public string GetSetting(string sectionName, string settingName)
		{
			SectionPair sectionPair;
			sectionPair.Section = sectionName.ToUpper();
			sectionPair.Key = settingName.ToUpper();

			// The indexer throws KeyNotFoundException when the pair is absent; no default value is
			// returned.
			return this.entries[sectionPair];
		}

		//---------------------------------------------------------------------------
		public string[] EnumSection(string sectionName)
		{
			ArrayList tmpArray = new ArrayList();

			foreach (SectionPair pair in this.entries.Keys)
			{
				// Same upper-casing rule as GetSection, here with the == operator; a section with
				// no entries yields an empty array.
				if (pair.Section == sectionName.ToUpper())
				{
					tmpArray.Add(pair.Key);
				}
			}

			return (string[])tmpArray.ToArray(typeof(string));
		}

		//---------------------------------------------------------------------------
		public void AddSetting(string sectionName, string settingName, string settingValue)
		{
			SectionPair sectionPair;
			// Names are stored as passed, not upper-cased: adding "db"/"host" creates an entry
			// that GetSetting("db", "host") will not find, because it looks up "DB"/"HOST".
			sectionPair.Section = sectionName;
			sectionPair.Key = settingName;

			// An existing pair is removed first so that Add, which throws on duplicates, acts as
			// an overwrite.
			if (this.entries.ContainsKey(sectionPair))
			{
				this.entries.Remove(sectionPair);
			}

			this.entries.Add(sectionPair, settingValue);
		}

		//---------------------------------------------------------------------------
		public void AddSetting(string sectionName, string settingName)
		{
			this.AddSetting(sectionName, settingName, null);
		}

		//---------------------------------------------------------------------------
		public void DeleteSetting(string sectionName, string settingName)
		{
			SectionPair sectionPair;
			sectionPair.Section = sectionName;
			sectionPair.Key = settingName;

			// An absent pair is ignored rather than raising an error.
			if (this.entries.ContainsKey(sectionPair))
			{
				this.entries.Remove(sectionPair);
			}
		}

		//---------------------------------------------------------------------------
		public void SaveSettings(string newFilePath)
		{
			ArrayList sectionList = new ArrayList();
			StringBuilder fileContents = new StringBuilder();

			// Distinct sections are collected first so each header is written once, in the order
			// the section first appears among the keys.
			foreach (SectionPair sectionPair in this.entries.Keys)
			{
				if (!sectionList.Contains(sectionPair.Section))
				{
					sectionList.Add(sectionPair.Section);
				}
			}

			foreach (string section in sectionList)
			{
				fileContents.AppendFormat("[{0}]{1}", section, Environment.NewLine);

				foreach (SectionPair sectionPair in this.entries.Keys)
				{
					if (sectionPair.Section == section)
					{
						// A null value formats as empty text, giving a line such as "HOST=".
						fileContents.AppendFormat("{0}={1}{2}",
												   sectionPair.Key,
												   this.entries[sectionPair],
												   Environment.NewLine);
					}
				}
			}

			// The target file is created, or overwritten if it already exists.
			StreamWriter writer = new StreamWriter(newFilePath);
			writer.Write(fileContents.ToString());
			writer.Close();
		}

		//---------------------------------------------------------------------------
		public void SaveSettings()
		{
			this.SaveSettings(this.initializationFileName);
		}

		//---------------------------------------------------------------------------
		private void LoadExistingFile(string fileName)
		{
			TextReader reader = null;

			string readString = null;
			string section = null;
			string[] settingComponents = null;

			try
			{
				reader = new StreamReader(fileName);

				while ((readString = reader.ReadLine()) != null)
				{
					// Trimming and upper-casing the whole line means section names, keys and
					// values are all stored in upper case; "[db]" followed by "host=x" becomes
					// section DB, key HOST, value X.
					readString = readString.Trim().ToUpper();

					if (!String.IsNullOrEmpty(readString) && !readString.Trim().StartsWith(";"))
					{
						// A trimmed line such as "[MAIN]" sets the section for every following
						// setting; "[]" gives an empty section name.
						if (readString.StartsWith("[") && readString.EndsWith("]"))
						{
							section = readString.Substring(1, readString.Length - 2);
						}
						else
						{
							// Splitting into at most two parts keeps any later '=' in the value:
							// "URL=A=B" gives key URL and value A=B. Spaces around '=' are kept,
							// so "A = B" gives key "A " and value " B".
							settingComponents = readString.Split(new char[] { '=' }, 2);
							SectionPair sectionPair;
							string settingValue = null;

							// Settings that appear before any section header are filed under ROOT.
							if (section == null) { section = "ROOT"; }

							sectionPair.Section = section;
							sectionPair.Key = settingComponents[0];

							if (settingComponents.Length > 1)
							{
								settingValue = settingComponents[1];
							}

							// A line without '=' becomes a key with an empty value.
							settingValue = settingValue != null ? settingValue : String.Empty;

							// Add throws ArgumentException when the same key appears twice in one
							// section, which stops loading.
							this.entries.Add(sectionPair, settingValue);
						}
					}
				}
			}
			finally
			{
				// The reader is closed even when parsing throws.
				if (reader != null)
				{ reader.Close(); }
			}
		}
	}
}
