using System.IO;
using System.Windows.Forms;
using ryCommon;

namespace valraLia.Config
{
    /// <summary>
    /// The program's settings; its files lie beside the exe.
    /// </summary>
    public class clsPram
    {
        public const string IniSection = "WebTip";
        public const string IniIntervalKey = "WebTipInterval";
        public static string CommandStr = "";
        public static string IniPath = Path.Combine(Application.StartupPath, "setting.ini");
        public static string DbPath = Path.Combine(Application.StartupPath, "WebTip.db");
        public static string DbPwd = "";
        /// <summary>
        /// 检查间隔(秒)
        /// </summary>
        public static int WebTipInterval = 60;

        public static void LoadPram()
        {
            WebTipInterval = new ClsIni(IniPath).ReadValue(IniSection, IniIntervalKey, 60);
        }
    }
}
