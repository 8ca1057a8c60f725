/*
 * Sends an .ais or .pof image file to a networked unit over TCP and can then ask the unit to
 * reboot. The user checks one of the target buttons rbMu, rbRu, rbSlotA or rbSlotB, and the radio
 * buttons and the plugin combo box set dataType, which picks the file filter and the checks that
 * btnUpdate_Click applies. btnUpdate_Click reads and checks the file on the UI thread, then starts
 * a worker thread running UpdateProcess. UpdateProcess sends an UPD command and the data in TXD
 * chunks, polls with POL until the unit reports standby, and can send REB and wait for ping
 * replies. Option slot types come from plugin assemblies found at load time, kept in optList in
 * the same order as the cbOptType items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FenveLia.PelviNor.FA95Updater.Parser;
using FenveLia.PelviNor.FA95Updater.Properties;

using Encoding = System.Text.Encoding;
using Timer = System.Windows.Forms.Timer;
using FenveLia.IncProp.Common.Controls;
using log4net;
using System.Diagnostics;


namespace FenveLia.PelviNor.FA95Updater
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Assigned to PofParser.Offset before the POF data is read on the FPGA path of the first
        /// target.
        /// </summary>
        private const int POF_OFFSET = 0x2000000;
        /// <summary>
        /// Passed to WaitRecieve by Restart(Socket). WaitRecieve multiplies it by 1000 and
        /// Socket.Select takes microseconds, so each wait lasts 30 000 µs = 30 ms; the one-minute
        /// limit, not this value, ends that loop.
        /// </summary>
        private const int TIMEOUT = 30;
        /// <summary>
        /// Largest payload per TXD command; a 40 000-byte image goes out as 16 384 + 16 384 + 7 232
        /// bytes.
        /// </summary>
        private const int SEND_SIZE = 16 * 1024;
        /// <summary>
        /// Millisecond limit for Restart's wait for OK; UpdateProcess multiplies it by 20 to get a
        /// 20-minute polling limit.
        /// </summary>
        private const long ONE_MINUTS_MS = 60 * 1000;

        /// <summary>
        /// Message id and command value that WndProc compares against to catch window move
        /// requests.
        /// </summary>
        private const int WM_SYSCOMMAND = 274;
        private const int SC_MOVE = 61456;

        /// <summary>
        /// Shared by the static exception handlers and exposed through Logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Connection for the running update; UpdateProcess replaces it with a new socket on each
        /// run and closes it in its finally block.
        /// </summary>
        private Socket socket;
        /// <summary>
        /// Port that btnRestart_Click casts to int; only rbMuTarget_CheckedChanged assigns it, so
        /// it is always MU_Soft or MU_FPGA.
        /// </summary>
        UpdatePort port = UpdatePort.MU_Soft;
        /// <summary>
        /// Current file kind: Data selects .ais, Algo selects .pof, and None disables the file
        /// controls and makes btnBrows_Click do nothing.
        /// </summary>
        private TargetType dataType;
        /// <summary>
        /// Cleared while the wait dialog is open; WndProc drops window move commands while it is
        /// false.
        /// </summary>
        bool enable_move = true;

        public static log4net.ILog Logger

        {
            get { return log; }
        }

        /// <summary>
        /// Target buttons in index order rbMu, rbRu, rbSlotA, rbSlotB, filled in MainForm_Load. The
        /// index is the target number saved as LastTarget, and indexes 2 and 3 map to slot 0 and 1
        /// and to ports 60002 and 60003.
        /// </summary>
        private List<RadioButton> rbTarget = new List<RadioButton>();
        /// <summary>
        /// Loaded option plugins keyed by type full name, kept in the same order as the cbOptType
        /// items so that the combo box index addresses this list.
        /// </summary>
        private List<KeyValuePair<string, IOptionInformation>> optList = new List<KeyValuePair<string, IOptionInformation>>();

        public MainForm()
        {
            InitializeComponent();
        }

        #region EventHandler

        /// <summary>
        /// Handles both rbMuSoft and rbMuFPGA. Only a checked rbMuSoft selects AIS data on MU_Soft;
        /// any event from rbMuFPGA, or rbMuSoft being unchecked, selects POF on MU_FPGA. The file
        /// controls are not updated here.
        /// </summary>
        private void rbMuTarget_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                if (rb.Equals(rbMuSoft) && rb.Checked)
                {
                    // AIS
                    dataType = TargetType.Data;
                    port = UpdatePort.MU_Soft;
                }
                else
                {
                    // POF
                    dataType = TargetType.Algo;
                    port = UpdatePort.MU_FPGA;
                }
            }
        }

        /// <summary>
        /// Runs for each target button on both check and uncheck. The button's position in rbTarget
        /// picks the case, and a sender not in the list gives -1 and the default case. The final
        /// call enables the file controls only when a file kind is known.
        /// </summary>
        private void rbTarget_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                switch (rbTarget.IndexOf(rb))
                {
                    case 0:
                        grpF95Target.Enabled = true;
                        grpOption.Enabled = false;
                        // FA9500への接続かつD_BusがPCI接続の場合、AIS、POFの選択が可能
                        if (rbMuSoft.Checked)
                        {
                            dataType = TargetType.Data;
                        }
                        else
                        {
                            dataType = TargetType.Algo;
                        }
                        break;
                    case 1:
                        // FA95RUへの接続は、SAIS（SData）のみ対応
                        grpF95Target.Enabled = false;
                        grpOption.Enabled = false;
                        dataType = TargetType.Data;
                        break;
                    // Option slots start with no file kind: both option buttons are cleared and
                    // the file controls stay off until rbOptFPGA or rbOptSoft is checked.
                    case 2:
                    case 3:
                        grpF95Target.Enabled = false;
                        grpOption.Enabled = true;
                        SetFileControlsEnable(false);
                        rbOptSoft.Checked = false;
                        rbOptFPGA.Checked = false;
                        dataType = TargetType.None;
                        break;
                    default:
                        grpF95Target.Enabled = false;
                        grpOption.Enabled = false;
                        dataType = TargetType.None;
                        break;
                }
                SetFileControlsEnable(dataType != TargetType.None);
            }
        }

        /// <summary>
        /// Picks the dialog filter and default extension from dataType; with None no dialog opens.
        /// The chosen path is only copied to txtFile, and btnUpdate_Click does the checks.
        /// </summary>
        private void btnBrows_Click(object sender, EventArgs e)
        {
            switch (dataType)
            {
                case TargetType.Data:
                    dlgOpen.Filter = "Application Image Script File(*.ais)|*.ais" + Resources.AllFilesFilter;
                    dlgOpen.DefaultExt = "ais";
                    break;
                case TargetType.Algo:
                    dlgOpen.Filter = "Programmer Object File(*.pof)|*.pof" + Resources.AllFilesFilter;
                    dlgOpen.DefaultExt = "pof";
                    break;
                default:
                    return;
            }

            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = dlgOpen.FileName;
            }
        }

        /// <summary>
        /// Validates and loads the whole file on the UI thread, then hands address, port and bytes
        /// to UpdateProcess on a new thread. Any failure before that point shows a message and
        /// returns with the controls still enabled.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            string path = txtFile.Text;
            if (!File.Exists(path))
            {
                ErrorMeesage(Error.FileNotExist + "\n" + path);
                return;
            }

            // -1 when no target is checked, which falls to the default case below.
            int target = rbTarget.FindIndex(target_ => { return target_.Checked; });
            byte[] raw = null;
            // This local shadows the port field; it holds the TCP port number passed to
            // UpdateProcess.
            int port = 0;

            // ファイル読み込み
            try
            {
                // Exceptions from the parsers, and from optList when cbOptType has no selection
                // (index -1), are caught below and shown as a message.
                switch (target)
                {
                    case 0: // FA9500
                        string prefix = "FA9500_";
                        // The file name must begin with the target prefix, case ignored:
                        // "fa9500_main.ais" passes and "main.ais" fails.
                        if (!Path.GetFileName(path).StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                        {
                            ErrorMeesage(string.Format(Error.PrefixError, "\"" + prefix + "\""));
                            return;
                        }
                        if (rbMuSoft.Checked)
                        {
                            AisParser ais = new AisParser(path);
                            // For this target an AIS file that declares an access size is
                            // rejected, the reverse of the FA95RU check below.
                            if (ais.HasAccessSize)
                            {
                                ErrorMeesage(Error.InvalidFileFormat);
                                return;
                            }
                            raw = ais.Data;
                            port = (int)UpdatePort.MU_Soft;
                        }
                        else
                        {
                            PofParser pof = new PofParser(path);
                            if (!pof.HasOptionBits)
                            {
                                ErrorMeesage(Error.InvalidFileFormat);
                                return;
                            }
                            pof.Offset = POF_OFFSET;
                            raw = pof.Data;
                            port = (int)UpdatePort.MU_FPGA;
                        }
                        break;
                    case 1: // FA95RU
                        prefix = "FA95RU_";
                        if (!Path.GetFileName(path).StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                        {
                            ErrorMeesage(string.Format(Error.PrefixError, "\"" + prefix + "\""));
                            return;
                        }
                        AisParser rus = new AisParser(path);
                        // The RU file must declare an access size of exactly 1; a file with no
                        // access size or with any other size is rejected. This target always uses
                        // port 60010.
                        if (!rus.HasAccessSize || rus.AccessSize != 1)
                        {
                            ErrorMeesage(Error.InvalidFileFormat);
                            return;
                        }
                        raw = rus.Data;
                        port = 60010;
                        break;
                    case 2: // Option Slot A & B
                    case 3:
                        {
                            // The plugin at the combo box index, since optList and cbOptType share
                            // their order.
                            IOptionInformation info = optList[cbOptType.SelectedIndex].Value;
                            
                            prefix = info.FilePrefix + "_";
                            if (!Path.GetFileName(path).StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                            {
                                ErrorMeesage(string.Format(Error.PrefixError, "\"" + info.FilePrefix + "_\""));
                                return;
                            }
                            List<byte> rawdata = new List<byte>();
                            // Slot data starts with a header built from the slot number (target 2
                            // gives 0, 3 gives 1), the plugin's MagicNumber and Algo, followed by
                            // the POF bytes.
                            rawdata.AddRange(SubFxn.CreateHeader(target - 2, info.MagicNumber, TargetType.Algo));

                            // Only Algo is accepted here; Data or None ends with a
                            // NotSupportedFormat message.
                            switch (dataType)
                            {
                                case TargetType.Algo:
                                    var rd = new PofParser(path);
                                    rawdata.AddRange(rd.Data);
                                    break;
                                default:
                                    ErrorMeesage(Error.NotSupportedFormat);
                                    return;
                            }
                            raw = rawdata.ToArray();
                            // Slot A uses port 60002 and slot B uses 60003.
                            port = 60002 + target - 2;
                            break;
                        }
                    default:
                        log.Fatal("Invalid or not supported target type");
                        return;
                }
            }
            catch (Exception ex)
            {
                ErrorMeesage(ex.Message);
                log.Error("File Load Error", ex);
                return;
            }

            // 書き込み
            IPAddress address;
            try
            {
                // A malformed address is reported and no update starts; the address is checked
                // only after the file has passed.
                address = IPAddress.Parse(txtAddress.Text);
            }
            catch (FormatException ex)
            {
                ErrorMeesage(ex.Message);
                return;
            }
            // raw, port and address are captured by the lambda, and none of them changes after
            // this point.
            Thread thread = new Thread(() =>
                UpdateProcess(address, port, raw));

            // LastTarget is kept in memory here and written to disk in MainForm_FormClosing.
            Settings.Default.LastTarget = target;
            // Controls are disabled before the thread starts; UpdateProcess re-enables them in its
            // finally block.
            SetControlEnable(false);
            thread.Start();
        }

        /// <summary>
        /// Sends a reboot request on a new thread to the address in the box and the port field set
        /// by the MU radio buttons, whatever target is checked. The bool result of Restart is not
        /// shown. Errors are logged and shown, and finally re-enables the controls through Invoke
        /// because this code runs off the UI thread.
        /// </summary>
        private void btnRestart_Click(object sender, EventArgs e)
        {
            SetControlEnable(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    Restart(new IPEndPoint(IPAddress.Parse(txtAddress.Text), (int)port));
                }
                catch (SocketException ex)
                {
                    log.Error(sender, ex);
                    ShowMessage(ex.StackTrace);
                }
                catch (FormatException ex)
                {
                    log.Error(sender, ex);
                    ShowMessage(ex.Message, MessageBoxIcon.Hand);
                }
                finally
                {
                    this.Invoke((MethodInvoker)(() => SetControlEnable(true)));
                }
            });
            thread.Start();
        }

        /// <summary>
        /// UI制御
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Order matters here: settings are restored, then plugins fill cbOptType so the saved
            // option index can be checked against the item count, then the target handlers are
            // attached before the saved target is checked, so that rbTarget_CheckedChanged sets up
            // the groups and dataType.
            log.Info("Logging Start");

            // 未処理例外のハンドラ登録
            Application.ThreadException += new ThreadExceptionEventHandler(MainForm_ThreadException);
            Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(MainForm_UnhandledException);

            // 前回起動情報の復帰
            Settings.Default.Upgrade();
            // The preceding Upgrade copies settings saved by an earlier application version before
            // they are read here.
            txtAddress.Text = Settings.Default.LastAddress;
            rbMuSoft.Checked = Settings.Default.LastProgIsAIS;
            rbMuFPGA.Checked = !Settings.Default.LastProgIsAIS;
            LoadPlugin();

            // An out-of-range saved option falls back to the first item, and nothing is selected
            // when no plugin was found. Setting SelectedIndex runs cbOptType_SelectedIndexChanged.
            int selected = Settings.Default.LastOption;
            if (0 <= selected && selected < cbOptType.Items.Count)
            {
                cbOptType.SelectedIndex = selected;
            }
            else if (0 != cbOptType.Items.Count)
            {
                cbOptType.SelectedIndex = 0;
            }

            selected = Settings.Default.LastTarget;

            rbTarget.Add(rbMu);
            rbTarget.Add(rbRu);
            rbTarget.Add(rbSlotA);
            rbTarget.Add(rbSlotB);
            foreach (RadioButton rb in rbTarget)
            {
                rb.CheckedChanged += new EventHandler(rbTarget_CheckedChanged);
            }

            // Same fallback: a saved target of 7 or -1 checks rbMu.
            if (0 <= selected && selected < rbTarget.Count)     // 正しく選択出来ていない場合、選択する
            {
                rbTarget[selected].Checked = true;
            }
            else
            {
                rbTarget[0].Checked = true;
            }

            lblStatus.Text = Resources.Ready;

            #region アプリケーションのバージョン取得

            this.Text = AsmInfo.Title;

            Version ver = Assembly.GetExecutingAssembly().GetName().Version;

            lblVersion.Text = "Version : " + String.Format("{0:d}.{1:d}.{2:d}", ver.Major, ver.Minor, ver.Build);
            #endregion

        }

        /// <summary>
        /// ユーザ情報の保存とか
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Persists LastAddress, LastProgIsAIS, LastTarget and LastOption as set during the
            // session.
            Settings.Default.Save();
            log.Info("Logging Stop");
        }

        #endregion

        /// <summary>
        /// UI部品の有効化･無効化を一括して行う関数
        /// </summary>
        /// <param name="enable">有効(true)無効(false)</param>
        private void SetControlEnable(bool enable)
        {
            // Used around a transfer or restart; turning grpUnit off also disables every target
            // and option control inside it.
            btnUpdate.Enabled = enable;
            btnBrows.Enabled = enable;
            btnRestart.Enabled = enable;
            txtAddress.Enabled = enable;
            txtFile.Enabled = enable;
            grpUnit.Enabled = enable;
        }

        #region コマンド制御

        /// <summary>
        /// Waits up to timeout*1000 microseconds for the socket to become readable or fail: 60 *
        /// 1000 gives 60 s and TIMEOUT gives 30 ms. Returns the bytes available when readable (this
        /// can be 0 if the peer closed), -1 on a socket error, and 0 on timeout.
        /// </summary>
        private int WaitRecieve(Socket socket, int timeout)
        {
            List<Socket> recvList = new List<Socket> { socket };
            List<Socket> errorList = new List<Socket> { socket };

            Thread.Sleep(10);
            Socket.Select(recvList, null, errorList, timeout * 1000);

            // Select removes sockets that are not ready from each list, so a count of 1 means the
            // socket is in that state.
            if (1 == recvList.Count)
            {
                return socket.Available;
            }
            else if (1 == errorList.Count)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// データを指定の範囲で送信する
        /// </summary>
        /// <param name="socket">チャネル</param>
        /// <param name="data">データ</param>
        /// <param name="start">開始位置</param>
        /// <returns>送った量</returns>
        private int SendData(Socket socket, byte[] data, int start)
        {
            // With 40 000 bytes and start 32 768, size is 7 232 and the header sent is "TXD
            // 7232:".
            int size = Math.Min(data.Length - start, SEND_SIZE);
            string comm = @"TXD " + size.ToString() + ":";
            byte[] sd = Encoding.ASCII.GetBytes(comm);

            int sent = socket.Send(sd);
            // If the header goes out short, no payload is sent and 0 is returned, which makes
            // UpdateProcess resend from the same offset.
            if (sent == sd.Length)
            {
                sent = socket.Send(data, start, size, SocketFlags.None);
            }
            else
            {
                sent = 0;
            }

            // Each chunk must be answered within 60 s, and the reply content is read and
            // discarded. No reply or an error closes the socket and returns -1, which
            // UpdateProcess turns into a timeout exception.
            int recv = WaitRecieve(socket, 60 * 1000);
            if (recv <= 0)
            {
                socket.Close();
                sent = -1;
            }
            else
            {
                byte[] rd = new byte[recv];
                socket.Receive(rd);
            }
            return sent;
        }

        private void ShowMessage(string message)
        {
            ShowMessage(message, MessageBoxIcon.None);
        }

        /// <summary>
        /// Shown on the calling thread with the assembly title as caption; worker threads call it
        /// too.
        /// </summary>
        private void ShowMessage(string message, MessageBoxIcon icon)
        {
            MessageBox.Show(message, AsmInfo.Title, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// Sends "POL:" and reads one reply within 60 s. The reply is split on whitespace and the
        /// first recognised word decides: "Stanby" gives true and "Execute" gives false, so
        /// "Execute Stanby" gives false. No reply, or neither word, gives null.
        /// </summary>
        private bool? Polling(Socket socket)
        {
            bool? result = null;

            socket.Send(Encoding.ASCII.GetBytes("POL:"));
            int recv = WaitRecieve(socket, 60 * 1000);
            if (0 < recv)
            {
                byte[] rd = new byte[recv];
                socket.Receive(rd);

                string[] state = Encoding.ASCII.GetString(rd).Split(null);

                foreach (string st in state)
                {
                    switch (st)
                    {
                        case "Stanby":
                            // `??` keeps an earlier match, so only the first recognised word
                            // counts.
                            result = result ?? true;
                            break;
                        case "Execute":
                            result = result ?? false;
                            break;
                        default:
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reboots over an existing connection: sends "REB:\r\n", waits for an "OK" word, a socket
        /// error or one minute, then closes the socket. Only after OK does it wait 2 s and ping the
        /// same address until it answers.
        /// </summary>
        private bool Restart(Socket socket)
        {
            // Read while the socket is still open, because the address is needed for the pings
            // after Close.
            IPEndPoint endpoint = (IPEndPoint)socket.RemoteEndPoint;
            socket.Send(Encoding.ASCII.GetBytes("REB:\r\n"));

            int length;
            ResponseState state = ResponseState.None;
            Stopwatch sw = Stopwatch.StartNew();
            do
            {
                // Each wait lasts only 30 ms; a timeout returns 0 and the loop simply tries again.
                length = WaitRecieve(socket, TIMEOUT);

                if (0 < length)
                {
                    byte[] buff = new byte[length];
                    socket.Receive(buff);

                    string[] words = Encoding.ASCII.GetString(buff).Trim().Split(null);

                    foreach (string word in words)
                    {
                        if (word == "OK")
                        {
                            state = ResponseState.Success;
                        }
                    }
                }
                else if (length < 0)
                {
                    state = ResponseState.SocketError;
                }

                // Checked after every wait, so the loop ends about one minute after the start even
                // when no reply arrives.
                if (ONE_MINUTS_MS < sw.ElapsedMilliseconds)
                {
                    state = ResponseState.TimeOut;
                }

            } while (ResponseState.None == state);
            sw.Stop();

            socket.Close();

            if (state != ResponseState.Success)
            {
                return false;
            }

            // Each ping waits up to 10 s, with a 1 s pause between pings. Pinging continues only
            // while the status is TimedOut and less than 5 minutes have passed; any other status,
            // such as unreachable, ends the loop at once and returns false.
            Thread.Sleep(2000);
            using (Ping ping = new Ping())
            {
                IPStatus status = IPStatus.TimedOut;
                TimeSpan WAIT_TIMEOUT = new TimeSpan(0, 5, 0);
                Stopwatch wait = Stopwatch.StartNew();
                while (status == IPStatus.TimedOut && wait.Elapsed < WAIT_TIMEOUT)
                {
                    Thread.Sleep(1000);
                    status = ping.Send(endpoint.Address, 10000).Status;
                }
                wait.Stop();

                return (status == IPStatus.Success);
            }
        }

        #endregion
        /// <summary>
        /// ソケットを作成する 
        /// </summary>
        /// <returns>ソケット</returns>
        private Socket CreateSocket()
        {
            // Creates an IPv4 TCP socket only. NoDelay sends the short command strings without
            // Nagle delay, the linger option makes Close return without waiting, and ReuseAddress
            // lets the local address be reused.
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.LingerState = new LingerOption(false, 0);
            socket.NoDelay = true;
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            return socket;
        }

        #region Window移動無効化

        /// <summary>
        /// 定義済みウィンドウメッセージ群の受信
        /// 特定のメッセージ受信時の処理
        /// </summary>
        /// <param name="m">受信メッセージ</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_SYSCOMMAND)                  // m.Msgにより受信したWindowsメッセージの判別
            {
                // The low four bits of the command value are used by the system, so they are
                // masked off before the comparison with SC_MOVE.
                if ((m.WParam.ToInt32() & 0xFFF0) == SC_MOVE)  // ウィンドウ移動の場合
                {
                    if (!enable_move)
                    {
                        m.Result = IntPtr.Zero;          // Windowsへのメッセージ連絡、通知の抑制
                        return;
                    }
                }
            }
            base.WndProc(ref m);
        }

        #endregion

        /// <summary>
        /// Enables grpF95Target to follow rbMu and re-derives dataType and port by passing rbMuSoft
        /// as sender: if it is checked the result is AIS/MU_Soft, otherwise POF/MU_FPGA.
        /// </summary>
        private void rbFA9500_CheckedChanged(object sender, EventArgs e)
        {
            grpF95Target.Enabled = rbMu.Checked;
            rbMuTarget_CheckedChanged(rbMuSoft, e);
        }

        #region Plugin
        /// <summary>
        /// pluginディレクトリからIOptionInformationを実装したクラスの
        /// <see cref="System.Reflection.Assembly"/>を読み込む
        /// </summary>
        private void LoadPlugin()
        {
            // Scans *.dll in the executable's own directory and then in its plugin subdirectory. A
            // failure loading a file or listing its types is logged and that file is skipped,
            // while the other files are still scanned.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            string[] dirs = {
                "",
                @"\plugin"
            };

            foreach (string dir in dirs)
            {
                // Paths are built by string concatenation, so "" checks the directory itself and
                // "\plugin" its subfolder.
                if (Directory.Exists(path + dir))
                {
                    string[] files = Directory.GetFiles(path + dir, "*.dll");

                    foreach (string file in files)
                    {
                        try
                        {
                            Assembly asm = Assembly.LoadFrom(file);

                            foreach (Type t in asm.GetTypes())
                            {
                                CheckAndAddPlugin(asm, t);
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error("LoadPlugin()", e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers t only if it is a public, concrete class implementing an interface with
        /// IOptionInformation's full name whose assembly version is 1.0 (any build). A type full
        /// name already in optList is ignored, so the first copy found wins when the same plugin
        /// appears in both directories.
        /// </summary>
        private void CheckAndAddPlugin(Assembly asm, Type t)
        {
            string name = typeof(IOptionInformation).FullName;
            Type i = t.GetInterface(name);
            if ((t.IsClass &&
                 t.IsPublic &&
                 !t.IsAbstract) &&
                i != null)
            {
                // バージョンチェック
                Version target = i.Assembly.GetName().Version;
                if (target.Major == 1 && target.Minor == 0)
                {

                    if (!optList.Exists(val => val.Key == t.FullName))
                    {
                        // Needs a public parameterless constructor, and the cast needs the plugin
                        // to implement the very interface type this program loads. Failures throw
                        // here and are logged by LoadPlugin.
                        IOptionInformation info = (IOptionInformation)asm.CreateInstance(t.FullName);

                        optList.Add(new KeyValuePair<string, IOptionInformation>(t.FullName, info));
                        // Added together with the optList entry so both stay in the same order.
                        cbOptType.Items.Add(info.OptionName);
                    }
                }
            }
        }

        /// <summary>
        /// On a new selection, resets both option buttons, clears dataType and disables the file
        /// controls, then shows rbOptFPGA only if the plugin lists Algo in Targets. rbOptSoft is
        /// never made visible here. The index, even -1, is saved as LastOption.
        /// </summary>
        private void cbOptType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // コントロールの初期化と配置
            if (cbOptType.SelectedIndex != -1)
            {
                // AutoSize is turned off during the visibility changes and on again afterwards, so
                // the table is sized to the buttons left visible.
                tblOptionSlot.AutoSize = false;
                rbOptFPGA.Visible = false;
                rbOptFPGA.Checked = false;
                rbOptSoft.Visible = false;
                rbOptSoft.Checked = false;
                dataType = TargetType.None;
                SetFileControlsEnable(false);

                var kvp = optList[cbOptType.SelectedIndex];
                foreach (TargetType type in kvp.Value.Targets)
                {
                    switch (type)
                    {
                        case TargetType.Algo:
                            rbOptFPGA.Visible = true;
                            break;
                        default:
                            break;
                    }
                }
                tblOptionSlot.AutoSize = true;
            }

            Settings.Default.LastOption = cbOptType.SelectedIndex;
        }

        private void rbSoftDSP_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Enabled is false while grpOption or any parent is disabled, so unchecks, and checks
            // made while the group is off, leave dataType alone.
            if (rb != null && rb.Enabled && rb.Visible && rb.Checked)
            {
                dataType = TargetType.Data;
                SetFileControlsEnable(true);
            }
        }

        private void rbFPGA_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Same guard as rbSoftDSP_CheckedChanged; a valid check selects POF and enables the
            // file controls.
            if (rb != null && rb.Enabled && rb.Visible && rb.Checked)
            {
                dataType = TargetType.Algo;
                SetFileControlsEnable(true);
            }
        }

        /// <summary>
        /// Restart is tied to the file controls, so it is unavailable while no file kind is
        /// selected.
        /// </summary>
        private void SetFileControlsEnable(bool enable)
        {
            txtFile.Enabled = enable;
            btnBrows.Enabled = enable;
            btnUpdate.Enabled = enable;
            btnRestart.Enabled = enable;
        }

        #endregion

        /// <summary>
        /// Handling Application.ThreadException keeps the UI thread running after the exception,
        /// which is only logged.
        /// </summary>
        static void MainForm_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            log.Fatal(sender, e.Exception);
        }

        static void MainForm_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception, and objects of other types are not logged.
            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                log.Fatal(sender, ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread. After connecting it saves the address and the MU file choice,
        /// sends "UPD &lt;length&gt;:\r\n" and reads one reply, and sends the data in chunks. It
        /// then shows WaitDialog, polls until the unit reports Stanby or 20 minutes pass, and can
        /// reboot the unit. Form controls are changed through Invoke.
        /// </summary>
        private void UpdateProcess(IPAddress address, int port, byte[] data)
        {
            /*************************************
             * パケットと通信処理
             *************************************/
            EndPoint endpoint = new IPEndPoint(address, port);

            String comm;
            byte[] sd;
            int recv;
            bool? result = null;
            Stopwatch sw;

            /*************************************
             * プログレスバー表示
             *************************************/
            WaitDialog dlg = new WaitDialog();

            log.InfoFormat("Update @ {0}", endpoint.ToString());
            socket = CreateSocket();

            try
            {
                socket.Connect(endpoint);
                // Saved only after the connection succeeds, so a failed connect keeps the previous
                // address.
                Settings.Default.LastAddress = address.ToString();
                Settings.Default.LastProgIsAIS = rbMuSoft.Checked;

                // update開始の旨をFA95へ
                this.Invoke((MethodInvoker)(() =>
                {
                    lblStatus.Text = Resources.Sending;
                    prgProg.Value = 0;
                    // The progress maximum is the byte count, and the value follows done as chunks
                    // are acknowledged.
                    prgProg.Maximum = data.Length;
                }));

                comm = @"UPD " + data.Length.ToString() + ":\r\n";
                sd = Encoding.ASCII.GetBytes(comm);
                socket.Send(sd);

                int done = 0;
                // The reply to UPD is read and discarded; if none arrives within 60 s, the
                // transfer starts anyway.
                recv = WaitRecieve(socket, 60 * 1000);
                if (0 < recv)
                {
                    sd = new byte[recv];
                    socket.Receive(sd);
                }

                // A return of 0 from SendData leaves done unchanged, so the same chunk is sent
                // again; -1 becomes a TimedOut SocketException handled below.
                while (done != data.Length)
                {
                    //データ送信
                    recv = SendData(socket, data, done);
                    if (0 < recv)
                    {
                        done += recv;
                        // Invoke waits for the lambda to run, so the progress bar shows the count
                        // just reached.
                        this.Invoke((MethodInvoker)(() => { prgProg.Value = done; }));
                    }
                    else if (recv < 0)
                    {
                        throw new SocketException((int)SocketError.TimedOut);
                    }
                }

                // 書き込み中表示
                this.Invoke((MethodInvoker)(() =>
                {
                    lblStatus.Text = Resources.Writing;
                }));

                Thread.Sleep(100);
                /*************************************
                 * ポーリング開始
                 *************************************/
                this.Invoke((MethodInvoker)(() =>
                {
                    // The dialog is owned by the form, and moving the form is blocked while the
                    // dialog is shown.
                    this.AddOwnedForm(dlg);
                    enable_move = false;
                    dlg.Show(this);
                }));
                Thread.Sleep(100);
                sw = Stopwatch.StartNew();
                // The loop condition (!result ?? true) is true for both null and false, so polling
                // continues through no answer and Execute. It stops only on Stanby or after 20
                // minutes, and the code below runs in either case.
                do
                {
                    result = Polling(socket);
                    Thread.Sleep(100);
                } while ((!result ?? true) && sw.ElapsedMilliseconds < ONE_MINUTS_MS * 20);

                sw.Stop();

                this.Invoke((MethodInvoker)(() =>
                {
                    this.RemoveOwnedForm(dlg);
                    enable_move = true;
                    dlg.Close();
                    // Setting dlg to null changes the captured local, so the finally block does
                    // not close the dialog a second time.
                    dlg = null;
                }));

                // The confirmation box is shown from this worker thread without an owner. If
                // restart is chosen, Restart reuses this connection and its result is not checked
                // before RestartComplete is shown; choosing No shows no message.
                if (chkRestart.Checked)
                {
                    if (MessageBox.Show(Message.RestartConfirm, AsmInfo.Title,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Restart(socket);
                        ShowMessage(Message.RestartComplete);
                    }
                }
                else
                {
                    ShowMessage(Message.UpdateComplete);
                }
            }
            catch (SocketException ex)
            {
                // Only SocketException is caught; other exceptions still run the finally block and
                // then leave the thread, reaching the unhandled exception handler.
                ShowMessage(ex.Message, MessageBoxIcon.Hand);
                log.Error("UpdateProcess()", ex);
            }
            finally
            {
                /*************************************
                 * ソケットのコネクション切断
                 *************************************/
                if (dlg != null)
                {
                    // Reached only when an exception came before the normal dialog close above.
                    this.Invoke((MethodInvoker)(() =>
                    {
                        this.RemoveOwnedForm(dlg);
                        dlg.Close();
                        dlg.Dispose();
                    }));
                }
                if (socket != null)
                {
                    // The socket may already be closed by SendData or Restart.
                    socket.Close();
                }
                // Skipped while the form is being disposed, so Invoke is not run on a form that is
                // going away.
                if (!this.Disposing)
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        SetControlEnable(true);
                        lblStatus.Text = Resources.Ready;
                        prgProg.Value = 0;
                    }));
                }
                enable_move = true;

            }
        }

        /// <summary>
        /// Reboots over a fresh connection: sends "REB:\r\n", closes without waiting for a reply,
        /// waits 2 s, then pings as Restart(Socket) does for up to 5 minutes. Connection errors
        /// propagate to the caller.
        /// </summary>
        private bool Restart(IPEndPoint ep)
        {
            try
            {
                using (Socket socket = CreateSocket())
                {
                    socket.NoDelay = true;
                    socket.LingerState = new LingerOption(false, 0);
                    socket.Connect(ep);
                    socket.Send(Encoding.ASCII.GetBytes("REB:\r\n"));
                    socket.Close();
                    Thread.Sleep(2000);
                }
            }
            catch
            {
                throw;
            }

            using (Ping ping = new Ping())
            {
                IPStatus status = IPStatus.TimedOut;
                TimeSpan WAIT_TIMEOUT = new TimeSpan(0, 5, 0);
                Stopwatch wait = Stopwatch.StartNew();
                while (status == IPStatus.TimedOut && wait.Elapsed < WAIT_TIMEOUT)
                {
                    Thread.Sleep(1000);
                    status = ping.Send(ep.Address, 10000).Status;
                }
                wait.Stop();

                return (status == IPStatus.Success);
            }
        }

        /// <summary>
        /// Shows the message with Resources.Error as caption and the hand icon, on the calling
        /// thread.
        /// </summary>
        private void ErrorMeesage(string message)
        {
            MessageBox.Show(message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
