// Stand-in for DotNet.Utilities' HTTP helper, an outside library: one real request, returning
// the page and the cookies the server set.
using System.IO;
using System.Net;
using System.Text;

namespace DotNet.Utilities
{
    public class HttpItem
    {
        public string URL = "";
        public string Method = "GET";
        public string UserAgent = "Mozilla/5.0";
        public string ContentType = "application/x-www-form-urlencoded";
        public string Referer = "";
        public string Postdata = "";
    }

    public class HttpResult
    {
        public string Html = "";
        public string Cookie = "";
    }

    public class HttpHelper
    {
        public HttpResult GetHtml(HttpItem item)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.URL);
            request.Method = item.Method.ToUpperInvariant();
            request.UserAgent = item.UserAgent;
            request.ContentType = item.ContentType;
            if (item.Referer != "")
                request.Referer = item.Referer;
            request.CookieContainer = new CookieContainer();
            if (request.Method == "POST")
            {
                byte[] data = Encoding.UTF8.GetBytes(item.Postdata);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(data, 0, data.Length);
            }
            HttpResult result = new HttpResult();
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                result.Html = ryCommon.clsWeb.ReadText(response);
                result.Cookie = request.CookieContainer.GetCookieHeader(request.RequestUri);
            }
            return result;
        }
    }
}
