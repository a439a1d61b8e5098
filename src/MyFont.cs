/*
 * Static font set for iTextSharp PDF output. On first use of the class, the static constructor
 * registers iTextAsian.dll from the application's startup folder as a resource source, then
 * creates the shared fonts once: horizontal and vertical Gothic, a Mincho and a Helvetica.
 */
using iTextSharp.text.pdf;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
namespace VisualSeiho2
{
    class MyFont
    {
        //公開フィールド
        public static BaseFont Gothic;
        public static BaseFont GothicT;
        public static BaseFont Mincho;
        public static BaseFont Numlic;

        //非公開フィールド
        private const int CSIDL_FONTS = 0x14;
        private const UInt32 SHGFP_TYPE_CURRENT = 0;

        [DllImport("shell32.dll")]
        private static extern Int32
            SHGetFolderPath(IntPtr hwndOwner, Int32 nFolder, IntPtr hToken, UInt32 dwFlags, StringBuilder pszPath);

        static MyFont()
        {
            //iTextAsian.dllが「フォルダ」にあることを想定しているコード
            BaseFont.AddToResourceSearch(Path.Combine(Application.StartupPath, @"iTextAsian.dll"));

            string fontsFolderPath = GetFontsFolderPath();

            // iTextの日本語用フォントを作成する
            Gothic = BaseFont.CreateFont("HeiseiKakuGo-W5", "UniJIS-UCS2-H", false);
            // The "-V" encoding sets vertical writing, unlike the "-H" used for Gothic.
            GothicT = BaseFont.CreateFont("HeiseiKakuGo-W5", "UniJIS-UCS2-V", false);
            Mincho = BaseFont.CreateFont("HeiseiMin-W3", "UniJIS-UCS2-H", false);
            Numlic = BaseFont.CreateFont("Helvetica", "Cp1250", false);
        }

        // 「フォント」フォルダのパスを取得する
        private static string GetFontsFolderPath()
        {
            // Capacity 260 matches MAX_PATH, the buffer size SHGetFolderPath requires.
            StringBuilder buf = new StringBuilder(260);
            SHGetFolderPath(IntPtr.Zero, CSIDL_FONTS, IntPtr.Zero, SHGFP_TYPE_CURRENT, buf);
            return buf.ToString();
        }

    }
}
