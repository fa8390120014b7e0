/*
 * Entry point that enables visual styles and runs the BitFieldExchange form on an STA thread until
 * it closes.
 */
using System;
using System.Windows.Forms;

namespace BitFieldExchange
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new BitFieldExchange());
        }
    }
}
