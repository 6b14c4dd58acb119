/*
 * Checks watched web pages stored as rows of a SQLite table and reports changes through events.
 * CheckTip picks the enabled rows that are due, may refresh a login cookie, and downloads each
 * page. It then runs the comparisons switched on in the row's XML settings: raw HTML, watched text
 * present, watched text absent, new links in a page region, and new links in an XPath region.
 * Afterwards it writes the page, the settings and the next check time back to the row, so the
 * saved HTML becomes the baseline for the next run. Change and error reports are marshalled onto
 * RunForm's thread, and OnCompleted is raised at the end.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.ComponentModel;
using System.Resources;
using System.Net;
using HtmlAgilityPack;
using ryCommon;
using ryUIStyle;
using valraLia.Config;
using DotNet.Utilities;
using Model;

using SQLLib;
using SQLLib.db;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Linq;

using System.Web;
using System.Data.SQLite;
using WebTip;


namespace valraLia.WebTip
{
    /// <summary>
    /// Holds no per-check state besides RunForm and the handler fields, so CheckTip can be called
    /// repeatedly on the same instance.
    /// </summary>
    class clsWebTip
    {


        #region 委托

        /// <summary>
        /// Receives the row's id and name, the page url and a short message such as a timeout, a
        /// missing node or an exception text.
        /// </summary>
        public delegate void ErrorHandler(object sender,
            string id,string name,string url, string errorStr);
        /// <summary>
        /// Receives a WebTipInfo whose tipType tells which comparison fired; tipText or tipList
        /// carries the detail.
        /// </summary>
        public delegate void WebChangeHandler(object sender, WebTipInfo info);

        #endregion

        #region 事件

        /// <summary>
        /// The backing fields are read directly by CheckTip to skip building WebTipInfo objects
        /// when nobody is subscribed.
        /// </summary>
        private ErrorHandler error;
        private WebChangeHandler webChanged;

        [Description("发生错误时激发")]
        public event ErrorHandler OnError
        {
            // Lock-free subscribe: it combines the handler with a snapshot of the field and swaps
            // it in only if the field still equals that snapshot. If another thread changed the
            // field meanwhile, CompareExchange returns the newer value and the loop retries with
            // it.
            add
            {
                ErrorHandler comHandle = error;
                ErrorHandler assumedValue;
                do
                {
                    assumedValue = comHandle;
                    ErrorHandler newHandle = (ErrorHandler)Delegate.Combine(assumedValue, value);
                    comHandle = System.Threading.Interlocked.CompareExchange(ref error, newHandle, assumedValue);
                } while (comHandle != assumedValue);

            }
            // Mirrors add, but with Delegate.Remove. Removing a handler that was never added
            // leaves the list unchanged, and removing the last one sets the field to null.
            remove
            {
                ErrorHandler comHandle = error;
                ErrorHandler assumedValue;
                do
                {
                    assumedValue = comHandle;
                    ErrorHandler newHandle = (ErrorHandler)Delegate.Remove(assumedValue, value);
                    comHandle = System.Threading.Interlocked.CompareExchange(ref error, newHandle, assumedValue);
                } while (comHandle != assumedValue);

            }
        }

        [Description("网页发生变化时激发")]
        public event WebChangeHandler OnWebChanged
        {
            // Same compare-and-swap retry loop as OnError, applied to the webChanged field.
            add
            {
                WebChangeHandler comHandle = webChanged;
                WebChangeHandler assumedValue;
                do
                {
                    assumedValue = comHandle;
                    WebChangeHandler newHandle = (WebChangeHandler)Delegate.Combine(assumedValue, value);
                    comHandle = System.Threading.Interlocked.CompareExchange(ref webChanged, newHandle, assumedValue);
                } while (comHandle != assumedValue);

            }
            remove
            {
                WebChangeHandler comHandle = webChanged;
                WebChangeHandler assumedValue;
                do
                {
                    assumedValue = comHandle;
                    WebChangeHandler newHandle = (WebChangeHandler)Delegate.Remove(assumedValue, value);
                    comHandle = System.Threading.Interlocked.CompareExchange(ref webChanged, newHandle, assumedValue);
                } while (comHandle != assumedValue);

            }
        }

        /// <summary>
        /// A field-like event, unlike the two above. CheckTip raises it directly on its own thread
        /// rather than through RunForm.Invoke.
        /// </summary>
        [Description("检查完成时激发")]
        public event EventHandler OnCompleted;

        #endregion



        /// <summary>
        /// 运行该类的Form
        /// </summary>
        public Form RunForm;

        /// <summary>
        /// appForm must stay alive while checks run, because every change and error report is
        /// dispatched through its Invoke.
        /// </summary>
        public clsWebTip(Form appForm)
        {
            RunForm = appForm;
        }



        /// <summary>
        /// 字符串类型匹配(*通配符匹配)
        /// </summary>
        /// <param name="Str">主字符串</param>
        /// <param name="likeStr">通配符匹配字符串 (*通配符匹配)</param>
        /// <returns>True OR False</returns>
        public bool GetWildcardRegexString(string Str, string likeStr)
        {
            // * stands for any characters and every other character for itself: "1+1*" becomes
            // the pattern "1\+1.*". The match is case-insensitive and need not cover all of Str.
            Regex reg1 = new Regex(@"([][+()*.\\^$|?{}])", RegexOptions.IgnoreCase);
            // An empty likeStr gives an empty pattern that matches any Str, so CheckTip skips
            // empty items before calling.
            Regex reg = new Regex(reg1.Replace(likeStr, (m) => { return m.Value == "*" ? ".*" : @"\" + m.Value; }), RegexOptions.IgnoreCase);
            return reg.IsMatch(Str);
        }



        /// <summary>
        /// Control.Invoke is synchronous, so CheckTip waits here until every change handler has
        /// returned on the form's thread.
        /// </summary>
        void WebChanged(WebTipInfo info)
        {
            RunForm.Invoke(new Action(() =>
            {
                if (webChanged != null)
                {
                    webChanged(this, info);
                }
            }));
        }

        /// <summary>
        /// Runs the error handlers on RunForm's thread and blocks the caller until they finish, the
        /// same way WebChanged does.
        /// </summary>
        void Error(string id,string name, string url, string Str)
        {
            RunForm.Invoke(new Action(() =>
            {
                if (error != null)
                {
                    error(this, id, name, url, Str);
                    
                }
            }));
        }





        /// <summary>
        /// 取出需要部分HTML代码
        /// </summary>
        /// <param name="webContent"></param>
        /// <returns></returns>
        public string GetWebText(string url, string webContent)
        {
            // Picks the region whose links CompareHtml compares. The result depends only on the
            // url and the HTML passed in.
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(webContent);
            string result = "";
            HtmlNodeCollection nodeCollection;
            // URLs that contain this host fragment are narrowed to the element with id
            // mod_episode. Every other URL uses the body.
            if (url.IndexOf("v.qq.com/") >= 0)
            {
                nodeCollection = doc.DocumentNode.SelectNodes("//*[@id=\"mod_episode\"]");
            }
            else
            {
                nodeCollection = doc.DocumentNode.SelectNodes("/html/body");
            }
            //没有任何筛选，返回body
            if (nodeCollection != null && nodeCollection.Count > 0)
            {
                // Only the first matching node counts. If neither XPath matches, for example on a
                // fragment with no body, the whole parsed document is returned instead.
                result = nodeCollection[0].InnerHtml;
            }
            else
            {
                result = doc.DocumentNode.InnerHtml;
            }
            return result;
        }

        /// <summary>
        /// 比较HTML代码A标签，对比HTML，返回指定A标签列表
        /// </summary>
        /// <param name="_url"></param>
        /// <param name="oldhtml"></param>
        /// <param name="newhtml"></param>
        /// <returns></returns>
        public List<ryUIStyle.UIStyle.LinkItem> CompareHtml(string _url, string oldhtml,string newhtml)
        {
            // Returns the links in newhtml whose converted URL does not occur in oldhtml, each
            // with a display title.
            List<ryUIStyle.UIStyle.LinkItem> result=new List<ryUIStyle.UIStyle.LinkItem>();
            // With either side empty nothing is reported. On a row's first check, when no HTML is
            // saved yet, a page full of links therefore raises no link alert.
            if(string.IsNullOrEmpty(oldhtml) || string.IsNullOrEmpty(newhtml))
            {
                return result;
            }

                // The first pass collects the old page's links into a URL-keyed set, and the
                // second pass keeps only new URLs.
                var doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(oldhtml);

                // Selects the "a" elements at any depth.
                HtmlNodeCollection nodeC = doc.DocumentNode.SelectNodes("//*[name()='a']");


                // Only the keys are used for lookups. Old links with an empty title are stored
                // too, so they still suppress the same URL in the new page.
                Dictionary<String, String> oldlist = new Dictionary<string, string>();


                if (nodeC != null && nodeC.Count > 0)
                {
                    for (int i = 0; i < nodeC.Count; i++)
                    {
                        if (nodeC[i].GetAttributeValue("href", "").IndexOf("javascript://") != 0)
                        {
                            // Both passes convert href through ryHtml.ConvertUrl with the same
                            // base, so relative and absolute spellings of one link compare as the
                            // same key.
                            string s_url = ryHtml.ConvertUrl(nodeC[i].GetAttributeValue("href", ""), _url);
                            string s_title = nodeC[i].GetAttributeValue("title", "").Trim();
                            // Falls back to the HTML-decoded link text when there is no title
                            // attribute.
                            if (s_title == "")
                            {
                                s_title = System.Web.HttpUtility.HtmlDecode(nodeC[i].InnerText).Trim();
                            }
                            // When a URL repeats, the first occurrence keeps its entry; later
                            // duplicates are ignored instead of throwing.
                            if (!oldlist.ContainsKey(s_url))
                            {
                                oldlist.Add(s_url, s_title);
                            }
                        }
                    }



                }



                // The second pass repeats the same href and title rules on newhtml. The title
                // attribute is also passed through clsWebDecode.ConvertHtmlInner3 here.
                var doc2 = new HtmlAgilityPack.HtmlDocument();
                doc2.LoadHtml(newhtml);

                nodeC = doc2.DocumentNode.SelectNodes("//*[name()='a']");



                if (nodeC != null && nodeC.Count > 0)
                {
                    for (int i = 0; i < nodeC.Count; i++)
                    {
                        string s_url;
                        if (nodeC[i].GetAttributeValue("href", "").IndexOf("javascript://") != 0)
                        {
                            s_url = ryHtml.ConvertUrl(nodeC[i].GetAttributeValue("href", ""), _url);
                            string s_title = ryCommon.clsWebDecode.ConvertHtmlInner3(nodeC[i].GetAttributeValue("title", "").Trim());
                            if (s_title == "")
                            {
                                s_title = System.Web.HttpUtility.HtmlDecode(nodeC[i].InnerText).Trim();
                            }
                            // A new link needs a non-empty title. Links such as an image-only
                            // anchor with no title are never reported.
                            if (s_title != "" && !oldlist.ContainsKey(s_url))
                            {
                                // Merges repeated new URLs into a single item by a linear search
                                // over the result so far.
                                int n_id = result.FindIndex((str) => str.url == s_url);
                                if (n_id < 0)
                                {
                                    result.Add(new UIStyle.LinkItem(s_title, s_url));
                                }
                                else
                                {
                                    // Keeps the longest title seen for a URL. If "More" and then
                                    // "Episode 12" both point to one address, the item shows
                                    // "Episode 12".
                                    if (s_title.Length > result[n_id].title.Length)
                                    {
                                        result[n_id].title = s_title;
                                    }
                                }
                            }
                        }
                    }



                }

            return result;

        }

        /// <summary>
        /// Removes all spaces, then keeps the first occurrence of each comma-separated item in
        /// order. For "a, b,a,,c" the output is "a,b,a,c" without its duplicates, that is "a,b,c".
        /// </summary>
        public static string DelRepeat(string str)
        {
            string[] s = str.Replace(" ", "").Split(",".ToCharArray());
            string ret = "";
            for (int i = 0; i < s.Length; i++)
            {
                // Padding ret with ",," on both sides lets the first and last items match
                // ",item,". An empty item searches for ",," and always finds it in the padding, so
                // empty items are dropped.
                if ((",," + ret + ",,").IndexOf("," + s[i] + ",") < 0)
                {
                    if (ret != "")
                    {
                        ret += ",";
                    }
                    ret += s[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// node is an XPath expression. The method returns the inner HTML of its first match, or ""
        /// when nothing matches, and CheckTip treats that "" as a missing node.
        /// </summary>
        public string GetWebText2(string webContent,string node)
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(webContent);
            HtmlNodeCollection nodeCollection = doc.DocumentNode.SelectNodes(node);
            string result = "";
            if (nodeCollection != null && nodeCollection.Count > 0)
            {
                result = nodeCollection[0].InnerHtml;
            }
            return result;
        }


        /// <summary>
        /// 检查网页是否变化
        /// </summary>
        public void CheckTip()
        {
            try
            {
                // Opens the database at clsPram.DbPath, creating it if needed, for both the query
                // and the per-row updates below.
                clsDb conn = new clsDb(clsPram.DbPath, clsPram.DbPwd);
                conn.ConnOrCreateDb();

                SQLiteCommand cmd = conn.SQLite_cn.CreateCommand();
                // Selects enabled rows whose NextTipTime is at or before now. A row skipped by a
                // continue keeps its old time and is picked up again on the next call.
                cmd.CommandText = "SELECT * FROM " + TableWebTip.TableName + " where " + TableWebTip.Enabled + "=1 and "+ TableWebTip.NextTipTime + "<=@"+ TableWebTip.NextTipTime;
                cmd.Parameters.Add("@" + TableWebTip.NextTipTime, System.Data.DbType.DateTime);
                cmd.Parameters[ "@" + TableWebTip.NextTipTime].Value = System.DateTime.Now;
                SQLiteDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // The row's XML column carries all per-item settings. stor is modified below
                    // and saved back in the UPDATE at the end of the iteration.
                    clsStorage stor = new clsStorage(dr[TableWebTip.XML].ToString());
                    stor.SelectNodeBySet();
                   
                    string cookie = "";
                    // Optional login step whose cookie is sent with the page request.
                    if (stor.GetAttrValue("cookieHttp", false))
                    {
                        cookie = stor.GetAttrValue("cookieStr", "");
                        int cookieInterval = stor.GetAttrValue("cookieinterval", 0);
                        DateTime cookietime = stor.GetAttrValue("cookietime", System.DateTime.Now.AddDays(-100));
                        bool b_cookieHttp = false;
                        // cookieinterval is in seconds, and 0 means log in on every check. With an
                        // interval of 3600 and a cookietime of 10:00, the stored cookie is reused
                        // at 10:30 and renewed after 11:00. A missing cookietime defaults to 100
                        // days ago, which forces a login.
                        if (cookieInterval == 0 || cookietime.AddSeconds(cookieInterval) < System.DateTime.Now)
                        {
                            b_cookieHttp = true;
                        }
                        if (b_cookieHttp)
                        {
                            try
                            {
                                HttpHelper helper = new HttpHelper();
                                HttpItem item = new HttpItem();
                                item.URL = stor.GetAttrValue("cookieUrl", "");
                                int cookieMethod = stor.GetAttrValue("cookieMethod", 0);
                                // 0 selects GET and 1 selects POST. Any other value leaves
                                // HttpItem's own default method.
                                if (cookieMethod == 0)
                                {
                                    item.Method = "get";
                                }
                                else if (cookieMethod == 1)
                                {
                                    item.Method = "post";
                                }
                                string userAgent = stor.GetAttrValue("userAgent", "");
                                if (userAgent != "")
                                {
                                    item.UserAgent = userAgent;
                                }
                                string ContentType = stor.GetAttrValue("ContentType", "");
                                // The URL-encoded UTF-8 form type is skipped like an empty value,
                                // so HttpItem keeps its own default in both cases.
                                if (ContentType != "" && ContentType != "application/x-www-form-urlencoded; charset=UTF-8")
                                {
                                    item.ContentType = ContentType;
                                }
                                string Referer = stor.GetAttrValue("Referer", "");
                                if (Referer != "")
                                {
                                    item.Referer = Referer;
                                }
                                item.Postdata = stor.GetAttrValue("Postdata", "");

                                // If the login throws, the error is swallowed and cookie keeps the
                                // stored cookieStr. The page is then fetched with the old cookie.
                                HttpResult ret = helper.GetHtml(item);
                                string html = ret.Html;
                                cookie = ret.Cookie;
                                // The new cookie and the time of this login are written back into
                                // stor, and they are persisted by the UPDATE at the end of the loop.
                                stor.SetAttrValue("cookieStr", cookie);
                                stor.SetAttrValue("cookietime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }

                    //取得页面内容
                    string url = stor.GetAttrValue("url");
                    // A null result is treated as a timeout just below. Every comparison
                    // afterwards uses this one download.
                    string newHtml = clsWeb.GetPageContent(url, cookie);

                    try
                    {
                        //碰到出错的情况，或者访问页面间隔非常错，出错
                        if (newHtml == null)
                        {
                            // With errPrompt off the failure stays silent. Either way, continue
                            // skips the UPDATE, so the saved HTML and NextTipTime stay as they
                            // were.
                            if (stor.GetAttrValue("errPrompt", true) && error != null)
                            {
                                Error(dr[TableWebTip.id].ToString(), dr[TableWebTip.sName].ToString(), stor.GetAttrValue("url"), "超时");
                            }
                            continue;
                        }


                        // Any byte difference from the saved HTML fires, including changes in
                        // scripts or timestamps, because the raw strings are compared.
                        if (stor.GetAttrValueByBool("contentPrompt", true) && dr[TableWebTip.WebContent].ToString() != newHtml)
                        {
                            if (webChanged != null)
                            {
                                WebTipInfo info = new WebTipInfo();
                                info.id = dr[TableWebTip.id].ToString(); 
                                info.name = dr[TableWebTip.sName].ToString(); 
                                info.url = stor.GetAttrValue("url");
                                info.tipType = "webHtml";
                                info.tipText = "";
                                    WebChanged(info);
                            }
                        }


                        //文本筛选
                        if (stor.GetAttrValueByBool("textItemPrompt", true))
                        {
                            //生成文本
                            var doc = new HtmlAgilityPack.HtmlDocument();
                            // Watched text is searched in the body text of the page just fetched.
                            doc.LoadHtml(newHtml);
                            // The search uses the body's InnerText, so tags are not matched. A
                            // pattern that spans two elements can still match their joined text.
                            HtmlNodeCollection nodeCollection = doc.DocumentNode.SelectNodes("/html/body");
                            string repstr = "";
                            if (nodeCollection != null && nodeCollection.Count > 0)
                            {
                                repstr = nodeCollection[0].InnerText;
                            }
                            else
                            {
                                repstr = doc.DocumentNode.InnerText;
                            }




                            // textItem is a "|"-separated list of wildcard patterns. For "sold
                            // out|*released*", the first pattern found in the text is reported.
                            string[] ss = stor.GetAttrValue("textItem").Split("|".ToCharArray());
                            for (int i = 0; i < ss.Length; i++)
                            {
                                if (ss[i] != "" && GetWildcardRegexString(repstr, ss[i]))
                                {
                                    stor.SetAttrValue("textItemPrompt", true);


                                    if (webChanged != null)
                                    {
                                        WebTipInfo info = new WebTipInfo();
                                        info.id = dr[TableWebTip.id].ToString();
                                        info.name = dr[TableWebTip.sName].ToString();
                                        info.url = stor.GetAttrValue("url");
                                        info.tipType = "textItem";
                                        info.tipText = ss[i];
                                            WebChanged(info);
                                    }
                                    // Only the first matching pattern is reported per check, even
                                    // if several match.
                                    break;
                                }
                            }
                        }

                        //非文本筛选
                        if (stor.GetAttrValueByBool("natextItemPrompt", true))
                        {

                            var doc = new HtmlAgilityPack.HtmlDocument();
                            doc.LoadHtml(newHtml);
                            HtmlNodeCollection nodeCollection = doc.DocumentNode.SelectNodes("/html/body");
                            string repstr = "";
                            if (nodeCollection != null && nodeCollection.Count > 0)
                            {
                                repstr = nodeCollection[0].InnerText;
                            }
                            else
                            {
                                repstr = doc.DocumentNode.InnerText;
                            }
                            // The "absent" check runs only while natextItemNeedText is false, with
                            // false as the default.
                            if (!stor.GetAttrValueByBool("natextItemNeedText", false))
                            {


                                string[] ss = stor.GetAttrValue("textItem").Split("|".ToCharArray());
                                for (int i = 0; i < ss.Length; i++)
                                {
                                    if (ss[i] != "" && !GetWildcardRegexString(repstr, ss[i]))
                                    {
                                        // Setting the flag is saved with the XML. Later checks
                                        // then skip this whole block while the saved flag stays
                                        // true, so a missing pattern is reported once rather than
                                        // on every run.
                                        stor.SetAttrValue("natextItemNeedText", true);

                                        if (webChanged != null)
                                        {
                                            WebTipInfo info = new WebTipInfo();
                                            info.id = dr[TableWebTip.id].ToString();
                                            info.name = dr[TableWebTip.sName].ToString();
                                            info.url = stor.GetAttrValue("url");
                                            info.tipType = "natextItem";
                                            info.tipText = ss[i];
                                                WebChanged(info);
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                        //A标签筛选
                        if (stor.GetAttrValueByBool("AhrefPrompt", true))
                        {
                            // Compares the same region of the saved page and the new page, and
                            // looks for links only when the region text actually differs.
                            string webtext = GetWebText(url, dr[TableWebTip.WebContent].ToString());
                            string webtext2 = GetWebText(url, newHtml);
                            if (webtext != webtext2)
                            {
                                List<ryUIStyle.UIStyle.LinkItem> list=CompareHtml(url, webtext, webtext2);
                                if (list.Count > 0)
                                {
                                        if (webChanged != null)
                                        {
                                            WebTipInfo info = new WebTipInfo();
                                            info.id = dr[TableWebTip.id].ToString();
                                            info.name = dr[TableWebTip.sName].ToString();
                                            info.url = stor.GetAttrValue("url");
                                            info.tipType = "Ahref";
                                            info.tipList = list;
                                                WebChanged(info);
                                        }
                                }
                            }
                        }


                        //指定UBB区域比较
                        if (stor.GetAttrValueByBool("UbbInnerTextPrompt", true))
                        {
                            // UbbCompareNode is an XPath taken from the settings and applied to
                            // both the saved HTML and the new HTML.
                            string node = stor.GetAttrValue("UbbCompareNode");
                            string s1 = GetWebText2(dr[TableWebTip.WebContent].ToString(), node);
                            string s2 = GetWebText2(newHtml, node);
                            // An empty region in the new page counts as an error, even when the
                            // node exists but is empty.
                            if (s2 == "")
                            {
                                if (stor.GetAttrValueByBool("errPrompt", true) && error != null)
                                {
                                    Error(dr[TableWebTip.id].ToString(), dr[TableWebTip.sName].ToString(), stor.GetAttrValue("url"), "指定UBB节点不存在");
                                }
                                // This continue also skips the UPDATE. Changes made to stor in
                                // this iteration, such as a new cookie or the absent-text flag,
                                // are then not saved.
                                continue;
                            }
                            if (s1 != s2)
                            {
                                List<ryUIStyle.UIStyle.LinkItem> list = CompareHtml(url, s1, s2);
                                if (list.Count > 0)
                                {
                                        if (webChanged != null)
                                        {
                                            WebTipInfo info = new WebTipInfo();
                                            info.id = dr[TableWebTip.id].ToString();
                                            info.name = dr[TableWebTip.sName].ToString();
                                            info.url = stor.GetAttrValue("url");
                                            info.tipType = "UbbInnerText";
                                            info.tipList = list;
                                                    WebChanged(info);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (stor.GetAttrValueByBool("errPrompt", true) && error != null)
                        {
                            Error(dr[TableWebTip.id].ToString(), dr[TableWebTip.sName].ToString(), stor.GetAttrValue("url"), ex.Message);
                        }
                        // Any exception from the comparisons ends this row's iteration without
                        // saving, so the row stays due.
                        continue;
                    }



                    //更新时间
                    int n_tipInterval = clsPram.WebTipInterval;
                    // Rows without their own interval use the global clsPram.WebTipInterval, in
                    // seconds.
                    if (!stor.GetAttrValueByBool("isSet", true))
                    {
                        // A zero autoFreshInterval2 means the interval is given in minutes by
                        // autoFreshInterval, so 5 becomes 300 seconds. Otherwise
                        // autoFreshInterval2 is used directly as seconds.
                        if (stor.GetAttrValueByDecimal("autoFreshInterval2", 0) == 0)
                        {
                            n_tipInterval = stor.GetAttrValueByInt("autoFreshInterval", 2) * 60;
                        }
                        else
                        {
                            n_tipInterval = stor.GetAttrValueByInt("autoFreshInterval2", 2);
                        }
                    }







                    SQLiteParameter sqlp_Time = new SQLiteParameter("@" + TableWebTip.NextTipTime + "", System.Data.DbType.DateTime);
                    sqlp_Time.Value = DateTime.Now.AddSeconds(n_tipInterval);

                    SQLiteParameter sqlp_Web = new SQLiteParameter("@" + TableWebTip.WebContent + "", System.Data.DbType.String);
                    sqlp_Web.Value = newHtml;


                    SQLiteParameter sqlp_XML = new SQLiteParameter("@" + TableWebTip.XML + "", System.Data.DbType.String);
                    // Saves the possibly modified settings, such as cookieStr, cookietime and the
                    // flags set above, together with the new baseline HTML.
                    sqlp_XML.Value = stor.GetXMLText();

                    SQLiteParameter sqlp_Id = new SQLiteParameter("@" + TableWebTip.id + "", System.Data.DbType.String);
                    sqlp_Id.Value = dr[TableWebTip.id].ToString();


                    SQLiteParameter[] sqlpl = { sqlp_Time, sqlp_Web, sqlp_XML, sqlp_Id };
                    // Runs on the same connection while the reader is still open, one UPDATE per
                    // row that was checked.
                    conn.ExecuteNonQuery("UPDATE " + TableWebTip.TableName + " SET " + TableWebTip.WebContent + "=@"+ TableWebTip.WebContent + ","+TableWebTip.XML+"=@"+TableWebTip.XML+", "+TableWebTip.NextTipTime+"=@"+TableWebTip.NextTipTime +" Where " + TableWebTip.id + "=@" + TableWebTip.id + "", sqlpl);


                }
                // Runs only when the loop ends normally. An exception anywhere in the outer block
                // is swallowed by the empty catch, which skips this cleanup.
                dr.Close();
                cmd.Dispose();
                conn.SQLite_cn.Close();
            }
            catch
            {

            }

            // Raised after every call, whether or not the database work succeeded, and on the
            // caller's thread rather than through RunForm.
            if (OnCompleted != null)
            {
                OnCompleted(this, new EventArgs());
            }
        }


    }
}
