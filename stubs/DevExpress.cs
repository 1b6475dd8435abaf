// Stand-in for the commercial DevExpress skin library, which no registry serves: it keeps the
// values that Program.Main sets and draws nothing. The program's forms are plain Windows Forms.
namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static void EnableFormSkins()
        {
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();

        public string SkinName;
        public bool UseWindowsXPTheme;
    }
}
