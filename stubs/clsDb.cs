// Stand-in for SQLLib's database helper, an outside library: opens or creates an SQLite file.
using System.Data.SQLite;

namespace SQLLib.db
{
    public class clsDb
    {
        private readonly string dbPath;
        private readonly string dbPwd;
        public SQLiteConnection SQLite_cn;

        public clsDb(string path, string password)
        {
            dbPath = path;
            dbPwd = password;
        }

        public void ConnOrCreateDb()
        {
            SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
            builder.DataSource = dbPath;
            if (!string.IsNullOrEmpty(dbPwd))
                builder.Password = dbPwd;
            SQLite_cn = new SQLiteConnection(builder.ConnectionString);
            SQLite_cn.Open();
        }

        public int ExecuteNonQuery(string sql, SQLiteParameter[] parameters)
        {
            using (SQLiteCommand cmd = SQLite_cn.CreateCommand())
            {
                cmd.CommandText = sql;
                if (parameters != null)
                    cmd.Parameters.AddRange(parameters);
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
