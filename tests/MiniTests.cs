using System.Drawing;
using System.Windows.Forms;
using mivoVio.WebTip;
using ryCommon;
using valraLia.Config;
using X4vckRISblwYfhcLu1;
using Xunit;

namespace valraLia.Tests
{
    public class MiniTests
    {
        [Fact]
        public void TheMiniWindowComesBackWhereItWasLeft()
        {
            Helpers.NewFiles();
            clsMini.SetWinPos(210, 160);
            Point loaded = Point.Empty;
            Helpers.RunProgram(main => loaded = Helpers.OnUi(main, () =>
            {
                Point at = clsMini.miniForm.Location;
                clsMini.miniForm.Location = new Point(300, 170);
                clsMini.miniForm.ContextMenuStrip.Items["退出迷你界面ToolStripMenuItem"].PerformClick();
                Assert.False(clsMini.miniForm.Visible);
                return at;
            }));
            Assert.Equal(new Point(210, 160), loaded);
            clsMini.LoadPram();
            Assert.Equal(new Point(300, 170), new Point(clsMini.startLeft, clsMini.startTop));
        }

        [Fact]
        public void SettingsOkSavesAndAppliesAndCancelChangesNothing()
        {
            Helpers.NewFiles();
            ClsIni ini = new ClsIni(clsPram.IniPath);
            string section = yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x3e6), skinKey = yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x41c);
            ini.WriteIni(section, skinKey, "Old");
            Helpers.RunProgram(main => Helpers.OnUi(main, () =>
            {
                frmSetting ok = new frmSetting();
                ok.Show();
                Assert.Equal(new[] { "60", "Old" }, new[] { ok.numInterval.Value.ToString(), ok.txtSkin.Text });
                ok.numInterval.Value = 7;
                ok.txtSkin.Text = "Blue";
                ok.btnOK.PerformClick();
                Assert.Equal(DialogResult.OK, ok.DialogResult);

                frmSetting cancel = new frmSetting();
                cancel.Show();
                cancel.numInterval.Value = 9;
                cancel.txtSkin.Text = "Red";
                cancel.btnCancel.PerformClick();
                Assert.Equal(DialogResult.Cancel, cancel.DialogResult);
                return 0;
            }));
            Assert.Equal(new[] { "7", "Blue" }, new[] { ini.ReadValue(clsPram.IniSection, "WebTipInterval"), ini.ReadValue(section, skinKey) });
            Assert.Equal(7, clsPram.WebTipInterval);
            Assert.Equal("Blue", clsMini.BoxSkinFileName);

            // The interval is read back at the next start.
            clsPram.WebTipInterval = 60;
            Helpers.RunProgram(main => { });
            Assert.Equal(7, clsPram.WebTipInterval);
        }
    }
}
