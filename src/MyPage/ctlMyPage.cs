/*
 * A WinForms paging bar with first, previous, next and last links, a numeric jump box and a text
 * label showing the paging figures. RecordCount and PageSize derive the page count. The navigation
 * methods clamp the current page, refresh the link states and label through ChangeState, then
 * raise OnPageChange. A host handling OnPageChange reads GetSQLText, which fills the placeholders
 * in SQLText (or SQLText2 on the first page) with the current paging numbers. Helper methods build
 * SQL Server ROW_NUMBER or SQLite LIMIT/OFFSET templates and matching count queries.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite; 
using System.Windows.Forms;

namespace MyPage
{
    [DefaultEvent("OnPageChange")]
    public partial class ctlMyPage : UserControl
    {
        /// <summary>
        /// Only stored and returned through T_Parameters for the host; the control itself does not
        /// read it.
        /// </summary>
        object[] m_Parameters;

        /// <summary>
        /// Template for lblTip; GetTipCaption substitutes {pageindex}, {pagecount}, {recordcount}
        /// and {pagesize}.
        /// </summary>
        string m_TipCaption = "{pageindex}/{pagecount} 页,共 {recordcount} 条记录,每页 {pagesize} 条";
        int m_PageSize = 50; //设置每页显示的记录数
        /// <summary>
        /// Starts at 0, meaning no page is selected, until a navigation call or the jump box sets
        /// it.
        /// </summary>
        int m_CurrPageIndex; //当前页码
        int m_RecordCount; //记录总数
        /// <summary>
        /// Recomputed only in the PageSize and RecordCount setters, so it changes only when one of
        /// them is assigned.
        /// </summary>
        int m_PageCount; //页数
        string m_SQLText = "";
        string m_SQLText2 = "";

        [Description("首页文本")]
        public string T_FirstCaption
        {
            // Each caption setter calls ChangePosition so the controls to the right shift to fit
            // the new text width.
            set { lblStartPage.Text = value; ChangePosition(); }
            get { return lblStartPage.Text; }
        }

        [Description("上一页文本")]
        public string T_PreCaption
        {
            set { lblPre.Text = value; ChangePosition(); }
            get { return lblPre.Text; }
        }

        [Description("下一页文本")]
        public string T_NextCaption
        {
            set { lblNext.Text = value; ChangePosition(); }
            get { return lblNext.Text; }
        }

        [Description("末页文本")]
        public string T_LastCaption
        {
            set { lblLast.Text = value; ChangePosition(); }
            get { return lblLast.Text; }
        }

        [Description("跳页文本")]
        public string T_SkipCaption
        {
            set { label1.Text = value; ChangePosition(); }
            get { return label1.Text; }
        }

        [Description("页面信息文本")]
        public string T_TipCaption
        {
            // Changing the template re-renders lblTip at once through ChangePosition.
            set { m_TipCaption = value; ChangePosition(); }
            get { return m_TipCaption; }
        }

        [Description("存储SQL参数")]
        public object[] T_Parameters
        {
            set { m_Parameters = value; }
            get
            {
                return m_Parameters;
            }
        }

        [Description("最后一页的页码")]
        public int T_LastPageIndex
        {
            get
            {
                // This is the derived page count, so it is 0 when RecordCount is 0.
                return m_PageCount;
            }
        }

        private string GetTipCaption(string sText)
        {
            // Placeholders other than these four are left in the text unchanged.
            return sText.Replace("{pagecount}", m_PageCount.ToString()).Replace("{recordcount}", m_RecordCount.ToString()).Replace("{pagesize}", m_PageSize.ToString()).Replace("{pageindex}", m_CurrPageIndex.ToString());
        }

        /// <summary>
        /// Lays the controls out left to right, each 5 pixels after the previous one's right edge
        /// and lblTip 10 pixels after the jump box, then refreshes the tip text.
        /// </summary>
        private void ChangePosition()
        {
            //位置调整
            lblPre.Left = lblStartPage.Left + lblStartPage.Width + 5;
            lblNext.Left = lblPre.Left + lblPre.Width + 5;
            lblLast.Left = lblNext.Left + lblNext.Width + 5;

            label1.Left = lblLast.Left + lblLast.Width + 5;

            numericUpDown1.Left = label1.Left + label1.Width + 5;

            lblTip.Left = numericUpDown1.Left + numericUpDown1.Width + 10;

            lblTip.Text = GetTipCaption(m_TipCaption);
        }

        /// <summary>
        /// Sets the links from the current page's position. On page 1, next and last are enabled
        /// only when there is more than one page. On the last page, first and previous follow the
        /// same rule. At 0 or below all are off, and in between all are on. The page-1 test runs
        /// first, so 1 of 1 disables all four links, and 2 of 3 enables all four.
        /// </summary>
        private void ChangeState()
        {
            lblTip.Text = GetTipCaption(m_TipCaption);

            if (m_CurrPageIndex == 1)
            {
                lblStartPage.Enabled = false;
                lblPre.Enabled = false;

                if (m_PageCount > 1)
                {
                    lblNext.Enabled = true;
                }
                else
                {
                    lblNext.Enabled = false;
                }

                if (m_PageCount > 1)
                {
                    lblLast.Enabled = true;
                }
                else
                {
                    lblLast.Enabled = false;
                }
            }
            else if (m_CurrPageIndex == m_PageCount)
            {
                lblNext.Enabled = false;
                lblLast.Enabled = false;

                if (m_PageCount > 1)
                {
                    lblStartPage.Enabled = true;
                }
                else
                {
                    lblStartPage.Enabled = false;
                }

                if (m_PageCount > 1)
                {
                    lblPre.Enabled = true;
                }
                else 
                {
                    lblPre.Enabled = false;
                }
            }
            else if (m_CurrPageIndex <= 0)
            {
                lblStartPage.Enabled = false;
                lblPre.Enabled = false;
                lblNext.Enabled = false;
                lblLast.Enabled = false;
            }
            else 
            {
                lblStartPage.Enabled = true;
                lblPre.Enabled = true;
                lblNext.Enabled = true;
                lblLast.Enabled = true;
            }
        }


        /// <summary>
        /// 设置/返回每页显示的量大小
        /// </summary>
        [Description("设置/返回每页显示的量大小")]
        public int PageSize
        {
            get
            {
                // A zero or negative size is reset to 50 on read, so the setters, which divide by
                // PageSize, never divide by zero.
                if (m_PageSize <= 0)
                {
                    m_PageSize = 50;
                }
                return m_PageSize;
            }
            set
            {
                m_PageSize = value;
                // Page count is the rounded-up quotient, computed in floating point: 120 records
                // at 50 per page gives 2.4, so 3 pages. The result is parsed with Convert.ToInt16,
                // so counts above 32767 throw an OverflowException.
                m_PageCount = Convert.ToInt16(Math.Ceiling(m_RecordCount/(float)PageSize).ToString());
            }
        }

        /// <summary>
        /// 设置/返回记录总数
        /// </summary>
        [Description("设置/返回记录总数")]
        public int RecordCount
        {
            set
            {
                m_RecordCount = value;
                // Same derivation as in PageSize; reading PageSize here first resets a
                // non-positive size to 50.
                m_PageCount = Convert.ToInt16(Math.Ceiling(m_RecordCount / (float)PageSize).ToString());
            }
            get
            {
                return m_RecordCount;
            }
        }

        /// <summary>
        /// 设置/返回分页SQL语句,{pagecount}表示页数,{recordcount}表示记录总数,{pagesize}表示页面大小,{pageindex}表示当前页数,{recordnum}表示当前页记录数,{pageendnum}表示当前页最后一条记录的记录数
        /// </summary>
        [Description("设置/返回分页SQL语句,{pagecount}表示页数,{recordcount}表示记录总数,{pagesize}表示页面大小,{pageindex}表示当前页数,{recordnum}表示当前页记录数,{pageendnum}表示当前页最后一条记录的记录数")]
        public string SQLText
        {
            get { return m_SQLText; }
            set { m_SQLText = value; }
        }

        /// <summary>
        /// 设置/返回当{recordnum}小于等于0时的分页SQL语句,如果为空，则默认使用SQLText值。{pagecount}表示页数,
        ///{recordcount}表示记录总数,{pagesize}表示页面大小,{pageindex}表示当前页数,{recordnum}表示当前页记录数,
        ///{pageendnum}表示当前页最后一条记录的记录数
        /// </summary>
        [Description("设置/返回当{recordnum}小于等于0时的分页SQL语句,如果为空，则默认使用SQLText值。{pagecount}表示页数,{recordcount}表示记录总数,{pagesize}表示页面大小,{pageindex}表示当前页数,{recordnum}表示当前页记录数,{pageendnum}表示当前页最后一条记录的记录数")]
        public string SQLText2
        {
            get { return m_SQLText2; }
            set { m_SQLText2 = value; }
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        /// <returns></returns>
        public int GetCurrPageIndex()
        {
            return m_CurrPageIndex;
        }

        /// <summary>
        /// 设置微软数据分页SQL语句
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereSQL">条件</param>
        /// <param name="OrderBySQL">排序字段，不用加order by</param>
        /// <returns>返回1</returns>
        public int SetPageSQLByMSSQL(string tableName,string whereSQL,string OrderBySQL)
        {
            // An empty whereSQL adds no WHERE clause, and an empty OrderBySQL falls back to
            // ordering by id.
            string sSQL = "";

            if (whereSQL != "")
            {
                sSQL = " where "+whereSQL;
            }

            string sOrder = "(order by id)";
            
            if (OrderBySQL != "")
            {
                sOrder = "(order by " + OrderBySQL + ")";
            }

            // ROW_NUMBER is 1-based, so this template uses {recordnum1} and {pageendnum1}; for
            // page 3 at 50 per page, GetSQLText fills in rows 101 to 150.
            SQLText = "select * from (select *,(ROW_NUMBER() OVER" + sOrder + ")as myrow from " + tableName + sSQL + ") as t where t.myrow between {recordnum1} and {pageendnum1}";

            return 1;
        }

        /// <summary>
        /// 设置微软数据分页统计SQL语句
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereSQL">条件</param>
        /// <param name="OrderBySQL">排序字段，不用加order by</param>
        /// <returns>返回统计SQL语句</returns>
        public string GetPageCountSQLByMSSQL(string tableName, string whereSQL,string OrderBySQL)
        {
            string sSQL = "";

            if (whereSQL != "")
            {
                sSQL = " where " + whereSQL;
            }

            string sOrder = "(order by id)";

            if (OrderBySQL != "")
            {
                sOrder = "(order by "+OrderBySQL+")";
            }

            // Counts the same filtered rows the paging query numbers; the added row-number column
            // does not change the count.
            return "select count(*) from (select *,(ROW_NUMBER() OVER" + sOrder + ") as myrow from " + tableName + sSQL +") as t";
        }

        /// <summary>
        /// 设置SQLite数据库数据分页SQL语句
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereSQL">条件</param>
        /// <returns>返回1</returns>
        public int SetPageSQLBySQLite(string tableName, string whereSQL)
        {
            // Handles WHERE the same way as the SQL Server variant.
            string sSQL = "";

            if (whereSQL != "")
            {
                sSQL = " where " + whereSQL;
            }

            // OFFSET takes the 0-based {recordnum}: page 3 at 50 per page becomes "limit 50 offset
            // 100".
            SQLText = "select * from " + tableName + sSQL+" limit {pagesize} offset {recordnum}";
            // Clearing SQLText2 makes GetSQLText use this template on every page, including page 1
            // where the offset is 0.
            SQLText2 = "";

            return 1;
        }

        /// <summary>
        /// 设置SQLite数据库数据分页统计SQL语句
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereSQL">条件</param>
        /// <returns>返回统计SQL语句</returns>
        public string GetPageCountSQLBySQLite(string tableName, string whereSQL)
        {
            string sSQL = "";

            if (whereSQL != "")
            {
                sSQL = " where " + whereSQL;
            }

            return "select count(*) from " + tableName + sSQL;
        }

        /// <summary>
        /// 返回分页SQL语句,{pagecount}表示 页数,{recordcount}表示记录总数,{pagesize}表示页面大小,{pageindex}表示当前页数,{recordnum}表示当前页记录数
        /// </summary>
        [Description("返回分页SQL语句")]
        public string GetSQLText
        {
            get
            {
                 // Counts the rows before the current page: 0 on page 1, and negative when no page
                 // is selected, as 50 * (0 - 1) = -50.
                 int iRecordNum = m_PageSize * (m_CurrPageIndex - 1);

                // SQLText2 is used only when it is non-empty and the offset is 0 or less, which
                // means the first page or no page.
                if (iRecordNum > 0 || m_SQLText2=="")
                {
                    // For page 2 at 50 per page: {recordnum} is 50, {recordnum1} is 51,
                    // {pageendnum} is 99 and {pageendnum1} is 100. None of these placeholder names
                    // contains another, so the replacement order does not matter.
                    return m_SQLText.Replace("{pagecount}", m_PageCount.ToString()).Replace("{recordcount}", m_RecordCount.ToString()).Replace("{pagesize}", m_PageSize.ToString()).Replace("{pageindex}", m_CurrPageIndex.ToString()).Replace("{recordnum}", iRecordNum.ToString()).Replace("{recordnum1}", (iRecordNum + 1).ToString()).Replace("{pageendnum}", (iRecordNum +m_PageSize -1).ToString()).Replace("{pageendnum1}", (iRecordNum + m_PageSize).ToString());
                }
                else
                {
                    // Applies the same substitutions to the SQLText2 template.
                    return m_SQLText2.Replace("{pagecount}", m_PageCount.ToString()).Replace("{recordcount}", m_RecordCount.ToString()).Replace("{pagesize}", m_PageSize.ToString()).Replace("{pageindex}", m_CurrPageIndex.ToString()).Replace("{recordnum}", iRecordNum.ToString()).Replace("{recordnum1}", (iRecordNum + 1).ToString()).Replace("{pageendnum}", (iRecordNum + m_PageSize - 1).ToString()).Replace("{pageendnum1}", (iRecordNum + m_PageSize).ToString());
                }
            }
        }

        /// <summary>
        /// 当页码发生变化时激发的事件
        /// </summary>
        [Description("在发生页码变化时激发")]
        public event EventHandler OnPageChange;

        public ctlMyPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The four link handlers only delegate to the public Goto methods, so clicks and calls
        /// from code behave the same.
        /// </summary>
        private void lblStartPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GotoFirst();
        }

        private void lblLast_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GotoLast();
        }

        private void lblPre_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GotoPrev();
        }

        private void lblNext_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GotoNext();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // Exceptions thrown anywhere in this handler, including in a host's OnPageChange
            // handler, are swallowed.
            try
            {
                
                
                m_CurrPageIndex = Convert.ToInt16(numericUpDown1.Value);

                // An entry past the last page is pulled back and written into the box. If that
                // changes the value, ValueChanged runs again with an in-range page and raises
                // OnPageChange there. With 0 pages the box is reset to 1, and the nested call sets
                // the index to 0 without raising the event.
                if (m_CurrPageIndex > m_PageCount)
                {
                    m_CurrPageIndex = m_PageCount;

                    if (m_PageCount == 0)
                    {
                        numericUpDown1.Value = 1;
                    }
                    else if (m_PageCount > numericUpDown1.Maximum)
                    {
                        numericUpDown1.Value = numericUpDown1.Maximum;
                    }
                    else
                    {
                        numericUpDown1.Value = m_PageCount;
                    }
                }
                else
                {
                    m_CurrPageIndex = Convert.ToInt16(numericUpDown1.Value);
                    // Only an in-range entry raises OnPageChange from this pass.
                    if (OnPageChange != null)
                    {
                        OnPageChange(this, new EventArgs());
                    }
                }

                
                // Runs after either branch, so the links and label follow the index even when it
                // was clamped.
                ChangeState();
            }
            catch (Exception)
            {
            }
        }

        public void GotoPageIndex(int mPageIndex)
        {
             // Requests at or beyond the last page land on the last page. Values below 1 are not
             // clamped, so 0 or a negative index passes through and ChangeState disables every
             // link. The Goto methods do not update the jump box.
             if (mPageIndex >= m_PageCount)
             {
                m_CurrPageIndex = m_PageCount;
             }
             else
             {
                 this.m_CurrPageIndex = mPageIndex;
             }

             ChangeState();

            // The event fires even when the index did not change, such as a request for the page
            // already shown.
            if(OnPageChange!=null)
            {
                OnPageChange(this, new EventArgs());
            }
        }

        public void GotoNext()
        {
            // Stays on the last page instead of moving past it; with 0 pages the index becomes 0.
            if (m_CurrPageIndex >= m_PageCount)
            {
                m_CurrPageIndex = m_PageCount;
            }
            else
            {
                this.m_CurrPageIndex += 1;
            }

            ChangeState();

            if (OnPageChange != null)
            {
                OnPageChange(this, new EventArgs());
            }
        }

        public void GotoPrev()
        {
            // Sets the index to at least 1, even when there are no pages.
            if (m_CurrPageIndex <= 1)
            {
                m_CurrPageIndex = 1;
            }
            else
            {
                this.m_CurrPageIndex -= 1;
            }

            ChangeState();

            if (OnPageChange != null)
            {
                OnPageChange(this, new EventArgs());
            }
        }

        public void GotoLast()
        {
            // With no records the index is 0, so GetSQLText gives a negative offset, -PageSize.
            if (m_PageCount == 0)
            {
                m_CurrPageIndex = 0;
            }
            else
            {
                this.m_CurrPageIndex = m_PageCount;
            }
            
            ChangeState();

            if (OnPageChange != null)
            {
                OnPageChange(this, new EventArgs());
            }
        }

        public void GotoFirst()
        {
            // Like GotoLast, an empty result set gives index 0 rather than page 1.
            if (m_PageCount == 0)
            {
                m_CurrPageIndex = 0;
            }
            else
            {
                this.m_CurrPageIndex = 1;
            }
            ChangeState();

            if (OnPageChange != null)
            {
                OnPageChange(this, new EventArgs());
            }
        }

        private void ctlMyPage_Resize(object sender, EventArgs e)
        {
            // Height is pinned at 26 pixels, the designer height, so resizing changes only the
            // width.
            this.Height = 26;
        }

        private void ctlMyPage_Load(object sender, EventArgs e)
        {
            // Sets the initial link states from whatever counts were assigned before the control
            // loads.
            ChangeState();
        }
   }
}
