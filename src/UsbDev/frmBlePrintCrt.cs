/*
 * Runs a print job on a label printer from a small dialog. The constructor expands the pages by
 * copy count and picks one of two command-code sets from the device serial. The Load handler arms
 * a one-shot timer whose tick starts a worker thread running DoPrint0 or DoPrint1. Those methods
 * check the device, set DPI from its reply and start printing, then render each page onto a canvas
 * and stream it in column chunks whenever the status reply shows buffer room. Every command goes
 * through SendCmd, which writes a 16-byte frame, reads one reply and refreshes the status flag
 * object that callers inspect right after the call. The worker and UI share _bCancelled, the page
 * lists (consumed from the front) and the page counters, and the worker reaches controls only by
 * BeginInvoke through delegates created in Load, which is why the timer is armed there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace Vellevia.UsbDev
{
    /// <summary>
    /// One instance runs one job: the lists and counters below keep their contents between runs, so
    /// a resume through picReDo continues where the previous worker stopped instead of starting
    /// over.
    /// </summary>
    public class frmBlePrintCrt : Form
    {
        /// <summary>
        /// Leaves PrintImages empty and CommType at 0, so a print run started from a form built
        /// this way ends at once with the no-data error.
        /// </summary>
        public frmBlePrintCrt()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
        }
        #region 构 造
        /// <summary>
        /// Takes the pages as images with matching lengths, applies the copy count from
        /// printSetting and chooses the command set from the serial; it sends nothing to the
        /// device, which only happens after Load arms the timer.
        /// </summary>
        public frmBlePrintCrt(string deviceSn, List<Bitmap> bitmaps, List<float> pageLengths,PrintSetting printSetting,string lang)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes captions of controls created
            // there and the PAUSE and CLOSE texts that btnAssStop_Click later compares against.
            LangageENCN(lang);
            this.StartPosition = FormStartPosition.CenterScreen;
            // Every later DPI and MaxDotValue assignment goes to the object returned by Clone.
            this.PrintSetting = printSetting.Clone();
            // The prefix is the serial minus its last ten characters and must equal a
            // HidDevicePrefix entry exactly: "TP0005E" followed by ten characters gives CommType
            // 0, anything else gives 1. A serial shorter than ten characters makes Substring
            // throw, and a null one throws before that.
            CommType = HidDevicePrefix.Contains(deviceSn.Substring(0, deviceSn.Length - 10)) ? 0 : 1;//ble flag

            #region command types
            // Set 0 writes the same values the field initializers already hold (16 is 0x10 and so
            // on); set 1 moves most codes. CMD_RESET_PRINT is assigned in neither branch and
            // CMD_RD_LAB_DPI only in set 0, so set 1 keeps their initializers 0x14 and 0x22.
            if (CommType == 0)
            {
                CMD_BUF_FULL = 16;
                CMD_INQUIRY_STA = 17;
                CMD_STATR_PRINT = 19;
                // In set 0 the finish code equals the status inquiry code, 17.
                CMD_FINISH_PRINT = 17;
                CMD_STOP_PRINT = 20;
                CMD_CHECK_DEVICE = 18;
                CMD_CHECK_RIB = 25;
                CMD_RD_LAB_DPI = 34;
            }
            else
            {
                // In set 1 CMD_STOP_PRINT becomes 18 while CMD_RESET_PRINT stays 20, so the two
                // are distinct commands here.
                CMD_BUF_FULL = 22;
                CMD_INQUIRY_STA = 19;
                CMD_STATR_PRINT = 16;
                CMD_FINISH_PRINT = 17;
                CMD_STOP_PRINT = 18;
                CMD_CHECK_DEVICE = 24;
                CMD_CHECK_RIB = 25;
            }
            #endregion
            GC.Collect();
            PageLengths.Clear();
            PrintImages.Clear();
            // OneByOne repeats the whole set per copy; otherwise each page is repeated in place:
            // pages A, B with Copy 2 give A, B, A, B or A, A, B, B. The lists hold the same Bitmap
            // references repeatedly, and a Copy of zero or less leaves them empty, which DoPrint
            // reports as no data.
            if (PrintSetting.OneByOne)
            {
                for (int i = 0; i < PrintSetting.Copy; i++)
                {
                    PrintImages.AddRange(bitmaps);
                    PageLengths.AddRange(pageLengths);
                }
            }
            else
            {
                // pageLengths must have an entry for every index of bitmaps, or the indexer
                // throws.
                for (int i = 0; i < bitmaps.Count; i++)
                {
                    for (int j = 0; j < PrintSetting.Copy; j++)
                    {
                        PrintImages.Add(bitmaps[i]);
                        PageLengths.Add(pageLengths[i]);
                    }
                }
            }
        }
        #endregion

        #region HID comm const string
        /// <summary>
        /// Compared with the serial prefix by exact match in the constructor; a match selects
        /// command set 0.
        /// </summary>
        private List<string> HidDevicePrefix = new List<string>() { "TP0005E", "TP0005F", "TP0013E", "TP0013F", "TP0013Z" };
        /// <summary>
        /// 0 routes the worker to DoPrint0 and _P76ptFlag, 1 to DoPrint1 and _TP76ptFlag; it is
        /// fixed once a constructor has run.
        /// </summary>
        private int CommType = 0;
        #endregion
        #region print setting
        /// <summary>
        /// Parallel to PageLengths: index i of each describes the same page. Both lose their first
        /// entry only after that page has been sent, so after an error or abort they hold exactly
        /// the pages still to print.
        /// </summary>
        List<Bitmap> PrintImages { get; set; } = new List<Bitmap>();
        List<float> PageLengths { get; set; } = new List<float>();
        /// <summary>
        /// Replaced in the constructor; DoPrint0 and DoPrint1 overwrite DPI, and DoPrint1 also
        /// MaxDotValue, before any page is rendered.
        /// </summary>
        PrintSetting PrintSetting { get; set; } = new PrintSetting();
        #endregion
        #region comm const
        /// <summary>
        /// Command codes passed to SendCmd; the constructor overwrites them per command set, so
        /// these initializers only survive for the fields it leaves alone.
        /// </summary>
        public byte CMD_BUF_FULL = 0x10;
        public byte CMD_INQUIRY_STA = 0x11;
        public byte CMD_STATR_PRINT = 0x13;
        public byte CMD_FINISH_PRINT = 0x11;
        public byte CMD_STOP_PRINT = 0x14;
        public byte CMD_CHECK_DEVICE = 0x12;
        public byte CMD_CHECK_RIB = 0x19;
        public byte CMD_RD_LAB_DPI = 0x22;
        public byte CMD_RESET_PRINT = 0x14;
        /// <summary>
        /// PAUSE and CLOSE serve both as button captions and as the states btnAssStop_Click tells
        /// apart by comparing caption text; LangageENCN replaces them with the language-specific
        /// strings.
        /// </summary>
        string PAUSE = "终止打印";
        string Langage = "zh-CN";
        string CLOSE = "关闭";

        IntPtr hdev = (IntPtr)INVALID_HANDLE_VALUE;//comm handle

        /// <summary>
        /// Decoded status for the two command sets; SendCmd refreshes the one matching CommType
        /// from each reply, and callers read its FSTA_REG and MSTA_REG flags right after the call
        /// that refreshed them.
        /// </summary>
        P76_PRINTER_FLAG _P76ptFlag = new P76_PRINTER_FLAG();
        TP76_PRINTER_FLAG _TP76ptFlag = new TP76_PRINTER_FLAG();

        /// <summary>
        /// Holds the current page's rendered canvas between InitImageData and the Transfer calls
        /// that read column ranges from it.
        /// </summary>
        ImgConverter _imgCnvt = new ImgConverter();

        /// <summary>
        /// Created in frmBlePrintCrt_Load and only invoked through BeginInvoke, so the UI thread
        /// runs them; every call sits in a try block, so an update that cannot be posted is
        /// dropped.
        /// </summary>
        public UpdateMessage updateMessage;
        public UpdateBtn updateBtn;
        public UpdatePrintedCount updatePrintedCount;
        public UpdatePrintedTotalCount updatePrintedTotalCount;
        bool blnReceiveData = false;
        /// <summary>
        /// 回应数据
        /// </summary>
        byte[] _btAnswer = new byte[8];

        /// <summary>
        /// 终止打印标志
        /// </summary>
        bool _bCancelled = false;

        /// <summary>
        /// True only while a Transfer method streams packets; SendCmd then refuses every command
        /// except CMD_BUF_FULL, which ends the transfer.
        /// </summary>
        bool isTransferdata = false;

        /// <summary>
        /// The worker running DoPrint0 or DoPrint1, started by timerStart_Tick.
        /// </summary>
        Thread _thPrint = null;

        const int INVALID_HANDLE_VALUE = -1;
        /// <summary>
        /// Size of _btBuf; the per-chunk column limit in both Transfer methods is derived from it.
        /// </summary>
        const int BufLength = 4096;//缓冲区长度
        /// <summary>
        /// 列数
        /// </summary>
        int _nCurrentColumnIndex = 0;
        /// <summary>
        /// _nColumnLeftCount is what the next Transfer may still send; it is reduced only for
        /// non-final chunks, so a page is done when _nCurrentColumnIndex reaches
        /// _nColumnTotalCount, not when this reaches zero.
        /// </summary>
        int _nColumnLeftCount = 0;
        /// <summary>
        /// Page width in columns, set by InitImageData from the page length and DPI.
        /// </summary>
        int _nColumnTotalCount = 0;
        /// <summary>
        /// Reused for every chunk; only its first iLength bytes are sent.
        /// </summary>
        byte[] _btBuf = new byte[BufLength];

        /// <summary>
        /// 已打印的页数
        /// </summary>
        int _nDevPrintedPageCount = 0;
        /// <summary>
        /// Pages in the current run, taken from PrintImages.Count when DoPrint starts, so after a
        /// resume it counts only the remaining pages.
        /// </summary>
        int _nPrintPageTotalCount = 0;

        /// <summary>
        /// Pages printed by earlier runs of this form; the display adds it to per-run counts, and
        /// the worker's finally block adds each run's count to it.
        /// </summary>
        int _nPrintedPageCount = 0;


        #endregion

        #region UI event method
        /// <summary>
        /// The delegates must exist before the worker posts anything, so the timer is only armed
        /// here; its tick then starts the worker.
        /// </summary>
        private void frmBlePrintCrt_Load(object sender, EventArgs e)
        {
            updateMessage = new UpdateMessage(UpdateMessageMethod);
            updateBtn = new UpdateBtn(UpdateBtnMethod);
            updatePrintedCount = new UpdatePrintedCount(UpdatePrtintedCountMethod);
            updatePrintedTotalCount = new UpdatePrintedTotalCount(UpdatePrintTotalCountMethod);
            timerStart.Enabled = true;
        }
        /// <summary>
        /// Both labels are replaced on every call: an empty state or error clears that label, and
        /// the retry button shows only while an error is displayed, so a plain status update also
        /// hides it.
        /// </summary>
        public void UpdateMessageMethod(string state, string error)
        {
            lblmsg.Text = string.IsNullOrEmpty(state) ? "" : (Langage.Equals("zh-CN") ? "状态" : "State") + "：" + state;
            lblerror.Text = string.IsNullOrEmpty(error) ? "" : (Langage.Equals("zh-CN") ? "错误" : "Error") + "：" + error;
            picReDo.Visible = !string.IsNullOrEmpty(error);
            Application.DoEvents();
        }
        /// <summary>
        /// Hold the last non-empty state and error passed to SetMsg; StopPrint0 and StopPrint1 post
        /// them again after a device error.
        /// </summary>
        public string state { set; get; }
        public string error { set; get; }
        public void UpdateBtnMethod(string msg)
        {
            btnAssStop.Text = msg;
        }
        /// <summary>
        /// Adds earlier runs to this run's count and shows the result only if it lies between 0 and
        /// the total in PrtContIn: with 3 pages from an earlier run and msg "2", the box shows 5
        /// when the total is at least 5. A non-numeric msg or total makes int.Parse throw.
        /// </summary>
        public void UpdatePrtintedCountMethod(string msg)
        {
            int value = int.Parse(msg) + _nPrintedPageCount;
            int max = int.Parse(PrtContIn.Text);
            if (value <= max && value >= 0)
            {
                PrtCntEdit.Text = value.ToString();
            }
            Application.DoEvents();
        }
        /// <summary>
        /// The total shown covers earlier runs too: 10 pages with 3 printed before an error give a
        /// resumed run of 7, shown as 7 + 3 = 10.
        /// </summary>
        public void UpdatePrintTotalCountMethod(string msg)
        {
            PrtContIn.Text = (int.Parse(msg) + _nPrintedPageCount).ToString();
            Application.DoEvents();
        }


        /// <summary>
        /// Closing sets the cancel flag so the worker loops exit, waits for the worker, then tells
        /// the printer to stop. Errors are ignored so the form always closes.
        /// </summary>
        void frmBlePrintCrt_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Set before Join so the worker's loops see it and return instead of starting
                // further pages.
                _bCancelled = true;
                if (_thPrint != null)
                {
                    // Blocks the UI thread until the worker returns, which can last until its
                    // current sleep, poll or chunk transfer ends; the worker's BeginInvoke calls
                    // meanwhile only queue messages and do not wait on the UI.
                    _thPrint.Join();
                }
                // The stop commands run only after Join, so they cannot interleave with the
                // worker's commands on the same link.
                if (CommType == 0)
                {
                    StopPrint0();
                }
                else
                {
                    StopPrint1();
                    Reposition1();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// The retry button is visible only while an error is shown; pressing it starts a new
        /// worker over the pages left in PrintImages.
        /// </summary>
        private void picReDo_Click(object sender, EventArgs e)
        {
            // No second worker is started while the current one still runs.
            if (_thPrint != null && _thPrint.IsAlive)
            {
                return;
            }
            _bCancelled = false;
            timerStart.Enabled = true;
        }

        /// <summary>
        /// A first press while the caption is PAUSE sets the cancel flag and shows CLOSE; the
        /// worker then stops the printer itself. A press on CLOSE closes the form, whose
        /// FormClosing waits for the worker. The designer caption matches neither text, so a press
        /// before the worker posts a caption does nothing.
        /// </summary>
        private void btnAssStop_Click(object sender, EventArgs e)
        {
            if (btnAssStop.Text == PAUSE)
            {
                _bCancelled = true;
                btnAssStop.Text = CLOSE;
            }
            else if (btnAssStop.Text == CLOSE)
            {
                _bCancelled = true;
                Close();
            }
        }
        private void timerStart_Tick(object sender, EventArgs e)
        {
            // Disabled first so the tick fires once per arming; picReDo_Click arms it again for a
            // resume.
            timerStart.Enabled = false;
            // Device I/O runs off the UI thread; everything it shows goes through BeginInvoke.
            // An exception is shown as an error, and finally still adds this run's pages to the
            // running total.
            _thPrint = new Thread(() =>
            {
                try
                {
                    if (CommType == 0)
                    {
                        DoPrint0();
                    }
                    else
                    {
                        DoPrint1();
                    }
                }
                catch (Exception ex)
                {
                    // The message goes to the error label, which also shows the retry button.
                    SetMsg("", ex.Message);
                }
                finally
                {
                    // Accumulated here, once, so a later resume shows totals that continue from
                    // this run.
                    _nPrintedPageCount += _nDevPrintedPageCount;
                    _nDevPrintedPageCount = 0;
                    GC.Collect();
                }
            });
            // A new Thread is a foreground thread by default, and FormClosing joins it.
            _thPrint.Start();

           
        }


        #endregion

        #region comm method

        /// <summary>
        /// Builds a 16-byte command frame. Bytes 8-9 hold a little-endian sum of bytes 10..15, and
        /// the value sits little-endian in bytes 12-13. For example, wValue 0x0201 gives bytes
        /// 10..15 = 00 01 01 02 00 00, sum 4, so frame[8]=4 and frame[9]=0.
        /// </summary>
        public bool SendCmd(short wIndex, ushort wValue)//传入代码，传入值
        {
            // Any command except CMD_BUF_FULL is refused while a transfer is streaming, with a
            // busy message and false, so no other command lands between data packets.
            if (isTransferdata && wIndex != CMD_BUF_FULL)//传输状态过添加用户操作导致usb忙
            {
                SetMsg(Langage.Equals("zh-CN") ? "设备忙，稍后再试" : "Printer is busy ,Try again later", "");
                return false;
            }
            // Array.Initialize has no effect on a byte[]; the loop below does the zeroing.
            _btAnswer.Initialize();//清空回答数据
            for (int i = 0; i < _btAnswer.Length; i++)
            {
                _btAnswer[i] = 0;
            }
            blnReceiveData = false;
            byte[] frame = new byte[16];
            // Bytes 0 to 6 are a fixed header and byte 7 the command code; the checksum goes in 8
            // and 9 once bytes 10 to 15 are filled.
            frame[0] = 0x7E;
            frame[1] = 0x5A;
            frame[2] = 0x0C;
            frame[3] = 0x00;

            frame[4] = 0x10;
            frame[5] = 0x01;
            frame[6] = 0xAA;
            // The command code is cut to one byte; all codes set in the constructor fit.
            frame[7] = (byte)wIndex;


            frame[10] = 0x00;
            frame[11] = 0x01;
            // Low byte first: for CMD_CHECK_DEVICE with MaterialCode 5 and CutType 2, wValue
            // 0x0502 puts 02 in byte 12 and 05 in byte 13. Bytes 14 and 15 stay 0 in this
            // overload.
            frame[12] = (byte)wValue;
            frame[13] = (byte)(wValue >> 8);

            // At most six bytes of 255, so the sum never exceeds 1530 and fits the two checksum
            // bytes.
            int iSum = 0;
            for (int i = 10; i < 16; i++)
            {
                iSum = iSum + (frame[i] & 0xff);
            }
            frame[8] = (byte)iSum;
            frame[9] = (byte)(iSum >> 8);
            // One write, a 10 ms pause and a single read make up each request, with no retry here.
            BluetoothCtrlFunc.GetInstance().Write(frame);
            Thread.Sleep(10);
            byte[] buff = new byte[128];
            int iRead = BluetoothCtrlFunc.GetInstance().Read(buff, 0, buff.Length);
            if (iRead > 0)
            {
                // The two command sets place the four status bytes differently in the reply: set 0
                // takes offsets 14 to 17, set 1 takes 14, 15, 18 and 19.
                if (CommType == 0)
                {
                    _btAnswer[0] = buff[14];
                    _btAnswer[1] = buff[15];
                    _btAnswer[2] = buff[16];
                    _btAnswer[3] = buff[17];
                    // Refresh runs for every command that gets a reply, not only for inquiries, so
                    // the flags describe the latest reply; when nothing is read they keep the
                    // previous reply's values.
                    _P76ptFlag.Refresh(_btAnswer);

                    // Progress is posted only on status inquiries that report printing, which is
                    // how the printed count reaches the dialog during the polling loops.
                    if (_P76ptFlag.FSTA_REG.PrtSta && wIndex == CMD_INQUIRY_STA)
                    {
                        try
                        {
                            this.BeginInvoke(updatePrintedCount, Convert.ToString(_nDevPrintedPageCount));
                        }
                        catch
                        {
                        }
                        Application.DoEvents();
                    }
                }
                else
                {
                    _btAnswer[0] = buff[14];
                    _btAnswer[1] = buff[15];
                    _btAnswer[2] = buff[18];
                    _btAnswer[3] = buff[19];
                    _TP76ptFlag.Refresh(_btAnswer);

                    if (_TP76ptFlag.FSTA_REG.Prting && wIndex == CMD_INQUIRY_STA)
                    {
                        try
                        {
                            this.BeginInvoke(updatePrintedCount, Convert.ToString(_nDevPrintedPageCount));
                        }
                        catch
                        {
                        }
                        Application.DoEvents();
                    }
                }
            }
            // True means some bytes came back, not that the printer accepted the command; callers
            // read the status flags for that.
            return iRead > 0;
        }
        /// <summary>
        /// Same frame as the one-value overload with the second value in bytes 14 and 15; the reply
        /// is read but not decoded, so _btAnswer and the flag objects keep their earlier content.
        /// The Transfer methods use it to announce a transfer: wIndex 0x5A with 512 and 9 packets
        /// gives bytes 10 to 15 of 00 01 00 02 09 00 and checksum 12.
        /// </summary>
        public bool SendCmd(short wIndex, ushort wValue1, ushort wValue2)//传入代码，传入值,相当于向IIC写入两数据
        {
            if (isTransferdata && wIndex != CMD_BUF_FULL)//传输状态过添加用户操作导致usb忙
            {
                SetMsg(Langage.Equals("zh-CN") ? "设备忙，稍后再试" : "Printer is busy ,Try again later", "");
                return false;
            }
            _btAnswer.Initialize();//清空回答数据
            blnReceiveData = false;

            byte[] frame = new byte[16];
            frame[0] = 0x7E;
            frame[1] = 0x5A;
            frame[2] = 0x0C;
            frame[3] = 0x00;

            frame[4] = 0x10;
            frame[5] = 0x01;
            frame[6] = 0xAA;
            frame[7] = (byte)wIndex;

            frame[10] = 0x00;
            frame[11] = 0x01;
            frame[12] = (byte)wValue1;
            frame[13] = (byte)(wValue1 >> 8);
            frame[14] = (byte)wValue2;
            frame[15] = (byte)(wValue2 >> 8);


            int iSum = 0;
            for (int i = 10; i < 16; i++)
            {
                iSum = iSum + (frame[i] & 0xff);
            }
            frame[8] = (byte)iSum;
            frame[9] = (byte)(iSum >> 8);
            byte[] buff = new byte[128];
            BluetoothCtrlFunc.GetInstance().Write(frame);
            Thread.Sleep(10);
            int iRead = BluetoothCtrlFunc.GetInstance().Read(buff, 0, buff.Length);
            return iRead > 0;
        }
        /// <summary>
        /// Wraps one 506-byte packet from a Transfer method into a 512-byte frame behind a fixed
        /// 6-byte header; data shorter than 506 bytes makes Array.Copy throw. As with SendCmd, true
        /// only means a reply was read.
        /// </summary>
        public bool SendData(byte[] data)
        {
            byte[] frame = new byte[512];
            for (int i = 0; i < 512; i++)
            {
                frame[i] = 0;
            }
            frame[0] = 0x7E;
            frame[1] = 0x5A;
            frame[2] = 0xFC;
            frame[3] = 0x01;
            frame[4] = 0x10;
            frame[5] = 0x02;
            Array.Copy(data, 0, frame, 6, 506);
            BluetoothCtrlFunc.GetInstance().Write(frame);
            Thread.Sleep(10);

            byte[] buff = new byte[128];
            int iRead = BluetoothCtrlFunc.GetInstance().Read(buff, 0, buff.Length);
            return iRead > 0;
        }
        #endregion

        #region TP76
        /// <summary>
        /// 启动打印流程
        /// </summary>
        bool DoPrint0()
        {
            // Steps run in order: device check with wait, DPI read, print start with wait, the
            // page loop, then polling until the printer stops. Each failure posts a message and
            // returns false, and the page loop leaves the unfinished page at the head of the lists
            // for a resume.
            try
            {
                // The button reads CLOSE during setup, so pressing it then closes the form rather
                // than only setting the cancel flag.
                this.BeginInvoke(updateBtn, CLOSE);
            }
            catch
            {

            }
            // An empty list posts an error, which also shows the retry button; a retry would find
            // the list still empty.
            if (PrintImages.Count == 0)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "无打印内容！" : "No printer data");
                return false;
            }
            // Clears an abort from the previous run so a resume can proceed; a cancel set before
            // this point is discarded.
            _bCancelled = false;

            // Counts only the pages still listed, so a resumed run starts from what is left.
            _nPrintPageTotalCount = PrintImages.Count;
            _nDevPrintedPageCount = 0;

            try
            {
                this.BeginInvoke(updatePrintedTotalCount, _nPrintPageTotalCount.ToString());
                this.BeginInvoke(updatePrintedCount, _nDevPrintedPageCount.ToString());
            }
            catch
            {

            }

            // Cleared so that a transfer ended by an exception in an earlier run cannot leave
            // SendCmd refusing the commands below.
            isTransferdata = false;

            // When IsTP rejects the serial, the whole job is skipped and the method returns true
            // with nothing sent.
            if (BluetoothCtrlFunc.GetInstance().IsTP(BluetoothCtrlFunc.GetInstance().DeviceSn))
            {
                #region 发送设备类型
                SetMsg(Langage.Equals("zh-CN") ? "正在检测设备..." : "Detecting the printer...", "");
                // MaterialCode in the high byte, CutType in the low byte: MaterialCode 5 with
                // CutType 2 gives 0x0502.
                ushort wValue = (ushort)(((ushort)this.PrintSetting.MaterialCode << 8) + (ushort)this.PrintSetting.CutType);
                if (!SendCmd(CMD_CHECK_DEVICE, wValue))
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "检测设备失败" : "Failed to detect printer");
                    return false;
                }
                // Waits for MSTA_REG.ComExeSta to clear before the reply state is judged.
                if (!WaitComOk0())
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "检测设备超时" : "Detect printer overtime");
                    return false;
                }
                if (DevCheckErrMsg0(false))
                    return false;
                #endregion
                // The return value is not checked; the DPI branch below reads _btAnswer as this
                // call left it.
                SendCmd(CMD_RD_LAB_DPI, 0x0000);
                #region 根据耗材类型获取DPI
                // DPI comes from a little-endian word of the reply in hundredths, e.g. bytes 9C 04
                // give 0x049C = 1180, so 11.8 columns per unit of page length; codes 0–3, 4–6 and
                // 7–9 read different words, 10 and above use fixed values.
                if (PrintSetting.MaterialCode <= 3)
                {
                    //标签卷
                    ushort dpi = (ushort)(_btAnswer[2] + (ushort)(_btAnswer[3] << 8));
                    this.PrintSetting.DPI = dpi / 100f;
                }
                else if (PrintSetting.MaterialCode <= 6)
                {
                    //pvc标签
                    ushort dpi = (ushort)(_btAnswer[0] + (ushort)(_btAnswer[1] << 8));
                    this.PrintSetting.DPI = dpi / 100f;
                }
                else if (PrintSetting.MaterialCode <= 9)
                {
                    ushort dpi = (ushort)(_btAnswer[4] + (ushort)(_btAnswer[5] << 8));
                    this.PrintSetting.DPI = dpi / 100f;
                }
                else if (PrintSetting.MaterialCode == 10)
                {
                    this.PrintSetting.DPI = 11.606f;
                }
                else
                {
                    this.PrintSetting.DPI = 11.8f;
                }

                // Any value outside 11 to 12.8, including 0 from a missing reply, falls back to
                // 11.8.
                if (PrintSetting.DPI < 11f || PrintSetting.DPI > 12.8f)
                {
                    PrintSetting.DPI = 11.8f;
                }
                #endregion
                #region 发送告诉打印机打印数据的行数
                // Deepness goes in the high byte with a zero low byte: Deepness 3 gives 0x0300.
                wValue = (ushort)(this.PrintSetting.Deepness << 8);
                SetMsg(Langage.Equals("zh-CN") ? "启动打印..." : "Start printing...", "");
                if (!SendCmd(CMD_STATR_PRINT, wValue))
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "启动打印失败" : "Failed to start printing");
                    return false;
                }
                if (!WaitComOk0())
                {
                    // A cancel during the wait reports the suspension instead of a timeout.
                    SetMsg("", _bCancelled ? Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended" : Langage.Equals("zh-CN") ? "启动打印命令超时" : "Start printing overtime");
                    return false;
                }
                #endregion

                try
                {
                    // From here the button reads PAUSE, so a press only sets the cancel flag and
                    // lets this loop stop the printer.
                    this.BeginInvoke(updateBtn, PAUSE);
                }
                catch
                { }
                // i stays 0: the head page is printed and removed only on success, so an error
                // leaves it first in the lists and a resume renders it again from its first
                // column.
                int i = 0;
                while (PrintImages.Count > 0)
                {
                    // PrintImage0 itself returns false on cancel, so the flag is tested here as
                    // well to tell a user abort from a printer error.
                    if (!PrintImage0(PrintImages[i], PageLengths[i]) || _bCancelled)
                    {
                        if (_bCancelled)//外部中断
                        {
                            // Sends the stop command only if the printer still reports printing.
                            StopPrint0();
                            SetMsg(Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended", "");
                            return false;
                        }
                        else//打印机的错误
                        {
                            try
                            {
                                // For a printer error the message was already posted by
                                // DevCheckErrMsg0 or PrintImage0, and that error keeps the retry
                                // button visible.
                                this.BeginInvoke(updateBtn, CLOSE);
                            }
                            catch
                            { }
                            return false;
                        }
                    }
                    PrintImages.RemoveAt(i);
                    PageLengths.RemoveAt(i);
                    Thread.Sleep(50);
                }
                try
                {
                    // All data is sent, so the button switches to CLOSE; a press now closes the
                    // form and its FormClosing stops the printer.
                    this.BeginInvoke(updateBtn, CLOSE);
                }
                catch
                {

                }
                //loop check status
                while (true)
                {
                    // Polls until the printer stops printing or the user cancels; there is no
                    // delay beyond SendCmd's own 10 ms and no poll limit, so this ends only on
                    // PrtSta clearing, a cancel, an error flag or a failed read.
                    if (!SendCmd(CMD_INQUIRY_STA, 0))
                    {
                        SetMsg("", Langage.Equals("zh-CN") ? "状态查询命令失败!" : "Failed to check!");
                        return false;
                    }
                    //检测设备错误信息
                    if (DevCheckErrMsg0(true))
                    {
                        return false;
                    }
                    //设置打印进度
                    SetMsg(Langage.Equals("zh-CN") ? "打印中..." : "Printing...", "");
                    //查询设备是否打印中
                    if (!_P76ptFlag.FSTA_REG.PrtSta || _bCancelled)
                        break;
                }

                // Pages are counted when their last chunk is sent, so this compares sent pages,
                // not pages the printer reported as finished.
                if (_nDevPrintedPageCount >= _nPrintPageTotalCount)
                {
                    SetMsg(Langage.Equals("zh-CN") ? "打印已完成" : "Printing completed", "");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Reached only when IsTP rejects the serial.
            return true;
        }
        /// <summary>
        /// 打印一张图片
        /// </summary>
        bool PrintImage0(Bitmap printImg, float pageLength)
        {
            // Renders the page, then polls every 20 ms and sends the next chunk whenever the
            // buffer has room. It returns once the last column is sent, without waiting for the
            // printer to finish the page, so the next page's data can follow while this one
            // prints.
            InitImageData0(printImg, pageLength);
            while (true)
            {
                Thread.Sleep(20);
                if (_bCancelled)
                {
                    return false;
                }
                // Each poll refreshes _P76ptFlag, which the error check and the buffer test below
                // read.
                if (!SendCmd(CMD_INQUIRY_STA, 0))
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "状态查询命令失败!" : "Failed to check!");
                    return false;
                }
                if (DevCheckErrMsg0(true))
                {
                    return false;
                }

                if (_P76ptFlag.FSTA_REG.PrtSta)//设备打印中
                {
                    SetMsg(Langage.Equals("zh-CN") ? "打印中..." : "Printing...", "");
                }
                if (_nCurrentColumnIndex != _nColumnTotalCount)
                {
                    // A full buffer skips the transfer; the loop polls again after the next 20 ms.
                    if (!_P76ptFlag.MSTA_REG.BufFull)
                    {
                        if (_bCancelled) return false;
                        int iRet = Transfer0();//发送数据
                        // Transfer0 returns 1 on success and 2 on failure; only some of its
                        // failure paths post a message.
                        if (iRet != 1)
                        {
                            return false;
                        }
                    }
                }
                else//已经是列总数
                {
                    // Counted here, as the last chunk has just been sent, rather than when the
                    // printer finishes the page.
                    _nDevPrintedPageCount++;
                    return true;
                }
            }
        }
        /// <summary>
        /// 初始化图象数据
        /// </summary>
        void InitImageData0(Bitmap bmpPrint, float pageLength)
        {
            GC.Collect();
            SetMsg(Langage.Equals("zh-CN") ? "正在收集图像数据... ..." : "Collecting data... ...", "");
            // Page length times DPI rounded to nearest: 30 × 11.8 = 354, plus 0.5 truncates to
            // 354. A page length that gives 0 columns makes the Bitmap constructor below throw.
            _nColumnTotalCount = (int)(pageLength * PrintSetting.DPI + 0.5f);
            _nColumnLeftCount = _nColumnTotalCount;
            _nCurrentColumnIndex = 0;

            // The canvas is one column per pixel across and MaxDotValue rows tall.
            Bitmap printBmp = new Bitmap(_nColumnTotalCount, PrintSetting.MaxDotValue, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(printBmp);
            g.Clear(Color.White);
            // Centred horizontally, then shifted by OffsetH: canvas 354 wide, image 300, offset 0
            // gives 27 + 0.5 = 27.5, truncated to 27. Nothing clamps x, so a wide image or large
            // offset puts part of it off the canvas, where drawing is clipped.
            int x = (int)((printBmp.Width - bmpPrint.Width) / 2f + 0.5f + PrintSetting.OffsetH);//x坐标
            int y = printBmp.Height - bmpPrint.Height;
            // For MaterialCode 10 the vertical shift depends on the truncated MaterialHeightmm
            // band: up to 4 gives 44, 5 to 9 gives 16, 10 and 11 give 6, anything larger 0.
            if (PrintSetting.MaterialCode == 10)
            {
                int height = PrintSetting.MaxDotValue - (int)(PrintSetting.MaterialHeightmm * PrintSetting.DPI + 0.5f);
                if ((int)PrintSetting.MaterialHeightmm <= 4)
                {
                    height = 101 - 57;
                }
                else if ((int)PrintSetting.MaterialHeightmm > 4 && (int)PrintSetting.MaterialHeightmm <= 9)
                {
                    height = 77 - 61;
                }
                else if ((int)PrintSetting.MaterialHeightmm > 9 && (int)PrintSetting.MaterialHeightmm < 12)
                {
                    height = 68 - 62;
                }
                else
                {
                    height = 62 - 62;
                }
                // Centre by integer division, then add OffsetV and the band shift; a 4.5 mm height
                // truncates to 4 and gets 44.
                y = (printBmp.Height - bmpPrint.Height) / 2 + PrintSetting.OffsetV + height;
            }
            else
            {
                // Codes 7 to 9 are moved 12 rows up from centre; the centre uses integer division
                // before the 0.5 is added, so 140 spare rows give 70 and 141 give 70 too.
                y = (int)((printBmp.Height - bmpPrint.Height) / 2 + (PrintSetting.MaterialCode == 7 || PrintSetting.MaterialCode == 8 || PrintSetting.MaterialCode == 9 ? -12 : 0) + 0.5f + PrintSetting.OffsetV);//y位置，考虑方向
            }
            // Draws at 1:1 pixel size from the source's top-left corner; anything outside the
            // canvas is clipped.
            g.DrawImage(bmpPrint, new RectangleF(x, y, bmpPrint.Width, bmpPrint.Height), new RectangleF(0, 0, bmpPrint.Width, bmpPrint.Height), GraphicsUnit.Pixel);
            g.Dispose();
            // The canvas is disposed right after SetImg, so whatever GetBytes reads later has to
            // come from what SetImg kept.
            _imgCnvt.SetImg(printBmp);
            printBmp.Dispose();
            GC.Collect(0);
        }
        /// <summary>
        /// 传输数据。
        /// </summary>
        int Transfer0()
        {
            // lock(this) locks the form object, so two Transfer calls cannot overlap. The chunk in
            // _btBuf is laid out as: bytes 0–1 checksum, 2–3 page register bits, 4–5 column count,
            // 6 bytes per column, 8–13 fixed values, image data from 14.
            lock (this)
            {
                SetMsg(Langage.Equals("zh-CN") ? "正在传输数据..." : "Data transfering ...", "");
                Application.DoEvents();
                // Header size; the image bytes are added to it below.
                int iLength = 14;
                int iEveTrans = 500;//BL86460BT 每次发送512个字节在pc上无问题
                // MaxDotValue / 8: 96 gives 12.
                int iBytesPerCol = PrintSetting.MaxDotValue / 8;
                // Array.Initialize has no effect on a byte[]; bytes past this chunk's length keep
                // earlier data but are never sent.
                _btBuf.Initialize();//清空发送数据
                                    //[0x00][0x01]
                PAGE_REG_BITS pageRegBits = new PAGE_REG_BITS();
                // PageSt marks the first chunk of a page, PageEnd the last, and PrtEnd the last
                // chunk of the last listed page; all three combine when a page fits in one chunk.
                if (_nCurrentColumnIndex == 0)
                {
                    pageRegBits.PageSt = 1;
                }
                pageRegBits.Nodu = PrintSetting.Deepness;
                // Material group: codes 0–3 give 0, 4–6 give 6, 7–9 give 7, 10 and above give 8.
                pageRegBits.Mat = PrintSetting.MaterialCode <= 3 ? 0 : (PrintSetting.MaterialCode <= 6 ? 6 : (PrintSetting.MaterialCode <= 9 ? 7 : 8));
                pageRegBits.Cut = PrintSetting.CutType;
                // Columns per chunk: (4096 − 22) / (MaxDotValue / 8); with 96 dots that is 4074 /
                // 12 = 339 columns, 4068 image bytes plus the 14-byte header. A MaxDotValue below
                // 8 divides by zero.
                int imaxCount = (BufLength - 22) / (PrintSetting.MaxDotValue / 8);
                // Strictly greater: exactly 339 columns left go out as the final chunk with
                // PageEnd set.
                if (_nColumnLeftCount > imaxCount)
                {
                    _nColumnLeftCount -= imaxCount;
                    _btBuf[4] = (byte)imaxCount;
                    _btBuf[5] = (byte)(imaxCount >> 8);
                    byte[] imgData = _imgCnvt.GetBytes(240, _nCurrentColumnIndex, imaxCount);
                    Array.Copy(imgData, 0, _btBuf, 14, imgData.Length);//图像数据长度
                    iLength += imgData.Length;
                    _nCurrentColumnIndex += imaxCount;
                }
                else
                {
                    pageRegBits.PageEnd = 1;
                    // The current page leaves PrintImages only after it succeeds, so a count of 1
                    // means this is the last page of the run.
                    if (PrintImages.Count <= 1)
                        pageRegBits.PrtEnd = 1;
                    // Column count little-endian in bytes 4 and 5; _nColumnLeftCount is not
                    // reduced here, and _nCurrentColumnIndex reaching the total ends the page.
                    _btBuf[4] = (byte)_nColumnLeftCount;
                    _btBuf[5] = (byte)(_nColumnLeftCount >> 8);
                    byte[] imgData = _imgCnvt.GetBytes(240, _nCurrentColumnIndex, _nColumnLeftCount);
                    Array.Copy(imgData, 0, _btBuf, 14, imgData.Length);//图像数据长度
                    iLength += imgData.Length;
                    _nCurrentColumnIndex += _nColumnLeftCount;
                }

                // Must be written before the checksum below, which covers bytes 2 and 3.
                Array.Copy(pageRegBits.ToBtyeArray(0), 0, _btBuf, 2, 2);//[0x02][0x03]
                _btBuf[6] = (byte)iBytesPerCol;
                _btBuf[8] = 1;//[0x06][0x07][0x08][0x09][0x0A][0x0B][0x0C][0x0D]
                _btBuf[9] = 0;
                _btBuf[10] = 1;
                _btBuf[11] = 0;
                _btBuf[12] = 0;
                _btBuf[13] = 0;

                // Columns × bytes per column + 14, computed in ushort from the header bytes: 339 ×
                // 12 + 14 = 4082.
                ushort len = _btBuf[5];
                len <<= 8;
                len += _btBuf[4];
                len *= _btBuf[6];
                len += 14;
                //<<以上为打印数据>>
                //---------------------------------------
                //<<计算校验码>>
                ushort check = 0;
                // Checksum: bytes 2 to 13 plus the last byte of each complete 256-byte block
                // within len; for len 4082 that adds bytes 255, 511, …, 3839 (15 blocks). The
                // ushort sum wraps past 65535.
                for (int i = 2; i < 14; i++)
                {
                    check += _btBuf[i];
                }
                ushort blockCount = (ushort)(len / 256);
                if (blockCount > 0)
                {
                    for (int i = 0; i < blockCount; i++)
                    {
                        check += _btBuf[(i + 1) * 256 - 1];
                    }
                }
                // Stored low byte first in bytes 0 and 1, which the sum did not include.
                _btBuf[0] = (byte)check;
                _btBuf[1] = (byte)(check >> 8);
                //<<以下为传输数据>>
                byte iHidCmd = 0x5A;
                // Only the filled part of _btBuf is sent: 4082 bytes become 9 packets, eight of
                // 500 and one of 82.
                ushort dwTotalLen = (ushort)iLength;//注意该长度为数据的总长度
                byte[] btBuf = new byte[dwTotalLen];
                Array.Copy(_btBuf, 0, btBuf, 0, dwTotalLen);
                // The packet count is announced with the two-value SendCmd while isTransferdata is
                // still false; setting the flag first would make SendCmd refuse the announcement.
                int iTotalSend = (dwTotalLen + iEveTrans - 1) / iEveTrans;

                //发送前告诉桥接ic要发送的数据长度，发一个cmd
                if (!SendCmd(iHidCmd, 512, (ushort)iTotalSend))
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "传输数据错误" : "Data transfering error");
                    return 2;
                }

                // 506 bytes: a 6-byte packet header and up to 500 data bytes.
                byte[] packet = new byte[506];
                //----------------------------------------
                isTransferdata = true;
                for (int i = 0; i < iTotalSend; i++)
                {
                    packet.Initialize();//清空发送数据
                    packet[0] = 0xAA;//帧头
                    // Packet commands alternate, DATA_WRITE1 for even indexes and DATA_WRITE2 for
                    // odd ones.
                    packet[1] = (i % 2) == 1 ? (byte)(BTQ_SPP_HID_COMMAND.DATA_WRITE2) : (byte)(BTQ_SPP_HID_COMMAND.DATA_WRITE1);//发送数据包命令
                    packet[2] = 0x00;//校验
                    packet[3] = 0x00;
                    // Index and total are single bytes; a 4096-byte buffer needs at most nine
                    // packets.
                    packet[4] = (byte)i;//当前包
                    packet[5] = (byte)iTotalSend;//总包数
                    // Strict comparison: a chunk ending on a 500-byte boundary sends its last full
                    // packet through the other branch with iLastSendNum 500.
                    if ((i + 1) * iEveTrans < dwTotalLen)//BL86460BT 一次发送512个字节在pc上无法打印出
                    {
                        for (int j = 0; j < iEveTrans; j++)
                        {
                            packet[6 + j] = (btBuf[iEveTrans * i + j]);
                        }
                    }
                    else
                    {
                        int iLastSendNum = dwTotalLen - (i) * iEveTrans;
                        for (int j = 0; j < iLastSendNum; j++)
                        {
                            packet[6 + j] = (btBuf[iEveTrans * i + j]);
                        }
                    }
                    //计算校验和
                    int iSum = 0;
                    // Sums bytes 4 to 505, so index, total and all 500 data slots count, and keeps
                    // only the low 16 bits in bytes 2 and 3.
                    for (int j = 4; j < iEveTrans + 6; j++)
                    {
                        iSum = iSum + (packet[j] & 0xff);
                    }
                    packet[2] = (byte)iSum;
                    packet[3] = (byte)(iSum >> 8);

                    if (!SendData(packet))
                    {
                        // Clears the busy flag on failure so later status and stop commands are
                        // not refused.
                        isTransferdata = false;
                        return 2;
                    }
                    Thread.Sleep(30);
                }

                // Sent while isTransferdata is still true; SendCmd exempts this code from the busy
                // check.
                if (!SendCmd(CMD_BUF_FULL, 0))//数据发送完毕
                {
                    isTransferdata = false;
                    SetMsg("", Langage.Equals("zh-CN") ? "传输数据错误" : "Data transfering error");
                    return 2;
                }
                isTransferdata = false;
                Thread.Sleep(10);
                return 1;
            }
        }

        /// <summary>
        /// 等待打印机反馈完成
        /// </summary>
        /// <returns></returns>
        bool WaitComOk0()
        {
            // Polls every 500 ms, at most 20 times (about ten seconds plus command time); true
            // once MSTA_REG.ComExeSta is clear, false on a failed read, a cancel or when the polls
            // run out. A cancel is only noticed while the flag is still set.
            int iCount = 20;
            while (iCount > 0)
            {
                Thread.Sleep(500);
                if (!SendCmd(CMD_INQUIRY_STA, 0))
                    return false;
                if (!_P76ptFlag.MSTA_REG.ComExeSta)
                    return true;
                else
                {
                    if (_bCancelled)
                    {
                        return false;
                    }
                }
                Application.DoEvents();
                iCount--;
            }
            return false;
        }
        bool StopPrint0()
        {
            // Sends the stop only if the printer reports printing; an idle printer gives false
            // with no message.
            if (!SendCmd(CMD_INQUIRY_STA, 0))
            {
                return false;
            }
            if (_P76ptFlag.FSTA_REG.PrtSta)
            {
                if (!SendCmd(CMD_STOP_PRINT, 0))
                {
                    return false;
                }
                // Up to 50 polls 120 ms apart, about six seconds; a device error or the end of
                // printing gives true, running out gives false.
                int i = 0;
                while (i < 50)
                {
                    Application.DoEvents();
                    Thread.Sleep(120);
                    if (!SendCmd(CMD_INQUIRY_STA, 0))
                    {
                        return false;
                    }
                    if (DevCheckErrMsg0(true))
                    {
                        // Reposts the stored state with the error DevCheckErrMsg0 just recorded,
                        // since the properties keep the last non-empty values.
                        SetMsg(state, error);
                        return true;
                    }
                    if (!_P76ptFlag.FSTA_REG.PrtSta)
                    {
                        SetMsg(Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended!", "");
                        return true;
                    }
                    i++;
                }
            }
            return false;
        }

        //检查打印机属性状态,以询问返回值
        bool DevCheckErrMsg0(bool blnRuning)
        {
            #region 在询问过程中出错
            // Flags are tested in a fixed order and only the first one set is reported; true tells
            // the caller to stop.
            if (_P76ptFlag.FSTA_REG.CoverOpen)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "上盖没盖好" : "Cover is open");
                return true;
            }
            if (_P76ptFlag.FSTA_REG.RibEnd)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "光电检测不到色带" : "Cannot find ribbon");
                return true;
            }
            if (_P76ptFlag.FSTA_REG.LabEnd)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "贴纸用完" : "End of label");
                return true;
            }
            if (_P76ptFlag.FSTA_REG.LabRwErr)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "贴纸读取错误" : "Read label error");
                return true;
            }
            if (_P76ptFlag.FSTA_REG.qCutErr)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "切刀出错" : "Cutter error");
                return true;
            }
            if (_P76ptFlag.FSTA_REG.MatOut)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "出口检测不到材料" : "No media");
                return true;
            }
            if (_P76ptFlag.MSTA_REG.RibRdErr)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "色带出错" : "Ribbon error");
                return true;
            }
            if (_P76ptFlag.MSTA_REG.MatIn)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "入口检测不到材料" : "No media");
                return true;
            }
            if (_P76ptFlag.MSTA_REG.LabRdErr)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "贴纸读取错误" : "Read label error");
                return true;
            }
            if (_P76ptFlag.MSTA_REG.RibBreak)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "色带断带" : "Ribbon error");
                return true;
            }
            if (_P76ptFlag.MSTA_REG.RibOver)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "色带用完" : "End of ribbon");
                return true;
            }
            if (_P76ptFlag.MSTA_REG.LabOver)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "贴纸用完" : "End of label");
                return true;
            }
            // Tested last, so any media or ribbon error takes precedence in the message.
            if (_P76ptFlag.FSTA_REG.NeedAuthen)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "请联网认证" : "Please connect for authentication");
                return true;
            }
            #endregion
            return false;
        }
        #endregion

        #region TP86
        /// <summary>
        /// 启动打印流程
        /// </summary>
        bool DoPrint1()
        {
            // Unlike DoPrint0, any failure in the page loop also stops and repositions the printer
            // before returning, and there is no final polling loop, because PrintImage1 waits for
            // the last page itself.
            try
            {
                this.BeginInvoke(updateBtn, CLOSE);
            }
            catch
            {

            }
            //发送前检查在进入打印后
            if (PrintImages.Count == 0)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "无打印内容！" : "No printer data");
                return false;
            }
            _bCancelled = false;

            _nPrintPageTotalCount = PrintImages.Count;
            _nDevPrintedPageCount = 0;

            try
            {
                this.BeginInvoke(updatePrintedTotalCount, _nPrintPageTotalCount.ToString());
                this.BeginInvoke(updatePrintedCount, _nDevPrintedPageCount.ToString());
            }
            catch
            {

            }

            // Reset for the same reason as in DoPrint0.
            isTransferdata = false;
            // An unrecognised serial skips the job and returns true.
            if (BluetoothCtrlFunc.GetInstance().IsTP(BluetoothCtrlFunc.GetInstance().DeviceSn))
            {
                #region 发送设备类型
                SetMsg(Langage.Equals("zh-CN") ? "正在检测设备..." : "Detecting the printer...", "");
                // Same layout as in DoPrint0: MaterialCode high byte, CutType low byte.
                ushort wValue = (ushort)(((ushort)this.PrintSetting.MaterialCode << 8) + (ushort)this.PrintSetting.CutType);
                if (!SendCmd(CMD_CHECK_DEVICE, wValue))
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "自动装入耗材失败" : "Loading consumables failure");
                    return false;
                }
                // Read from the CHECK_DEVICE reply before WaitComOk1's polls replace _btAnswer;
                // single bytes in tenths, e.g. 118 gives 11.8.
                if (PrintSetting.MaterialCode <= 3)
                {
                    this.PrintSetting.DPI = (_btAnswer[6] / 10f);
                }
                else if (PrintSetting.MaterialCode <= 6)
                {
                    this.PrintSetting.DPI = (_btAnswer[4] / 10f);
                }
                else if (PrintSetting.MaterialCode <= 9)
                {
                    this.PrintSetting.DPI = (_btAnswer[7] / 10f);
                }
                else if (PrintSetting.MaterialCode == 10)
                {
                    this.PrintSetting.DPI = 11.606f;
                }
                else
                {
                    this.PrintSetting.DPI = 11.8f;
                }

                if (PrintSetting.DPI < 11f || PrintSetting.DPI > 12.8f)
                {
                    PrintSetting.DPI = 11.8f;
                }
                // Fixed at 96 dots, giving 12 bytes per column and 339 columns per chunk in
                // Transfer1.
                this.PrintSetting.MaxDotValue = 96;


                // The flags tested below come from WaitComOk1's last inquiry.
                if (!WaitComOk1())
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "自动装入耗材命令超时" : "Loading consumables overtime");

                    return false;
                }
                if (_TP76ptFlag.FSTA_REG.CoverOpen)
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "上盖异常打开" : "Cover is open");
                    return false;
                }
                if (_TP76ptFlag.FSTA_REG.MatIn)
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "测不到打印材料" : "No media");
                    return false;
                }
                if (_TP76ptFlag.FSTA_REG.RibEnd)
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "光电检测不到色带" : "Cannot find ribbon");
                    return false;
                }
                if (_TP76ptFlag.FSTA_REG.Prting) //此标志必须在后面检测，因为无耗材时上面还会检测到设备没有打印
                {
                    // Ends the run with both labels cleared, which also hides the retry button.
                    SetMsg("", "");
                    return false;
                }
                if (_TP76ptFlag.MSTA_REG.RibRdErr)
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "色带出错" : "Ribbon error");
                    return false;
                }
                if (_TP76ptFlag.MSTA_REG.RibEnd)
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "色带用完" : "End of ribbon");
                    return false;
                }
                if (_TP76ptFlag.MSTA_REG.LabEnd)
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "贴纸用完" : "End of label");
                    return false;
                }
                if (_TP76ptFlag.MSTA_REG.LabRdErr)
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "贴纸出错" : "Lable error");
                    return false;
                }
                // The same value, Deepness in the high byte, goes with both the ribbon check and
                // the print start.
                wValue = (ushort)(PrintSetting.Deepness << 8);
                if (!SendCmd(CMD_CHECK_RIB, wValue))
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "检测色带失败" : "Failed to detect ribbon");
                    return false;
                }

                if (!WaitComOk1())
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "检测色带命令超时" : "Detect ribbon failure");
                    return false;
                }
                #endregion


                SetMsg(Langage.Equals("zh-CN") ? "启动打印..." : "Start printing...", "");
                if (!SendCmd(CMD_STATR_PRINT, wValue))
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "启动打印失败" : "Failed to start printing");
                    return false;
                }
                if (!WaitComOk1())
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "启动打印命令超时" : "Start printing overtime");
                    return false;
                }

                try
                {
                    this.BeginInvoke(updateBtn, PAUSE);
                }
                catch
                {

                }
                #region print

                // Same head-of-list pattern as DoPrint0; exceptions from PrintImage1 are caught
                // here so the stop and reposition below still run.
                int i = 0;
                while (PrintImages.Count > 0)
                {
                    bool printRet = false;
                    try
                    {
                        printRet = PrintImage1(PrintImages[i], PageLengths[i]);
                    }
                    catch (Exception ex
                    )
                    {
                        SetMsg("", ex.Message);
                    }
                    if (!printRet)
                    {
                        // Only a cancel gets a message here.
                        if (_bCancelled)
                        {
                            SetMsg(Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended", "");
                        }
                        try
                        {
                            this.BeginInvoke(updateBtn, CLOSE);
                        }
                        catch
                        {

                        }
                        // Both run after a cancel and after an error, and their results are
                        // ignored; StopPrint1 sends no stop if the printer is not printing.
                        StopPrint1();
                        Reposition1();
                        return false;
                    }
                    PrintImages.RemoveAt(i);
                    PageLengths.RemoveAt(i);
                    Thread.Sleep(50);
                }

                try
                {
                    this.BeginInvoke(updateBtn, CLOSE);
                }
                catch
                {
                }
                #endregion
                // Equality is enough because PrintImage1 never counts past the total.
                if (_nDevPrintedPageCount == _nPrintPageTotalCount)//打印完成
                {
                    SetMsg(Langage.Equals("zh-CN") ? "打印已完成" : "Printing completed", "");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 打印一张图片
        /// </summary>
        bool PrintImage1(Bitmap printImg, float pageLength)
        {
            // Renders the page, then polls every 500 ms and sends a chunk whenever the buffer has
            // room. A page that is not the last returns as soon as its last column is sent; the
            // last page keeps polling until the printer is idle with empty buffers, then finishes
            // and repositions.
            InitImageData1(printImg, pageLength);
            SetMsg(Langage.Equals("zh-CN") ? "打印中..." : "Printing...", "");


            while (true)
            {
                if (_bCancelled)
                {
                    return false;
                }
                Thread.Sleep(500);
                if (!SendCmd(CMD_INQUIRY_STA, 0))
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "状态查询命令失败!" : "Failed to check!");
                    return false;
                }
                // Device errors end the page with false after DevCheckErrMsg1 has posted the
                // message.
                if (DevCheckErrMsg1(true))
                {
                    return false;
                }
                if (_nCurrentColumnIndex != _nColumnTotalCount)
                {
                    if (!_TP76ptFlag.MSTA_REG.BufFull)
                    {
                        if (_bCancelled) return false;
                        int iRet = Transfer1();//发送数据
                        if (iRet != 1)
                            return false;
                        if (_TP76ptFlag.FSTA_REG.Prting)
                        {
                            SetMsg(Langage.Equals("zh-CN") ? "打印中..." : "Printing...", "");
                        }
                    }
                }
                else
                {
                    // Counted on the first poll after the last column only; the last page may poll
                    // here again while the printer finishes.
                    if (_nDevPrintedPageCount < _nPrintPageTotalCount)
                        _nDevPrintedPageCount++;//已完成一页打印
                    // Posts this run's count; the UI adds earlier runs.
                    try
                    {
                        this.BeginInvoke(updatePrintedCount, Convert.ToString(_nDevPrintedPageCount));

                    }
                    catch
                    {

                    }

                    // Pages before the last return at once; the printer works through what is
                    // buffered while the next page is rendered.
                    if (_nDevPrintedPageCount < _nPrintPageTotalCount)
                    {
                        return true;
                    }

                    // Only the last page waits here for Ok with neither BufFull, B1Full nor B2Full
                    // set; until then the loop keeps polling, ending only on cancel, device error
                    // or failed read.
                    if (_TP76ptFlag.FSTA_REG.Ok && !_TP76ptFlag.MSTA_REG.BufFull && !_TP76ptFlag.MSTA_REG.B1Full && !_TP76ptFlag.MSTA_REG.B2Full)
                    {
                        // Returns true whether or not finishing and repositioning succeed; the
                        // completion message is posted only if both do.
                        if (FinishedPrint1())
                        {
                            if (Reposition1())
                            {
                                SetMsg(Langage.Equals("zh-CN") ? "打印完成" : "Print completed", "");
                                return true;
                            }
                            return true;
                        }
                        return true;
                    }
                }
            }
        }
        /// <summary>
        /// 传输数据。
        /// </summary>
        int Transfer1()
        {
            // Same chunking and packet scheme as Transfer0, but with a 22-byte header: bytes 0–7
            // fixed words, 8–9 the column count, 10–21 a mask chosen from CutType, MaterialCode
            // and MaterialHeightmm, image data from 22. This header has no checksum word.
            lock (this)
            {
                Application.DoEvents();
                int iEveTrans = 500;//BL86460BT 每次发送512个字节在pc上无问题
                int iLength = 22;
                _btBuf.Initialize();//清空发送数据
                // With MaxDotValue 96 from DoPrint1: 4074 / 12 = 339 columns, 22 + 4068 = 4090
                // bytes, within BufLength.
                int imaxCount = (BufLength - 22) / (PrintSetting.MaxDotValue / 8);
                ushort imgColCount = 0;

                if (_nColumnLeftCount > imaxCount)
                {
                    _nColumnLeftCount -= imaxCount;
                    imgColCount = (ushort)imaxCount;
                    byte[] imgData = _imgCnvt.GetBytes(240, _nCurrentColumnIndex, imgColCount);
                    // A null result sends only the header, yet the column index still advances.
                    if (imgData != null)
                    {
                        Array.Copy(imgData, 0, _btBuf, 22, imgData.Length);
                        iLength += imgData.Length;
                    }
                    _nCurrentColumnIndex += imgColCount;
                }
                else
                {
                    imgColCount = (ushort)_nColumnLeftCount;
                    byte[] imgData = _imgCnvt.GetBytes(240, _nCurrentColumnIndex, imgColCount);
                    if (imgData != null)
                    {
                        Array.Copy(imgData, 0, _btBuf, 22, imgData.Length);
                        iLength += imgData.Length;
                    }
                    _nCurrentColumnIndex += imgColCount;
                }

                // BitConverter uses machine byte order, which is little-endian on x86 and x64.
                byte[] colArray = BitConverter.GetBytes(imgColCount);
                _btBuf[8] = colArray[0];
                _btBuf[9] = colArray[1];
                _btBuf[0] = 0x01;
                _btBuf[1] = 0x00;
                _btBuf[2] = 0x00;
                _btBuf[3] = 0x00;
                _btBuf[4] = 0x01;
                _btBuf[5] = 0x00;
                _btBuf[6] = 0x01;
                _btBuf[7] = 0x00;
                // Without positioning holes the mask depends on material; with them bytes 10 to 21
                // are all zero.
                if (PrintSetting.CutType == 2)//标签无定位孔
                {
                    if (PrintSetting.MaterialCode <= 3)//标签卷
                    {
                        // Only truncated heights 12, 9 and 6 have a case.
                        switch ((int)PrintSetting.MaterialHeightmm)
                        {
                            case 12:
                                for (int i = 0; i < 12; i++)
                                {
                                    _btBuf[10 + i] = 0xFF;
                                }
                                break;
                            case 9:
                                _btBuf[10] = 0x00;
                                _btBuf[11] = 0x00;
                                _btBuf[12] = 0xFC;
                                _btBuf[13] = 0xFF;
                                _btBuf[14] = 0xFF;
                                _btBuf[15] = 0xFF;
                                _btBuf[16] = 0xFF;
                                _btBuf[17] = 0xFF;
                                _btBuf[18] = 0xFF;
                                _btBuf[19] = 0x3F;
                                _btBuf[20] = 0x00;
                                _btBuf[21] = 0x00;
                                break;
                            case 6:
                                _btBuf[10] = 0x00;
                                _btBuf[11] = 0x00;
                                _btBuf[12] = 0x00;
                                _btBuf[13] = 0xFF;
                                _btBuf[14] = 0xFF;
                                _btBuf[15] = 0xFF;
                                _btBuf[16] = 0xFF;
                                _btBuf[17] = 0xFF;
                                _btBuf[18] = 0xFF;
                                _btBuf[19] = 0x00;
                                _btBuf[20] = 0x00;
                                _btBuf[21] = 0x00;
                                break;
                        }
                    }
                    else if (PrintSetting.MaterialCode <= 6)//pvc标签
                    {
                        // Bands by truncated height: 9 and above, 7 to 8, 5 to 6, below 5; the
                        // last two write the same bytes.
                        if ((int)PrintSetting.MaterialHeightmm >= 9)
                        {
                            _btBuf[10] = 0x00;
                            _btBuf[11] = 0xC0;
                            _btBuf[12] = 0xFF;
                            _btBuf[13] = 0xFF;
                            _btBuf[14] = 0xFF;
                            _btBuf[15] = 0xFF;
                            _btBuf[16] = 0xFF;
                            _btBuf[17] = 0xFF;
                            _btBuf[18] = 0xFF;
                            _btBuf[19] = 0xFF;
                            _btBuf[20] = 0xFF;
                            _btBuf[21] = 0xFF;
                        }
                        else if ((int)PrintSetting.MaterialHeightmm >= 7)
                        {
                            _btBuf[10] = 0x00;
                            _btBuf[11] = 0x00;
                            _btBuf[12] = 0x00;
                            _btBuf[13] = 0x00;
                            _btBuf[14] = 0xE0;
                            _btBuf[15] = 0xFF;
                            _btBuf[16] = 0xFF;
                            _btBuf[17] = 0xFF;
                            _btBuf[18] = 0xFF;
                            _btBuf[19] = 0xFF;
                            _btBuf[20] = 0xFF;
                            _btBuf[21] = 0xFF;
                        }
                        else if ((int)PrintSetting.MaterialHeightmm >= 5)
                        {
                            _btBuf[10] = 0x00;
                            _btBuf[11] = 0x00;
                            _btBuf[12] = 0x00;
                            _btBuf[13] = 0x00;
                            _btBuf[14] = 0x00;
                            _btBuf[15] = 0x00;
                            _btBuf[16] = 0x00;
                            _btBuf[17] = 0xE0;
                            _btBuf[18] = 0xFF;
                            _btBuf[19] = 0xFF;
                            _btBuf[20] = 0xFF;
                            _btBuf[21] = 0xFF;
                        }
                        else
                        {
                            _btBuf[10] = 0x00;
                            _btBuf[11] = 0x00;
                            _btBuf[12] = 0x00;
                            _btBuf[13] = 0x00;
                            _btBuf[14] = 0x00;
                            _btBuf[15] = 0x00;
                            _btBuf[16] = 0x00;
                            _btBuf[17] = 0xE0;
                            _btBuf[18] = 0xFF;
                            _btBuf[19] = 0xFF;
                            _btBuf[20] = 0xFF;
                            _btBuf[21] = 0xFF;
                        }
                    }
                    else
                    {
                        // Codes 7 and above set every mask byte.
                        for (int i = 0; i < 12; i++)
                        {
                            _btBuf[10 + i] = 0xFF;
                        }
                    }
                }
                else//有定位孔
                {
                    for (int i = 10; i < 22; i++)
                    {
                        _btBuf[i] = 0x00;
                    }
                }

                //<<以下为传输数据>>
                //发送前告诉桥接ic要发送的数据长度，发一个cmd
                byte iHidCmd = 0x5A;
                // Packet count is ceil(iLength / 500), recomputed wherever used: 4090 bytes give
                // 9. As in Transfer0, the announce goes out before isTransferdata is set.
                if (!SendCmd(iHidCmd, 512, (ushort)((iLength + iEveTrans - 1) / iEveTrans)))
                {
                    SetMsg("", Langage.Equals("zh-CN") ? "传输数据错误" : "Data transfering error");
                    return 2;
                }

                //----------------------------------------
                byte[] packet = new byte[506];//必须为506，否则传输会乱
                isTransferdata = true;
                for (int i = 0; i < (iLength + iEveTrans - 1) / iEveTrans; i++)
                {
                    packet.Initialize();//清空发送数据
                    packet[0] = 0xAA;//帧头
                    // Packet header, alternation and checksum match Transfer0.
                    packet[1] = (i % 2) == 1 ? (byte)(BTQ_SPP_HID_COMMAND.DATA_WRITE2) : (byte)(BTQ_SPP_HID_COMMAND.DATA_WRITE1);//发送数据包命令
                    packet[2] = 0x00;//校验
                    packet[3] = 0x00;
                    packet[4] = (byte)i;//当前包
                    packet[5] = (byte)((iLength + iEveTrans - 1) / iEveTrans);//总包数
                    if ((i + 1) * iEveTrans < iLength)//BL86460BT 一次发送512个字节在pc上无法打印出
                    {
                        for (int j = 0; j < iEveTrans; j++)
                        {
                            packet[6 + j] = (_btBuf[iEveTrans * i + j]);
                        }
                    }
                    else
                    {
                        int iLastSendNum = iLength - (i) * iEveTrans;
                        for (int j = 0; j < iLastSendNum; j++)
                        {
                            packet[6 + j] = (_btBuf[iEveTrans * i + j]);
                        }
                    }
                    //计算校验和
                    int iSum = 0;
                    for (int j = 4; j < iEveTrans + 6; j++)
                    {
                        iSum = iSum + (packet[j] & 0xff);
                    }
                    packet[2] = (byte)iSum;
                    packet[3] = (byte)(iSum >> 8);

                    if (!SendData(packet))
                    {
                        isTransferdata = false;
                        return 2;
                    }
                    Thread.Sleep(30);
                    Application.DoEvents();
                }
                if (!SendCmd(CMD_BUF_FULL, 0))//数据发送完毕
                {
                    isTransferdata = false;
                    SetMsg("", Langage.Equals("zh-CN") ? "传输数据错误" : "Data transfering error");
                    return 2;
                }
                isTransferdata = false;
                Thread.Sleep(10);
                return 1;
            }
        }
        /// <summary>
        /// 初始化图象数据
        /// </summary>
        void InitImageData1(Bitmap bmpPrint, float pageLength)
        {
            GC.Collect();
            SetMsg(Langage.Equals("zh-CN") ? "正在收集图像数据... ..." : "Collecting data... ...", "");
            // Rounded to nearest: 25 × 11.606 = 290.15, plus 0.5 truncates to 290.
            _nColumnTotalCount = (int)(pageLength * PrintSetting.DPI + 0.5f);
            _nColumnLeftCount = _nColumnTotalCount;
            _nCurrentColumnIndex = 0;

            // The canvas is one head tall (96 rows), with the width taken from the page length.
            // 32bpp as in InitImageData0: libgdiplus (Mono) crashes rotating a 24bpp bitmap a Graphics has drawn on.
            Bitmap printBmp = new Bitmap(_nColumnTotalCount, PrintSetting.MaxDotValue, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(printBmp);
            g.Clear(Color.White);
            int x = (int)((printBmp.Width - bmpPrint.Width) / 2f + 0.5f + PrintSetting.OffsetH);//x坐标
            // Centred vertically with OffsetV: 96 rows and a 64-row image give 16 + 0.5, truncated
            // to 16.
            int y = (int)((printBmp.Height - bmpPrint.Height) / 2 + 0.5f + PrintSetting.OffsetV);//y坐标
            // Codes 4 to 9 are bottom-aligned instead: 96 − 64 = 32 plus OffsetV.
            if (PrintSetting.MaterialCode > 3 && PrintSetting.MaterialCode < 10)
            {
                y = printBmp.Height - bmpPrint.Height + PrintSetting.OffsetV;
            }
            // Clamping keeps the left and top edges on the canvas; an oversize image is then
            // clipped on the right or bottom only.
            if (x < 0) x = 0;
            if (y < 0) y = 0;
            g.DrawImage(bmpPrint, new RectangleF(x, y, bmpPrint.Width, bmpPrint.Height), new RectangleF(0, 0, bmpPrint.Width, bmpPrint.Height), GraphicsUnit.Pixel);
            g.Dispose();
            // printBmp is handed to the converter and not disposed here.
            _imgCnvt.SetImg(printBmp);

            GC.Collect();
        }
        /// <summary>
        /// 检查设备属性状态
        /// </summary>
        /// <returns></returns>
        bool DevCheckErrMsg1(bool blnRuning)
        {
            #region 在询问过程中出错
            // The first flag set wins, in this order; true tells PrintImage1 and StopPrint1 to
            // stop. Prting is not treated as an error here.
            if (_TP76ptFlag.FSTA_REG.CoverOpen)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "上盖异常打开" : "Cover is open");
                return true;
            }
            if (_TP76ptFlag.FSTA_REG.MatIn)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "测不到打印材料" : "No media");
                return true;
            }
            if (_TP76ptFlag.FSTA_REG.RibEnd)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "光电检测不到色带" : "Cannot find ribbon");
                return true;
            }
            if (_TP76ptFlag.FSTA_REG.RibBreak)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "色带出错" : "Ribbon error");
                return true;
            }
            if (_TP76ptFlag.MSTA_REG.RibRdErr)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "色带出错" : "Ribbon error");
                return true;
            }
            if (_TP76ptFlag.MSTA_REG.RibEnd)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "色带用完" : "End of ribbon");
                return true;
            }
            if (_TP76ptFlag.MSTA_REG.LabEnd)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "贴纸用完" : "End of label");
                return true;
            }
            if (_TP76ptFlag.MSTA_REG.LabRdErr)
            {
                SetMsg("", Langage.Equals("zh-CN") ? "贴纸出错" : "Label error");
                return true;
            }
            #endregion
            return false;
        }
        /// <summary>
        /// 等待打印机反馈完成
        /// </summary>
        /// <returns></returns>
        bool WaitComOk1()
        {
            // Waits on MSTA_REG.Ok: at most 20 polls 500 ms apart, false on a failed read, a
            // cancel while not Ok, or when the polls run out.
            int iCount = 20;
            while (iCount > 0)
            {
                Thread.Sleep(500);
                if (!SendCmd(CMD_INQUIRY_STA, 0))
                    return false;
                if (_TP76ptFlag.MSTA_REG.Ok)
                    return true;
                else
                {
                    if (_bCancelled)
                    {
                        return false;
                    }
                }
                Application.DoEvents();
                iCount--;
            }
            return false;
        }

        bool StopPrint1()
        {
            // Same sequence as StopPrint0 but judged by Prting and DevCheckErrMsg1; called from
            // the page loop on failure and from FormClosing.
            if (!SendCmd(CMD_INQUIRY_STA, 0))
            {
                return false;
            }
            if (_TP76ptFlag.FSTA_REG.Prting)
            {
                if (!SendCmd(CMD_STOP_PRINT, 0))
                {
                    return false;
                }
                int i = 0;
                while (i < 50)
                {
                    Application.DoEvents();
                    Thread.Sleep(120);
                    if (!SendCmd(CMD_INQUIRY_STA, 0))
                    {
                        return false;
                    }
                    if (DevCheckErrMsg1(true))
                    {
                        SetMsg(state, error);
                        return true;
                    }
                    if (!_TP76ptFlag.FSTA_REG.Prting)
                    {
                        SetMsg(Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended", "");
                        return true;
                    }
                    i++;
                }
            }
            return false;
        }

        bool FinishedPrint1()
        {

            // The finish command's own reply refreshes _TP76ptFlag, so the loop condition first
            // sees that state. It polls at most 50 times, 500 ms apart, while Ok is clear or
            // printing continues, and gives true once printing has stopped, even if Ok never set.
            if (!SendCmd(CMD_FINISH_PRINT, 0))
            {
                return false;
            }
            int j = 0;
            while ((!_TP76ptFlag.FSTA_REG.Ok || _TP76ptFlag.FSTA_REG.Prting) && j < 50)
            {
                Application.DoEvents();
                Thread.Sleep(500);
                if (!SendCmd(CMD_INQUIRY_STA, 0))
                {
                    return false;
                }
                j++;
            }
            if (!_TP76ptFlag.FSTA_REG.Prting)
            {
                return true;

            }
            return false;
        }

        bool Reposition1()
        {
            // Resets only when the printer is not Ok or reports HeadPush; a ready printer gives
            // true with no command sent.
            if (!SendCmd(CMD_INQUIRY_STA, 0))
            {
                return false;
            }
            if (!_TP76ptFlag.FSTA_REG.Ok || _TP76ptFlag.FSTA_REG.HeadPush)
            {
                // CMD_RESET_PRINT keeps 0x14 for both command sets.
                if (!SendCmd(CMD_RESET_PRINT, 0))
                {
                    return false;
                }
                int i = 0;
                // The reset reply has already refreshed the flags, so a printer ready at once
                // skips the loop; otherwise up to 10 polls 500 ms apart.
                while ((!_TP76ptFlag.FSTA_REG.Ok || _TP76ptFlag.FSTA_REG.HeadPush) && i < 10)
                {
                    Application.DoEvents();
                    Thread.Sleep(500);
                    if (!SendCmd(CMD_INQUIRY_STA, 0))
                    {
                        return false;
                    }
                    i++;
                }
                if (i >= 10)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Called from the worker and from SendCmd's busy path. Non-empty values are stored in the
        /// properties, but both arguments are posted as given, so an empty one clears its label.
        /// Exceptions, such as BeginInvoke before the window handle exists, are swallowed.
        /// </summary>
        void SetMsg(string state, string error) //设置msg
        {
            try
            {
                if (!string.IsNullOrEmpty(state))
                    this.state = state;
                if (!string.IsNullOrEmpty(error))
                    this.error = error;
                this.BeginInvoke(updateMessage, state, error);
            }
            catch (Exception
            )
            {

            }
        }
        #region 语言转化

        /// <summary>
        /// Only the exact string "zh-CN" selects Chinese; any other value, including a different
        /// case, gives English. The constructor calls it before the form is shown.
        /// </summary>
        public void LangageENCN(string lang)
        {
            this.Langage = lang;
            this.Text = Langage.Equals("zh-CN") ? "打印" : "Print";
            lbltotal.Text = Langage.Equals("zh-CN") ? "总共页数" : "Total pages";
            lblprinted.Text = Langage.Equals("zh-CN") ? "已打印数量" : "Quantity printed";
            PAUSE = Langage.Equals("zh-CN") ? "终止打印" : "Abort";
            CLOSE = Langage.Equals("zh-CN") ? "关闭" : "Close";
            this.picReDo.Text = Langage.Equals("zh-CN") ? "继续打印" : "Continue";

        }

        #endregion
        /// <summary>
        /// Signatures for the BeginInvoke calls; the worker passes every value as a string.
        /// </summary>
        public delegate void UpdateMessage(string state, string error);
        public delegate void UpdateBtn(string msg);
        public delegate void UpdatePrintedCount(string msg);
        public delegate void UpdatePrintedTotalCount(string msg);
        #region UI

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblmsg;
        private Label lblprinted;
        private TextBox PrtCntEdit;
        private Label lbltotal;
        private TextBox PrtContIn;
        private Button btnAssStop;
        private System.Windows.Forms.Timer timerStart;
        private Label lblerror;
        private Button picReDo;

        /// <summary>
        /// Disposes the designer's component container, which owns timerStart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; timerStart gets no Interval, so it uses the Windows Forms default of
        /// 100 ms, and it is created disabled until Load enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblmsg = new System.Windows.Forms.Label();
            this.lblprinted = new System.Windows.Forms.Label();
            this.PrtCntEdit = new System.Windows.Forms.TextBox();
            this.lbltotal = new System.Windows.Forms.Label();
            this.PrtContIn = new System.Windows.Forms.TextBox();
            this.btnAssStop = new System.Windows.Forms.Button();
            this.timerStart = new System.Windows.Forms.Timer(this.components);
            this.lblerror = new System.Windows.Forms.Label();
            this.picReDo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblmsg
            // 
            this.lblmsg.AccessibleName = "准备就绪";
            this.lblmsg.Location = new System.Drawing.Point(28, 48);
            this.lblmsg.Name = "lblmsg";
            this.lblmsg.Size = new System.Drawing.Size(250, 15);
            this.lblmsg.TabIndex = 11;
            this.lblmsg.Text = "准备就绪";
            this.lblmsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblprinted
            // 
            this.lblprinted.AccessibleName = "已打印数量：";
            this.lblprinted.AutoSize = true;
            this.lblprinted.Location = new System.Drawing.Point(165, 111);
            this.lblprinted.Name = "lblprinted";
            this.lblprinted.Size = new System.Drawing.Size(77, 12);
            this.lblprinted.TabIndex = 30;
            this.lblprinted.Text = "已打印数量：";
            // 
            // PrtCntEdit
            // 
            this.PrtCntEdit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PrtCntEdit.Location = new System.Drawing.Point(277, 108);
            this.PrtCntEdit.Name = "PrtCntEdit";
            this.PrtCntEdit.ReadOnly = true;
            this.PrtCntEdit.Size = new System.Drawing.Size(26, 21);
            this.PrtCntEdit.TabIndex = 29;
            this.PrtCntEdit.Text = "0";
            // 
            // lbltotal
            // 
            this.lbltotal.AccessibleName = "总共页数：";
            this.lbltotal.AutoSize = true;
            this.lbltotal.Location = new System.Drawing.Point(12, 111);
            this.lbltotal.Name = "lbltotal";
            this.lbltotal.Size = new System.Drawing.Size(65, 12);
            this.lbltotal.TabIndex = 28;
            this.lbltotal.Text = "总共页数：";
            // 
            // PrtContIn
            // 
            this.PrtContIn.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PrtContIn.Location = new System.Drawing.Point(93, 108);
            this.PrtContIn.Name = "PrtContIn";
            this.PrtContIn.ReadOnly = true;
            this.PrtContIn.Size = new System.Drawing.Size(26, 21);
            this.PrtContIn.TabIndex = 27;
            this.PrtContIn.Text = "1";
            // 
            // btnAssStop
            // 
            this.btnAssStop.AccessibleName = "暂停打印";
            this.btnAssStop.Location = new System.Drawing.Point(115, 79);
            this.btnAssStop.Name = "btnAssStop";
            this.btnAssStop.Size = new System.Drawing.Size(76, 23);
            this.btnAssStop.TabIndex = 31;
            this.btnAssStop.Text = "暂停打印";
            this.btnAssStop.UseVisualStyleBackColor = true;
            this.btnAssStop.Click += new System.EventHandler(this.btnAssStop_Click);
            // 
            // timerStart
            // 
            this.timerStart.Tick += new System.EventHandler(this.timerStart_Tick);
            // 
            // lblerror
            // 
            this.lblerror.ForeColor = System.Drawing.Color.Red;
            this.lblerror.Location = new System.Drawing.Point(28, 20);
            this.lblerror.Name = "lblerror";
            this.lblerror.Size = new System.Drawing.Size(250, 15);
            this.lblerror.TabIndex = 32;
            this.lblerror.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picReDo
            // 
            this.picReDo.AccessibleName = "继续打印";
            this.picReDo.Location = new System.Drawing.Point(227, 79);
            this.picReDo.Name = "picReDo";
            this.picReDo.Size = new System.Drawing.Size(76, 23);
            this.picReDo.TabIndex = 36;
            this.picReDo.Text = "继续打印";
            this.picReDo.UseVisualStyleBackColor = true;
            this.picReDo.Visible = false;
            this.picReDo.Click += new System.EventHandler(this.picReDo_Click);
            // 
            // frmBlePrintCrt
            // 
            this.AccessibleName = "打印";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 152);
            this.Controls.Add(this.picReDo);
            this.Controls.Add(this.lblerror);
            this.Controls.Add(this.lblprinted);
            this.Controls.Add(this.PrtCntEdit);
            this.Controls.Add(this.lbltotal);
            this.Controls.Add(this.PrtContIn);
            this.Controls.Add(this.lblmsg);
            this.Controls.Add(this.btnAssStop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBlePrintCrt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打印";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBlePrintCrt_FormClosing);
            this.Load += new System.EventHandler(this.frmBlePrintCrt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
