namespace mivoVio
{
    partial class frmMINI
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMINI));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.立即屏幕居中显示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出迷你界面ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timerWait = new System.Windows.Forms.Timer(this.components);
            this.timerShowHide = new System.Windows.Forms.Timer(this.components);
            this.全部显示提醒ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全部显示提醒ToolStripMenuItem,
            this.立即屏幕居中显示ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.设置ToolStripMenuItem,
            this.退出迷你界面ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(173, 120);
            // 
            // 立即屏幕居中显示ToolStripMenuItem
            // 
            this.立即屏幕居中显示ToolStripMenuItem.Name = "立即屏幕居中显示ToolStripMenuItem";
            this.立即屏幕居中显示ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.立即屏幕居中显示ToolStripMenuItem.Text = "立即屏幕居中显示";
            this.立即屏幕居中显示ToolStripMenuItem.ToolTipText = "将窗口移到屏幕中央";
            this.立即屏幕居中显示ToolStripMenuItem.Click += new System.EventHandler(this.立即屏幕居中显示ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(169, 6);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("设置ToolStripMenuItem.Image")));
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置ToolStripMenuItem.Text = "设置";
            this.设置ToolStripMenuItem.Click += new System.EventHandler(this.设置ToolStripMenuItem_Click);
            // 
            // 退出迷你界面ToolStripMenuItem
            // 
            this.退出迷你界面ToolStripMenuItem.Name = "退出迷你界面ToolStripMenuItem";
            this.退出迷你界面ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.退出迷你界面ToolStripMenuItem.Text = "退出迷你界面";
            this.退出迷你界面ToolStripMenuItem.Click += new System.EventHandler(this.退出迷你界面ToolStripMenuItem_Click);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timerWait
            // 
            this.timerWait.Interval = 300;
            this.timerWait.Tick += new System.EventHandler(this.timerWait_Tick);
            // 
            // timerShowHide
            // 
            this.timerShowHide.Interval = 800;
            this.timerShowHide.Tick += new System.EventHandler(this.timerShowHide_Tick);
            // 
            // 全部显示提醒ToolStripMenuItem
            // 
            this.全部显示提醒ToolStripMenuItem.Name = "全部显示提醒ToolStripMenuItem";
            this.全部显示提醒ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.全部显示提醒ToolStripMenuItem.Text = "全部显示提醒";
            this.全部显示提醒ToolStripMenuItem.Click += new System.EventHandler(this.全部显示提醒ToolStripMenuItem_Click);
            // 
            // frmMINI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(66, 67);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMINI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMINI_FormClosed);
            this.Load += new System.EventHandler(this.frmMINI_Load);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.frmMINI_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMINI_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmMINI_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmMINI_MouseUp);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 退出迷你界面ToolStripMenuItem;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timerWait;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.Timer timerShowHide;
        private System.Windows.Forms.ToolStripMenuItem 立即屏幕居中显示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全部显示提醒ToolStripMenuItem;
    }
}
