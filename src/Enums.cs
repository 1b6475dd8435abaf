/*
 * Enumerations shared by the program; SE_SCANS names each scan section and tags progress updates,
 * dictionary copies and report sections.
 */
namespace smarteditlite
{
	public enum SPLASH_ACTION {SPLASH_OPENFILE=0, SPLASH_VIDEO, SPLASH_REVIEWS, SPLASH_BUY, SPLASH_UPDATELICENSE, SPLASH_ONLINEHELP, SPLASH_SUPPORT, SPLASH_DOWNLOAD, SPLASH_CLOSE};
	public enum SE_SCANS {WORDS=0, PHRASES, CLICHES, TAGS, ADVERBS, MONITERED, FILTER, NONE};
	public enum OS_FOLDERS {MY_DOCS=0, APP_DATA};
	public enum FILE_TYPE {FILE_RTF=0, FILE_TEXT, FILE_OTHER};
}
