using System.Collections;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// Summary description for UpperCompare.
	/// </summary>
	public class UpperCompare : IComparer 
	{
		#region IComparer Members

		int IComparer.Compare(object x, object y)
		{
			// Delegates to the public Compare through a fresh instance.
			return new UpperCompare().Compare(x, y);
		}

		#endregion

		#region Method
		/// <summary>
		/// Use string.CompareOrdinal to compare String of x and y
		/// </summary>
		/// <param name="x">str1</param>
		/// <param name="y">str2</param>
		public int Compare(object x, object y)
		{
			// A trailing two-character suffix starting with ':' is ignored, so "Tag:1" sorts as
			// "Tag". The comparison is ordinal and case-sensitive.
			int iLenX = x.ToString().Length;
			int iLenY = y.ToString().Length;

			// Cut the suffix.
			if ((iLenX >= 2) && (x.ToString()[iLenX -2] == ':'))
			{
				iLenX = iLenX - 2;
			}

			if ((iLenY >= 2) && (y.ToString()[iLenY -2] == ':'))
			{
				iLenY = iLenY - 2;
			}



			string strx = x.ToString().Substring(0,iLenX);
			string stry = y.ToString().Substring(0,iLenY);

			return string.CompareOrdinal(strx, stry);
		}

		#endregion
	}
}
