using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace smarteditlite
{
	/// <summary>
	/// Edits the scanner's six word lists, one entry a line. The edits reach the scanner only on OK.
	/// </summary>
	class WordListsForm : Form
	{
		static readonly string[] m_ListNames = { "Adverbs", "Clichés", "Dialogue Tags", "Ignored Phrases", "Ignored Words", "Monitored Words" };

		DocumentScanner			m_Scanner;
		List<string>[]			m_Lists;				// the scanner's lists, in the order of m_ListNames
		List<string>[]			m_Edits;				// the copies being edited
		int						m_nShown	= -1;		// which copy the text box shows
		internal ComboBox		m_Picker	= new ComboBox();
		internal TextBox		m_Text		= new TextBox();

		//-----------------------------------------------------------------------------

		public WordListsForm(DocumentScanner Scanner)
		{
			m_Scanner	= Scanner;
			m_Lists		= new List<string>[] { Scanner.m_Adverbs, Scanner.m_Cliches, Scanner.m_Tags, Scanner.m_Phrases, Scanner.m_IgWords, Scanner.m_MonitoredWords };
			m_Edits		= new List<string>[m_Lists.Length];
			for (int i = 0; i < m_Lists.Length; i++)
			{
				m_Edits[i] = new List<string>();
				GLS.CopyLists(m_Lists[i], m_Edits[i]);
			}

			Text			= "Word Lists";
			ClientSize		= new Size(400, 460);
			FormBorderStyle	= FormBorderStyle.FixedDialog;
			MaximizeBox		= false;
			MinimizeBox		= false;
			StartPosition	= FormStartPosition.CenterParent;

			m_Picker.DropDownStyle = ComboBoxStyle.DropDownList;
			m_Picker.Items.AddRange(m_ListNames);
			m_Picker.SetBounds(12, 12, 376, 24);
			m_Picker.SelectedIndexChanged += delegate { ShowList(m_Picker.SelectedIndex); };

			m_Text.Multiline		= true;
			m_Text.AcceptsReturn	= true;
			m_Text.ScrollBars		= ScrollBars.Vertical;
			m_Text.SetBounds(12, 44, 376, 366);

			Button ok = new Button();
			ok.Text			= "OK";
			ok.DialogResult	= DialogResult.OK;
			ok.SetBounds(232, 422, 75, 26);
			Button cancel = new Button();
			cancel.Text			= "Cancel";
			cancel.DialogResult	= DialogResult.Cancel;
			cancel.SetBounds(313, 422, 75, 26);

			Controls.AddRange(new Control[] { m_Picker, m_Text, ok, cancel });
			CancelButton = cancel;
			m_Picker.SelectedIndex = 0;
		}

		//-----------------------------------------------------------------------------

		void ShowList(int nIndex)
		{
			KeepEdits();
			m_nShown		= nIndex;
			m_Text.Text		= GLS.GetStringlistAsString(m_Edits[nIndex], "\r\n");
		}

		// Blank lines are not entries: an empty cliché or tag would match everywhere.
		void KeepEdits()
		{
			if (m_nShown == -1) return;
			GLS.ReadTextIntoList(m_Edits[m_nShown], m_Text.Text);
			m_Edits[m_nShown].RemoveAll(s => s.Length == 0);
		}

		//-----------------------------------------------------------------------------

		// OK: puts the edits into the scanner's lists and saves them all.
		internal void Apply()
		{
			KeepEdits();
			for (int i = 0; i < m_Lists.Length; i++) GLS.CopyLists(m_Edits[i], m_Lists[i]);
			m_Scanner.SaveAllLists();
		}
	}
}
