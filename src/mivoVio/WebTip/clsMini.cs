/*
 * Keeps process-wide state for the mini tip window and saves its start position and skin file name
 * in the INI file at valraLia.Config.clsPram.IniPath. SetWinPos writes left and top under the same
 * section and keys that LoadPram reads, so a saved position is restored on the next load.
 */
namespace mivoVio.WebTip {
    using ryCommon;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using X4vckRISblwYfhcLu1;

    internal class clsMini {
        public static bool FullScreenHide = true;
        public static bool OpenHotKey = true;
        public static int BoxHwnd = 0;
        public static int startLeft = -1;
        public static int startTop = -1;
        public static string BoxSkinFileName = "";
        public static List<Form> TipList = new List<Form>();
        /// <summary>
        /// Built during clsMini's static initialization, before any of its members are used.
        /// </summary>
        public static frmMINI miniForm = new frmMINI();

        public static void SetWinPos(int left, int top) {
            ClsIni ini = new ClsIni(valraLia.Config.clsPram.IniPath);
            string section = yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x3e6);
            ini.WriteIni(section, yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x3f2), left.ToString());
            ini.WriteIni(section, yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x408), top.ToString());
        }

        public static void LoadPram() {
            ClsIni ini = new ClsIni(valraLia.Config.clsPram.IniPath);
            string section = yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x3e6);
            // A missing key reads as -1, the same as the field defaults, which means no saved
            // position.
            startLeft = ini.ReadValue(section, yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x3f2), -1);
            startTop = ini.ReadValue(section, yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x408), -1);
            BoxSkinFileName = ini.ReadValue(section, yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x41c), "");
        }
    }
}
