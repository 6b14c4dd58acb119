namespace MyPage
{
    partial class ctlMyPage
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

        private void InitializeComponent()
        {
            this.lblStartPage = new System.Windows.Forms.LinkLabel();
            this.lblPre = new System.Windows.Forms.LinkLabel();
            this.lblNext = new System.Windows.Forms.LinkLabel();
            this.lblLast = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.lblTip = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();

            this.lblStartPage.AutoSize = true;
            this.lblStartPage.Location = new System.Drawing.Point(3, 7);
            this.lblStartPage.Name = "lblStartPage";
            this.lblStartPage.Size = new System.Drawing.Size(29, 12);
            this.lblStartPage.TabIndex = 0;
            this.lblStartPage.TabStop = true;
            this.lblStartPage.Text = "首页";
            this.lblStartPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblStartPage_LinkClicked);

            this.lblPre.AutoSize = true;
            this.lblPre.Location = new System.Drawing.Point(38, 7);
            this.lblPre.Name = "lblPre";
            this.lblPre.Size = new System.Drawing.Size(41, 12);
            this.lblPre.TabIndex = 1;
            this.lblPre.TabStop = true;
            this.lblPre.Text = "上一页";
            this.lblPre.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPre_LinkClicked);

            this.lblNext.AutoSize = true;
            this.lblNext.Location = new System.Drawing.Point(85, 7);
            this.lblNext.Name = "lblNext";
            this.lblNext.Size = new System.Drawing.Size(41, 12);
            this.lblNext.TabIndex = 2;
            this.lblNext.TabStop = true;
            this.lblNext.Text = "下一页";
            this.lblNext.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblNext_LinkClicked);

            this.lblLast.AutoSize = true;
            this.lblLast.Location = new System.Drawing.Point(132, 7);
            this.lblLast.Name = "lblLast";
            this.lblLast.Size = new System.Drawing.Size(29, 12);
            this.lblLast.TabIndex = 3;
            this.lblLast.TabStop = true;
            this.lblLast.Text = "末页";
            this.lblLast.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLast_LinkClicked);

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(167, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "跳到";

            this.numericUpDown1.Location = new System.Drawing.Point(202, 3);
            this.numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(47, 21);
            this.numericUpDown1.TabIndex = 5;
            this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDown1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);

            this.lblTip.AutoSize = true;
            this.lblTip.Location = new System.Drawing.Point(291, 7);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(173, 12);
            this.lblTip.TabIndex = 7;
            this.lblTip.Text = "0/0 页,共 0 条记录,每页 0 条";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTip);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblLast);
            this.Controls.Add(this.lblNext);
            this.Controls.Add(this.lblPre);
            this.Controls.Add(this.lblStartPage);
            this.Name = "ctlMyPage";
            this.Size = new System.Drawing.Size(506, 26);
            this.Load += new System.EventHandler(this.ctlMyPage_Load);
            this.Resize += new System.EventHandler(this.ctlMyPage_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.LinkLabel lblStartPage;
        private System.Windows.Forms.LinkLabel lblPre;
        private System.Windows.Forms.LinkLabel lblNext;
        private System.Windows.Forms.LinkLabel lblLast;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label lblTip;
    }
}
