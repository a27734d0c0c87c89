// Stand-in for the editor SDK's EditDriver.CsvRecord: the fields of comma-separated lines.
using System.Collections.Generic;

namespace EditDriver
{
	public partial class CsvRecord
	{
		private readonly List<string> m_cols = new List<string>();

		public CsvRecord()
		{
		}

		public CsvRecord(string csvLine)
		{
			AddRecord(csvLine);
		}

		public string[] Cols
		{
			get { return m_cols.ToArray(); }
		}

		public int GetCols()
		{
			return m_cols.Count;
		}

		public void AddRecord(string csvLine)
		{
			m_cols.AddRange(csvLine.Split(','));
		}
	}
}
