using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace CsvHelper
{
	/// <summary>
	/// Config tables: Resources/Data/&lt;file&gt; is a header line and one row per line, cells split at commas.
	/// Each loaded table is kept in CsvParserCollection under its file name.
	/// </summary>
	public class CsvMgr
	{
		private static CsvMgr mInstance;
		public Dictionary<string, object> CsvParserCollection = new Dictionary<string, object>();

		public static CsvMgr GetInstance()
		{
			if (mInstance == null)
			{
				mInstance = new CsvMgr();
			}
			return mInstance;
		}

		public ArrayList Load(string file, Func<CsvRow, object> build)
		{
			ArrayList list = new ArrayList();
			TextAsset asset = Resources.Load("Data/" + file.Replace(".csv", "")) as TextAsset;
			if (asset == null)
			{
				KXDebug.LogError("table not found: " + file);
			}
			else
			{
				string[] lines = asset.text.Replace("\r", "").Split('\n');
				string[] head = lines[0].Split(',');
				for (int i = 1; i < lines.Length; i++)
				{
					if (lines[i].Trim() == string.Empty)
					{
						continue;
					}
					string[] cells = lines[i].Split(',');
					CsvRow row = new CsvRow();
					for (int j = 0; j < head.Length && j < cells.Length; j++)
					{
						row[head[j].Trim()] = cells[j].Trim();
					}
					list.Add(build(row));
				}
			}
			CsvParserCollection[file] = list;
			return list;
		}

		/// <summary>
		/// The row whose Id column is id, in a table loaded as rows.
		/// </summary>
		public CsvRow Find(string file, int id)
		{
			foreach (CsvRow r in CsvParserCollection[file] as ArrayList)
			{
				if (r.Int("Id") == id)
				{
					return r;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// One row: column name to cell text; a missing or empty cell reads as 0 / "".
	/// </summary>
	public class CsvRow : Dictionary<string, string>
	{
		public string Str(string key)
		{
			string s;
			return TryGetValue(key, out s) ? s : string.Empty;
		}

		public int Int(string key)
		{
			int v;
			int.TryParse(Str(key), out v);
			return v;
		}

		public float Float(string key)
		{
			float v;
			float.TryParse(Str(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v);
			return v;
		}

		public bool Bool(string key)
		{
			return Str(key) == "1";
		}
	}
}
