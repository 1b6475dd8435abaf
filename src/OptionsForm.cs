/*
 * Shows each setting as a check box or a number box, stacked top to bottom and filled from the
 * AppSettings passed in; nothing reaches those settings until Apply copies every control back and
 * saves them. AddCheck and AddNumber place their control at the running position m_nTop and move
 * it down. The order of calls in the constructor is therefore the order on screen, and the button
 * row and client height follow from where the last control ended.
 */
using System.Drawing;
using System.Windows.Forms;

namespace smarteditlite
{
	/// <summary>
	/// Which checks run, their thresholds, and whether the ignore lists are used.
	/// </summary>
	class OptionsForm : Form
	{
		AppSettings				m_Settings;
		/// <summary>
		/// Running y position: 12 at first, plus 26 for each check box and 28 for each number row.
		/// </summary>
		int						m_nTop		= 12;

		internal CheckBox		m_ScanWords, m_ScanPhrases, m_ScanCliches, m_ScanTags, m_ScanAdverbs, m_ScanMonitored, m_WordList, m_PhraseList;
		internal NumericUpDown	m_WordOcc, m_PhraseOcc, m_PhraseStart, m_PhraseEnd;

		//-----------------------------------------------------------------------------

		public OptionsForm(AppSettings Settings)
		{
			m_Settings		= Settings;
			Text			= "Options";
			FormBorderStyle	= FormBorderStyle.FixedDialog;
			MaximizeBox		= false;
			MinimizeBox		= false;
			StartPosition	= FormStartPosition.CenterParent;

			m_ScanWords		= AddCheck("Repeated words", Settings.m_bScanWords);
			m_ScanPhrases	= AddCheck("Repeated phrases", Settings.m_bScanPhrases);
			m_ScanCliches	= AddCheck("Clichés", Settings.m_bScanCliches);
			m_ScanTags		= AddCheck("Dialogue tags", Settings.m_bScanTags);
			m_ScanAdverbs	= AddCheck("Adverbs", Settings.m_bScanAdverbs);
			m_ScanMonitored	= AddCheck("Monitored words", Settings.m_bScanMonitored);
			m_WordList		= AddCheck("Use the ignored words", Settings.m_bWordList);
			m_PhraseList	= AddCheck("Use the ignored phrases", Settings.m_bPhraseList);
			m_WordOcc		= AddNumber("Fewest occurrences of a word", Settings.m_nWordOcc);
			m_PhraseOcc		= AddNumber("Fewest occurrences of a phrase", Settings.m_nPhraseOcc);
			m_PhraseStart	= AddNumber("Fewest words in a phrase", Settings.m_nPhraseStart);
			// With eight check boxes and four number rows m_nTop ends at 12 + 8*26 + 4*28 = 332,
			// so the buttons sit at 340 and the client area is 378 high.
			m_PhraseEnd		= AddNumber("Most words in a phrase", Settings.m_nPhraseEnd);

			Button ok = new Button();
			ok.Text			= "OK";
			ok.DialogResult	= DialogResult.OK;
			ok.SetBounds(172, m_nTop + 8, 75, 26);
			Button cancel = new Button();
			cancel.Text			= "Cancel";
			cancel.DialogResult	= DialogResult.Cancel;
			cancel.SetBounds(253, m_nTop + 8, 75, 26);
			Controls.AddRange(new Control[] { ok, cancel });
			// Enter presses OK and Escape presses Cancel; each button's DialogResult closes the
			// dialog with that result.
			AcceptButton	= ok;
			CancelButton	= cancel;
			ClientSize		= new Size(340, m_nTop + 46);
		}

		CheckBox AddCheck(string sText, bool bValue)
		{
			CheckBox box = new CheckBox();
			box.Text	= sText;
			box.Checked	= bValue;
			box.SetBounds(12, m_nTop, 316, 22);
			Controls.Add(box);
			m_nTop += 26;
			return box;
		}

		NumericUpDown AddNumber(string sText, int nValue)
		{
			Label label = new Label();
			label.Text = sText;
			label.SetBounds(12, m_nTop + 3, 240, 20);
			NumericUpDown number = new NumericUpDown();
			number.Minimum	= 1;
			number.Maximum	= 1000;
			// Value is set after Minimum and Maximum because NumericUpDown throws for a value
			// outside its range, and the default Maximum of 100 would reject a saved value such as
			// 200; a saved value below 1 or above 1000 still throws here.
			number.Value	= nValue;
			number.SetBounds(258, m_nTop, 70, 22);
			Controls.AddRange(new Control[] { label, number });
			m_nTop += 28;
			return number;
		}

		//-----------------------------------------------------------------------------

		// OK: puts the dialog's values into the settings and keeps them in settings.dat.
		internal void Apply()
		{
			m_Settings.m_bScanWords		= m_ScanWords.Checked;
			m_Settings.m_bScanPhrases	= m_ScanPhrases.Checked;
			m_Settings.m_bScanCliches	= m_ScanCliches.Checked;
			m_Settings.m_bScanTags		= m_ScanTags.Checked;
			m_Settings.m_bScanAdverbs	= m_ScanAdverbs.Checked;
			m_Settings.m_bScanMonitored	= m_ScanMonitored.Checked;
			m_Settings.m_bWordList		= m_WordList.Checked;
			m_Settings.m_bPhraseList	= m_PhraseList.Checked;
			m_Settings.m_nWordOcc		= (int)m_WordOcc.Value;
			m_Settings.m_nPhraseOcc		= (int)m_PhraseOcc.Value;
			m_Settings.m_nPhraseStart	= (int)m_PhraseStart.Value;
			m_Settings.m_nPhraseEnd		= (int)m_PhraseEnd.Value;
			// Save writes every bool and int field of the settings, not only those the dialog
			// changed.
			m_Settings.Save();
		}
	}
}
