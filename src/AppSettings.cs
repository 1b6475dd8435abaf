using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace smarteditlite
{
	public class AppSettings
	{
		// The folders end in a separator, since their users append file names.
		public string	m_sFilesFolder;			// engine word lists, shipped beside the program
		public string	m_sCustomFilesFolder;	// the user's word lists and settings.dat
		public string	m_sWorkingFolder;		// where SaveAllLists writes, read back by ReloadCustomFiles

		public bool		m_bScanWords		= true;
		public bool		m_bScanPhrases		= true;
		public bool		m_bScanCliches		= true;
		public bool		m_bScanTags			= true;
		public bool		m_bScanAdverbs		= true;
		public bool		m_bScanMonitored	= true;
		public bool		m_bWordList			= true;		// leave out the ignored words
		public bool		m_bPhraseList		= true;		// leave out the ignored phrases

		public int		m_nWordOcc			= 2;		// fewest occurrences of a reported word
		public int		m_nPhraseOcc		= 2;		// fewest occurrences of a reported phrase
		public int		m_nPhraseStart		= 2;		// fewest words in a phrase
		public int		m_nPhraseEnd		= 6;		// most words in a phrase

		//-----------------------------------------------------------------------------

		public AppSettings()
		{
			m_sFilesFolder			= GLS.GetExeFolder() + Path.DirectorySeparatorChar;
			m_sCustomFilesFolder	= GLS.GetOsFolder(OS_FOLDERS.APP_DATA);
			m_sWorkingFolder		= m_sCustomFilesFolder;
			Directory.CreateDirectory(m_sCustomFilesFolder);
		}

		//-----------------------------------------------------------------------------

		// settings.dat holds a name=value line for each check and number above; bools are 1 or 0.
		// A missing file, an unknown name or a bad number keeps what is set.
		public void Load()
		{
			List<string> lines = new List<string>();
			GLS.LoadFile(lines, m_sCustomFilesFolder + GLS.m_sSettingsFile);

			foreach (string s in lines)
			{
				FieldInfo f = GetType().GetField(GLS.GetBefore(s, '='));
				string sValue = GLS.GetAfter(s, '=');

				if (f != null && f.FieldType == typeof(bool))		f.SetValue(this, GLS.StrToIntDef(sValue, (bool)f.GetValue(this) ? 1 : 0) != 0);
				else if (f != null && f.FieldType == typeof(int))	f.SetValue(this, GLS.StrToIntDef(sValue, (int)f.GetValue(this)));
			}
		}

		//-----------------------------------------------------------------------------

		public void Save()
		{
			List<string> lines = new List<string>();

			foreach (FieldInfo f in GetType().GetFields())
			{
				if (f.FieldType == typeof(bool))		lines.Add(f.Name + "=" + ((bool)f.GetValue(this) ? 1 : 0));
				else if (f.FieldType == typeof(int))	lines.Add(f.Name + "=" + f.GetValue(this));
			}

			GLS.WriteFile(lines, m_sCustomFilesFolder + GLS.m_sSettingsFile);
		}
	}
}
