/*
 * Scans a document's text by splitting it into sentences, then counting repeated words, clichés,
 * dialog tags, repeated multi-word phrases, monitored words and adverbs, each section only when
 * its setting is on. Setup must run before any other method, because they all read m_Settings; it
 * loads the built-in lists and then the user lists. Execute clears the previous results and runs
 * the enabled sections in a fixed order behind a progress window that shares its ScanStatus. It
 * ends by copying four of the dictionaries into their public DataList fields. WriteReportFile
 * writes the current results to a text file.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

namespace smarteditlite
{
	class DocumentScanner
	{
		/// <summary>
		/// Stays null until Setup, so every other method depends on Setup having run first.
		/// </summary>
		AppSettings			m_Settings;
		/// <summary>
		/// Counters keyed by lower-cased text. Execute fills them, and CopyDictionaries copies them
		/// into the matching ...List fields.
		/// </summary>
		DataDictionary		m_PhraseCounter				= new DataDictionary();
		DataDictionary		m_WordFrequencyCounter		= new DataDictionary();
		DataDictionary		m_ClicheCounter				= new DataDictionary();
		DataDictionary		m_TagCounter				= new DataDictionary();

		/// <summary>
		/// Monitored words and adverbs go straight into lists, with one Add per matching sentence,
		/// and CopyDictionaries does not copy them.
		/// </summary>
		public DataList				m_MonitoredWordCounter		= new DataList();
		public DataList				m_AdverbCounter				= new DataList();

		public DataList				m_PhraseCounterList			= new DataList();
		public DataList				m_WordCounterList			= new DataList();
		public DataList				m_ClicheCounterList			= new DataList();
		public DataList				m_TagCounterList			= new DataList();

		/// <summary>
		/// The first three lists are loaded from the engine files in Setup and the last three from
		/// the user files in ReloadCustomFiles. m_IgWords and m_Phrases hold entries that are
		/// removed from the results.
		/// </summary>
		public List<String>			m_Adverbs					= new List<String>();
		public List<String>			m_Cliches					= new List<String>();
		public List<String>			m_Tags						= new List<String>();
		public List<String>			m_Phrases					= new List<String>();
		public List<String>			m_IgWords					= new List<String>();
		public List<String>			m_MonitoredWords			= new List<String>();

		ScanStatus					m_ScanStatus				= new ScanStatus();

		//-----------------------------------------------------------------------------

		public DocumentScanner()
		{}

		//-----------------------------------------------------------------------------

		public void ClearLists()
		{
			// Only results are cleared; the word lists loaded from files are kept, so a rescan
			// needs no reload.
			m_WordFrequencyCounter.Clear();
			m_ClicheCounter.Clear();
			m_TagCounter.Clear();
			m_MonitoredWordCounter.Clear();
			m_AdverbCounter.Clear();

			m_PhraseCounter.Clear();

			m_PhraseCounterList.Clear();
			m_WordCounterList.Clear();
			m_ClicheCounterList.Clear();
			m_TagCounterList.Clear();
		}

		//-----------------------------------------------------------------------------

		public void Setup(AppSettings Settings)
		{
			m_Settings	= Settings;

			//...Load engine word lists...
			GLS.ReadEncryptedFile(m_Adverbs, m_Settings.m_sFilesFolder + GLS.m_sAdverbsFile);
			GLS.ReadEncryptedFile(m_Cliches, m_Settings.m_sFilesFolder + GLS.m_sClichesFile);
			GLS.ReadEncryptedFile(m_Tags, m_Settings.m_sFilesFolder + GLS.m_sTagsFile);

			//...Load user word lists...
			ReloadCustomFiles();
		}

		//-----------------------------------------------------------------------------

		public void ReloadCustomFiles()
		{
			// The lists are emptied first so that a reload replaces the user lists instead of
			// appending to them.
			m_Phrases.Clear();
			m_IgWords.Clear();
			m_MonitoredWords.Clear();

			GLS.LoadFile(m_Phrases, m_Settings.m_sCustomFilesFolder + GLS.m_sPhrasesFile);
			GLS.LoadFile(m_IgWords, m_Settings.m_sCustomFilesFolder + GLS.m_sWordsFile);
			GLS.LoadFile(m_MonitoredWords, m_Settings.m_sCustomFilesFolder + GLS.m_sMonitoredWordsFile);
		}

		//-----------------------------------------------------------------------------

		public void SaveAllLists()
		{
			// Duplicates are removed before writing, so each saved file keeps one copy of each
			// entry. All six lists go to the working folder, not to the folders they were read
			// from.
			GLS.DeDupStringList(m_Adverbs);
			GLS.DeDupStringList(m_Cliches);
			GLS.DeDupStringList(m_Tags);
			GLS.DeDupStringList(m_Phrases);
			GLS.DeDupStringList(m_IgWords);
			GLS.DeDupStringList(m_MonitoredWords);

			GLS.WriteFile(m_Adverbs, m_Settings.m_sWorkingFolder + GLS.m_sAdverbsFile);
			GLS.WriteFile(m_Cliches, m_Settings.m_sWorkingFolder + GLS.m_sClichesFile);
			GLS.WriteFile(m_Tags, m_Settings.m_sWorkingFolder + GLS.m_sTagsFile);
			GLS.WriteFile(m_Phrases, m_Settings.m_sWorkingFolder + GLS.m_sPhrasesFile);
			GLS.WriteFile(m_IgWords, m_Settings.m_sWorkingFolder + GLS.m_sWordsFile);
			GLS.WriteFile(m_MonitoredWords, m_Settings.m_sWorkingFolder + GLS.m_sMonitoredWordsFile);
		}

		//-----------------------------------------------------------------------------

		void SetupSteps(ScanStatus Status)
		{
			// This must agree with the ++nScanProgress steps in Execute: each enabled section
			// takes one step, and the phrase section takes two.
			Status.m_nNumberOfScans	= 0;

			if(m_Settings.m_bScanPhrases)		Status.m_nNumberOfScans += 2; //...2 "steps", 1. Building the phrases, 2. De-duping them...
			if(m_Settings.m_bScanWords)			Status.m_nNumberOfScans++;
			if(m_Settings.m_bScanCliches)		Status.m_nNumberOfScans++;
			if(m_Settings.m_bScanMonitored)		Status.m_nNumberOfScans++;
			if(m_Settings.m_bScanTags)			Status.m_nNumberOfScans++;
			if(m_Settings.m_bScanAdverbs)		Status.m_nNumberOfScans++;
		}

		//-----------------------------------------------------------------------------
	
		public void Execute(string sText)
		{
			string	sDocWord, sTempDocWord;
			char	cDocWord, cLastLast;
			int		nNumIndex;
			int		nCharacterCounter, nCharactersInDoc;
			int		nStartIndex;

			ScanStatus	Status		= new ScanStatus();
			List<String>	Sentences	= new List<String>();

			ClearLists();

			// A trailing word-break character is dropped and a '\r' is appended, so the last
			// sentence always ends in '\r' and is flushed by the split loop below.
			if(sText.Length > 0 && GLS.CharIsWordBreak(sText[sText.Length-1]))	sText = sText.Remove(sText.Length-1);

			cDocWord			= ' ';
			sText				+= "\r";
			StringBuilder	TmpGiantString	= new StringBuilder(sText);
			// Line feeds become '\r' so a line break ends a sentence; "\r\n" becomes two '\r', and
			// the empty segment between them is dropped at the length check. Each replacement
			// swaps one char for one, so nCharactersInDoc still matches sText.
			TmpGiantString		= TmpGiantString.Replace('\n', '\r');
			string			SentenceString;
			nCharactersInDoc	= sText.Length;
			nCharacterCounter	= 0;
			nStartIndex			= 0;

			// Only these four scans need Sentences or the rewritten sText; clichés and tags search
			// the text directly.
			if(m_Settings.m_bScanWords || m_Settings.m_bScanPhrases || m_Settings.m_bScanAdverbs || m_Settings.m_bScanMonitored)
			{
				for (; nCharacterCounter < nCharactersInDoc; nCharacterCounter++)
				{
					// cLastLast is the previous character as it was read, before any rewrite at
					// its position.
					cLastLast = cDocWord;
					cDocWord = TmpGiantString[nCharacterCounter];
					// A word-break character ends a sentence when a space comes before it, or when
					// a space or another break follows it. A break between two ordinary characters
					// stays in place.
					if (GLS.CharIsWordBreak(cDocWord))
					{
						if (GLS.IsSpace(cLastLast))		TmpGiantString[nCharacterCounter] = '\r';
						else if (nCharacterCounter < nCharactersInDoc - 1)
						{
							if (GLS.IsSpace(TmpGiantString[nCharacterCounter + 1]) || GLS.CharIsWordBreak(TmpGiantString[nCharacterCounter + 1])) TmpGiantString[nCharacterCounter] = '\r';
						}
					}

					if (TmpGiantString[nCharacterCounter] == '\r')
					{
						// The segment runs from the previous '\r' to this one, and Trim also
						// removes its leading '\r'. If '.' counts as a word break, "Hi. Go\r"
						// gives "Hi" at the '.' and "Go" at the final '\r'.
						SentenceString = TmpGiantString.ToString(nStartIndex, nCharacterCounter - nStartIndex).Trim();
						if (SentenceString.Length > 0) Sentences.Add(SentenceString);
						nStartIndex = nCharacterCounter;
					}
				}
				// From here on, Execute works on this rewritten text.
				sText		= TmpGiantString.ToString();
			}

			SetupSteps(Status);

			// The window receives the same Status object. Every later section checks
			// Status.m_bStop, so once it is set the remaining sections are skipped.
			progress Progress = new progress("Running SmartEdit Checks");
			Progress.StartPosition = FormStartPosition.CenterScreen;
			Progress.SetUp(Status);
			Progress.Show();

			int nScanProgress = 0;

			//...Count repeated words...
			if(m_Settings.m_bScanWords)
			{
				// The word total only sizes the progress section; the loop below ends when
				// GetNextWordInLine sets the index to -1.
				int nWordsInDoc = GLS.WordCount(sText);
				Status.Update(SE_SCANS.WORDS, nWordsInDoc, 1, ++nScanProgress);
				Progress.SetUpNewSection();

				Status.m_bStop			= false;

				int nWordIndex = 0;
				do
				{
					sDocWord = GLS.GetNextWordInLine(ref sText, ref nWordIndex, nCharactersInDoc);
					sDocWord = sDocWord.ToLower();

					// ToLower makes the count case-insensitive. Progress advances only the first
					// time a word is seen.
					CountStruct Count = m_WordFrequencyCounter.GetItem(sDocWord);
					if (Count != null) Count.m_nCount++;
					else { m_WordFrequencyCounter.Add(sDocWord, 1, 1, ""); Progress.UpdateProgress(); }
				}
				while(nWordIndex != -1 && !Status.m_bStop);

				// Ignored words are removed after counting; then words seen fewer than m_nWordOcc
				// times are dropped.
				if(m_Settings.m_bWordList)
				{
					for (nNumIndex = 0; nNumIndex < m_IgWords.Count; nNumIndex++) m_WordFrequencyCounter.RemoveItem(m_IgWords[nNumIndex].ToLower());
				}

				m_WordFrequencyCounter.FlushWhereCountBelow(m_Settings.m_nWordOcc);
				Progress.SectionFinished();
			}

			//...Count the cliches...
			int nTextUpTo = 0;
			int nPos = 0;
			// Clichés and tags are lower-cased, so they are searched for in the lower-cased text.
			string sLowerText = sText.ToLower();
			if (m_Settings.m_bScanCliches && !Status.m_bStop)
			{
				Status.Update(SE_SCANS.CLICHES, m_Cliches.Count + 1, 1, ++nScanProgress);
				Progress.SetUpNewSection();
				for (nNumIndex = 0; nNumIndex < m_Cliches.Count && !Status.m_bStop; nNumIndex++)
				{
					sDocWord = m_Cliches[nNumIndex].ToLower();
					sTempDocWord = sLowerText;
					// nTextUpTo stays 0, so each search starts at the front of the remaining text.
					nPos = sTempDocWord.IndexOf(sDocWord, nTextUpTo, System.StringComparison.Ordinal);
					while (nPos != -1)
					{
						// See if this is a complete word (i.e., not a suffix or substring of a larger word.
						if (GLS.CompleteWord(sDocWord, sTempDocWord, nPos, sTempDocWord.Length))
						{
							CountStruct Count = m_ClicheCounter.GetItem(sDocWord);
							if (Count != null) Count.m_nCount++;
							else m_ClicheCounter.Add(sDocWord, 1, GLS.WordCount(sDocWord), "");
						}
						// Cutting the text to start one character past the hit lets the next
						// IndexOf find the next occurrence, overlapping ones included. nPos and
						// CompleteWord then refer to this shorter string. Example: "as as as" with
						// "as as" matches at 0, then at 2 of "s as as".
						sTempDocWord = sTempDocWord.Substring(nPos + 1);
						nPos = sTempDocWord.IndexOf(sDocWord, nTextUpTo, System.StringComparison.Ordinal);
					}

					Progress.UpdateProgress();
				}
				Progress.SectionFinished();
			}

			//...Count dialog tags...
			if (m_Settings.m_bScanTags && !Status.m_bStop)
			{
				// Same search as the cliché section, applied to each tag and counted in
				// m_TagCounter.
				Status.Update(SE_SCANS.TAGS, m_Tags.Count, 1, ++nScanProgress);
				Progress.SetUpNewSection();
				for(nNumIndex = 0; nNumIndex < m_Tags.Count && !Status.m_bStop; nNumIndex++)
				{
					sDocWord			= m_Tags[nNumIndex].ToLower();
					sTempDocWord		= sLowerText;
					nPos = sTempDocWord.IndexOf(sDocWord, nTextUpTo, System.StringComparison.Ordinal);
					while (nPos != -1)
					{
						// See if this is a complete word (i.e., not a suffix or substring of a larger word.
						if (GLS.CompleteWord(sDocWord, sTempDocWord, nPos, sTempDocWord.Length))
						{
							CountStruct Count = m_TagCounter.GetItem(sDocWord);
							if (Count != null) Count.m_nCount++;
							else m_TagCounter.Add(sDocWord, 1, GLS.WordCount(sDocWord), "");
						}
                        sTempDocWord = sTempDocWord.Substring(nPos + 1);
						nPos = sTempDocWord.IndexOf(sDocWord, nTextUpTo, System.StringComparison.Ordinal);
					}

					Progress.UpdateProgress();
				}
				Progress.SectionFinished();
			}

			//...Break down sentences and count the phrases...
			if (m_Settings.m_bScanPhrases && !Status.m_bStop)
			{
				Status.Update(SE_SCANS.PHRASES, Sentences.Count, 1, ++nScanProgress);
				Progress.SetUpNewSection();
				for (int nTextIndex = 0; nTextIndex < Sentences.Count && !Status.m_bStop; nTextIndex++)
				{
					// Sentences are lower-cased here, so phrase counts ignore case.
					sDocWord = Sentences[nTextIndex].ToLower();

					BreakDownFragmentIntoPhrases(sDocWord, true);
					Progress.UpdateProgress();
				}
				// User phrases are removed after all sentences are broken down and before the
				// frequency trim.
				if(m_Settings.m_bPhraseList)
				{
					//...white out the commonly used phrases the user does not wish to include...
					for (nNumIndex = 0; nNumIndex < m_Phrases.Count; nNumIndex++) m_PhraseCounter.RemoveItem(m_Phrases[nNumIndex].ToLower());
				}

				Progress.SectionFinished();

				//...flush the phrases that do not reach the required frequency...
				if(!Status.m_bStop)
				{
					// This is the second phrase section: TrimDupPhrases takes its own progress
					// step and applies m_nPhraseOcc, m_nPhraseStart and m_nPhraseEnd to the phrase
					// counts.
					m_PhraseCounter.TrimDupPhrases(Progress, Status, m_Settings.m_nPhraseOcc, m_Settings.m_nPhraseStart, m_Settings.m_nPhraseEnd, ++nScanProgress);
					Progress.SectionFinished();					
				}
			}

			//...Count the monitored words...
			if (m_Settings.m_bScanMonitored && !Status.m_bStop)
			{
				Status.Update(SE_SCANS.MONITERED, m_MonitoredWords.Count, 1, ++nScanProgress);
				Progress.SetUpNewSection();
				for (nNumIndex = 0; nNumIndex < m_MonitoredWords.Count && !Status.m_bStop; nNumIndex++)
				{
					sDocWord = m_MonitoredWords[nNumIndex].ToLower();

					for (int nMoWordIndex = 0; nMoWordIndex < Sentences.Count; nMoWordIndex++)
					{
						// The sentence keeps its case while the word is lower-cased. Add is called
						// once for each matching sentence, with that sentence as the last
						// argument, so one word can be added many times.
						if(GLS.StringContainsWholeWords(Sentences[nMoWordIndex], sDocWord, false)) m_MonitoredWordCounter.Add(sDocWord, 1, GLS.WordCount(sDocWord), Sentences[nMoWordIndex]);
					}

					Progress.UpdateProgress();
				}
				Progress.SectionFinished();
			}

			//...Count the Adverbs...
			if (m_Settings.m_bScanAdverbs && !Status.m_bStop)
			{
				Status.Update(SE_SCANS.ADVERBS, m_Adverbs.Count, 1, ++nScanProgress);
				Progress.SetUpNewSection();
				for (nNumIndex = 0; nNumIndex < m_Adverbs.Count && !Status.m_bStop; nNumIndex++)
				{
					sDocWord = m_Adverbs[nNumIndex].ToLower();

                    for (int nMoWordIndex = 0; nMoWordIndex < Sentences.Count; nMoWordIndex++)
					{
						// Same per-sentence matching as the monitored words, collected into
						// m_AdverbCounter.
						if(GLS.StringContainsWholeWords(Sentences[nMoWordIndex], sDocWord, false)) m_AdverbCounter.Add(sDocWord, 1, GLS.WordCount(sDocWord), Sentences[nMoWordIndex]);
					}

					Progress.UpdateProgress();
				}
				Progress.SectionFinished();
			}

			//...load the buffers in for easy reading...
			CopyDictionaries();

			//...close the progress window...
			Progress.Close();
		}

		//-----------------------------------------------------------------------------

		private void BreakDownFragmentIntoPhrases(String	sSentence, bool bRecursive)
		{
			// Records every run of two or more consecutive words in the sentence. The loop grows a
			// phrase from the first word; with bRecursive set, after each word it calls itself
			// without recursion on the rest of the sentence, recording the runs that start at a
			// later word. Example: "a b c" gives "b c" from the nested call, then "a b" and "a b
			// c" from the top call.
			if(sSentence.Length > 0)
			{
				String	sWord;
				int		nLoopCounter	= 1;
				
				int		nWordIndex		= 0;
				String	sTestPhrase		= "";

				do
				{
					sWord		= GLS.GetNextWordInLine(ref sSentence, ref nWordIndex, sSentence.Length);
					if(nLoopCounter == 1) sTestPhrase = sWord;
					else
					{
						sTestPhrase += " " + sWord;
						// nLoopCounter equals the number of words in sTestPhrase at this point.
						UpdatePhraseList(sTestPhrase, nLoopCounter);
					}

					if(bRecursive && nWordIndex != -1)
					{
						string sNewSentence = sSentence.Substring(nWordIndex);
						BreakDownFragmentIntoPhrases(sNewSentence, false);
					}

					nLoopCounter++;
				}
				while(nWordIndex != -1);
			}
		}

		//-----------------------------------------------------------------------------
		private void UpdatePhraseList(string sPhrase, int nWordCount)
		{
			// Each occurrence adds one; the first occurrence creates the entry with its word
			// count.
			CountStruct Count = m_PhraseCounter.GetItem(sPhrase);
			if(Count != null) Count.m_nCount++;
			else m_PhraseCounter.Add(sPhrase, 1, nWordCount, "");
		}

		//-----------------------------------------------------------------------------

		public void WriteReportFile(string sFile)
		{
			// Append is false, so an existing report is overwritten, and the finally block closes
			// the file even if writing a section throws. Sections are chosen by the scan settings,
			// not by whether Execute has run.
			StreamWriter OutputFile = new StreamWriter(sFile, false, Encoding.Default);

			try
			{
				if(m_Settings.m_bScanPhrases)		m_PhraseCounter.WriteToFile(ref OutputFile, "Repeated Phrases", SE_SCANS.PHRASES);
				if(m_Settings.m_bScanWords)			m_WordFrequencyCounter.WriteToFile(ref OutputFile, "Repeated Words", SE_SCANS.WORDS);
				if(m_Settings.m_bScanCliches)		m_ClicheCounter.WriteToFile(ref OutputFile, "Cliches", SE_SCANS.CLICHES);
				if(m_Settings.m_bScanTags)			m_TagCounter.WriteToFile(ref OutputFile, "Tags", SE_SCANS.TAGS);
				if(m_Settings.m_bScanAdverbs)		m_AdverbCounter.WriteToFile(ref OutputFile, "Adverbs", SE_SCANS.ADVERBS);
				if(m_Settings.m_bScanMonitored)		m_MonitoredWordCounter.WriteToFile(ref OutputFile, "Monitored Words", SE_SCANS.MONITERED);
			}
			finally
			{
				OutputFile.Close();
			}
		}

		//-----------------------------------------------------------------------------

		void CopyDictionaries()
		{
			// Only these four dictionaries are copied, because the monitored-word and adverb
			// results are already DataLists.
			m_PhraseCounter.CopyToList(m_PhraseCounterList, SE_SCANS.PHRASES);
			m_WordFrequencyCounter.CopyToList(m_WordCounterList, SE_SCANS.WORDS);
			m_ClicheCounter.CopyToList(m_ClicheCounterList, SE_SCANS.CLICHES);
			m_TagCounter.CopyToList(m_TagCounterList, SE_SCANS.TAGS);
		}
	}
}
