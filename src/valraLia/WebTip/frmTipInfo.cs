using System.Drawing;
using System.Windows.Forms;
using WebTip;

namespace valraLia.WebTip
{
    /// <summary>
    /// 一条提醒：网页的名称、网址和提醒的内容
    /// </summary>
    public class frmTipInfo : Form
    {
        internal TextBox txtTip = new TextBox();

        public frmTipInfo(string name, string url, string tipText)
        {
            txtTip.Multiline = true;
            txtTip.ReadOnly = true;
            txtTip.ScrollBars = ScrollBars.Vertical;
            txtTip.Dock = DockStyle.Fill;
            txtTip.Text = name + "\r\n" + url + "\r\n\r\n" + tipText;
            Controls.Add(txtTip);
            Text = "提醒 - " + name;
            ClientSize = new Size(420, 220);
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
        }

        public frmTipInfo(WebTipInfo info) : this(info.name, info.url, GetTipText(info))
        {
        }

        private static string GetTipText(WebTipInfo info)
        {
            switch (info.tipType)
            {
                case "webHtml":
                    return "网页内容已变化";
                case "textItem":
                    return "出现了关注的文字：" + info.tipText;
                case "natextItem":
                    return "关注的文字不存在：" + info.tipText;
            }
            // Ahref and UbbInnerText list the new links.
            string text = "发现新链接：";
            foreach (ryUIStyle.UIStyle.LinkItem link in info.tipList)
            {
                text += "\r\n" + link.title + "  " + link.url;
            }
            return text;
        }
    }
}
