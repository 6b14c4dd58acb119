/*
 * Shows a small borderless, topmost, per-pixel-alpha window that displays how many entries are
 * waiting in WebTip.clsMini.TipList, drawn over a skin image. On load it reads settings through
 * WebTip.clsMini, loads a skin from the Skins folder or falls back to an embedded image, restores
 * the saved position, starts its timers and registers as a shell app bar to hear about full-screen
 * apps. Every drawing goes through SetBits, which pushes a bitmap to the layered window and only
 * works once the handle exists. timer2 flashes the count and re-tops the window, timerShowHide
 * tucks it against screen edges, and the mouse handlers drag it or pop entries off the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ryCommon;

namespace mivoVio
{
    public partial class frmMINI : Form
    {
        /// <summary>
        /// Counts timerWait ticks since the last ShowTip reset it; at 10 ticks (300 ms each, about
        /// 3 s) the plain skin is redrawn.
        /// </summary>
        int iTimer = 0;
        /// <summary>
        /// Negated cursor position inside the window at left-button press; added to the screen
        /// cursor position while dragging so the grabbed point stays under the cursor.
        /// </summary>
        Point mouseOffset;
        bool isMouseDown = false;
        /// <summary>
        /// Visibility saved just before a full-screen hide, so leaving full screen restores it
        /// instead of forcing the window visible.
        /// </summary>
        private bool thisVisible;
        /// <summary>
        /// -1 in startLeft and startTop means no saved position; set from WebTip.clsMini in
        /// frmMINI_Load.
        /// </summary>
        public int startLeft;
        public int startTop;

        #region APPBAR相关模块
        public enum ABEdge
        {
            ABE_LEFT,
            ABE_TOP,
            ABE_RIGHT,
            ABE_BOTTOM
        }
        /// <summary>
        /// Members are cast to int and sent to SHAppBarMessage, so their order gives the message
        /// codes: ABM_NEW is 0 and ABM_REMOVE is 1.
        /// </summary>
        public enum ABMsg
        {
            ABM_NEW,
            ABM_REMOVE,
            ABM_QUERYPOS,
            ABM_SETPOS,
            ABM_GETSTATE,
            ABM_GETTASKBARPOS,
            ABM_ACTIVATE,
            ABM_GETAUTOHIDEBAR,
            ABM_SETAUTOHIDEBAR,
            ABM_WINDOWPOSCHANGED,
            ABM_SETSTATE,
        }
        /// <summary>
        /// WndProc compares the callback's WParam against ABN_FULLSCREENAPP, which is 2 by
        /// position.
        /// </summary>
        public enum ABNotify
        {
            ABN_STATECHANGE,
            ABN_POSCHANGED,
            ABN_FULLSCREENAPP,
            ABN_WINDOWARRANGE
        }
        /// <summary>
        /// Marshaled to the shell by ref, so field order and types must match the native layout;
        /// cbSize is filled from Marshal.SizeOf before each call.
        /// </summary>
        public struct APPBARDATA
        {
            public int cbSize;
            public IntPtr hWnd;
            public int uCallbackMessage;
            public int uEdge;
            public RECT rc;
            public IntPtr lParam; // message specific
        }
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
            /// <summary>
            /// The pairs are joined with no separator, e.g. "left:0top:0right:10bottom:10".
            /// </summary>
            public override string ToString()
            {
                return "left:" + left.ToString() + "top:" + top.ToString() + "right:" + right.ToString() + "bottom:" + bottom.ToString() + "";
            }
        }

        /// <summary>
        /// Used in timer2_Tick to skip re-topping while this window is the active one.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();
        /// <summary>
        /// 热键注册函数声明
        /// </summary>
        /// <param name="hWnd">要定义热键的窗口的句柄</param>
        /// <param name="id">定义热键ID（不能与其它ID重复）</param>
        /// <param name="fsModifiers">热键类型</param>
        /// <param name="vk">定义热键的内容</param>
        /// <returns></returns>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(
            IntPtr hWnd,
            int id,
            KeyModifiers fsModifiers,
            Keys vk);

        /// <summary>
        /// 热键取消函数声明
        /// </summary>
        /// <param name="hWnd">要取消热键的窗口的句柄</param>
        /// <param name="id">要取消热键的ID</param>
        /// <returns></returns>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(
            IntPtr hWnd,
            int id);


        /// <summary>
        /// 设置窗体位置
        /// </summary>
        /// <param name="hWnd">要设置的窗体的句柄</param>
        /// <param name="hWndInsertAfter">窗体Z序句柄：-1 = topmost, -2 = non-topmost, 0 = top, 1 = Bottom</param>
        /// <param name="x">窗体左上角水平坐标</param>
        /// <param name="cx">窗体宽度</param>
        /// <param name="cy">窗体高度</param>
        /// <param name="wFlags">窗体位置设置标识：1 = SWP_NOSIZE, 2 = SWP_NOMOVE, 16 = SWP_FRAMECHANGED 窗体将接收到一个WM_NCCALCSIZE 消息, 64 = SWP_SHOWWINDOW</param>
        /// <returns></returns>
        [DllImport("user32", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        static extern int SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);
        /// <summary>
        /// 获取窗体句柄
        /// </summary>
        /// <param name="hWnd">当前进程的一个窗体句柄</param>
        /// <param name="wCmd">常数3 = GW_OWNER 返回窗口所有者的句柄</param>
        /// <returns></returns>
        [DllImport("user32", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        static extern int GetWindow(int hWnd, int wCmd);
        /// <summary>
        /// 显示/隐藏窗体
        /// </summary>
        /// <param name="hWnd">窗体句柄</param>
        /// <param name="nCmdShow">显示标识常数0 = SW_HIDE 隐藏, 5 = SW_SHOW 显示</param>
        /// <returns></returns>
        [DllImport("user32", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        static extern int ShowWindow(int hWnd, int nCmdShow);
        /// <summary>
        /// 释放鼠标所捕捉的窗口
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /* 函数功能：判断一个坐标点是否在一个矩形范围内
        * lpRect:矩形范围
        * lpPoint:鼠标点
        * 返回值：ture-在，false-不在
        */
        [DllImport("user32.dll")]
        public static extern bool PtInRect(ref Rectangle Rects, Point lpPoint);
        [DllImport("SHELL32", CallingConvention = CallingConvention.StdCall)]
        public static extern uint SHAppBarMessage(int dwMessage, ref APPBARDATA pData);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int RegisterWindowMessage(string msg);
        /// <summary>
        /// Message id returned by RegisterWindowMessage and given to the shell as the app-bar
        /// callback; WndProc matches incoming messages against it.
        /// </summary>
        private int uCallBackMsg;

        /// <summary>
        /// The flag reads inverted: false registers the app bar (ABM_NEW) with a callback message,
        /// true removes it. Load passes false and FormClosed passes true.
        /// </summary>
        private void RegisterAppBar(bool registered)
        {
            APPBARDATA abd = new APPBARDATA();
            abd.cbSize = Marshal.SizeOf(abd);
            abd.hWnd = this.Handle;
            if (!registered)
            {
                uCallBackMsg = RegisterWindowMessage("AppBarMessage");
                abd.uCallbackMessage = uCallBackMsg;
                SHAppBarMessage((int)ABMsg.ABM_NEW, ref abd);
            }
            else
            {
                SHAppBarMessage((int)ABMsg.ABM_REMOVE, ref abd);
            }
        }
        /// <summary>
        /// Clears haveHandle first so SetBits stops drawing while the window is closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            haveHandle = false;
            base.OnClosing(e);
        }
        private bool haveHandle = false;
        /// <summary>
        /// Styles are applied before base handling, and haveHandle is set after, so SetBits draws
        /// only once the handle is fully created.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            InitializeStyles();
            base.OnHandleCreated(e);
            haveHandle = true;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // 0x00080000 is WS_EX_LAYERED; without it UpdateLayeredWindow in SetBits has no
                // effect on this window.
                cp.ExStyle |= 0x00080000;
                return cp;
            }
        }
        private void InitializeStyles()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.UpdateStyles();
        }
        /// <summary>
        /// Selects a GDI copy of the bitmap into a memory DC and calls UpdateLayeredWindow at the
        /// current Left/Top with per-pixel alpha and full constant alpha. The window therefore
        /// takes the bitmap's size and shape, not ClientSize. Returns without drawing when no
        /// handle exists.
        /// </summary>
        public void SetBits(Bitmap bitmap)
        {
            if (!haveHandle)
            {
                return;
            }
            IntPtr oldBits = IntPtr.Zero;
            IntPtr screenDC = Win32.GetDC(IntPtr.Zero);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr memDc = Win32.CreateCompatibleDC(screenDC);
            try
            {
                Win32.Point topLoc = new Win32.Point(Left, Top);
                Win32.Size bitMapSize = new Win32.Size(bitmap.Width, bitmap.Height);
                Win32.BLENDFUNCTION blendFunc = new Win32.BLENDFUNCTION();
                Win32.Point srcLoc = new Win32.Point(0, 0);
                // GetHbitmap makes a new GDI bitmap with transparent black behind it; it belongs
                // to this method and is deleted in the finally block.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                oldBits = Win32.SelectObject(memDc, hBitmap);
                blendFunc.BlendOp = Win32.AC_SRC_OVER;
                blendFunc.SourceConstantAlpha = 255;
                blendFunc.AlphaFormat = Win32.AC_SRC_ALPHA;
                blendFunc.BlendFlags = 0;

                Win32.UpdateLayeredWindow(Handle, screenDC, ref topLoc, ref bitMapSize, memDc, ref srcLoc, 0, ref blendFunc, Win32.ULW_ALPHA);
            }
            finally
            {
                // The previous object is selected back before DeleteObject so the bitmap is no
                // longer held by memDc. Both DCs are released even when drawing throws.
                if (hBitmap != IntPtr.Zero)
                {
                    Win32.SelectObject(memDc, oldBits);
                    Win32.DeleteObject(hBitmap);
                }

                Win32.ReleaseDC(IntPtr.Zero, screenDC);
                Win32.DeleteDC(memDc);
            }
        }
        /// <summary>
        /// Skin image at its final size; ShowTip draws on copies of it and timerWait_Tick redraws
        /// it bare.
        /// </summary>
        private System.Drawing.Image main_Image;
        private Image LoadImgFromFile(string filePath, Image defImage)
        {
            try
            {
                FileStream fileStream = File.OpenRead(filePath);
                int fileSize = (int)fileStream.Length;
                // The file is read fully into memory and the FileStream closed before the bytes are
                // decoded from a MemoryStream, so a file that is no image is not left open. Any
                // failure returns defImage.
                byte[] tempBytes = new byte[fileSize];
                fileStream.Read(tempBytes, 0, fileSize);
                fileStream.Close();
                return System.Drawing.Image.FromStream(new MemoryStream(tempBytes));
            }
            catch
            {
                return defImage;
            }
        }
        /// <summary>
        /// Loads skin folder StartupPath\Skins\&lt;name&gt;, reading skin.ini for image and
        /// colours. It returns 1 on success and 0 for an empty name, a missing ini or image, an
        /// image larger than 512 pixels, or any exception, and the caller then uses the default
        /// skin.
        /// </summary>
        private int LoadSkinBox(string SkinFileName)
        {

            try
            {
                if (SkinFileName == "")
                    return 0;
                string dropImgFile = "";
                string fileName = Application.StartupPath + "\\Skins\\" + SkinFileName;
                string fullname = fileName + "\\skin.ini";
                int wLimit = 0;
                int hLimit = 0;
                if (File.Exists(fullname))
                {
                    ClsIni skinIni = new ClsIni(fullname);

                    dropImgFile = skinIni.ReadValue("main", "image");
                    // With no image key the folder's skin.gif is used; otherwise the file lives
                    // under the image subfolder, e.g. name Blue and image a.png give
                    // ...\Skins\Blue\image\a.png.
                    if (dropImgFile == "")
                        dropImgFile = fileName + "\\" + "skin.gif";
                    else
                        dropImgFile = fileName + "\\" + "image" + "\\" + dropImgFile;
                    if (!File.Exists(dropImgFile))
                        return 0;
                    wLimit = skinIni.ReadValue("main", "widthlimit", 0);
                    hLimit = skinIni.ReadValue("main", "heightlimit", 0);
                    this.BackColor = WebTip.BoxSkin.StrToColor(skinIni.ReadValue("main", "backcolor", "000000"), Color.White);
                    WebTip.BoxSkin.TextColor = WebTip.BoxSkin.StrToColor(skinIni.ReadValue("main", "textcolor", "000000"), Color.White);
                    WebTip.BoxSkin.HighLightTextColor = WebTip.BoxSkin.StrToColor(skinIni.ReadValue("main", "highlighttextcolor", "ff0000"), Color.Red);
                    // Fallback text area is 30 by 20 pixels at (0, 30) when textRect is missing or
                    // cannot be parsed.
                    WebTip.BoxSkin.TextRect = WebTip.BoxSkin.StrToRectangleF(skinIni.ReadValue("main", "textRect", ""), new RectangleF(0, 30, 30, 20));
                    WebTip.BoxSkin.FontSize = skinIni.ReadValue("main", "FontSize", 9);
                }
                else
                {
                    return 0;
                }
                // An unreadable or non-image file falls back to the embedded default image, so the
                // size checks below still have an image to test.
                Image bImage = LoadImgFromFile(dropImgFile, GetImage("mivoVio.skin.WinXP.png"));
                // A limit outside 1 to 512 falls back to the image's own size: for a 64×64 image,
                // widthlimit 0 or 600 gives 64 and widthlimit 48 gives 48.
                if (bImage.Width <= 512 && bImage.Height <= 512)
                {
                    if (wLimit < 1 || wLimit > 512)
                        wLimit = bImage.Width;

                    if (hLimit < 1 || hLimit > 512)
                        hLimit = bImage.Height;
                    main_Image = ResizeImage(bImage as Bitmap, wLimit, hLimit, 0);

                    SetBits(main_Image as Bitmap);
                }
                else
                    return 0;
                this.BackColor = Color.White;
                return 1;


            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Any failure of the configured skin switches to the default skin, so this always returns
        /// 1.
        /// </summary>
        private int LoadSkinBox()
        {
            if (LoadSkinBox(WebTip.clsMini.BoxSkinFileName) == 0)
                LoadDefSkinBox();

            return 1;
        }
        /// <summary>
        /// Uses the embedded image at its native size, with a text area 4 pixels narrower than the
        /// image; FontSize keeps whatever value it had.
        /// </summary>
        private void LoadDefSkinBox()
        {
            this.BackColor = Color.White;

            WebTip.BoxSkin.TextColor = Color.White;
            WebTip.BoxSkin.HighLightTextColor = Color.Red;
            main_Image = GetImage("mivoVio.skin.WinXP.png");
            WebTip.BoxSkin.TextRect = new RectangleF(0, 30, main_Image.Width - 4, 20);
            SetBits(main_Image as Bitmap);
        }
        /// <summary>
        /// 缩小位图
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="newW"></param>
        /// <param name="newH"></param>
        /// <returns></returns>
        public Bitmap ResizeImage(Bitmap bmp, int newW, int newH, int Mode)
        {
            try
            {
                Bitmap b = new Bitmap(newW, newH);
                Graphics g = Graphics.FromImage(b);
                // 插值算法的质量
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                g.Dispose();
                return b;
            }
            catch
            {
                return null;
            }
        }
        private void ShowTip(string text, Color color, string tip)
        {
            // The count is drawn on a copy of main_Image, so the base skin stays clean for later
            // redraws, and the copy is freed once SetBits has drawn it. Resetting iTimer restarts
            // the countdown in timerWait_Tick.
            Bitmap tImg = new Bitmap(main_Image);
            // The text is centred both ways inside TextRect, in bold 隶书 at the skin's FontSize.
            using (System.Drawing.Graphics gNew = System.Drawing.Graphics.FromImage(tImg))
            using (StringFormat sf = new StringFormat())
            using (Font font = new Font("隶书", WebTip.BoxSkin.FontSize, System.Drawing.FontStyle.Bold))
            using (SolidBrush brush = new SolidBrush(color))
            {
                gNew.InterpolationMode = InterpolationMode.HighQualityBicubic;
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                gNew.DrawString(text, font, brush, WebTip.BoxSkin.TextRect, sf);
            }
            SetBits(tImg);
            tImg.Dispose();
            // UpdateCount passes an empty tip, which clears the tooltip until timerWait_Tick puts
            // the default text back.
            toolTip1.SetToolTip(this, tip);
            iTimer = 0;
        }
        #endregion

        public frmMINI()
        {
            InitializeComponent();
            thisVisible = true;
            // -1 means no flash sequence is running in timer2_Tick.
            highIndex = -1;
            startLeft = -1;
            startTop = -1;
        }
        /// <summary>
        /// Reloads the skin and resets hotkey state from current settings. StopHotKey runs first so
        /// StartHotKey sees a cleared HotKeyState.
        /// </summary>
        public void LoadPram()
        {
            LoadSkinBox();
            StopHotKey();
            StartHotKey();
        }
        protected override void WndProc(ref Message m)
        {
            // 0x312 is WM_HOTKEY: id 102 toggles visibility, while 100 and 101 are accepted and
            // ignored.
            if (m.Msg == 0x312) //WM_HOTKEY 
            {
                IntPtr id = m.WParam;
                switch (id.ToInt32())
                {
                    case 100:
                    case 101:
                        break;
                    case 102:
                        this.Visible = !this.Visible;
                        break;
                }
            }

            if (m.Msg == uCallBackMsg)
            {
                IntPtr id = m.WParam;
                int notifyCode = id.ToInt32();

                if (notifyCode == (int)ABNotify.ABN_FULLSCREENAPP)
                {
                    // The shell sends LParam 1 when a full-screen app opens and 0 when it closes;
                    // both are acted on only when FullScreenHide is set.
                    if (m.LParam == (IntPtr)1)	//Run Full Screen
                    {
                        if (mivoVio.WebTip.clsMini.FullScreenHide)
                        {
                            // Stores the current visibility first, so a window the user had hidden
                            // stays hidden after the full-screen app exits.
                            thisVisible = Visible;
                            this.Visible = false;
                        }
                    }
                    else    //Exit Full Screen
                    {
                        if (mivoVio.WebTip.clsMini.FullScreenHide)
                            this.Visible = thisVisible;
                    }
                }
            }

            // 0x4a is WM_COPYDATA; any such message triggers a full reload without reading its
            // data.
            if (m.Msg == 0x4a)
            {
                LoadPram();
            }
            // Every message, including those handled above, is still passed on to the base form.
            base.WndProc(ref m);


        }

        /// <summary>
        /// Sets HotKeyState to 1 only when the OpenHotKey setting is on; a failure reading settings
        /// shows a message box.
        /// </summary>
        private void StartHotKey()
        {
            try
            {
                if (WebTip.clsMini.OpenHotKey)
                    HotKeyState = 1;
            }
            catch
            {
                MessageBox.Show("启动窗口热键失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// 1 while hotkeys are marked on, 0 otherwise.
        /// </summary>
        private int HotKeyState = 0;
        private void StopHotKey()
        {
            try
            {
                if (HotKeyState == 1)
                {
                    HotKeyState = 0;
                }

            }
            catch
            {

            }

        }
        /// <summary>
        /// 设置运行时的状态栏图标是否显示
        /// </summary>
        /// <param name="hwnd">非托管窗体句柄</param>
        /// <param name="value">true:显示图标 false:不显示图标</param>
        private void ShowInTask(int hwnd, bool value)
        {

            //1. 通过GetWindow得到从给定窗口开始并低出现在z顺序的下一个或上一个窗口的窗口句柄

            int HWnd = GetWindow(hwnd, 4);
            //2. 给定窗口当前是显示还是隐藏状态
            if (value == false)
            {
                ShowWindow(HWnd, 0);
            }
            else
            {
                ShowWindow(HWnd, 5);
            }

        }
        #region Resource operations
        /// <summary>
        /// Reads an embedded resource of the entry assembly by full name, e.g.
        /// "mivoVio.skin.WinXP.png". The stream is left open, as an Image read from a stream needs
        /// it for its lifetime.
        /// </summary>
        public static System.Drawing.Image GetImage(string url)
        {
            return System.Drawing.Image.FromStream(Assembly.GetEntryAssembly().
                GetManifestResourceStream(url));
        }
        public static string GetText(string url)
        {
            return new StreamReader(Assembly.GetEntryAssembly().
                 GetManifestResourceStream(url)).ReadToEnd();
        }
        #endregion
        public Boolean GetWildcardRegexString(string str, string wildcardStr)
        {

            // The pattern is escaped before this point. It finds the escaped forms \* and \?; *
            // becomes .* and ? becomes a single '.'. The match is not anchored, so str only
            // needs to contain a match.
            Regex re = new Regex(@"(\\\*)|(\\\?)");
            Regex sfregex = new Regex(re.Replace(wildcardStr, new MatchEvaluator(m =>
            {
                string x = m.Value;
                if (x == "\\*") //如果是*                   
                    return ".*"; 
                //如果是?                  
                if (x == "\\?")
                    return "."; 
                return "\\" + m.Value;  
            })));
            // Example: the escaped pattern \*\.txt becomes .*\.txt, which matches "a.txt" and also
            // "a.txt.bak", because the match is not anchored.
            if (sfregex.IsMatch(str)) 
                return true;
            return false;
        }
        /// <summary>
        /// Flags values combine by OR, e.g. Ctrl | Alt is 3, and they are passed as RegisterHotKey
        /// modifiers.
        /// </summary>
        [Flags]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Ctrl = 2,
            Shift = 4,
            WindowsKey = 8
        }
        /// <summary>
        /// Saves the position and hides the window without closing it, so FormClosed does not run
        /// here.
        /// </summary>
        private void ExitApp()
        {
            mivoVio.WebTip.clsMini.SetWinPos(this.Left, this.Top);
            this.Hide();
        }
        private void 退出迷你界面ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExitApp();
        }
        /// <summary>
        /// Flash phase for timer2_Tick: -1 when idle, 0 to 9 during a flash, and 10 to end it.
        /// </summary>
        int highIndex;

        private delegate void dd2(Image tImage, string toolTipStr);
        /// <summary>
        /// Runs once a second. At second 30 with tips waiting, it draws the highlight, and the same
        /// tick moves highIndex from 0 to 2. Later ticks alternate normal (even) and highlight
        /// (odd) colours up to 10, and then the normal colour is drawn and the phase returns to -1.
        /// If the list empties mid-flash the phase stays where it is until tips return.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (DateTime.Now.Second == 30 && WebTip.clsMini.TipList.Count > 0)
            {
                highIndex = 0;
                UpdateCount(WebTip.BoxSkin.HighLightTextColor);
                highIndex++;
            }
            if (highIndex < 10 && highIndex >= 0)
            {
                if (WebTip.clsMini.TipList.Count > 0)
                {
                    if (highIndex % 2 == 0)
                    {
                        UpdateCount(WebTip.BoxSkin.TextColor);
                        highIndex++;
                    }
                    else if (highIndex % 2 == 1)
                    {
                        UpdateCount(WebTip.BoxSkin.HighLightTextColor);
                        highIndex++;
                    }
                }
            }
            else if (highIndex > 0)
            {
                if (WebTip.clsMini.TipList.Count > 0)
                {
                    UpdateCount(WebTip.BoxSkin.TextColor);
                }
                highIndex = -1;
            }
            //每分钟重新置顶
            if (DateTime.Now.Second == 0 && GetActiveWindow() != this.Handle)
                SetWindowPos(this.Handle, -1, -1, -1, -1, -1, 3);
        }
        #region 是否以管理员运行
        /// <summary>
        /// 判断程序是否为管理员运行
        /// </summary>
        /// <returns></returns>
        public static bool IsAdministrator()
        {
            System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
            System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(identity);
            return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }
        #endregion

        /// <summary>
        /// The handle is stored in WebTip.clsMini before its settings load. The handle exists by
        /// Load, so LoadSkinBox can draw through SetBits. Any exception shows a message and closes
        /// the form.
        /// </summary>
        private void frmMINI_Load(object sender, EventArgs e)
        {
            try
            {
                WebTip.clsMini.BoxHwnd = this.Handle.ToInt32();
                WebTip.clsMini.LoadPram();
                startLeft = WebTip.clsMini.startLeft; startTop = WebTip.clsMini.startTop;
                LoadSkinBox();
                // Both coordinates are applied when either is saved; saved (-1, 200) sets Left to
                // -1.
                if (startLeft != -1 || startTop != -1)
                {
                    this.Left = startLeft;
                    this.Top = startTop;
                }
                timer2.Enabled = true;
                timerShowHide.Enabled = true;
                StartHotKey();
                // Registers the app bar so the shell sends full-screen notifications to WndProc.
                RegisterAppBar(false);
                // -1 puts the window in the topmost band; flags 3 (no size, no move) make the -1
                // coordinates and size ignored. timer2_Tick repeats this at second 0 of each
                // minute.
                SetWindowPos(this.Handle, -1, -1, -1, -1, -1, 3);
                toolTip1.SetToolTip(this, "ryRepeater Mon 双击查看提示,可拖动");
            }
            catch
            {
                MessageBox.Show("启动失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Close();
            }
        }
        /// <summary>
        /// Redraws the count in the normal text colour.
        /// </summary>
        public void UpdateCount()
        {

            UpdateCount(WebTip.BoxSkin.TextColor);
        }
        public void UpdateCount(Color color)
        {

            ShowTip(WebTip.clsMini.TipList.Count.ToString(), color, "");
        }
        private void 显示主界面ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Removes the app-bar registration and saves the position.
        /// </summary>
        private void frmMINI_FormClosed(object sender, FormClosedEventArgs e)
        {
            StopHotKey();
            RegisterAppBar(true);
            mivoVio.WebTip.clsMini.SetWinPos(this.Left, this.Top);
        }
        /// <summary>
        /// Stops itself after 10 ticks, redraws the skin without the count and restores the default
        /// tooltip.
        /// </summary>
        private void timerWait_Tick(object sender, EventArgs e)
        {
            iTimer++;
            if (iTimer >= 10)
            {
                timerWait.Enabled = false;
                SetBits(main_Image as Bitmap);
                toolTip1.SetToolTip(this, "ryRepeater Mon 双击查看提示,可拖动");
            }
        }
        private void 设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the settings dialog modally, blocking this window until it closes.
            valraLia.Config.frmSetting p = new valraLia.Config.frmSetting();
            p.ShowDialog();
        }
        /// <summary>
        /// Example: pressing at (10, 20) in the window gives offset (-10, -20); with the cursor at
        /// screen (500, 300) the window moves to (490, 280).
        /// </summary>
        private void frmMINI_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                Point mousePosition = System.Windows.Forms.Control.MousePosition;
                mousePosition.Offset(mouseOffset.X, mouseOffset.Y);
                Location = mousePosition;
            }
        }
        private void frmMINI_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
            }
        }
        private void frmMINI_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int xOffset = -e.X;
                int yOffset = -e.Y;
                mouseOffset = new Point(xOffset, yOffset);
                isMouseDown = true;
            }
        }
        /// <summary>
        /// Every 800 ms, while the window is in Normal state: if the cursor is over it, the window
        /// is pulled back fully on screen from the edge it overhangs; otherwise, if it is within 5
        /// pixels of an edge, it is tucked mostly past that edge. Only one edge is handled per
        /// tick: top, then left, then right.
        /// </summary>
        private void timerShowHide_Tick(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                System.Drawing.Point cPos = new System.Drawing.Point(Cursor.Position.X, Cursor.Position.Y);
                // The rectangle goes to PtInRect as a native RECT, so its third and fourth values
                // act as right and bottom; that is why they are Left + Width and Top + Height.
                Rectangle dCtlPos = new Rectangle(this.Left, this.Top, this.Left + this.Width, this.Top + this.Height);

                if (PtInRect(ref dCtlPos, cPos))
                {
                    if (this.Top < 0)
                        this.Top = 0;
                    else if (this.Left < 0)
                        this.Left = 0;
                    else if (this.Right > Screen.PrimaryScreen.WorkingArea.Width)
                        this.Left = Screen.PrimaryScreen.WorkingArea.Width - this.Width;

                }
                else
                {
                    // mg sets how much stays visible: for a 67-pixel-high window at Top 3, Top
                    // becomes 7 - 67 + 8 = -52, leaving 15 pixels showing.
                    int mg = 8;
                    if (this.Top < 5)
                        this.Top = (7 - this.Height + mg);
                    else if (this.Left < 5)
                        this.Left = 5 - this.Width + mg;
                    else if (this.Right > Screen.PrimaryScreen.WorkingArea.Width - 5)
                        this.Left = Screen.PrimaryScreen.WorkingArea.Width - 5 - mg;

                }
            }

        }
        private void 退出本程序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExitApp();
        }
        /// <summary>
        /// Centres on the primary working area's size and makes the window visible; a 1920×1040
        /// area and a 66×67 window give Left 927 and Top 486 by integer division.
        /// </summary>
        public void GotoScreenCenter()
        {
            try
            {

                this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
                this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
                this.Visible = true;
            }
            catch
            {
            }
        }
        private void 立即屏幕居中显示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GotoScreenCenter();
        }
        /// <summary>
        /// A left double-click shows the newest tip (the last in the list), removes it and redraws
        /// the count; with an empty list nothing happens.
        /// </summary>
        private void frmMINI_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                if (WebTip.clsMini.TipList.Count > 0)
                {
                    WebTip.clsMini.TipList[WebTip.clsMini.TipList.Count - 1].Show();
                    WebTip.clsMini.TipList.RemoveAt(WebTip.clsMini.TipList.Count - 1);
                    UpdateCount();
                }
        }
        private void 全部显示提醒ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Walks from the end so RemoveAt never shifts an entry still to be visited; the count
            // is redrawn after each removal, and an empty list does nothing.
            for (int i = WebTip.clsMini.TipList.Count - 1; i >= 0; i--)
            {
                WebTip.clsMini.TipList[i].Show();
                WebTip.clsMini.TipList.RemoveAt(i);
                UpdateCount();
            }
        }
    }
}
