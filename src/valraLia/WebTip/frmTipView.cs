using System;
using System.Data.SQLite;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Model;
using ryCommon;
using SQLLib.db;
using valraLia.Config;
using WebTip;

namespace valraLia.WebTip
{
    /// <summary>
    /// 主界面：列出监控的网页，定时检查，把提醒交给迷你界面
    /// </summary>
    public class frmTipView : Form
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        internal ListView lvWebTip = new ListView();
        internal MyPage.ctlMyPage ctlMyPage1 = new MyPage.ctlMyPage();
        private System.Windows.Forms.Timer timerCheck;
        private clsDb db;
        private clsWebTip webTip;
        // True while a CheckTip runs, so that two never run at once.
        private volatile bool checking = false;

        public frmTipView()
        {
            lvWebTip.Dock = DockStyle.Fill;
            lvWebTip.View = View.Details;
            lvWebTip.FullRowSelect = true;
            lvWebTip.Columns.Add("名称", 150);
            lvWebTip.Columns.Add("网址", 300);
            lvWebTip.Columns.Add("下次检查", 160);
            ctlMyPage1.Dock = DockStyle.Bottom;
            ctlMyPage1.OnPageChange += new EventHandler(ctlMyPage1_OnPageChange);
            timerCheck = new System.Windows.Forms.Timer(components);
            timerCheck.Interval = 5000;
            timerCheck.Tick += new EventHandler(timerCheck_Tick);
            Controls.Add(lvWebTip);
            Controls.Add(ctlMyPage1);
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "网页监控";
            Load += new EventHandler(frmTipView_Load);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmTipView_Load(object sender, EventArgs e)
        {
            clsPram.LoadPram();
            db = new clsDb(clsPram.DbPath, clsPram.DbPwd);
            db.ConnOrCreateDb();
            db.ExecuteNonQuery(TableWebTip.CreateSQL, null);
            ctlMyPage1.SetPageSQLBySQLite(TableWebTip.TableName, "");
            CountWebTip();
            ctlMyPage1.GotoFirst();

            webTip = new clsWebTip(this);
            webTip.OnWebChanged += new clsWebTip.WebChangeHandler(webTip_OnWebChanged);
            webTip.OnError += new clsWebTip.ErrorHandler(webTip_OnError);
            webTip.OnCompleted += new EventHandler(webTip_OnCompleted);
            mivoVio.WebTip.clsMini.miniForm.Show();
            timerCheck.Start();
        }

        private void CountWebTip()
        {
            using (SQLiteCommand cmd = db.SQLite_cn.CreateCommand())
            {
                cmd.CommandText = ctlMyPage1.GetPageCountSQLBySQLite(TableWebTip.TableName, "");
                ctlMyPage1.RecordCount = Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        private void ctlMyPage1_OnPageChange(object sender, EventArgs e)
        {
            lvWebTip.BeginUpdate();
            lvWebTip.Items.Clear();
            using (SQLiteCommand cmd = db.SQLite_cn.CreateCommand())
            {
                cmd.CommandText = ctlMyPage1.GetSQLText;
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        clsStorage stor = new clsStorage(dr[TableWebTip.XML].ToString());
                        stor.SelectNodeBySet();
                        lvWebTip.Items.Add(new ListViewItem(new string[] { dr[TableWebTip.sName].ToString(), stor.GetAttrValue("url"), dr[TableWebTip.NextTipTime].ToString() }));
                    }
                }
            }
            lvWebTip.EndUpdate();
        }

        private void timerCheck_Tick(object sender, EventArgs e)
        {
            if (checking)
            {
                return;
            }
            checking = true;
            Thread thread = new Thread(webTip.CheckTip);
            thread.IsBackground = true;
            thread.Start();
        }

        private void webTip_OnCompleted(object sender, EventArgs e)
        {
            try
            {
                BeginInvoke(new Action(() =>
                {
                    // The list keeps its page and its scroll position.
                    int top = lvWebTip.TopItem == null ? 0 : lvWebTip.TopItem.Index;
                    CountWebTip();
                    ctlMyPage1.GotoPageIndex(Math.Max(1, ctlMyPage1.GetCurrPageIndex()));
                    if (top < lvWebTip.Items.Count)
                    {
                        lvWebTip.TopItem = lvWebTip.Items[top];
                    }
                    checking = false;
                }));
            }
            catch (InvalidOperationException)
            {
                // The window is closing.
            }
        }

        private void webTip_OnWebChanged(object sender, WebTipInfo info)
        {
            AddTip(new frmTipInfo(info));
        }

        private void webTip_OnError(object sender, string id, string name, string url, string errorStr)
        {
            AddTip(new frmTipInfo(name, url, errorStr));
        }

        private void AddTip(Form tip)
        {
            mivoVio.WebTip.clsMini.TipList.Add(tip);
            mivoVio.WebTip.clsMini.miniForm.UpdateCount();
        }
    }
}
