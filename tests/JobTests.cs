/*
 * xUnit tests that drive the main window, both dialogs and the scanner together, writing documents
 * into a temporary folder and reading results back from the grids, the scanner's lists or saved
 * files. Each test instance makes its own folder and points XDG_CONFIG_HOME at it, so settings.dat
 * and saved lists land there and are deleted afterwards. Shown and Strings flatten a grid or
 * result list into strings, so each expectation is an array compared in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using smarteditlite;
using Xunit;

// The tests share the process's environment and its windows, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
	/// <summary>
	/// In this text "the" occurs 7 times and "dog" 3, which the word and phrase expectations below
	/// rely on.
	/// </summary>
	const string Doc = "The dog ran to the big red barn. The big red barn was old.\nAt the end of the day, the dog said hello.\nHe quickly said hello to the dog.\n";

	readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "wc-" + Guid.NewGuid().ToString("N"));

	// Each test gets a user folder of its own: under Mono, GLS.GetOsFolder(APP_DATA) lies in XDG_CONFIG_HOME.
	public JobTests()
	{
		Directory.CreateDirectory(m_sFolder);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_sFolder);
	}

	public void Dispose()
	{
		Directory.Delete(m_sFolder, true);
	}

	string WriteFile(string sName, string sText)
	{
		string sPath = Path.Combine(m_sFolder, sName);
		File.WriteAllText(sPath, sText);
		return sPath;
	}

	// What a results grid shows, a "count phrase fragment" line a row.
	static string[] Shown(DataGridView grid)
	{
		// Values are joined with spaces, so an empty Fragment leaves a trailing space, as in "7
		// the ".
		return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Count"].Value + " " + r.Cells["Phrases"].Value + " " + r.Cells["Fragment"].Value).ToArray();
	}

	static AAForm OpenAndCheck(string sFile)
	{
		AAForm form = new AAForm();
		Assert.True(form.OpenDocument(sFile));
		form.RunChecks();
		return form;
	}

	[Fact]
	public void OpenedTextIsCheckedAndEachCheckShownInItsGrid()
	{
		AAForm form = new AAForm();
		Assert.True(form.OpenDocument(WriteFile("doc.txt", Doc)));
		Assert.Equal(Doc.TrimEnd(), form.m_Editor.Text.TrimEnd());
		// Entries are added straight to the scanner's lists, so the results do not depend on what
		// the constructor loaded into them.
		form.m_Scanner.m_Cliches.Add("At the end of the day");
		form.m_Scanner.m_Tags.Add("said");
		form.m_Scanner.m_Adverbs.Add("quickly");
		form.m_Scanner.m_MonitoredWords.Add("barn");
		form.RunChecks();

		Assert.Equal(new[] { "7 the ", "3 dog ", "2 to ", "2 big ", "2 red ", "2 barn ", "2 said ", "2 hello " }, Shown(form.m_Grids[0]));
		// Shorter repeats such as "big red" or "red barn" are absent because they occur exactly as
		// often as "the big red barn", which contains them.
		Assert.Equal(new[] { "3 the dog ", "2 said hello ", "2 the big red barn ", "2 to the " }, Shown(form.m_Grids[1]));
		Assert.Equal(new[] { "1 at the end of the day " }, Shown(form.m_Grids[2]));
		Assert.Equal(new[] { "2 said " }, Shown(form.m_Grids[3]));
		// Adverb and monitored-word rows carry the sentence as their fragment, while word, phrase,
		// cliché and tag rows leave it empty.
		Assert.Equal(new[] { "1 quickly He quickly said hello to the dog" }, Shown(form.m_Grids[4]));
		// A monitored word gives one row for each sentence it appears in, each with count 1.
		Assert.Equal(new[] { "1 barn The dog ran to the big red barn", "1 barn The big red barn was old" }, Shown(form.m_Grids[5]));
	}

	[Fact]
	public void RtfIsOpenedAsItsText()
	{
		AAForm form = OpenAndCheck(WriteFile("doc.rtf", @"{\rtf1\ansi The cat sat. The {\b cat} ran.\par}"));
		Assert.Equal("The cat sat. The cat ran.", form.m_Editor.Text.TrimEnd());
		Assert.Equal(new[] { "2 the ", "2 cat " }, Shown(form.m_Grids[0]));
	}

	[Fact]
	public void OtherFileTypeIsRefused()
	{
		AAForm form = new AAForm();
		form.m_Editor.Text = "kept";
		Assert.False(form.OpenDocument(WriteFile("doc.doc", "The cat sat.")));
		Assert.Equal("kept", form.m_Editor.Text);
	}

	[Fact]
	public void ReportHoldsEachSection()
	{
		AAForm form = OpenAndCheck(WriteFile("doc.txt", Doc));
		string sReport = Path.Combine(m_sFolder, "report.txt");
		form.m_Scanner.WriteReportFile(sReport);

		string sText = File.ReadAllText(sReport).Replace("\r", "");
		Assert.Contains("Repeated Phrases\n\n3\tthe dog\n2\tsaid hello\n2\tthe big red barn\n2\tto the\n", sText);
		// Here barn comes straight after dog, though the words grid lists to, big and red between
		// them, so the report's order is not the grid's.
		Assert.Contains("Repeated Words\n\n7\tthe\n3\tdog\n2\tbarn\n", sText);
		foreach (string sHeader in new[] { "Cliches", "Tags", "Adverbs", "Monitored Words" }) Assert.Contains(sHeader + "\n", sText);
	}

	[Fact]
	public void StopEndsTheRun()
	{
		AAForm form = new AAForm();
		// 5000 distinct words make the run long enough for the 1 ms timer to fire during it; the
		// tick can run only because the progress window calls Application.DoEvents.
		form.m_Editor.Text = String.Join(". ", Enumerable.Range(0, 5000).Select(i => "w" + i)) + ". big red barn. big red barn.";
		Timer timer = new Timer();
		timer.Interval = 1;
		timer.Tick += delegate { foreach (progress p in Application.OpenForms.OfType<progress>().ToArray()) p.m_Stop.PerformClick(); };
		timer.Start();
		form.RunChecks();
		timer.Stop();

		// Although "big red barn" repeats, a stopped run leaves both grids empty and no progress
		// window open.
		Assert.Empty(Shown(form.m_Grids[0]));
		Assert.Empty(Shown(form.m_Grids[1]));
		Assert.Empty(Application.OpenForms.OfType<progress>());
	}

	[Fact]
	public void OptionsAreKeptAndFollowed()
	{
		AAForm form = new AAForm();
		OptionsForm options = new OptionsForm(form.m_Settings);
		options.m_ScanWords.Checked = false;
		options.m_PhraseOcc.Value = 3;
		options.Apply();

		AppSettings settings = new AppSettings();
		settings.Load();
		Assert.False(settings.m_bScanWords);
		Assert.Equal(3, settings.m_nPhraseOcc);
		Assert.True(settings.m_bScanPhrases);

		// The new form loads the saved file: the word check is off, so its grid is empty, and a
		// phrase minimum of 3 leaves only "the dog".
		form = OpenAndCheck(WriteFile("doc.txt", Doc));
		Assert.Empty(Shown(form.m_Grids[0]));
		Assert.Equal(new[] { "3 the dog " }, Shown(form.m_Grids[1]));
		string sReport = Path.Combine(m_sFolder, "report.txt");
		form.m_Scanner.WriteReportFile(sReport);
		Assert.DoesNotContain("Repeated Words", File.ReadAllText(sReport));
	}

	[Fact]
	public void EditedListIsSavedAndUsed()
	{
		AAForm form = new AAForm();
		WordListsForm lists = new WordListsForm(form.m_Scanner);
		lists.m_Picker.SelectedIndex = 1;
		// Changing the picker commits the shown text into its copy, where the blank lines are
		// dropped.
		lists.m_Text.Text = "at the end of the day\r\n\r\n";
		lists.m_Picker.SelectedIndex = 5;
		lists.m_Text.Text = "barn\r\nold";
		// Apply commits the last list shown, which no picker change has committed.
		lists.Apply();

		Assert.Equal(new[] { "barn", "old" }, File.ReadAllLines(Path.Combine(m_sFolder, "Vendor Software", "SmartEditLite", "monitoredwords.txt")));
		form.OpenDocument(WriteFile("doc.txt", Doc));
		form.RunChecks();
		Assert.Equal(new[] { "1 at the end of the day " }, Shown(form.m_Grids[2]));
		// There are three rows: barn in each of the first two sentences and old in the second.
		Assert.Equal(3, Shown(form.m_Grids[5]).Length);

		Assert.Equal(new[] { "barn", "old" }, new AAForm().m_Scanner.m_MonitoredWords);
	}

	// A scanner set up as AAForm sets it up, with the given lists.
	static DocumentScanner Scanner(string sText, string[] Cliches = null, string[] Tags = null, string[] IgWords = null, string[] Phrases = null, bool bIgnoreLists = true)
	{
		AppSettings settings = new AppSettings();
		settings.m_bWordList = settings.m_bPhraseList = bIgnoreLists;
		DocumentScanner scanner = new DocumentScanner();
		scanner.Setup(settings);
		scanner.m_Cliches.AddRange(Cliches ?? new string[0]);
		scanner.m_Tags.AddRange(Tags ?? new string[0]);
		scanner.m_IgWords.AddRange(IgWords ?? new string[0]);
		scanner.m_Phrases.AddRange(Phrases ?? new string[0]);
		scanner.Execute(sText);
		return scanner;
	}

	static string[] Strings(DataList list)
	{
		return list.m_List.Select(c => c.m_nCount + " " + c.m_String).ToArray();
	}

	[Fact]
	public void IgnoredWordsAndPhrasesAreLeftOutWhenTheListsAreOn()
	{
		const string sText = "The big red barn. The big red barn.";
		// "THE" removes "the" whatever its case, and "the big red barn" is kept although it
		// contains the ignored "big red".
		DocumentScanner on = Scanner(sText, IgWords: new[] { "THE" }, Phrases: new[] { "big red" });
		Assert.Equal(new[] { "2 big", "2 red", "2 barn" }, Strings(on.m_WordCounterList));
		Assert.Equal(new[] { "2 the big red barn" }, Strings(on.m_PhraseCounterList));

		// With the lists off, entries that match exactly are not applied.
		DocumentScanner off = Scanner(sText, IgWords: new[] { "the" }, Phrases: new[] { "the big red barn" }, bIgnoreLists: false);
		Assert.Equal(new[] { "2 the", "2 big", "2 red", "2 barn" }, Strings(off.m_WordCounterList));
		Assert.Equal(new[] { "2 the big red barn" }, Strings(off.m_PhraseCounterList));
	}

	[Fact]
	public void TrimDupPhrasesDropsAShorterPhraseOnlyWithTheSameCount()
	{
		DataDictionary phrases = new DataDictionary();
		phrases.Add("big red dog", 3, 3);
		phrases.Add("red dog", 3, 2);
		phrases.Add("big red", 5, 2);
		phrases.Add("a dog", 1, 2);
		phrases.Add("one two three four", 3, 4);
		ScanStatus status = new ScanStatus();
		progress window = new progress("test");
		window.SetUp(status);
		phrases.TrimDupPhrases(window, status, 2, 2, 3, 1);

		DataList list = new DataList();
		phrases.CopyToList(list, SE_SCANS.PHRASES);
		// "red dog" goes because "big red dog" contains it with the same count 3, while "big red"
		// stays with its larger count 5; "a dog" and the four-word phrase are absent too.
		Assert.Equal(new[] { "5 big red", "3 big red dog" }, Strings(list));
	}

	[Fact]
	public void ClichesAndTagsAreWholeWordsInAnyCase()
	{
		// "Xsaid" and "Saidx" are not counted and "SAID" matches "said", so tags match whole words
		// in any case.
		DocumentScanner scanner = Scanner("Xsaid hello. At the end of the day, we said so. Saidx.", new[] { "at the end of the day" }, new[] { "SAID" });
		Assert.Equal(new[] { "1 at the end of the day" }, Strings(scanner.m_ClicheCounterList));
		Assert.Equal(new[] { "1 said" }, Strings(scanner.m_TagCounterList));
	}

	[Fact]
	public void BadNumberInSettingsKeepsTheDefault()
	{
		AppSettings settings = new AppSettings();
		File.WriteAllLines(settings.m_sCustomFilesFolder + GLS.m_sSettingsFile, new[] { "m_nWordOcc=many", "m_nPhraseEnd=4", "m_bScanTags=0", "m_bScanAdverbs=yes" });
		settings.Load();
		// "many" is not a number, so 2 stays; "0" turns the tag check off, and "yes" leaves the
		// adverb check on.
		Assert.Equal(2, settings.m_nWordOcc);
		Assert.Equal(4, settings.m_nPhraseEnd);
		Assert.False(settings.m_bScanTags);
		Assert.True(settings.m_bScanAdverbs);
	}
}
