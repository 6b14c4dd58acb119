/*
 * Exercises the ctlMyPage pager control without showing it: page counts, moving between pages and
 * the OnPageChange event, the enabled state of the four navigation links, the caption and SQL
 * placeholder text, and the SQLite and SQL Server paging queries. Each test builds its pager
 * through Pager and then moves to a page before reading links, caption or SQL, since those follow
 * the current page. The SQLite test also runs the generated queries against an in-memory database
 * to check that they select the right rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using MyPage;
using Xunit;

namespace valraLia.Tests
{
    public class MyPageTests
    {
        /// <summary>
        /// Every pager in these tests is built here, with the page size set first and the record
        /// count second.
        /// </summary>
        private static ctlMyPage Pager(int records, int pageSize = 50)
        {
            ctlMyPage page = new ctlMyPage();
            page.PageSize = pageSize;
            page.RecordCount = records;
            return page;
        }

        // The first, previous, next and last links, enabled or not.
        private static string Links(ctlMyPage page)
        {
            // Reads the four links by control name in that order, so "0011" means first and
            // previous are off and next and last are on.
            return string.Concat(new[] { "lblStartPage", "lblPre", "lblNext", "lblLast" }.Select(n => page.Controls[n].Enabled ? "1" : "0"));
        }

        [Fact]
        public void ThePageCountIsRoundedUpAndAPageSizeBelowOneIs50()
        {
            // Pages are rounded up: 101 records at 50 a page need 3 pages, exactly 100 need 2, no
            // records give 0, and 10 at 3 a page give 4.
            Assert.Equal(3, Pager(101).T_LastPageIndex);
            Assert.Equal(2, Pager(100).T_LastPageIndex);
            Assert.Equal(0, Pager(0).T_LastPageIndex);
            Assert.Equal(4, Pager(10, 3).T_LastPageIndex);
            // A size of 0 falls back to 50, so 120 records span 3 pages; a negative size falls
            // back to 50 as well.
            ctlMyPage page = Pager(120, 0);
            Assert.Equal(50, page.PageSize);
            Assert.Equal(3, page.T_LastPageIndex);
            Assert.Equal(50, Pager(1, -5).PageSize);
        }

        [Fact]
        public void MovingKeepsToThePagesThereAreAndRaisesOnPageChange()
        {
            ctlMyPage page = Pager(120);
            var seen = new List<int>();
            // The handler reads the page after each move, so the list records where every call
            // ended up.
            page.OnPageChange += (s, e) => seen.Add(page.GetCurrPageIndex());
            page.GotoFirst(); page.GotoNext(); page.GotoNext(); page.GotoNext();
            page.GotoPrev(); page.GotoPrev(); page.GotoPrev();
            page.GotoLast(); page.GotoPageIndex(9); page.GotoPageIndex(2);
            // Indexes count from 1, and each call raises the event even when it cannot move: the
            // third GotoNext stays on 3, the third GotoPrev stays on 1, and GotoPageIndex(9) lands
            // on the last page, 3.
            Assert.Equal(new[] { 1, 2, 3, 3, 2, 1, 1, 3, 3, 2 }, seen);

            // Setting the jump box moves the pager too: after 3 and then 7, past the last page,
            // the box reads 3 and every event raised saw page 3.
            NumericUpDown jump = (NumericUpDown)page.Controls["numericUpDown1"];
            seen.Clear();
            jump.Value = 3;
            jump.Value = 7;
            Assert.Equal(3, jump.Value);
            Assert.Equal(new[] { 3 }, seen.Distinct());

            // With no records the pager stays at index 0 whatever move is asked for.
            ctlMyPage empty = Pager(0);
            empty.GotoFirst();
            Assert.Equal(0, empty.GetCurrPageIndex());
            empty.GotoNext();
            Assert.Equal(0, empty.GetCurrPageIndex());
            empty.GotoLast();
            Assert.Equal(0, empty.GetCurrPageIndex());
        }

        [Fact]
        public void TheLinksAndTheCaptionFollowThePage()
        {
            ctlMyPage page = Pager(120);
            // Each placeholder is filled wherever it appears, including the repeated {pageindex}.
            page.T_TipCaption = "{pageindex}/{pagecount} {recordcount} {pagesize} {pageindex}";
            page.GotoFirst();
            // The first page turns first and previous off; a middle page turns all four on; the
            // last page turns next and last off.
            Assert.Equal("0011", Links(page));
            page.GotoNext();
            Assert.Equal("1111", Links(page));
            // On page 2 of 120 records at 50 a page, the caption reads 2/3 120 50 2.
            Assert.Equal("2/3 120 50 2", page.Controls["lblTip"].Text);
            page.GotoLast();
            Assert.Equal("1100", Links(page));

            // One page of records, or none at all, leaves all four links off.
            ctlMyPage only = Pager(5);
            only.GotoFirst();
            Assert.Equal("0000", Links(only));
            ctlMyPage empty = Pager(0);
            empty.GotoFirst();
            Assert.Equal("0000", Links(empty));
        }

        [Fact]
        public void GetSQLTextFillsThePlaceholdersAndTakesSQLText2OnTheFirstPage()
        {
            ctlMyPage page = Pager(120);
            // Traced on the last of 3 pages: recordnum = (3 - 1) × 50 = 100, recordnum1 = 101,
            // pageendnum = 100 + 50 - 1 = 149 and pageendnum1 = 3 × 50 = 150, which is not cut
            // down to the 120 records.
            page.SQLText = "{pagecount}|{recordcount}|{pagesize}|{pageindex}|{recordnum}|{recordnum1}|{pageendnum}|{pageendnum1}";
            page.GotoLast();
            Assert.Equal("3|120|50|3|100|101|149|150", page.GetSQLText);
            // SQLText2 is used only on the first page, so the last page still gives SQLText; back
            // on page 1 it gives SQLText2, with recordnum 0.
            page.SQLText2 = "first {pagesize} {recordnum}";
            Assert.Equal("3|120|50|3|100|101|149|150", page.GetSQLText);
            page.GotoFirst();
            Assert.Equal("first 50 0", page.GetSQLText);
        }

        [Fact]
        public void TheSQLiteSqlGivesThePageAskedForAndItsCount()
        {
            // An in-memory database holds table t, with v running from 1 to 120, filled by a
            // recursive CTE.
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=:memory:"))
            {
                cn.Open();
                SQLiteCommand cmd = cn.CreateCommand();
                cmd.CommandText = "CREATE TABLE t (v INTEGER); WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 120) INSERT INTO t SELECT i FROM n;";
                cmd.ExecuteNonQuery();
                ctlMyPage page = new ctlMyPage();
                // SQLText2 would only be read on the first page, and this test reads the last one.
                page.SQLText2 = "unused";
                // The page query and the count query share the table and the where clause; v > 10
                // leaves 110 rows, 11 to 120.
                page.SetPageSQLBySQLite("t", "v > 10");
                cmd.CommandText = page.GetPageCountSQLBySQLite("t", "v > 10");
                page.RecordCount = Convert.ToInt32(cmd.ExecuteScalar());
                Assert.Equal(110, page.RecordCount);
                // The last page's query returns the final ten matching rows, 111 to 120, in order.
                page.GotoLast();
                cmd.CommandText = page.GetSQLText;
                var rows = new List<long>();
                // System.Data.SQLite reads INTEGER columns as Int64, hence the cast to long.
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                    while (dr.Read())
                        rows.Add((long)dr[0]);
                Assert.Equal(Enumerable.Range(111, 10).Select(i => (long)i), rows);
                // An empty where clause leaves the count query with no where at all.
                Assert.Equal("select count(*) from t", page.GetPageCountSQLBySQLite("t", ""));
            }
        }

        [Fact]
        public void TheMSSQLSqlHasTheWhereAndTheOrderWhenGiven()
        {
            ctlMyPage page = Pager(120);
            page.SetPageSQLByMSSQL("t", "v > 1", "v desc");
            // Page 2 at 50 a page asks for row numbers 51 to 100, that is, recordnum1 to
            // pageendnum1.
            page.GotoPageIndex(2);
            Assert.Equal("select * from (select *,(ROW_NUMBER() OVER(order by v desc))as myrow from t where v > 1) as t where t.myrow between 51 and 100", page.GetSQLText);
            // An empty where and an empty order drop the where clause and order by id.
            page.SetPageSQLByMSSQL("t", "", "");
            Assert.Equal("select * from (select *,(ROW_NUMBER() OVER(order by id))as myrow from t) as t where t.myrow between 51 and 100", page.GetSQLText);
            // The count queries wrap the same numbered subquery and count its rows, with the same
            // fall-back to id.
            Assert.Equal("select count(*) from (select *,(ROW_NUMBER() OVER(order by v)) as myrow from t where v > 1) as t", page.GetPageCountSQLByMSSQL("t", "v > 1", "v"));
            Assert.Equal("select count(*) from (select *,(ROW_NUMBER() OVER(order by id)) as myrow from t) as t", page.GetPageCountSQLByMSSQL("t", "", ""));
        }
    }
}
