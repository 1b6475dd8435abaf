/*
 * Loads a plain-text or RTF document into a rich text box, runs the scanner over whatever text the
 * box holds, and binds each of the scanner's six result lists to a read-only grid on its own tab
 * below the editor. The constructor builds the menu and layout, then loads the saved settings and
 * sets the scanner up from them. The Options and Word Lists dialogs get this form's settings
 * object and scanner, and write into them only when closed with OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace smarteditlite
{
	/// <summary>
	/// The main window: the document in an editor, the menu, and a tab for each check's results.
	/// </summary>
	public class AAForm : Form
	{
		// In the order of the result lists in RunChecks.
		static readonly string[] m_TabNames = { "Repeated Words", "Repeated Phrases", "Clichés", "Dialogue Tags", "Adverbs", "Monitored Words" };

		/// <summary>
		/// Shared with the Options dialog, which writes into this same object and saves it to
		/// settings.dat.
		/// </summary>
		internal AppSettings		m_Settings	= new AppSettings();
		internal DocumentScanner	m_Scanner	= new DocumentScanner();
		internal RichTextBox		m_Editor	= new RichTextBox();
		/// <summary>
		/// Grid i sits on the tab named m_TabNames[i] and is bound to results[i] in RunChecks, so
		/// all three must keep the same length and order.
		/// </summary>
		internal DataGridView[]		m_Grids		= new DataGridView[m_TabNames.Length];

		//-----------------------------------------------------------------------------

		public AAForm()
		{
			Text		= "Writing Checker";
			ClientSize	= new Size(900, 650);

			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem file = new ToolStripMenuItem("&File");
			file.DropDownItems.Add("&Open...", null, delegate { OnOpen(); });
			file.DropDownItems.Add("&Save Report...", null, delegate { OnSaveReport(); });
			file.DropDownItems.Add("E&xit", null, delegate { Close(); });
			menu.Items.Add(file);
			menu.Items.Add("&Run Checks", null, delegate { RunChecks(); });
			menu.Items.Add("&Options", null, delegate { OnOptions(); });
			menu.Items.Add("&Word Lists", null, delegate { OnWordLists(); });

			ToolStripMenuItem help = new ToolStripMenuItem("&Help");
			string[,] links = { { "Help", GLS.m_sHelpURL }, { "Video Tutorials", GLS.m_sVideoURL }, { "Reviews", GLS.m_sReviewsURL }, { "Buy", GLS.m_sBuyURL },
								{ "Contact", GLS.m_sContactURL }, { "Download", GLS.m_sDownloadURL }, { "Home Page", GLS.m_sHomeURL }, { "Vendor Software", GLS.m_sBWURL } };
			for (int i = 0; i < links.GetLength(0); i++)
			{
				// This local is declared inside the loop so each delegate captures its own
				// address; capturing i would read it after the loop, when it is 8 and out of
				// range.
				string sURL = links[i, 1];
				help.DropDownItems.Add(links[i, 0], null, delegate { GLS.OpenURL(sURL); });
			}
			menu.Items.Add(help);

			SplitContainer split = new SplitContainer();
			split.Dock			= DockStyle.Fill;
			split.Orientation	= Orientation.Horizontal;
			m_Editor.Dock		= DockStyle.Fill;
			split.Panel1.Controls.Add(m_Editor);

			TabControl tabs = new TabControl();
			tabs.Dock = DockStyle.Fill;
			for (int i = 0; i < m_Grids.Length; i++)
			{
				m_Grids[i] = new DataGridView();
				m_Grids[i].Dock					= DockStyle.Fill;
				m_Grids[i].ReadOnly				= true;
				m_Grids[i].AllowUserToAddRows	= false;
				m_Grids[i].AutoSizeColumnsMode	= DataGridViewAutoSizeColumnsMode.Fill;
				TabPage page = new TabPage(m_TabNames[i]);
				page.Controls.Add(m_Grids[i]);
				tabs.TabPages.Add(page);
			}
			split.Panel2.Controls.Add(tabs);

			Controls.Add(split);
			// The menu is added after the fill-docked split so layout reserves its top strip first
			// and the split fills only what is left below it.
			Controls.Add(menu);
			MainMenuStrip = menu;

			// Load runs before Setup so the scanner is set up from saved values rather than
			// defaults.
			m_Settings.Load();
			m_Scanner.Setup(m_Settings);
		}

		//-----------------------------------------------------------------------------

		void OnOpen()
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.InitialDirectory	= GLS.GetOsFolder(OS_FOLDERS.MY_DOCS);
				dlg.Filter				= "Documents (*.txt;*.rtf)|*.txt;*.rtf|All files (*.*)|*.*";
				// Because of the short-circuit &&, the message shows only when a file was chosen
				// and refused; cancelling the dialog shows nothing.
				if (dlg.ShowDialog(this) == DialogResult.OK && !OpenDocument(dlg.FileName))
					MessageBox.Show(this, "Only .txt and .rtf documents can be opened.", Text);
			}
		}

		// Loads a .rtf or .txt document into the editor; any other kind is refused and loads nothing.
		internal bool OpenDocument(string sFile)
		{
			FILE_TYPE type = GLS.GetFileType(sFile);

			if (type == FILE_TYPE.FILE_RTF)			m_Editor.LoadFile(sFile, RichTextBoxStreamType.RichText);
			else if (type == FILE_TYPE.FILE_TEXT)	m_Editor.LoadFile(sFile, RichTextBoxStreamType.PlainText);

			// Only FILE_OTHER is refused, and then the editor keeps the text it had.
			return type != FILE_TYPE.FILE_OTHER;
		}

		//-----------------------------------------------------------------------------

		internal void RunChecks()
		{
			// This scans the editor's current text, so typed or edited text is checked as well as
			// a loaded file.
			m_Scanner.Execute(m_Editor.Text);

			DataList[] results = { m_Scanner.m_WordCounterList, m_Scanner.m_PhraseCounterList, m_Scanner.m_ClicheCounterList,
								   m_Scanner.m_TagCounterList, m_Scanner.m_AdverbCounter, m_Scanner.m_MonitoredWordCounter };
			// The lists are the same objects after every run, so each grid is bound afresh.
			for (int i = 0; i < m_Grids.Length; i++)
			{
				m_Grids[i].DataSource = null;
				m_Grids[i].DataSource = results[i].m_List;
			}
		}

		//-----------------------------------------------------------------------------

		void OnSaveReport()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.InitialDirectory	= GLS.GetOsFolder(OS_FOLDERS.MY_DOCS);
				dlg.Filter				= "Text files (*.txt)|*.txt";
				if (dlg.ShowDialog(this) == DialogResult.OK) m_Scanner.WriteReportFile(dlg.FileName);
			}
		}

		//-----------------------------------------------------------------------------

		void OnOptions()
		{
			using (OptionsForm dlg = new OptionsForm(m_Settings))
			{
				// Cancel leaves both the settings object and settings.dat as they were.
				if (dlg.ShowDialog(this) == DialogResult.OK) dlg.Apply();
			}
		}

		void OnWordLists()
		{
			using (WordListsForm dlg = new WordListsForm(m_Scanner))
			{
				// The dialog edits copies, so on Cancel the scanner's lists are untouched.
				if (dlg.ShowDialog(this) == DialogResult.OK) dlg.Apply();
			}
		}
	}
}
