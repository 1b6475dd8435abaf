namespace smarteditlite
{
	/// <summary>
	/// What a scan tells its progress window: which check of how many is running, how many items it
	/// steps through, and whether the user pressed Stop.
	/// </summary>
	public class ScanStatus
	{
		public bool		m_bStop				= false;
		public int		m_nNumberOfScans	= 0;
		public int		m_nScanNumber		= 0;
		public SE_SCANS	m_Scan				= SE_SCANS.NONE;
		public int		m_nItems			= 0;
		public int		m_nStep				= 1;

		public void Update(SE_SCANS Scan, int nItems, int nStep, int nScanNumber)
		{
			m_Scan			= Scan;
			m_nItems		= nItems;
			m_nStep			= nStep;
			m_nScanNumber	= nScanNumber;
		}
	}
}
