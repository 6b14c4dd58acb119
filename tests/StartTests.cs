/*
 * Runs the whole program against a local test site and checks that a watched page whose content
 * changes ends up as a single alert form in clsMini.TipList, holding the row's name, its URL and a
 * fixed message.
 */
using System;
using System.Linq;
using mivoVio.WebTip;
using valraLia.Config;
using valraLia.WebTip;
using Xunit;

namespace valraLia.Tests
{
    public class StartTests
    {
        [Fact]
        public void AWatchedPageThatChangesQueuesAnAlertInTheMiniWindow()
        {
            using (TestSite site = new TestSite())
            {
                site.Html = "<html><body><p>v1</p></body></html>";
                var db = Helpers.NewFiles();
                new ryCommon.ClsIni(clsPram.IniPath).WriteIni(clsPram.IniSection, "WebTipInterval", "1");
                // The stored page is the one the site serves, so the first fetch finds no change.
                Helpers.AddPage(db, "local", "<set url=\"" + site.Url + "\" isSet=\"true\" UbbInnerTextPrompt=\"false\" />", site.Html, DateTime.Now);
                int listed = 0;
                Helpers.RunProgram(main =>
                {
                    // The list view is read on the UI thread and holds only the one row added
                    // here.
                    listed = Helpers.OnUi(main, () => ((frmTipView)main).lvWebTip.Items.Count);
                    Assert.True(Helpers.WaitFor(() => site.Requests >= 1));
                    // Fetched but unchanged, so no alert yet; once the site serves v2, an alert
                    // must follow.
                    Assert.Empty(clsMini.TipList);
                    site.Html = "<html><body><p>v2</p></body></html>";
                    Assert.True(Helpers.WaitFor(() => clsMini.TipList.Count > 0));
                });
                Assert.Equal(1, listed);
                frmTipInfo tip = Assert.IsType<frmTipInfo>(clsMini.TipList.Single());
                Assert.Equal("local\r\n" + site.Url + "\r\n\r\n网页内容已变化", tip.txtTip.Text);
            }
        }
    }
}
