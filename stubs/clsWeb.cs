// Stand-ins for ryCommon's web helpers, an outside library: fetching a page, resolving a link
// and decoding HTML entities.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace ryCommon
{
    public class clsWeb
    {
        // The page's HTML fetched with the given cookie; null when the fetch fails.
        public static string GetPageContent(string url, string cookie)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 15000;
                if (!string.IsNullOrEmpty(cookie))
                    request.Headers[HttpRequestHeader.Cookie] = cookie;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    return ReadText(response);
            }
            catch
            {
                return null;
            }
        }

        internal static string ReadText(HttpWebResponse response)
        {
            Encoding encoding = Encoding.UTF8;
            try
            {
                if (!string.IsNullOrEmpty(response.CharacterSet))
                    encoding = Encoding.GetEncoding(response.CharacterSet);
            }
            catch (ArgumentException)
            {
            }
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                return reader.ReadToEnd();
        }
    }

    public class ryHtml
    {
        // The link resolved against the page's address; the link as given when it can't be.
        public static string ConvertUrl(string href, string pageUrl)
        {
            Uri result;
            Uri page;
            if (Uri.TryCreate(pageUrl, UriKind.Absolute, out page) && Uri.TryCreate(page, href, out result))
                return result.AbsoluteUri;
            return href;
        }
    }

    public class clsWebDecode
    {
        public static string ConvertHtmlInner3(string text)
        {
            return WebUtility.HtmlDecode(text);
        }
    }
}
