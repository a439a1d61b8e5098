/*
 * Starts the Windows Forms application: enables visual styles, sets the text-rendering default and
 * runs Form1 with the first command-line argument, or null when none is given.
 */
using System;

namespace VisualSeiho2
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイント（引数：開くデータファイル）
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new Form1(args.Length > 0 ? args[0] : null));
        }
    }
}
