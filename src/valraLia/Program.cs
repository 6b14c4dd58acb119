/*
 * Stores the first command-line argument, or an empty string when there is none, in
 * Config.clsPram.CommandStr, then runs frmTipView as the main form. Any later arguments are
 * ignored.
 */
using System;
using System.Windows.Forms;
using valraLia.WebTip;

namespace valraLia
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length == 0) Config.clsPram.CommandStr = "";
            else Config.clsPram.CommandStr = args[0];
            Application.Run(new WebTip.frmTipView());
        }
    }
}
