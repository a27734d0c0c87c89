using System.Collections;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// TagEntryList.
	/// The new SortedList used to display the result of Export 
	/// </summary>
	public class TagEntryList : SortedList
	{
		#region Field
		/// <summary>
		/// Holds the values in insertion order, alongside the key order kept by the base list.
		/// </summary>
		private ArrayList m_ArrayList;
		#endregion

		#region Constructor

		/// <summary>
		/// Class constructor for TagEntryList.
		/// </summary>
		/// <param name="comparer">UpperCompare</param>
		public TagEntryList(IComparer comparer) : base(comparer)
		{
			m_ArrayList = new ArrayList();
		}

		#endregion

		#region Property

		/// <summary>
		/// Indexer for exclusive use at add and delete
		/// on SortedList,and on ArrayList,just only be read.
		/// </summary>
		public override object this[object key]
		{
			get	
			{
				return base[key];
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// Adds an element with the provided key and value to the 
		/// TagEntryList object, and then sorted.
		/// </summary>
		/// <param name="key">The Key of the element to add</param>
		/// <param name="value">The Value of the element to add</param>
		public override void Add(object key, object value)
		{
			// The base add goes first, so a duplicate key throws before the array list is touched.
			base.Add(key, value);
			m_ArrayList.Add(value);
		}

		/// <summary>
		/// Remove the element at the specified index of the TagEntryList and ArrayList.
		/// </summary>
		/// <param name="lIndex">The zero-based index of the element
		/// to remove.</param>
		public override void RemoveAt(int lIndex)
		{
			// lIndex is a sorted position. Removal from the array list is by value, so the first
			// equal value is removed.
			m_ArrayList.Remove(base.GetByIndex(lIndex));
			base.RemoveAt(lIndex);
		}

		/// <summary>
		/// Removes all elements from the TagEntryList and ArrayList.
		/// </summary>
		public override void Clear()
		{
			base.Clear ();
			m_ArrayList.Clear();
		}

		/// <summary>
		/// Edit element order.
		/// </summary>
		/// <param name="lIndex">The element need to insert</param>
		public void Edit(int lIndex, object key, object value)
		{
			// Verify the lIndex is valid.
			int nKeyIndex = base.IndexOfKey(key);
			if ((lIndex < 0) || (lIndex >= m_ArrayList.Count) || (nKeyIndex >= 0 && nKeyIndex != lIndex))
			{
				return;
			}

			// An out-of-range index, or a key that another element holds, returns without change.
			int nArrayIndex = m_ArrayList.IndexOf(base.GetByIndex(lIndex));
			this.RemoveAt(lIndex);	// SortedList and ArrayList all remove it.
			
			// Sort the TagEntryList by a key.
			base.Add(key, value);

			// The value goes back to the array position of the element it replaces, so insertion
			// order survives a change of key.
			m_ArrayList.Insert(nArrayIndex, value);
		}

		/// <summary>
		/// Gets a value with the specified index of the ArrayList.
		/// </summary>
		/// <param name="lIndex">The zero-based index of the element</param>
		/// <returns>The Value of the specified index</returns>
		public object GetByArrayIndex(int lIndex)
		{
			// Indexed in insertion order, not key order.
			return m_ArrayList[lIndex];
		}
		#endregion
	}
}
