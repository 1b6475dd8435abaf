using System;
using System.Drawing;
using System.Windows.Forms;

namespace smarteditlite
{
	/// <summary>
	/// The window that shows which check is running and how far it has got, with a Stop button.
	/// The scan runs on this window's thread, so UpdateProgress lets pending window events run.
	/// </summary>
	public class progress : Form
	{
		// In the order of SE_SCANS.
		static readonly string[] m_ScanNames = { "Repeated words", "Repeated phrases", "Clichés", "Dialogue tags", "Adverbs", "Monitored words", "Filtering phrases", "" };

		ScanStatus		m_Status;
		Label			m_Label		= new Label();
		ProgressBar		m_Bar		= new ProgressBar();
		internal Button	m_Stop		= new Button();

		public progress(string sTitle)
		{
			Text			= sTitle;
			ClientSize		= new Size(360, 110);
			FormBorderStyle	= FormBorderStyle.FixedDialog;
			ControlBox		= false;
			ShowInTaskbar	= false;

			m_Label.SetBounds(12, 12, 336, 20);
			m_Bar.SetBounds(12, 38, 336, 22);
			m_Stop.SetBounds(273, 72, 75, 26);
			m_Stop.Text		= "Stop";
			m_Stop.Click	+= delegate { m_Status.m_bStop = true; };

			Controls.AddRange(new Control[] { m_Label, m_Bar, m_Stop });
		}

		public void SetUp(ScanStatus Status)
		{
			m_Status = Status;
		}

		public void SetUpNewSection()
		{
			m_Label.Text	= String.Format("Check {0} of {1}: {2}", m_Status.m_nScanNumber, m_Status.m_nNumberOfScans, m_ScanNames[(int)m_Status.m_Scan]);
			m_Bar.Value		= 0;
			m_Bar.Maximum	= m_Status.m_nItems;
			m_Bar.Step		= m_Status.m_nStep;
			Application.DoEvents();
		}

		public void UpdateProgress()
		{
			m_Bar.PerformStep();
			Application.DoEvents();
		}

		public void SectionFinished()
		{
			m_Bar.Value = m_Bar.Maximum;
			Application.DoEvents();
		}
	}
}
