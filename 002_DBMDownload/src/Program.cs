using System;
using System.Windows.Forms;

namespace DBMDownload
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The form reads the project file and the target settings from the command line.
            Application.Run(new DBMDownloadForm(args));
        }
    }
}
