/*
 * Drives the page checker through Helpers.Check against a local TestSite, with rows written
 * straight into the WebTip table. The tests check the alerts it gives, the errors it returns and
 * what it writes back to each row. They cover whole-page changes, per-row schedules, watched
 * texts, new links in the page or in a chosen part of it, unreachable pages and login cookies.
 * Tests that check a row twice first set its NextTipTime into the past so that it is due again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using valraLia.Config;
using WebTip;
using Xunit;

namespace valraLia.Tests
{
    public class WebTipTests
    {
        // A row's settings with only the named alerts on.
        private static string Xml(string url, string extra, params string[] prompts)
        {
            // All five alert flags are written, as True or False; Xml(url, "", "contentPrompt"),
            // for example, turns on contentPrompt alone. Extra attributes go between isSet and the
            // flags.
            string xml = "<set url=\"" + url + "\" isSet=\"true\" " + extra;
            foreach (string prompt in new[] { "contentPrompt", "textItemPrompt", "natextItemPrompt", "AhrefPrompt", "UbbInnerTextPrompt" })
                xml += " " + prompt + "=\"" + prompts.Contains(prompt) + "\"";
            return xml + " />";
        }

        private static string Page(string body)
        {
            return "<html><body>" + body + "</body></html>";
        }

        [Fact]
        public void AChangedPageGivesWebHtmlAndIsStoredWithItsNextTime()
        {
            using (TestSite site = new TestSite())
            {
                var db = Helpers.NewFiles();
                // At an interval of 100 seconds, the row's next time should land about 100 seconds
                // from now.
                clsPram.WebTipInterval = 100;
                site.Html = Page("new");
                // The row stores old, the site serves new, the row fell due a second ago, and only
                // the whole-page alert is on.
                Helpers.AddPage(db, "p", Xml(site.Url, "", "contentPrompt"), Page("old"), DateTime.Now.AddSeconds(-1));
                var tips = new List<WebTipInfo>();
                // No errors, and a single webHtml alert naming the row and its URL.
                Assert.Empty(Helpers.Check(tips));
                WebTipInfo tip = Assert.Single(tips);
                Assert.Equal(new[] { "webHtml", "p", site.Url }, new[] { tip.tipType, tip.name, tip.url });
                // The fetched page replaces the stored one, and NextTipTime moves on by the
                // interval, checked within 95 to 101 seconds.
                Assert.Equal(site.Html, Helpers.Row(db, "p", "WebContent"));
                Assert.InRange(Convert.ToDateTime(Helpers.Row(db, "p", "NextTipTime")), DateTime.Now.AddSeconds(95), DateTime.Now.AddSeconds(101));

                // Stored now: the same page gives nothing once it is due again.
                db.ExecuteNonQuery("UPDATE WebTip SET NextTipTime='2000-01-01 00:00:00'", null);
                tips.Clear();
                Helpers.Check(tips);
                Assert.Empty(tips);
            }
        }

        [Fact]
        public void TheScheduleFollowsIsSetAndTheRowsOwnIntervalsAndSkipsRowsNotDue()
        {
            using (TestSite site = new TestSite())
            {
                var db = Helpers.NewFiles();
                clsPram.WebTipInterval = 100;
                DateTime due = DateTime.Now.AddSeconds(-1), later = DateTime.Now.AddHours(1);
                Helpers.AddPage(db, "global", Xml(site.Url, ""), "", due);
                // With isSet false the row uses its own intervals: autoFreshInterval2 of 30 wins
                // over autoFreshInterval of 9 and gives 30 seconds. The Replace drops the isSet
                // true that the helper writes, so only the false one is left.
                Helpers.AddPage(db, "seconds", Xml(site.Url, "isSet=\"false\" autoFreshInterval2=\"30\" autoFreshInterval=\"9\"").Replace("isSet=\"true\" ", ""), "", due);
                // With autoFreshInterval alone, 5 counts as minutes, giving 300 seconds.
                Helpers.AddPage(db, "minutes", Xml(site.Url, "isSet=\"false\" autoFreshInterval=\"5\"").Replace("isSet=\"true\" ", ""), "", due);
                // The final false adds this row switched off; it and the row due in an hour must
                // be left alone.
                Helpers.AddPage(db, "disabled", Xml(site.Url, ""), "", due, false);
                Helpers.AddPage(db, "notdue", Xml(site.Url, ""), "", later);
                Helpers.Check();
                // Three fetches, for global, seconds and minutes; the switched-off row and the row
                // not yet due are skipped.
                Assert.Equal(3, site.Requests);
                // The global row uses clsPram.WebTipInterval, 100 seconds.
                foreach (var expected in new[] { Tuple.Create("global", 100), Tuple.Create("seconds", 30), Tuple.Create("minutes", 300) })
                {
                    DateTime next = Convert.ToDateTime(Helpers.Row(db, expected.Item1, "NextTipTime"));
                    Assert.InRange(next, DateTime.Now.AddSeconds(expected.Item2 - 5), DateTime.Now.AddSeconds(expected.Item2 + 1));
                }
                // The skipped rows keep their NextTipTime to the second, and the switched-off
                // row's content stays empty.
                Assert.Equal(due.ToString("s"), Convert.ToDateTime(Helpers.Row(db, "disabled", "NextTipTime")).ToString("s"));
                Assert.Equal(later.ToString("s"), Convert.ToDateTime(Helpers.Row(db, "notdue", "NextTipTime")).ToString("s"));
                Assert.Equal("", Helpers.Row(db, "disabled", "WebContent"));
            }
        }

        [Fact]
        public void WatchedTextsAreLookedForInThePageJustFetched()
        {
            using (TestSite site = new TestSite())
            {
                var db = Helpers.NewFiles();
                site.Html = Page("<p>a red apple</p>");
                // A new row: nothing stored yet.
                Helpers.AddPage(db, "there", Xml(site.Url, "textItem=\"pear|red*apple\"", "textItemPrompt"), "", DateTime.Now.AddSeconds(-1));
                // This row watches apple and a.red with the not-found alert; apple is on the page,
                // but a.red is not, since the dot does not match the space.
                Helpers.AddPage(db, "missing", Xml(site.Url, "textItem=\"apple|a.red\"", "natextItemPrompt"), "", DateTime.Now.AddSeconds(-1));
                var tips = new List<WebTipInfo>();
                Helpers.Check(tips);
                // Each alert names one text: red*apple found and a.red not found; pear is absent,
                // so it gives nothing.
                Assert.Equal(new[] { "there textItem red*apple", "missing natextItem a.red" }, tips.Select(t => t.name + " " + t.tipType + " " + t.tipText));

                // The missing text is told once; a text that is gone is no longer reported.
                site.Html = Page("<p>a pear</p>");
                db.ExecuteNonQuery("UPDATE WebTip SET NextTipTime='2000-01-01 00:00:00'", null);
                tips.Clear();
                Helpers.Check(tips);
                // Against "a pear", only pear matches.
                Assert.Equal(new[] { "there textItem pear" }, tips.Select(t => t.name + " " + t.tipType + " " + t.tipText));
            }
        }

        [Fact]
        public void NewLinksAtAnyDepthAreListedOnceWithTheirLongestTitle()
        {
            using (TestSite site = new TestSite())
            {
                var db = Helpers.NewFiles();
                string old = Page("<ul><li><a href=\"a1.html\">One</a></li></ul>");
                // The new page has a1 again, a2 inside a div and again as /a2.html with a title,
                // a3 with no text, and a javascript link.
                site.Html = Page("<ul><li><a href=\"a1.html\">One again</a></li><li><div><a href=\"a2.html\">Two</a></div></li></ul>"
                    + "<p><a href=\"/a2.html\" title=\"Two, longer\">2</a><a href=\"a3.html\"></a><a href=\"javascript://x\">Script</a></p>");
                Helpers.AddPage(db, "p", Xml(site.Url, "", "AhrefPrompt"), old, DateTime.Now.AddSeconds(-1));
                var tips = new List<WebTipInfo>();
                Helpers.Check(tips);
                WebTipInfo tip = Assert.Single(tips);
                Assert.Equal("Ahref", tip.tipType);
                // a1 was already in the stored page. Both a2 links resolve to site.Url + a2.html
                // and are listed once, under the longest title found, "Two, longer". The empty a3
                // and the javascript link are dropped.
                Assert.Equal(new[] { "Two, longer " + site.Url + "a2.html" }, tip.tipList.Select(l => l.title + " " + l.url));
            }
        }

        [Fact]
        public void TheChosenPartGivesItsNewLinksOrAnErrorWhenItIsGone()
        {
            using (TestSite site = new TestSite())
            {
                var db = Helpers.NewFiles();
                // UbbCompareNode is an XPath choosing the part of the page to compare.
                string node = "UbbCompareNode=\"//div[@id='news']\"";
                string old = Page("<div id=\"news\"><p><a href=\"n1\">N1</a></p></div>");
                site.Html = Page("<a href=\"out\">Outside</a><div id=\"news\"><p><a href=\"n1\">N1</a><a href=\"n2\">N2</a></p></div>");
                Helpers.AddPage(db, "p", Xml(site.Url, node, "UbbInnerTextPrompt"), old, DateTime.Now.AddSeconds(-1));
                var tips = new List<WebTipInfo>();
                Assert.Empty(Helpers.Check(tips));
                WebTipInfo tip = Assert.Single(tips);
                Assert.Equal("UbbInnerText", tip.tipType);
                // The Outside link lies outside the chosen div, so N2 is the only new link.
                Assert.Equal(new[] { "N2 " + site.Url + "n2" }, tip.tipList.Select(l => l.title + " " + l.url));

                // Gone from the page: an error, and the row keeps its page and stays due.
                site.Html = Page("<div id=\"other\"></div>");
                db.ExecuteNonQuery("UPDATE WebTip SET NextTipTime='2000-01-01 00:00:00'", null);
                tips.Clear();
                // An error comes back as the row name, a colon and the message, and no alert is
                // raised.
                Assert.Equal(new[] { "p: 指定UBB节点不存在" }, Helpers.Check(tips));
                Assert.Empty(tips);
                Assert.NotEqual(site.Html, Helpers.Row(db, "p", "WebContent"));
                Assert.Equal("2000-01-01 00:00:00", Convert.ToDateTime(Helpers.Row(db, "p", "NextTipTime")).ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        [Fact]
        public void APageThatCannotBeFetchedGivesTimeout()
        {
            using (TestSite site = new TestSite())
            {
                var db = Helpers.NewFiles();
                // Both rows point at a path the site does not serve; the "quiet" row turns
                // errPrompt off.
                Helpers.AddPage(db, "p", Xml(site.Url + "missing", "", "contentPrompt"), "", DateTime.Now.AddSeconds(-1));
                Helpers.AddPage(db, "quiet", Xml(site.Url + "missing", "errPrompt=\"false\"", "contentPrompt"), "", DateTime.Now.AddSeconds(-1));
                var tips = new List<WebTipInfo>();
                // Only p reports its fetch error; the quiet row's error is not returned.
                Assert.Equal(new[] { "p: 超时" }, Helpers.Check(tips));
                Assert.Empty(tips);
            }
        }

        [Fact]
        public void ALoginRowSendsTheCookieItGotAndLogsInAgainOnlyAfterItsInterval()
        {
            using (TestSite site = new TestSite())
            {
                var db = Helpers.NewFiles();
                // cookieMethod 1 sends Postdata as a POST to cookieUrl. The &amp; reads back as &
                // once the XML is parsed, and cookieStr starts as old=1.
                string login = "cookieHttp=\"true\" cookieUrl=\"" + site.Url + "login\" cookieMethod=\"1\" Postdata=\"user=me&amp;pwd=1\" cookieStr=\"old=1\" cookieinterval=\"3600\"";
                Helpers.AddPage(db, "p", Xml(site.Url, login), "", DateTime.Now.AddSeconds(-1));
                Helpers.Check();
                // The site answers the login with sid=abc; the page request then sends it, and it
                // replaces old=1 in the row's stored XML.
                Assert.Equal("POST user=me&pwd=1", site.LastLogin);
                Assert.Equal("sid=abc", site.LastCookie);
                Assert.Contains("cookieStr=\"sid=abc\"", (string)Helpers.Row(db, "p", "XML"));

                // Due again within the interval: no new login, the cookie it got is sent again.
                site.LastCookie = null;
                db.ExecuteNonQuery("UPDATE WebTip SET NextTipTime='2000-01-01 00:00:00'", null);
                Helpers.Check();
                // Requests counts page fetches only: two fetches, still one login because 3600
                // seconds have not passed, and the saved cookie is sent again.
                Assert.Equal(2, site.Requests);
                Assert.Equal(1, site.Logins);
                Assert.Equal("sid=abc", site.LastCookie);
            }
        }
    }
}
