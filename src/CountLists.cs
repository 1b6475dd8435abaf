/*
 * Keeps tallies of text items, each with a count, a word count and a context fragment, and writes
 * them out as reports. DataDictionary gathers items by their text during a scan, can prune them by
 * count and by phrase overlap, and then copies them into a DataList in sorted order. Both
 * containers write a header followed by lines whose layout depends on the scan type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace smarteditlite
{
    /// <summary>
    /// One tallied item: its text, how often it was seen, how many words it spans and an optional
    /// context fragment.
    /// </summary>
    public class CountStruct
    {
        public int m_nCount;			// count tally
        public string m_String;			// the data tallied
		public string m_Fragment;		// some text that provides context for the stored data

		public CountStruct(string s, int nCount, int nWords = 1, string sFragment = "")
		{
			this.m_String = s;	
			this.m_nCount = nCount;
			this.m_nWords = nWords;
			this.m_Fragment = sFragment;

		}

		public int m_nWords;			// # of words per item

		public int Count
		{
		get { return this.m_nCount; }
		}
		public string Phrases
		{
		get { return this.m_String; }
		}
			
		public string Fragment
		{
			get { return this.m_Fragment; }
		}
				
		public int Words
		{
			get { return this.m_nWords; }
		}

	}

	/// <summary>
	/// Ordered list of tallied items, filled in sorted order by DataDictionary.CopyToList; the
	/// entries are the same objects that the dictionary holds, not copies.
	/// </summary>
	public class DataList
	{
		public List<CountStruct> m_List = new List<CountStruct>();

		public void Add(string s, int nCount, int nWords = 1, string sFragment = "")
		{
			this.m_List.Add(new CountStruct(s, nCount, nWords, sFragment));
		}

		public void Add(CountStruct Data)
		{
			this.m_List.Add(Data);
		}

		public void Clear()
		{
			this.m_List.Clear();
		}
		
		public int Count()
		{
			return this.m_List.Count;
		}
		
		/// <summary>
		/// Returns null rather than throwing when the index is negative or past the end.
		/// </summary>
		public CountStruct GetItem(int nIndex)
		{
		if ((nIndex>=0)&&(nIndex < this.m_List.Count))
			return this.m_List[nIndex];
		else
			return null;
		}

		/// <summary>
		/// Only MONITERED and ADVERBS scans write entries; for any other scan type just the header
		/// line is written.
		/// </summary>
		public void WriteToFile(ref StreamWriter file, string sHeader, SE_SCANS scanType)
		{
			file.WriteLine(sHeader + "\n");
			if ((scanType == SE_SCANS.MONITERED )||(scanType== SE_SCANS.ADVERBS))
				{
				foreach (var c in from c in this.m_List orderby c.m_String descending select c)
					{
					// Pads the item text to 20 characters so the fragments line up in a column.
					string sWrite = String.Format("{0} {1}", c.m_String.PadRight(20), c.m_Fragment);
					file.WriteLine(sWrite);
					}
					// fencepost
					file.WriteLine("\r\n\r\n");
				}
			
		}
	}

	/// <summary>
	/// Items keyed by their own text, so each text appears once; Add throws if the key is already
	/// present.
	/// </summary>
	public class DataDictionary
	{
		private Dictionary<string, CountStruct> m_List = new Dictionary<string, CountStruct>();

		public void Add(string s, int nCount, int nWords = 1, string sFragment = "")
		{
			this.m_List.Add(s, new CountStruct(s, nCount, nWords, sFragment));
		}
		
		public void Clear()
		{
			this.m_List.Clear();
		}
		
		public int Count()
		{
			return this.m_List.Count;
		}
		public void RemoveItem(string s)
		{
			if (this.m_List.ContainsKey(s))
				this.m_List.Remove(s);
		}

		public CountStruct GetItem(string s)
		{
			if (this.m_List.ContainsKey(s))
				return this.m_List[s];
			else
				return null;
		}
		
		/// <summary>
		/// Keys are gathered first and removed afterwards, because removing from a Dictionary while
		/// enumerating it throws.
		/// </summary>
		public void FlushWhereCountBelow(int nCount)
		{
			var SortedList = from c in m_List orderby c.Value.m_nCount descending select c;
			
			List<string> delete = new List<string>();
			foreach (var c in SortedList)
			{
				if (c.Value.m_nCount < nCount)
				{
					delete.Add(c.Key);
				}
			}
			for (int i=0;i<delete.Count;i++)
			{
				this.m_List.Remove(delete[i]);
			}
		}
		
		/// <summary>
		/// First drops items seen fewer than nOcc times or spanning fewer than nFrom or more than
		/// nTo words. Then, among items with equal counts, a shorter phrase found inside a longer
		/// one is deleted. For example, "in the" and "in the end" both counted 5: " in the end "
		/// contains " in the ", so "in the" is removed. Setting Status.m_bStop ends the pairwise
		/// pass early.
		/// </summary>
		public void TrimDupPhrases(progress Progress, ScanStatus Status, int nOcc, int nFrom, int nTo, int nStep)
		{
			List<string> delete = new List<string>();
			List<CountStruct> SortedList = new List<CountStruct>();

			// kick out the junk
			foreach (var c in m_List)
			{
				if (c.Value.m_nCount < nOcc)
					delete.Add(c.Key);
				else if ((c.Value.m_nWords < nFrom))
					delete.Add(c.Key);
				else if ((c.Value.m_nWords > nTo))
					delete.Add(c.Key);
				else
					SortedList.Add(c.Value);
			}
			
			// removed deleted items

			foreach (string si in delete)
				m_List.Remove(si);
			delete.Clear();

			// first, just get us into percents instead of items

			Status.Update(SE_SCANS.FILTER, SortedList.Count, 1, nStep);
			Progress.SetUpNewSection();
			
			// then one monster pass, 
			string s;
			for (int i=0; i<SortedList.Count && !Status.m_bStop; i++)
			{
				CountStruct First = SortedList[i];
				// Padding with spaces means only whole words match, so "the" is not found inside
				// "other".
				s = " " + First.m_String + " ";
				// within each len group ...
				for (int z = i+1; z < SortedList.Count; z++)
				{
					CountStruct Second = SortedList[z];
					if (First.m_nCount == Second.m_nCount)
						{
							string t = " " + Second.m_String + " ";
							if (First.m_nWords > Second.m_nWords)
							{
								if (s.IndexOf(t, StringComparison.Ordinal) != -1)
									{
									delete.Add(Second.m_String);
									SortedList.Remove(Second);
									// The list shifted left after the removal, so z is stepped
									// back to avoid skipping the item that moved into this slot.
									z--;
									}
							}
							else if (Second.m_nWords > First.m_nWords)
							{
								if (t.IndexOf(s, StringComparison.Ordinal) != -1)
									{
									delete.Add(First.m_String);
									SortedList.Remove(First);
									// Stepping i back and breaking makes the outer loop reprocess
									// the item that now sits at index i.
									i--;
									break;
									}
							}
						} // equal counts
					} // s from
				Progress.UpdateProgress(); // each line guy
			} // each higher order phrase
			foreach (string si in delete)
				m_List.Remove(si);
			
			
		}
		
		/// <summary>
		/// Empties the target list first. PHRASES entries are ordered by count descending, then by
		/// text; other scan types are ordered by count alone.
		/// </summary>
		public void CopyToList(DataList List, SE_SCANS scanType)
		{
			List.Clear();
			// nexus where we fold our stash of linear data into a list
			if (scanType == SE_SCANS.PHRASES)
			{
				var CountSort = from c in m_List orderby c.Value.m_nCount descending, c.Value.m_String select c;
				foreach (var c in CountSort)
					List.Add(c.Value);
			}
			else
			{
				var CountSort = m_List.OrderByDescending(c => c.Value.m_nCount);
				foreach (var c in CountSort)
					List.Add(c.Value);
			}
		}
		/// <summary>
		/// Each scan type has its own layout and returns after writing; a type matching no branch
		/// gets only the header.
		/// </summary>
		public void WriteToFile(ref StreamWriter file, string sHeader, SE_SCANS scanType)
		{
			file.WriteLine(sHeader + "\n");
			if ((scanType == SE_SCANS.CLICHES ) || (scanType == SE_SCANS.TAGS))
			{
					foreach (var c in from c in this.m_List orderby c.Value.m_nCount descending, c.Value.m_String select c)
					{
						// Tab-separated count, word count and text.
						string sWrite = String.Format("{0}\t{1}\t{2}", c.Value.m_nCount, c.Value.m_nWords, c.Value.m_String);
					file.WriteLine(sWrite);
					}
					// fencepost
					file.WriteLine("\r\n\r\n");
					return;
			} 
				
			if (scanType == SE_SCANS.WORDS)
				{
				foreach (var c in from c in this.m_List orderby c.Value.m_nCount descending, c.Value.m_String select c)
					{
						// Words seen only once are left out of the report.
						if (c.Value.m_nCount > 1)
						{
						string sWrite = String.Format("{0}\t{1}", c.Value.m_nCount, c.Value.m_String);
					file.WriteLine(sWrite);
						}
					}
					// fencepost
					file.WriteLine("\r\n\r\n");
					return;
			}

			if (scanType == SE_SCANS.PHRASES)
			{
				foreach (var c in from c in this.m_List orderby c.Value.m_nCount descending, c.Value.m_String select c)
					{
						// As with words, phrases seen only once are left out.
						if (c.Value.m_nCount > 1)
						{
						string sWrite = String.Format("{0}\t{1}", c.Value.m_nCount, c.Value.m_String);
					file.WriteLine(sWrite);
						}
					}
					// fencepost
					file.WriteLine("\r\n\r\n");
					return;
			}
			if ((scanType == SE_SCANS.MONITERED )||(scanType== SE_SCANS.ADVERBS))
				{
				foreach (var c in from c in this.m_List orderby c.Value.m_String descending select c)
					{
					string sWrite = String.Format("{0} {1}", c.Value.m_String.PadRight(20), c.Value.m_Fragment);
					file.WriteLine(sWrite);
					}
					// fencepost
					file.WriteLine("\r\n\r\n");
			}
			
			
		}
	}
}
