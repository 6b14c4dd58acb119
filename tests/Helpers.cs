using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Model;
using SQLLib.db;
using valraLia.Config;
using valraLia.WebTip;
using WebTip;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace valraLia.Tests
{
    /// <summary>
    /// A page served on 127.0.0.1; /login sets a cookie.
    /// </summary>
    public sealed class TestSite : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public volatile string Html = "<html><body></body></html>";
        public volatile int Requests, Logins;
        public string LastCookie, LastLogin;
        public readonly string Url;

        public TestSite()
        {
            int port = new Random().Next(20000, 60000);
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                string body = Html;
                if (ctx.Request.Url.AbsolutePath == "/login")
                {
                    Logins++;
                    LastLogin = ctx.Request.HttpMethod + " " + new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    ctx.Response.AppendHeader("Set-Cookie", "sid=abc; path=/");
                    body = "ok";
                }
                else
                {
                    LastCookie = ctx.Request.Headers["Cookie"];
                    Requests++;
                }
                if (ctx.Request.Url.AbsolutePath == "/missing")
                    ctx.Response.StatusCode = 404;
                byte[] data = Encoding.UTF8.GetBytes(body);
                ctx.Response.ContentType = "text/html; charset=utf-8";
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public static class Helpers
    {
        /// <summary>
        /// Points the program at a new database and INI file and creates the table.
        /// </summary>
        public static clsDb NewFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "valraLia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            clsPram.DbPath = Path.Combine(dir, "WebTip.db");
            clsPram.IniPath = Path.Combine(dir, "setting.ini");
            clsDb db = new clsDb(clsPram.DbPath, "");
            db.ConnOrCreateDb();
            db.ExecuteNonQuery(TableWebTip.CreateSQL, null);
            return db;
        }

        public static void AddPage(clsDb db, string name, string xml, string webContent, DateTime next, bool enabled = true)
        {
            db.ExecuteNonQuery("INSERT INTO " + TableWebTip.TableName + " (sName, Enabled, NextTipTime, XML, WebContent) VALUES (@n, @e, @t, @x, @w)", new[] {
                new SQLiteParameter("@n", name), new SQLiteParameter("@e", enabled ? 1 : 0),
                new SQLiteParameter("@t", System.Data.DbType.DateTime) { Value = next },
                new SQLiteParameter("@x", xml), new SQLiteParameter("@w", webContent) });
        }

        public static object Row(clsDb db, string name, string column)
        {
            using (SQLiteCommand cmd = db.SQLite_cn.CreateCommand())
            {
                cmd.CommandText = "SELECT " + column + " FROM " + TableWebTip.TableName + " WHERE sName=@n";
                cmd.Parameters.AddWithValue("@n", name);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs one CheckTip as the main window does, on another thread, with a window whose
        /// handle takes the alerts; returns the alerts and the errors.
        /// </summary>
        public static List<string> Check(List<WebTipInfo> tips = null)
        {
            tips = tips ?? new List<WebTipInfo>();
            List<string> errors = new List<string>();
            using (Form form = new Form())
            {
                IntPtr handle = form.Handle;
                clsWebTip webTip = new clsWebTip(form);
                webTip.OnWebChanged += (s, info) => tips.Add(info);
                webTip.OnError += (s, id, name, url, errorStr) => errors.Add(name + ": " + errorStr);
                Thread thread = new Thread(webTip.CheckTip);
                thread.Start();
                while (thread.IsAlive)
                {
                    Application.DoEvents();
                    Thread.Sleep(5);
                }
            }
            return errors;
        }

        /// <summary>
        /// Starts the program as a user does, through its Main, on this thread; whileRunning runs
        /// on another thread with the main window, and the program exits when it returns.
        /// </summary>
        public static void RunProgram(Action<Form> whileRunning)
        {
            mivoVio.WebTip.clsMini.TipList.Clear();
            mivoVio.WebTip.clsMini.miniForm = new mivoVio.frmMINI();
            Exception failure = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Application.Idle -= idle;
                Form main = Application.OpenForms.OfType<frmTipView>().First();
                new Thread(() =>
                {
                    try { whileRunning(main); }
                    catch (Exception ex) { failure = ex; }
                    main.BeginInvoke(new Action(Application.Exit));
                }) { IsBackground = true }.Start();
            };
            Application.Idle += idle;
            AppDomain.CurrentDomain.ExecuteAssemblyByName(typeof(clsPram).Assembly.GetName());
            if (failure != null)
                throw new Exception("while the program ran", failure);
        }

        public static T OnUi<T>(Form form, Func<T> func)
        {
            return (T)form.Invoke(func);
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }
    }
}
