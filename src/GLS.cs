/*
 * Static helpers shared across the program: fixed data-file names, web addresses and link colours,
 * plus folder lookup, file-type detection by extension, plain and encrypted line-list file I/O,
 * and small word and string routines. The routines that fill a caller's list (CopyLists, LoadFile,
 * GetCommaList, ReadTextIntoList) clear it first, so its old contents are replaced, not extended.
 * The word routines mostly use IsSpace's whitespace set, while CompleteWord uses the wider set in
 * CharIsWordBreak. ReadEncryptedFile reads a whole file, decrypts it with SEEncrypt and passes the
 * text to ReadTextIntoList, which splits it into trimmed lines.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Windows.Forms;

namespace smarteditlite
{
    public static class GLS
    {
        #region Public Fields

        /// <summary>
        /// These names have no folder part, so they resolve against whatever folder they are
        /// combined with.
        /// </summary>
        public const string m_sAdverbsFile = "adverbs.sefl";
        public const string m_sClichesFile = "cliches.sefl";
        public const string m_sTagsFile = "dialogtags.sefl";
        public const string m_sPhrasesFile = "ignoredphrases.txt";
        public const string m_sWordsFile = "ignoredwords.txt";
        public const string m_sMonitoredWordsFile = "monitoredwords.txt";
        public const string m_sSettingsFile = "settings.dat";
        public const string m_sRibbonXML = "rb.xml";

        public const string m_sHelpURL = "http://www.product.example/help.html";
        public const string m_sHomeURL = "http://www.product.example/";
        public const string m_sDownloadURL = "http://www.product.example/download.html";
        public const string m_sBuyURL = "http://www.product.example/buy.html";
        public const string m_sContactURL = "http://www.product.example/contact.html";
        public const string m_sReviewsURL = "http://www.product.example/smartedit-reviews.html";
        public const string m_sVideoURL = "http://www.product.example/video-tutorials.html";
        public const string m_sBWURL = "http://www.vendor.example";

        /// <summary>
        /// Colours are HTML hex strings, kept as text rather than Color values.
        /// </summary>
        public const string m_sLinkColor = "#4F75AE";
        public const string m_sDisabledLinkColor = "#BCE5F3"; // pale blue
        public const string m_sNoLinkColor = "#201F35"; // dark dark grey

        public const string m_sCopyright = "2012\u20132013"; // don't change -- this is an endash

        public const double m_VersionNumber = 3.011;

        #endregion Public Fields

        #region Public Methods

        /// <summary>
        /// MY_DOCS maps to the user's Personal (Documents) folder; any other OS_FOLDERS value falls
        /// to the application-data branch. The Documents path has no trailing separator but the
        /// application-data path ends with a backslash, so the two results must be joined to file
        /// names differently.
        /// </summary>
        public static string GetOsFolder(OS_FOLDERS folderType)
        {
            string sOut;

            if(folderType == OS_FOLDERS.MY_DOCS)
                sOut = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            else
                sOut = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Vendor Software\SmartEditLite\";

            return sOut;
        }

        public static string GetExeFolder()
        {
            return Path.GetDirectoryName(Application.ExecutablePath);
        }

        //--------->
        public static FILE_TYPE GetFileType(string sFile)
        {
            // The extension is lowercased first, so "Notes.TXT" gives FILE_TEXT; anything else,
            // including a name with no extension, stays FILE_OTHER.
            FILE_TYPE ftOut = FILE_TYPE.FILE_OTHER;

            string sExt = Path.GetExtension(sFile).ToLower();

            if (sExt == ".rtf")
            {
                ftOut = FILE_TYPE.FILE_RTF;
            }
            else if (sExt == ".txt")
            {
                ftOut = FILE_TYPE.FILE_TEXT;
            }

            return ftOut;
        }

        //--------->
        public static bool CopyFolderContents(string sFrom, string sTo, bool bOverWrite = true)
        {
            // Only top-level files are copied, not subfolders. The result is false if the source
            // folder is missing or any copy throws, for example when the destination folder does
            // not exist or a file exists and bOverWrite is false; files copied before the failure
            // stay in place.
            bool bOut = true;

            if(Directory.Exists(sFrom))
            {
                string[] files = Directory.GetFiles(sFrom);

                try
                {
                    string sName, sDestFile;

                    foreach (string s in files)
                    {
                        sName = Path.GetFileName(s);
                        sDestFile = Path.Combine(sTo, sName);
                        File.Copy(s, sDestFile, bOverWrite);
                    }
                }
                catch
                {
                    bOut = false;
                }
            }
            else
            {
                bOut = false;
            }

            return bOut;
        }

        //--------->
        public static void CopyLists(List<string> listFrom, List<string> listTo)
        {
            // After this, listTo holds the same items in the same order as listFrom.
            listTo.Clear();
            listTo.AddRange(listFrom);
        }

        //--------->
        public static void LoadFile(List<string> list, string sFile)
        {
            // The list is cleared before the existence check, so a missing file leaves it empty
            // rather than unchanged. The default encoding matches WriteFile and
            // CreateFileWithContents, so files they write decode the same way here.
            list.Clear();

            if(File.Exists(sFile))
            {
                using (StreamReader file = new StreamReader(sFile, System.Text.Encoding.Default))
                {
                    // Peek returns -1 at end of stream, so no empty item is added for a trailing
                    // newline.
                    while (file.Peek() >= 0)
                    {
                        string st = file.ReadLine();
                        list.Add(st);
                    }
                }
            }
        }

        //--------->
        public static void WriteFile(List<string> list, string sFile)
        {
            // The file is overwritten, not appended to, and each item gets its own newline, so
            // items without embedded line breaks reload through LoadFile as the same list.
            System.IO.StreamWriter file = new System.IO.StreamWriter(sFile, false, System.Text.Encoding.Default);

            foreach (String s in list)
            {
                file.WriteLine(s);
            }
            file.Close();
        }

        //--------->
        public static void CreateFileWithContents(string sFileName, string sContents)
        {
            // Nothing is written, and no folder is created, if the target folder is missing.
            // WriteLine adds a newline after the contents.
            string sDir = Path.GetDirectoryName(sFileName);

            if(Directory.Exists(sDir))
            {
                System.IO.StreamWriter file = new System.IO.StreamWriter(sFileName, false, System.Text.Encoding.Default);
                file.WriteLine(sContents);
                file.Close();
            }
        }

        #region word/string operations

        //--------->
        // only space chars, not extended spaces
        public static bool IsSpace(char ch)
        {
            if (ch == ' ' || ch == '\t' || ch == '\n' || ch == '\v' || ch == '\f' || ch == '\r')
                return true;
            return false;
        }

        public static bool CharIsWordBreak(char ch)
        {
            // Straight and curly double quotes, the straight apostrophe, common punctuation, ASCII
            // whitespace and NUL all count as breaks. Hyphens and curly single quotes do not, so
            // "well-known" stays one word.
            if (ch == '"' || ch == '“' || ch == '\u201D' || ch == ' ' || ch == '\'' ||
                ch == '\\' || ch == '/' || ch == ',' || ch == '.' || ch == '?' ||
                ch == '!' || ch == '@' || ch == ';' || ch == ':' || ch == '#' || 
                ch == '(' || ch == ')' || ch == '\t' || ch == '\r' || ch == '\v' || 
                ch == '\f' || ch == '\n' || ch == '\0')
                return true;
    
            return false;
        }

        //--------->
        public static int WordCount(string sText)
        {
            // Words are counted at each change from a non-space to a space, plus one if the text
            // ends on a non-space. Example: "one  two" counts the space after "one", skips the
            // second space and adds one for the final "o", giving 2. An empty string gives 0
            // through the i > 0 check.
            int nOut = 0;

            char ch, last = 'X';

            int i = 0;
            for(; i < sText.Length; i++)
            {
                ch = sText[i];
                if(IsSpace(ch) && !IsSpace(last))
                        nOut++;

                last = ch;
            }

             // pick off word at end of string?
            if (i > 0 && !IsSpace(last))
                nOut++;


            return nOut;
        }

        //--------->
        public static string GetNextWordInLine(ref string sLine, ref int i, int nLen)
        {
            // The method reads from i up to the next space, steps one character past it, then
            // skips any further whitespace, so i ends on the next word's first character. It sets
            // i to -1 once the line is used up, and -1 must not be passed back in, because
            // sLine[-1] throws. Example: "ab  cd" with i = 0 returns "ab" and leaves i at 4; the
            // next call returns "cd" and sets i to -1.
            string sOut = "";

            // get chars until space or end
            while (i < nLen)
            {
                if (IsSpace(sLine[i]))
                    break;

                sOut += sLine[i];
                i++;
            }

            // now advance beyond whitespace
            i = i + 1;
            while (i < nLen)
            {
                if (!IsSpace(sLine[i]))
                    break;

                i++;
            }

            if (i >= nLen)
                i = -1; // flag end of line

            return sOut;
        }

        //--------->
        public static bool StringsEqual(string s1, string s2)
        {
            // Both strings are uppercased with the current culture before comparing; a null
            // argument throws.
            return s1.ToUpper() == s2.ToUpper();
        }

        //--------->
        public static bool StringContains(string sText, string sFind, bool bCaseSensitive = false)
        {
            // An empty sFind is found at index 0, so the result is always true for it.
            if (bCaseSensitive)
                return (sText.IndexOf(sFind, StringComparison.Ordinal) != -1);

            return (sText.ToUpper().IndexOf(sFind.ToUpper(), StringComparison.Ordinal) != -1);
        }

        //--------->
        public static bool StringContainsWholeWords(string sText, string sFind, bool bCaseSensitive = false)
        {
            // Padding both strings with spaces means a match needs a space on each side. "cat" is
            // found in "the cat sat" but not in "the cats" or "the cat, sat", because punctuation
            // and tabs do not count as boundaries here.
            sText = " " + sText + " ";
            sFind = " " + sFind + " ";

            if (bCaseSensitive)
                return (sText.IndexOf(sFind, StringComparison.Ordinal) != -1);

            return (sText.ToUpper().IndexOf(sFind.ToUpper(), StringComparison.Ordinal) != -1);
        }


        //--------->
        public static bool CompleteWord(string sWord, string sSentence, int nStart, int nSentenceLength)
        {
            // The method checks only the characters on either side of the sWord-length span at
            // nStart; it does not compare the span's text with sWord. Example: "cat" at 4 fails in
            // "the cats" because 's' follows, but passes in "the cat." because '.' is a break.
            bool bOut = true;

            if(nSentenceLength > nStart + sWord.Length && !CharIsWordBreak(sSentence[nStart + sWord.Length]))
            {
                bOut = false;
            }

            if (bOut && nStart > 0 && !CharIsWordBreak(sSentence[nStart - 1]))
            {
                bOut = false;
            }

            return bOut;
        }

        //--------->
        public static  string GetBefore(string s, char ch)
        {
            // If ch is absent, the result is empty rather than the whole string. Example:
            // GetBefore("key=value", '=') gives "key".
            int i = s.IndexOf(ch);

            if (i != -1)
                return s.Substring(0, i);

            return "";
        }

        //--------->
        public static string GetAfter(string s, char ch)
        {
            // The method splits at the first ch, so "a=b=c" gives "b=c"; if ch is absent, the
            // result is empty.
            int i = s.IndexOf(ch);

            if (i != -1)
                return s.Substring(i + 1);

            return "";
        }


        //--------->
        public static int StrToIntDef(string s, int nDefault = -1)
        {
            // Int32.Parse throws on null, non-numeric or out-of-range text, and any such failure
            // returns nDefault.
            try
            {
                return Int32.Parse(s);
            }
            catch
            {
                return nDefault;
            }
        }

        //--------->
        public static void GetCommaList(List<string> list, string sText)
        {
            // Fields are not trimmed, and empty fields between adjacent commas are kept. A
            // trailing comma adds no final empty item, because the remainder check needs text
            // after it. Example: "a,,b," gives "a", "", "b".
            list.Clear();

            int nLast = 0;
            int nNext = sText.IndexOf(',', 0);

            while (nNext != -1)
            {
                string s = sText.Substring(nLast, nNext - nLast);
                list.Add(s);
                nLast = nNext + 1;
                nNext = sText.IndexOf(',', nLast);
            }

            // pick off any remaining text
            if (nLast < sText.Length)
            {
                string s = sText.Substring(nLast, sText.Length - nLast);
                list.Add(s);
            }
        }

        //--------->
        public static void DeDupStringList(List<string> list)
        {
            // Sorting groups equal strings together. Then, for each item, LastIndexOf finds later
            // exact (case-sensitive) copies and removes them from the end until only index i
            // remains. The list ends up sorted, and "Cat" and "cat" both survive.
            list.Sort();

            for(int i = 0; i < list.Count - 1; i++)
            {
                for(int nNext = list.LastIndexOf(list[i]); nNext != i; nNext = list.LastIndexOf(list[i]))
                {
                    list.RemoveAt(nNext);
                }
            }
        }

        //--------->
        public static bool ReadEncryptedFile(List<string> list, string sFile)
        {
            // Any read or decrypt failure, including a missing file, returns false and leaves the
            // list untouched, because the list is cleared only inside ReadTextIntoList, after
            // decryption succeeds.
            bool bOut = true;
            try
            {
                string sEncrypt = "";
                using (StreamReader file = new StreamReader(sFile, System.Text.Encoding.Default))
                {
                    sEncrypt = file.ReadToEnd();
                }

                SEEncrypt se = new SEEncrypt();
                string sText = se.Decrypt(sEncrypt);
                ReadTextIntoList(list, sText);
            }
            catch
            {
                bOut = false;
            }

            return bOut;
        }

        //--------->
            public static void ReadTextIntoList(List<string> list, string sText)
            {
            // Trimming first means leading and trailing blank lines produce no items. Each CR or
            // LF ends a line, and one immediately following CR or LF is skipped so a CRLF pair
            // counts once; further breaks give empty items. Example: "a\r\n\r\nb" gives "a", "",
            // "b". A skipped character also falls into the next substring, but Trim removes it.
            list.Clear();
            sText = sText.Trim();   

            int nLast = 0;

            for (int nNext = 0; nNext < sText.Length; nNext++)
            {
                if (sText[nNext] == '\r' || sText[nNext] == '\n')
                {
                    string sL = sText.Substring(nLast, nNext - nLast).Trim();
                    nLast = nNext + 1;

                    // is next character also one of these?
                    if (nNext + 1 < sText.Length)
                    {
                        if (sText[nNext + 1] == '\r' || sText[nNext + 1] == '\n')
                        {
                            nNext++;
                        }
                    }
                    list.Add(sL);
                }
            }

            // pick off any remaining text
            if (nLast < sText.Length)
            {
                string s = sText.Substring(nLast, sText.Length - nLast).Trim();
                if(s.Length > 0)
                list.Add(s);
            }
        }

        //--------->
        public static string GetStringlistAsString(List<string> list, string sDelim)
        {
            // Every item, the last one included, is followed by sDelim, so ["a","b"] with ","
            // gives "a,b,", and an empty list gives "".
            string sOut = "";

            for (int u = 0; u < list.Count; u++)
            {
                sOut = sOut + list[u] + sDelim;
            }

            return sOut;
        }

        //--------->
        public static void OpenURL(string sURL)
        {
            // A fixed query suffix is appended to the address, and Process.Start then hands the
            // result to the shell to open.
            sURL += "?free";
            System.Diagnostics.Process.Start(sURL);
        }

        #endregion word/string operations

        #endregion Public Methods
    }
}
