// Stand-in for ryUIStyle's link item, an outside UI library: a link's title and address.
namespace ryUIStyle
{
    public class UIStyle
    {
        public class LinkItem
        {
            public string title;
            public string url;

            public LinkItem(string title, string url)
            {
                this.title = title;
                this.url = url;
            }
        }
    }
}
