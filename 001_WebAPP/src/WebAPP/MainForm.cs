/*
 * Hosts a borderless, fixed-size window filled by a WebBrowser page and acts as that page's bridge
 * to native resources. ObjectForScripting is the form itself, so page script calls the public
 * methods here, and results go back through Document.InvokeScript calls to named script functions.
 * Load reads a token from the command line, opens the digital input device and navigates to the
 * configured URL; the timer then polls three input ports and reports changed bits to the page.
 * startPrice starts a UDP receive loop for price packets, ousatsuConnect runs a TCP handshake with
 * a relay server in the background, and the send methods write fixed-layout frames on that
 * connection. Audio goes through a native library whose first initialization is tracked by
 * audioInitialize, and ensureInside keeps download and update targets inside the temp and working
 * folders.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using Microsoft.Win32;


namespace WebApp
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class MainForm : Form
    {
        // Live放送起動用メソッド
        [System.Runtime.InteropServices.DllImport("liveAudio.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern Int64 InitAudio(IntPtr hWnd, string HostAddr, int HostPort, int buffering, int nVersion, int bLogWrite);

        /// <summary>
        /// Native entry points use the Cdecl convention; CharSet.Unicode marshals the string
        /// arguments as UTF-16. None of the Int64 results is checked in this file.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("liveAudio.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern Int64 playSound(string aspcode, string kaijocd, int lane);

        /// <summary>
        /// EntryPoint names the exported symbol explicitly; no CharSet is needed because no strings
        /// are passed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("liveAudio.dll", EntryPoint = "stopSound", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern Int64 stopSound();

        [System.Runtime.InteropServices.DllImport("liveAudio.dll", EntryPoint = "releaseAudio", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern Int64 releaseAudio();

        /// <summary>
        /// bOn true mutes and false unmutes, as setAudioMute and audioStart use it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("liveAudio.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern Int64 muteAudio(bool bOn);

        /// <summary>
        /// Set after the first InitAudio in audioStart; it decides between a first initialization
        /// and a later server-switch check.
        /// </summary>
        private bool audioInitialize=false;

        /// <summary>
        /// Target path of the most recent download call; the completion handler reports this value,
        /// so a newer call replaces it.
        /// </summary>
        private string downloadFile;
        /// <summary>
        /// Created lazily on the first download and then reused, so the progress and completion
        /// handlers are attached once.
        /// </summary>
        private System.Net.WebClient downloadClient;

        // バージョン
        private double _version = 20160518.0001;
        private Point _pos = new Point(0, 0);
        private Size _size = new Size(1616, 1034);
        /// <summary>
        /// Port 0 lets the OS choose a free local port; priceBind is also stored as the endpoint in
        /// the UDP receive state.
        /// </summary>
        private IPEndPoint priceBind = new IPEndPoint(IPAddress.Any, 0);
        private IPEndPoint audioBind = new IPEndPoint(IPAddress.Any, 0);

        /// <summary>
        /// A struct field: code assigns its members in place (ap.ousatsuSocket = ...), so the field
        /// itself keeps the new socket and buffer.
        /// </summary>
        private AsyncParam ap;
        /// <summary>
        /// State object handed to every BeginReceive of the price loop, holding the client and bind
        /// endpoint.
        /// </summary>
        private UdpState up;

        /// <summary>
        /// Counts price packets; __recv_pricecast increments it once per received datagram before
        /// parsing.
        /// </summary>
        public int _priceRecieve = 100;
        public int _audioRecieve = 100;

        /// <summary>
        /// Last byte read from each input port by timer1_Tick, so only changes are reported; the
        /// loop uses indices 0 to 2.
        /// </summary>
        public byte[] keyBack = new byte[4];

        public string _aspNo;
        public string _kaijocd;
        public string _lane;
        public string _token;

        /// <summary>
        /// Filled by splitting a comma list in startPrice; _priceIndex starts at 0, so the
        /// keepalive goes to the first listed server.
        /// </summary>
        public string[] _priceServer;
        public int _priceIndex;
        public int _pricePort;
        public string[] _audioServer;
        public int _audioIndex;
        public int _audioPort;

        public string _curAudioServer;
        //外部通信用オブジェクト
        private UdpClient priceClient;
        /// <summary>
        /// Stream of the relay connection, assigned in ousatsuInit after Connect succeeds and
        /// shared by stageSelect, ousatsuSend and choseiSend.
        /// </summary>
        private NetworkStream ousatsuData;

        private string _posno;
        /// <summary>
        /// Consecutive failed connection attempts; ousatsuInit resets it to 0 on success.
        /// </summary>
        private int _retrycount = 0;
        public int _resend;

        // Dio Interface
        private Cdio dio = new Cdio();
        /// <summary>
        /// Device id returned by dio.Init in MainForm_Load and passed to every InpByte and Exit
        /// call.
        /// </summary>
        public short m_Id;

        // App起動
        public MainForm()
        {
            InitializeComponent();
            // CreateSubKey opens or creates the key under the current user, so no elevation is
            // needed.
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
            // Value 11000 under FEATURE_BROWSER_EMULATION makes the WebBrowser control in a
            // process with this executable name render in IE11 mode; the next entry covers the
            // Visual Studio hosting process name.
            key.SetValue("WebApp.exe", 11000);
            key.SetValue("WebApp.vshost.exe", 11000);
            key.Close();
       }

        #region WebBrowserコントロール初期化メソッド
        /// <summary>
        /// Applies the common browser settings and navigates only when a URL is given;
        /// MainForm_Load calls it once for wbLoginView.
        /// </summary>
        private void webBrowserInit(WebBrowser wb, bool bEnevt, bool displayShow, DockStyle dockStyle, string url)
        {
            wb.ScriptErrorsSuppressed = true;			    //エラーを非表示
            wb.Visible = displayShow;
            wb.Dock = dockStyle;						    //コントロール全体に配置
            // Exposes this form's public methods to page script as window.external; the
            // class-level ComVisible(true) attribute is what allows it.
            wb.ObjectForScripting = this;

   
            // An empty url leaves the control without navigation.
            if (url != "")
            {
                wb.Navigate(url);
            }
        }
        #endregion



        /// <summary>
        /// Prepares the relay socket placeholder, reads the command line, fixes the window size and
        /// position, opens the input device and loads the page.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            //中継サーバーコネクション情報初期化
            ap.ousatsuSocket = new System.Net.Sockets.TcpClient();
      
            // Read buffer for ReadCallback; each read fills at most 1024 bytes.
            ap.readbuf = new byte[1024];

            // 画面サイズ、右端Left位置
            int screenwidth = Screen.PrimaryScreen.Bounds.Width;
            int screenheight = Screen.PrimaryScreen.Bounds.Height;

            int titleheight = SystemInformation.CaptionHeight;
            int fixheight = SystemInformation.FrameBorderSize.Height;

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Starts above all other windows; MainForm_Activated clears TopMost again.
            TopMost = true;

            // コマンドラインを解析
            int getidflag=0;
            // The value after "-id" becomes the token: for "WebApp.exe -id abc", _token is "abc".
            // If "-id" is the last argument, _token stays null.
            foreach(string val in Environment.GetCommandLineArgs())
            {
                if(val == "-id")
                {
                    getidflag = 1;
                    continue;
                }
                if(getidflag == 1)
                {
                    // A repeated "-id" overwrites earlier values, so the last one wins.
                    _token=val;
                    getidflag = 0;
                }
            }

            // 動作サイズ設定
            _size.Width = 1280;
            // Overrides the field's initial size; Minimum and Maximum are set to this below.
            _size.Height = 1024;

            // ディジタル入出力
            dio.Init("DIO000", out m_Id);
            // Zeroing makes the first timer tick compare against 0, so a port reading 0 at startup
            // produces no event.
            keyBack[0] = 0;
            keyBack[1] = 0;
            keyBack[2] = 0;
            keyBack[3] = 0;

            // The timer is already enabled by the designer, so polling begins once the message
            // loop runs. The page URL then carries token, w (primary screen width), lane from
            // settings and ver from _version as query values.
            timer1.Interval = 1;


            // Live用Web起動
            webBrowserInit(wbLoginView, true, true, DockStyle.Fill, Properties.Settings.Default.url + "?token=" + _token + "&w=" + screenwidth.ToString() + "&lane=" + Properties.Settings.Default.lane + "&ver=" + _version.ToString());

            // 最小・最大サイズを固定
            MinimumSize = _size;
            // Equal minimum and maximum sizes prevent the 1280x1024 window from being resized.
            MaximumSize = _size;
            // Window position comes from the left and top settings.
            Location = new Point(Properties.Settings.Default.left, Properties.Settings.Default.top);
        }

        // 音声ミュート設定
        public void setAudioMute(string bMute)
        {
            // Only the four spellings "false", "False", "FALSE" and "0" unmute; any other string,
            // such as "off", "" or null, mutes.
            if (bMute == "false" || bMute == "False" || bMute == "FALSE" || bMute == "0")
            {
                muteAudio(false);
            }
            else
            {
                muteAudio(true);
            }
        }

        // ショートカット設定
        public void setShortCut(string bShortCut)
        {
            // Same string rule as setAudioMute: the four false spellings disable browser
            // shortcuts, anything else enables them.
            if (bShortCut == "false" || bShortCut == "False" || bShortCut == "FALSE" || bShortCut == "0")
            {
                wbLoginView.WebBrowserShortcutsEnabled = false;
            }
            else
            {
                wbLoginView.WebBrowserShortcutsEnabled = true;
            }
        }



        // アプリ終了
        public void closeApplication()
        {
            // Close raises FormClosed, where the input device is exited.
            Close();
        }



        #region プロパティ読込処理
        /// <summary>
        /// Resolves file against the process's current working directory; GetVersionInfo throws
        /// FileNotFoundException if the file does not exist there.
        /// </summary>
        public string getFileVersion(string file)
        {
            string exePath = System.Environment.CurrentDirectory;
            string filePath = string.Format("{0}\\{1}", exePath, file);

            // ファイルのバージョンを取得する
            System.Diagnostics.FileVersionInfo ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(filePath);

            //ファイルのバージョン取得
            return ver.FileVersion;
        }

        /// <summary>
        /// Same path rule as getFileVersion, but returns the product version string.
        /// </summary>
        public string getProductVersion(string file)
        {
            string exePath = System.Environment.CurrentDirectory;
            string filePath = string.Format("{0}\\{1}", exePath, file);

            // ファイルのバージョンを取得する
            System.Diagnostics.FileVersionInfo ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(filePath);

            //製品のバージョン取得
            return ver.ProductVersion;
        }
        #endregion

        #region ファイルダウンロード
        /// <summary>
        /// Starts an asynchronous download of url into the temp folder; progress and completion
        /// reach the page through the two handlers below.
        /// </summary>
        public void download(string url, string file)
        {
            string tempPath = System.IO.Path.GetTempPath();
            string filePath = string.Format("{0}\\{1}", tempPath, file);
            // Runs before any network work, so a name like "..\\x.exe" throws ArgumentException
            // and nothing is downloaded.
            ensureInside(tempPath, filePath);

            Uri target = new Uri(url);

            if (downloadClient == null)
            {
                downloadClient = new System.Net.WebClient();
                downloadClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(downloadClient_DownloadProgressChanged);
                downloadClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(downloadClient_DownloadFileCompleted);
            }

            // Set before starting so the completion handler reports this path.
            downloadFile = filePath;
            // Returns at once; WebClient throws NotSupportedException if a previous download on
            // the same client is still running, so one download runs at a time.
            downloadClient.DownloadFileAsync(target, filePath);
        }
        #endregion


        #region アップデートバッチ起動
        /// <summary>
        /// Dispatches on setupType: "move" copies a file into the working folder, "update" and
        /// "copy" launch versionUpFile.exe elevated; "setup" and any other value do nothing.
        /// </summary>
        public void updated(string setupType, string sourcefile, string targetFile)
        {
            System.Diagnostics.ProcessStartInfo cmdInfo = new System.Diagnostics.ProcessStartInfo();
            // UseShellExecute must be true for the "runas" verb to request elevation.
            cmdInfo.UseShellExecute = true;

            string exePath = System.Environment.CurrentDirectory;

            if (setupType == "setup") 
            {
            }
            else if (setupType == "move")
            {
                // move file到知EXE path
                string outputFile = string.Format("{0}\\{1}", exePath, targetFile);
                ensureInside(exePath, outputFile);
                // Overwrites an existing file; only the destination is checked by ensureInside,
                // the source path is used as given.
                System.IO.File.Copy(sourcefile, outputFile, true);
            }
            else if (setupType == "update") 
            {
                //バッチファイル起動
                string exeFile = string.Format("{0}\\versionUpFile.exe", exePath);
                string outputFile = string.Format("{0}\\{1}", exePath, targetFile);
                ensureInside(exePath, outputFile);
                string startupFile = string.Format("{0}\\{1}", exePath, "bratedorLiveStation.exe");
                cmdInfo.FileName = exeFile;
                // Each argument is wrapped in double quotes; removeQuote strips quotes from the
                // caller-supplied paths so they cannot end the quoted argument early. The startup
                // path is built from a fixed name.
                cmdInfo.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\"", "/update", "bratedorLiveStation", removeQuote(sourcefile), removeQuote(outputFile), startupFile);
                // "runas" asks Windows for elevation; declining the prompt makes Process.Start
                // throw Win32Exception.
                cmdInfo.Verb = "runas";
                try
                {
                    Process.Start(cmdInfo);
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    // The failure is only written to the console; the method returns normally and
                    // the page is not told.
                    Console.WriteLine("起動しませんでした: " + e.Message);
                }
            }
            else if (setupType == "copy")
            {
                //バッチファイル起動
                string exeFile = string.Format("{0}\\versionUpFile.exe", exePath);
                string outputFile = string.Format("{0}\\{1}", exePath, targetFile);
                ensureInside(exePath, outputFile);
                cmdInfo.FileName = exeFile;
                // Like "update" but with four arguments and no startup executable path.
                cmdInfo.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\"", "/copy", "bratedorLiveStation", removeQuote(sourcefile), removeQuote(outputFile));
                cmdInfo.Verb = "runas";
                try
                {
                    Process.Start(cmdInfo);
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    Console.WriteLine("起動しませんでした: " + e.Message);
                }

            }
        }

        // 引数の区切りを壊す引用符を除去
        private static string removeQuote(string value)
        {
            // Null becomes an empty string, and every double quote is removed: a"b becomes ab.
            return (value ?? "").Replace("\"", "");
        }

        // パスが基準フォルダ配下にあることを確認
        private static void ensureInside(string baseDir, string path)
        {
            // The trailing separator stops a sibling folder from passing the prefix test: with
            // base C:\App, C:\App2\x gives no match against C:\App\ and is rejected.
            string basePath = System.IO.Path.GetFullPath(baseDir).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(path);
            // Comparison ignores case; GetFullPath has already resolved any ".." segments, so
            // C:\App\..\x becomes C:\x and fails.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("指定されたパスはフォルダの外です。", "path");
            }
        }
        #endregion

        #region JavaScript呼出し処理
        // ダウンロードプログレス処理
        void downloadClient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // Forwards percentage, total bytes and received bytes to the page's download_progress;
            // any failure, such as no loaded document, is swallowed.
            try
            {
                object[] param = { e.ProgressPercentage, e.TotalBytesToReceive, e.BytesReceived };

                // javascript function呼び出し
                wbLoginView.Document.InvokeScript("download_progress", param);
            }
            catch
            {
            }
        }


        void downloadClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                // Arguments for download_success: target path, status code and message, defaulting
                // to success.
                object[] param = { downloadFile, "0" ,""};

                // Cancellation is checked before Error, so a cancelled download reports status "8"
                // even when Error is also set.
                if (e.Cancelled)
                {
                    Console.WriteLine("キャンセルされました。");
                    param[1] = "8";
                    param[2] = "ダウンロードが、キャンセルされました。";

                    // javascript function呼び出し
                    wbLoginView.Document.InvokeScript("download_success", param);
                }
                else if (e.Error != null)
                {
                    Console.WriteLine("エラー:{0}", e.Error.Message);
                    param[1] = "9";
                    // The Exception object itself, not its message, is passed to the script.
                    param[2] = e.Error;
                    // javascript function呼び出し
                    wbLoginView.Document.InvokeScript("download_success", param);
                }
                else
                {
                    Console.WriteLine("ダウンロードが完了しました。");
                    param[1] = "0";
                    param[2] = "";
                    // javascript function呼び出し
                    wbLoginView.Document.InvokeScript("download_success", param);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region ログ書き込み
        public void logWrite(string msg)
        {
            // ログ記録を禁止
        }

        public void logByteWrite(byte[] logData, int logLen)
        {
            for (int i = 0; i < logLen; i++)
            {
                // ログ記録を禁止
            }
        }

        #endregion

        #region 中継サーバー受付処理
        private void ReadCallback(IAsyncResult ar)
        {
            // Completes one asynchronous read on the relay connection, logs it by its first byte
            // and starts the next read.
            AsyncParam param = (AsyncParam)ar.AsyncState;
            NetworkStream stream = param.ousatsuSocket.GetStream();
            int recvSize;

            // EndRead returns 0 when the peer has closed the connection.
            recvSize = stream.EndRead(ar);
            // Only a positive size re-arms the read, so a zero-length read ends the loop.
            if (0 < recvSize)
            {
                if (param.readbuf[0] == 0x55)
                {
                    logWrite("Recv:U, LEN=" + recvSize.ToString());
                }
                else if (param.readbuf[0] == 0x52)
                {
                    logWrite("Recv:R, LEN=" + recvSize.ToString());
                }
                else if (param.readbuf[0] == 0x4d)
                {
                    string str_buf;
                    if (recvSize > 5)
                    {
                        // Code page 65001 is UTF-8; the first five bytes are skipped, and shorter
                        // packets yield an empty string.
                        str_buf = Encoding.GetEncoding(65001).GetString(param.readbuf, 5, recvSize - 5);
                    }
                    else
                    {
                        str_buf = "";
                    }
                    logWrite("Recv:M, LEN=" + recvSize.ToString() + "(" + str_buf + ")");
                }
                else if (param.readbuf[0] == 0x5a)
                {
                    logWrite("Recv:Z, LEN=" + recvSize.ToString());
                }
                else
                {
                    logWrite("Recv:ANY, LEN=" + recvSize.ToString());
                }

                // Each read restarts at offset 0, so every callback sees only the newest chunk in
                // readbuf.
                stream.BeginRead(param.readbuf, 0, param.readbuf.Length, new AsyncCallback(ReadCallback), param);
            }
        }

        /// <summary>
        /// Carries the relay client and its buffer as the AsyncState of each BeginRead.
        /// </summary>
        private struct AsyncParam
        {
            public TcpClient ousatsuSocket;
            public byte[] readbuf;
        }

        #endregion

        #region 中継サーバー送信コマンド処理

        /// <summary>
        /// Sends a 4-byte command: the ASCII "P01" plus the first byte of Sanka. Sanka "1" sends
        /// "P011"; an empty Sanka leaves the fourth byte 0 from the fresh buffer.
        /// </summary>
        public void stageSelect(string KaijoCode, string Sanka)
        {
            System.Text.Encoding enc = System.Text.Encoding.UTF8;
            
            // 送受信用バッファの作成
            Byte[] SendBuffer = new Byte[256];
            // 送信コマンド作成
            Byte[] SendCommand = enc.GetBytes("P01" + Sanka);
            
            // 送信バッファ作成
            System.Array.Copy(SendCommand, 0, SendBuffer, 0, SendCommand.Length);
            // 電文送信
            try
            {
                // Only four bytes are written, so any extra characters of Sanka are dropped.
                ousatsuData.Write(SendBuffer, 0, 4);
            }
            catch
            {
                // A failed write, including one on a connection that was never opened, notifies
                // the page through connectionClose_OusatsuServer; errors from that call are
                // swallowed.
                try
                {
                    wbLoginView.Document.InvokeScript("connectionClose_OusatsuServer", new String[] { "" });
                }
                catch
                {
                }
    
            }
        }
        #endregion

        #region 中継サーバー送信コマンド処理
        /// <summary>
        /// Writes a 15-byte frame: "S011" in bytes 0-3, syupNo and price as Int32 in bytes 4-11,
        /// 0x80 OR cmdcode in byte 12, 0x81 in byte 13 and 0 in byte 14. cmdcode "3" gives 0x83.
        /// Parse errors throw to the caller before anything is sent.
        /// </summary>
        public void ousatsuSend(string syupNo, string price, string cmdcode)
        {
            System.Text.Encoding enc = System.Text.Encoding.UTF8;
            
            // 送受信用バッファの作成
            Byte[] SendBuffer = new Byte[256];
            Byte[] SendCommand = enc.GetBytes("S011");
            // 送信コマンドSET
            System.Array.Copy(SendCommand, 0, SendBuffer, 0, 4);
            // 出走番号SET
            Byte[] syupNoBytes = System.BitConverter.GetBytes(Int32.Parse(syupNo));
            // BitConverter uses the machine's byte order; on little-endian Windows hardware syupNo
            // "5" becomes 05 00 00 00.
            System.Array.Copy(syupNoBytes, 0, SendBuffer, 4, 4);
            // オッズ／人気順位SET
            Byte[] priceBytes = System.BitConverter.GetBytes(Int32.Parse(price));
            System.Array.Copy(priceBytes, 0, SendBuffer, 8, 4);
            // オッズコードSET
            SendBuffer[12] = (byte)(0x80 | Byte.Parse(cmdcode));
            // 購入単位SET
            SendBuffer[13] = 0x81;
            // Sデータ No.SET
            SendBuffer[14] = 0x00;

            // 応札送信
            try
            {
                // Only the first 15 bytes of the 256-byte buffer go on the wire.
                ousatsuData.Write(SendBuffer, 0, 15);
            }
            catch
            {
                try
                {
                    wbLoginView.Document.InvokeScript("connectionClose_OusatsuServer", new String[] { "" });
                }
                catch
                {
                }

            }
        }
        #endregion


        #region 中継サーバー送信コマンド処理
        /// <summary>
        /// Same frame as ousatsuSend except byte 13, which is 0x82 here.
        /// </summary>
        public void choseiSend(string syupNo, string price, string cmdcode)
        {
            System.Text.Encoding enc = System.Text.Encoding.UTF8;

            // 送受信用バッファの作成
            Byte[] SendBuffer = new Byte[256];
            Byte[] SendCommand = enc.GetBytes("S011");
            // 送信コマンドSET
            System.Array.Copy(SendCommand, 0, SendBuffer, 0, 4);
            // 出走番号SET
            Byte[] syupNoBytes = System.BitConverter.GetBytes(Int32.Parse(syupNo));
            System.Array.Copy(syupNoBytes, 0, SendBuffer, 4, 4);
            // オッズ／人気順位SET
            Byte[] priceBytes = System.BitConverter.GetBytes(Int32.Parse(price));
            System.Array.Copy(priceBytes, 0, SendBuffer, 8, 4);
            // オッズコードSET
            SendBuffer[12] = (byte)(0x80 | Byte.Parse(cmdcode));
            // 購入単位SET
            SendBuffer[13] = 0x82;
            // Sデータ No.SET
            SendBuffer[14] = 0x00;

            // 応札送信
            try
            {
                // Same 15-byte write and failure notification as ousatsuSend.
                ousatsuData.Write(SendBuffer, 0, 15);
            }
            catch
            {
                try
                {
                    wbLoginView.Document.InvokeScript("connectionClose_OusatsuServer", new String[] { "" });
                }
                catch
                {
                }
   
            }
        }
        #endregion

        #region 速報受信処理
        /// <summary>
        /// Runs on the UI thread through ReceiveCallback. It forwards each packet raw, then parses
        /// packets whose code byte is 0x31 or 0x33 into fixed fields for recvCast1 or recvCast2.
        /// </summary>
        public void __recv_pricecast(Byte[] bytes, int recvLen)
        {
            try
            {

                object[] param1 = { bytes, recvLen };
                // 27 slots: the raw bytes and length, then 25 strings; unused slots stay "".
                object[] param2 = { bytes, recvLen,
                                    "","","","","","","","","","",
                                    "","","","","","","","","","",
                                    "","","","","" };

                _priceRecieve++;

                // The raw packet goes to the page first, whatever its code byte.
                wbLoginView.Document.InvokeScript("recv_pricecast", param1);

                // ASCIIコードの文字列として、有効な文字のみを返す
                if (bytes[0] == 0x31)       // [Append] 1:単勝
                {
                    // Bytes 0-6 are decoded as ASCII text fields of 1, 3, 2 and 1 bytes, bytes 7-8
                    // are passed as numbers, and bytes 9-10 are skipped.
                    param2[2] = System.Text.Encoding.ASCII.GetString(bytes, 0, 1);   // コード
                    param2[3] = System.Text.Encoding.ASCII.GetString(bytes, 1, 3);   // 開催回・開催日目
                    param2[4] = System.Text.Encoding.ASCII.GetString(bytes, 4, 2);   // レースNo
                    param2[5] = System.Text.Encoding.ASCII.GetString(bytes, 6, 1);   // 通番
                    param2[6] = bytes[7];
                    param2[7] = bytes[8];
                    // Five Int32 values at offsets 11, 15, 19, 23 and 27, then single bytes 31-34
                    // and two more Int32 values at 35 and 39. A packet shorter than 43 bytes
                    // throws and is swallowed by the catch below.
                    param2[8] = System.BitConverter.ToInt32(bytes, 11);
                    param2[9] = System.BitConverter.ToInt32(bytes, 15);
                    param2[10] = System.BitConverter.ToInt32(bytes, 19);
                    param2[11] = System.BitConverter.ToInt32(bytes, 23);
                    param2[12] = System.BitConverter.ToInt32(bytes, 27);
                    param2[13] = bytes[31];
                    param2[14] = bytes[32];
                    param2[15] = bytes[33];
                    param2[16] = bytes[34];
                    param2[17] = System.BitConverter.ToInt32(bytes, 35);
                    param2[18] = System.BitConverter.ToInt32(bytes, 39);

                    wbLoginView.Document.InvokeScript("recvCast1", param2);
                }
                else if (bytes[0] == 0x33)  // [Append] 3:差分
                {
                    param2[2] = System.Text.Encoding.ASCII.GetString(bytes, 0, 1);   // コード
                    param2[3] = System.Text.Encoding.ASCII.GetString(bytes, 1,3);   // 開催回・開催日目
                    param2[4] = System.Text.Encoding.ASCII.GetString(bytes, 4, 2);   // レースNo
                    param2[5] = System.Text.Encoding.ASCII.GetString(bytes, 6, 1);   // 通番
                    param2[6] = bytes[7];
                    param2[7] = bytes[8];
                    param2[8] = System.BitConverter.ToInt32(bytes, 11);
                    param2[9] = bytes[15];
                    param2[10] = bytes[16];
                    param2[11] = bytes[17];
                    param2[12] = bytes[18];
                    param2[13] = System.BitConverter.ToInt32(bytes, 19);
                    param2[14] = System.BitConverter.ToInt32(bytes, 23);
                    param2[15] = System.BitConverter.ToInt32(bytes, 27);
                    param2[16] = System.BitConverter.ToInt32(bytes, 27);
                    param2[17] = bytes[31];
                    param2[18] = bytes[32];
                    param2[19] = bytes[33];
                    param2[20] = bytes[34];

                    // Builds a string of '0' and '1' flags from bytes 35-41, most significant bit
                    // first.
                    string syupflag = "";
                    int oddnum = 0;
                    
                    // Even positions give 8 bits and odd positions give 2, for 4*8 + 3*2 = 38
                    // characters. Example: 0xA0 at byte 35 gives "10100000", and 0xC0 at byte 36
                    // gives "11".
                    for (int i = 35; i < 42; i++)
                    {
                        byte bData = bytes[i];
                        int loopcnt = 8;
                        if (oddnum == 1)
                        {
                            loopcnt = 2;
                        }
                        for (int j = 0; j < loopcnt; j++)
                        {
                            if((bData & 0x80)==0x80)
                            {
                                syupflag += "1";
                            }
                            else
                            {
                                syupflag += "0";
                            }
                            // The left shift brings the next bit into the 0x80 test; for 2-bit
                            // bytes only the top two bits are read.
                            bData = (byte)(bData << 1);
                        }
                        // Toggles between the 8-bit and 2-bit width for the next byte.
                        oddnum = oddnum ^ 1;
                    }
                    param2[21] = syupflag;
                    wbLoginView.Document.InvokeScript("recvCast2", param2);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Completes one UDP receive, hands the datagram to the UI thread and re-arms the receive.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            UdpClient udp = ((UdpState)ar.AsyncState).priceClient;
            IPEndPoint ep = ((UdpState)ar.AsyncState).endPoint;

            byte[] buffer;
            try
            {
                // EndReceive also fills ep with the sender's endpoint.
                buffer = udp.EndReceive(ar, ref ep);
            }
            catch (ObjectDisposedException)
            {
                // A disposed client ends the loop without re-arming.
                return;
            }
            catch (SocketException)
            {
                // A socket error re-arms the receive with the same state and drops this datagram.
                udp.BeginReceive(new AsyncCallback(ReceiveCallback), ar.AsyncState);
                return;
            }
            var message = Encoding.ASCII.GetString(buffer);
            try
            {
                // Invoke is synchronous, so the next receive is armed only after the UI thread has
                // processed this packet.
                this.Invoke(new RecvDataDelegate(__recv_pricecast), new object[] { buffer, buffer.Length });
            }
            catch
            {
                // The ASCII text of the packet is used only in this console message.
                Console.WriteLine("Error Received: {0}", message);
            }
            // Re-arms on the current priceClient field with the state held in up.
            priceClient.BeginReceive(new AsyncCallback(ReceiveCallback), up);
        }

        /// <summary>
        /// Signature matching __recv_pricecast, needed to pass it to Control.Invoke.
        /// </summary>
        private delegate void RecvDataDelegate(byte[] bytes, int recvLen);

        /// <summary>
        /// State carried through BeginReceive: the client to complete the receive on and an
        /// endpoint for EndReceive.
        /// </summary>
        private struct UdpState
        {
            public UdpClient priceClient;
            public IPEndPoint endPoint;
        }
        #endregion


        #region リアルサーバー応札開始
        /// <summary>
        /// Opens a UDP client on an OS-chosen port, stores the session parameters, starts the
        /// receive loop and sends one keepalive.
        /// </summary>
        public void startPrice(string priceServer, string pricePort, string aspNo, string kaijocd, string nLane)
        {
            ////速報キャッチ開始
            priceClient = new System.Net.Sockets.UdpClient(priceBind);

            // state buffer
            up = new UdpState();
            up.priceClient = priceClient;
            // The bind endpoint (any address, port 0) serves as the initial endpoint passed to
            // EndReceive.
            up.endPoint = priceBind;
            // パラメータ退避
            _aspNo = aspNo;
            _kaijocd = kaijocd;
            _lane = nLane;
            // "A,B" gives two entries; priceConnectionAlive uses the one at _priceIndex.
            _priceServer = priceServer.Split(',');
            // int.Parse throws for a non-numeric port, after the client has already been created.
            _pricePort = int.Parse(pricePort);

            // The receive is armed before the keepalive is sent so a quick reply is not missed.
            priceClient.BeginReceive(ReceiveCallback, up);

            // Connection alive
            priceConnectionAlive();
        }
        #endregion

        #region リアルサーバー接続処理
        /// <summary>
        /// Returns "OK" at once; the connection result reaches the page later through
        /// ousatsu_login_success. Bad port or retry strings throw here, synchronously.
        /// </summary>
        public string ousatsuConnect(string ousatsuServer, string ousatsuPort, string connectToken, string posno, string retry)
        {
            _posno = posno;
            ousatsuInit(ousatsuServer, Int32.Parse(ousatsuPort), connectToken, Int32.Parse(retry));
            return "OK";
        }
        /// <summary>
        /// async void: runs the blocking handshake on a pool thread, then updates the retry count
        /// and notifies the page after the await.
        /// </summary>
        private async void ousatsuInit(string ousatsuServer, int ousatsuPort, string connectToken, int retry)
        {
            // スレッドの処理をバックグラウンドに委譲して、処理を継続する
            bool bConnect = false;
            // Result for the page: status "0" or "1", a message, and the retry flag as text; it
            // stays at failure unless the handshake completes.
            object[] param = { "0", "応札サーバーに接続できませんでした。",retry.ToString() };
            Task task = Task.Run(() =>
            {
                Byte[] readBuffer = new Byte[256];
                System.Text.Encoding enc = System.Text.Encoding.UTF8;
                Int32 bytes = 0;

                // 既存の中継ソケットをクローズ
                try
                {
                    // A closed TcpClient cannot be reused, so a fresh one replaces it before every
                    // attempt.
                    ap.ousatsuSocket.Close();
                    ap.ousatsuSocket = new System.Net.Sockets.TcpClient();
                }
                catch
                {
                }

                //リアルサーバーへコネクション開始
                try
                {
                    // Connect and the reads below block, which is why they run inside Task.Run.
                    ap.ousatsuSocket.Connect(ousatsuServer, ousatsuPort);

                    //ネットワークストリーム情報取得
                    ousatsuData = ap.ousatsuSocket.GetStream();

                    // 中継サーバー接続要求
                    bytes = ousatsuData.Read(readBuffer, 0, readBuffer.Length);

                    // 接続確認
                    if (bytes == 1)
                    {
                        // The server's first reply must be exactly one byte equal to 0x45;
                        // anything else leaves bConnect false.
                        if (readBuffer[0] == 0x45)
                        {
                            System.Byte[] buf = new byte[256];
                            System.Array.Clear(buf, 0, 44);
                            // "A007" plus the token is copied into a zeroed buffer and 44 bytes
                            // are sent, so a short token is padded with zeros and a longer one is
                            // cut off.
                            Byte[] sendRemoteServer = enc.GetBytes("A007" + connectToken);

                            System.Array.Copy(sendRemoteServer, 0, buf, 0, sendRemoteServer.Length);
                            ousatsuData.Write(buf, 0, 44);

                            // リアルサーバー接続確認受信
                            bytes = ousatsuData.Read(readBuffer, 0, readBuffer.Length);
                            // 接続確認長取得
                            if (bytes > 0)
                            {
                                logByteWrite(readBuffer, bytes);
                                // The second reply must start with 0x43; byte 1 then decides
                                // between success and an already-logged-in or token error.
                                if (readBuffer[0] == 0x43)
                                {
                                    if (readBuffer[1] == 0x01)
                                    {
                                        // リアルサーバー共通要求
                                        Byte[] SendCommand = enc.GetBytes("P010");
                                        // 送信バッファ作成
                                        System.Array.Copy(SendCommand, 0, buf, 0, SendCommand.Length);
                                        // 電文送信
                                        ousatsuData.Write(buf, 0, 4);

                                        // Success also sends the 4-byte "P010" request before the
                                        // attempt is reported as connected.
                                        bConnect = true;
                                        param[0] = "1";
                                        param[1] = "接続成功";
                                    }
                                    else
                                    {
                                        param[1] = "すでにログイン中又は、トークンの認証エラーです。";
                                    }
                                }
                                else
                                {
                                    param[1] = "リアルサーバー手続きエラーです。";
                                }
                            }
                        }
                    }

                }
                catch
                {
                }
            });
            // After the await, bConnect and param hold what the background task wrote.
            await task;
            if (bConnect == false)
            {
                // With retry 1, failures count up and the page is told only from the third in a
                // row: counts 1 and 2 stay silent, count 3 reports a disconnect.
                _retrycount++;
                if (_retrycount > 2 && retry == 1)
                {
                    try
                    {
                        param[1] = "リアルサーバーから切断されました。";
                        wbLoginView.Document.InvokeScript("ousatsu_login_success", param);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    logWrite("RETRY COUNT="+ _resend.ToString());
                }
            }
            else
            {
                // Any success resets the failure count.
                _retrycount = 0;
            }

            // ログイン処理結果を通知
            if(retry==0)
            {
                try
                {
                    // With retry 0 the page always gets the result, success or failure.
                    wbLoginView.Document.InvokeScript("ousatsu_login_success", param);
                }
                catch
                {
                }
            }

        }
        #endregion

        #region Audio再生処理
        /// <summary>
        /// First call initializes the native audio for this window; later calls reinitialize only
        /// when server:port changes. Every call ends by playing the given lane.
        /// </summary>
        public void audioStart(string audioServer, string audioPort, string audioBuffer,
                                string audioVersion, string audioLogWrite, string aspNo, string kaijocd,string nLane)
        {
            if (!audioInitialize)
            {
                InitAudio(this.Handle,
                    audioServer, Int32.Parse(audioPort), Int32.Parse(audioBuffer), Int32.Parse(audioVersion), Int32.Parse(audioLogWrite));
                // Remembered as "server:port" to compare against later calls.
                _curAudioServer = audioServer + ":" + audioPort;
                muteAudio(false);
                audioInitialize = true;
            }
            else
            {
                string wkAudioServer = audioServer + ":" + audioPort;
                // The same server and port skip reinitialization and go straight to playSound.
                if (wkAudioServer != _curAudioServer)
                {
                    releaseAudio();
                    // Blocks the calling thread for five seconds between release and
                    // reinitialization.
                    Thread.Sleep(5000);
                    InitAudio(this.Handle,
                        audioServer, Int32.Parse(audioPort), Int32.Parse(audioBuffer), Int32.Parse(audioVersion), Int32.Parse(audioLogWrite));
                    _curAudioServer = audioServer + ":" + audioPort;
                    muteAudio(false);
                }
                
            }
            // Lane is parsed here, so a non-numeric lane throws after any initialization has run.
            playSound(aspNo, kaijocd, Int32.Parse(nLane));
        }

        /// <summary>
        /// Stops playback without releasing the audio, so a later audioStart reuses the current
        /// initialization.
        /// </summary>
        public void audioStop()
        {
            stopSound();
        }
        #endregion

        #region ディスプレイ表示メソッド
        /// <summary>
        /// Passes a key code name and label to the page's KeyPreviewData_FromApp; script errors are
        /// swallowed.
        /// </summary>
        private void webBrowser_KeyPreviewSend(String KeyCode, String KeyString)
        {
            object[] param = { KeyCode, KeyString };

            try
            {
                wbLoginView.Document.InvokeScript("KeyPreviewData_FromApp", param);
            }
            catch
            {
            }

        }

        private void MainForm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            Console.WriteLine("Main keycode="+e.KeyCode + ":" + e.Shift.ToString());
        }

        private void wbLoginView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            Console.WriteLine("wbLo keycode="+e.KeyCode + ":" + e.Shift.ToString());
        }

        /// <summary>
        /// Forwards keys to the page by name. Setting IsInputKey marks the key as an input key for
        /// the control; Tab, Control, plain letters and numpad digits are forwarded without it.
        /// </summary>
        private void webBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            Console.WriteLine("Web  keycode="+e.KeyCode + ":" + e.Shift.ToString());
            if (e.KeyCode == Keys.F1)
            {
                webBrowser_KeyPreviewSend(Keys.F1.ToString(), "F1");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F2)
            {
                webBrowser_KeyPreviewSend(Keys.F2.ToString(), "F2");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F3)
            {
                webBrowser_KeyPreviewSend(Keys.F3.ToString(), "F3");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F4)
            {
                webBrowser_KeyPreviewSend(Keys.F4.ToString(), "F4");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F5)
            {
                webBrowser_KeyPreviewSend(Keys.F5.ToString(), "F5");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F6)
            {
                webBrowser_KeyPreviewSend(Keys.F6.ToString(), "F6");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F7)
            {
                webBrowser_KeyPreviewSend(Keys.F7.ToString(), "F7");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F8)
            {
                webBrowser_KeyPreviewSend(Keys.F8.ToString(), "F8");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F9)
            {
                webBrowser_KeyPreviewSend(Keys.F9.ToString(), "F9");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F10)
            {
                webBrowser_KeyPreviewSend(Keys.F10.ToString(), "F10");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F11)
            {
                webBrowser_KeyPreviewSend(Keys.F11.ToString(), "F11");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.F12)
            {
                webBrowser_KeyPreviewSend(Keys.F12.ToString(), "F12");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.P && e.Control)
            {
                // The Ctrl+letter checks come before the A-Z range, so Ctrl+P is labelled "Ctrl+P"
                // while Ctrl+A falls through to the range branch.
                webBrowser_KeyPreviewSend(Keys.P.ToString(), "Ctrl+P");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.O && e.Control)
            {
                webBrowser_KeyPreviewSend(Keys.O.ToString(), "Ctrl+O");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.N && e.Control)
            {
                webBrowser_KeyPreviewSend(Keys.N.ToString(), "Ctrl+N");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.R && e.Control)
            {
                webBrowser_KeyPreviewSend(Keys.R.ToString(), "Ctrl+R");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.D && e.Control)
            {
                webBrowser_KeyPreviewSend(Keys.D.ToString(), "Ctrl+D");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.J && e.Control)
            {
                webBrowser_KeyPreviewSend(Keys.J.ToString(), "Ctrl+J");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.E && e.Control)
            {
                webBrowser_KeyPreviewSend(Keys.E.ToString(), "Ctrl+E");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.RShiftKey)
            {
                webBrowser_KeyPreviewSend(Keys.RShiftKey.ToString(), "RShiftKey");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.LShiftKey)
            {
                webBrowser_KeyPreviewSend(Keys.LShiftKey.ToString(), "LShiftKey");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                webBrowser_KeyPreviewSend(Keys.Return.ToString(), "Return");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.Space)
            {
                webBrowser_KeyPreviewSend(Keys.Space.ToString(), "Space");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                webBrowser_KeyPreviewSend(Keys.Escape.ToString(), "Escape");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.Tab)
            {
                // Tab is forwarded but not marked as an input key.
                webBrowser_KeyPreviewSend(Keys.Tab.ToString(), "Tab");
            }
            else if (e.KeyCode == Keys.LWin)
            {
                webBrowser_KeyPreviewSend(Keys.LWin.ToString(), "LWin");
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.Control)
            {
                webBrowser_KeyPreviewSend(Keys.Control.ToString(), "Control");
            }
            else if (e.KeyCode == Keys.ControlKey)
            {
                webBrowser_KeyPreviewSend(Keys.ControlKey.ToString(), "Control");
            }
            else if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
            {
                // Letters A-Z and numpad digits carry the label "Control" whether or not Ctrl is
                // held.
                webBrowser_KeyPreviewSend(e.KeyCode.ToString(), "Control");
            }
            else if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
            {
                webBrowser_KeyPreviewSend(e.KeyCode.ToString(), "Control");
            }
            else
            {
                // Any other key is forwarded with an empty label and marked as an input key.
                webBrowser_KeyPreviewSend(e.KeyCode.ToString(), "");
                e.IsInputKey = true;
            }
        }

        private void ousatsuKeepAlive_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends one 7-byte datagram from priceClient to the selected price server, so the packet
        /// comes from the same port the receive loop listens on. Failures, including a bad address
        /// string, are swallowed.
        /// </summary>
        private void priceConnectionAlive()
        {
            //keepalive送信
            try
            {
                Byte[] msg = new Byte[256];
                msg[0] = 0x4b;
                msg[1] = 0x30;
                msg[2] = 0x30;
                msg[3] = 0x37;
                msg[4] = 0x30;
                msg[5] = 0x31;
                msg[6] = 0x31;

                // IPV4アドレスで送信先を指定する
                IPEndPoint sendEP = new IPEndPoint(IPAddress.Parse(_priceServer[_priceIndex]), _pricePort);

                // Only the first 7 bytes of the 256-byte buffer are sent.
                priceClient.Send(msg, 7, sendEP);
            }
            catch
            {
            }
        }



        #endregion

        /// <summary>
        /// Cancels every request to open a new window, so links that target a new window do not
        /// open one.
        /// </summary>
        private void wbLoginView_NewWindow(object sender, CancelEventArgs e)
        {
            WebBrowser wb = (WebBrowser)sender;
            string strValue = wb.StatusText;
            e.Cancel = true;
        }

        /// <summary>
        /// Allows navigation only to hosts matching the fixed domain pattern and paths containing
        /// "/live/"; everything else is cancelled and logged.
        /// </summary>
        private void wbLoginView_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // The pattern needs a dot before the domain and is not anchored at the start, so any
            // subdomain passes but the bare domain fails.
            if (System.Text.RegularExpressions.Regex.IsMatch(e.Url.Host, @"(?:.*\.)sample-live\.example$"))
            {
                // "/live/" may appear anywhere in the path: "/live/index" and "/a/live/b" pass,
                // "/top" is cancelled.
                if (System.Text.RegularExpressions.Regex.IsMatch(e.Url.LocalPath, @"/live/.*$"))
                {
                    Console.WriteLine("URL=" + e.Url.Host.ToString());
                    Console.WriteLine("PATH=" + e.Url.PathAndQuery.ToString());
                    Console.WriteLine("LocalPath=" + e.Url.LocalPath.ToString());
                }
                else
                {
                    Console.WriteLine("CANSELED URL=" + e.Url.Host.ToString());
                    e.Cancel = true;
                }
            }
            else
            {
                Console.WriteLine("CANSELED URL=" + e.Url.Host.ToString());
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Clears TopMost on activation, so the window opens above others and then stacks normally.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            TopMost = false;
        }

        /// <summary>
        /// Polls input ports 0-2 on the UI thread. For each port whose byte changed since the last
        /// tick it sends the port number and eight bit states to the page's dio_keyinput.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            Int32 retCode;
            byte Val;
            string Msg;
            short i;

            for (i = 0; i < 3; i++)
            {
                // Reads one byte from port i into Val.
                retCode = dio.InpByte(m_Id, i, out Val);
                dio.GetErrorString(retCode, out Msg);
                // Any nonzero return code ends this tick, so later ports are not read until the
                // next tick.
                if (retCode != 0)
                {
                    return;
                }

                // Only a change is reported, and keyBack is updated first so the same value is not
                // sent again.
                if (keyBack[i] != Val)
                {
                    keyBack[i] = Val;
                    byte bVal = Val;
                    short j;
                    string keyData = "";
                    int[] keyStatus = new int[8];

                    // 下位ビットから各キーの状態を取得
                    for (j = 0; j < 8; j++)
                    {
                        // Bits are taken lowest first: Val 0x05 gives keyStatus 1,0,1,0,0,0,0,0
                        // and keyData "10100000".
                        keyStatus[j] = bVal & 1;
                        keyData += keyStatus[j].ToString();
                        bVal = (byte)(bVal >> 1);
                    }
                    try
                    {
                        // Arguments are the port index followed by the eight bit states in that
                        // order.
                        object[] param = { i, keyStatus[0], keyStatus[1], keyStatus[2],
                                           keyStatus[3], keyStatus[4], keyStatus[5],
                                           keyStatus[6], keyStatus[7] };

                        wbLoginView.Document.InvokeScript("dio_keyinput", param);
                    }
                    catch
                    {
                    }
                    // Console trace of the port and its bit string.
                    Console.WriteLine("{0}:{1}", i, keyData);
                }
            }
        }

        /// <summary>
        /// Pairs with the Init call in MainForm_Load and passes the same device id.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            dio.Exit(m_Id);
        }
    }

}
