using System.Collections.Generic;

namespace WebTip
{
    /// <summary>
    /// One alert of a watched page.
    /// </summary>
    public class WebTipInfo
    {
        public string id;
        public string name;
        public string url;
        public string tipType;
        public string tipText;
        public List<ryUIStyle.UIStyle.LinkItem> tipList;
    }
}
