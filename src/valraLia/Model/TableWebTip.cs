namespace Model
{
    /// <summary>
    /// The table of the pages to watch.
    /// </summary>
    public class TableWebTip
    {
        public const string TableName = "WebTip";
        public const string id = "id";
        public const string sName = "sName";
        public const string Enabled = "Enabled";
        public const string NextTipTime = "NextTipTime";
        public const string XML = "XML";
        public const string WebContent = "WebContent";

        public const string CreateSQL = "CREATE TABLE IF NOT EXISTS " + TableName + " (" + id + " INTEGER PRIMARY KEY AUTOINCREMENT, " + sName + " TEXT, " + Enabled + " INTEGER DEFAULT 1, " + NextTipTime + " DATETIME, " + XML + " TEXT, " + WebContent + " TEXT)";
    }
}
