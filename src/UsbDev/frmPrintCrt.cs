/*
 * Runs one print job on a USB label and ribbon printer from a small progress dialog. The
 * constructor expands the given bitmaps and page lengths into one queue entry per physical page.
 * Load binds the UI-update delegates and starts a timer, and the timer's tick launches a worker
 * thread that runs DoPrint. DoPrint opens the device and runs a handshake through SendCmd and
 * WaitComOk: material check, ribbon check, then start print. It then prints queued pages with
 * PrintImage, which renders each page in InitImageData and streams its columns with Transfer while
 * it polls status. Every successful SendCmd refreshes the shared status in _TP76ptFlag, and the
 * worker reports to the UI only through BeginInvoke. A page leaves the queue only once it is
 * printed, so the continue button resumes from the first unprinted page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace Vellevia.UsbDev
{
    /// <summary>
    /// 打印机管理
    /// </summary>
    public class frmPrintCrt : Form
    {
        /// <summary>
        /// These are bound in frmPrintCrt_Load and invoked through BeginInvoke from the worker thread, so
        /// control updates run on the UI thread.
        /// </summary>
        public delegate void UpdateMessage(string state, string error);
        public UpdateMessage updateMessage;
        public delegate void UpdateBtn(string msg);
        public UpdateBtn updateBtn;
        public delegate void UpdatePrintedCount(string msg);
        public UpdatePrintedCount updatePrintedCount;
        public delegate void UpdatePrintedTotalCount(string msg);
        public UpdatePrintedTotalCount updatePrintedTotalCount;

        /// <summary>
        /// Each label gets a localized prefix, and an empty argument clears that label. The
        /// continue button is shown exactly when an error is present, so passing two empty strings
        /// both clears the labels and hides it. DoEvents forces the repaint.
        /// </summary>
        public void UpdateMessageMethod(string state, string error)
        {
            lblmsg.Text = string.IsNullOrEmpty(state) ? "" : (Langage.Equals("zh-CN") ? "状态" : "State") + "：" + state;
            lblerror.Text = string.IsNullOrEmpty(error) ? "" : (Langage.Equals("zh-CN") ? "错误" : "Error") + "：" + error;
            picReDo.Visible = !string.IsNullOrEmpty(error);
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Holds the last non-empty state passed to SetMsg. StopPrint re-posts it together with
        /// error.
        /// </summary>
        public string state
        {
            get;
            set;
        }
        public string error
        {
            get;
            set;
        }
        public void UpdateBtnMethod(string msg)
        {
            btnAssStop.Text = msg;
        }

        /// <summary>
        /// msg is the device count of the current run, and the count from earlier runs is added to
        /// it. For example, if an earlier run printed 2 and this run reports 1, the box shows 3,
        /// but only if 3 lies between 0 and the total shown in PrtContIn. Both texts must parse as
        /// integers.
        /// </summary>
        public void UpdatePrtintedCountMethod(string msg)
        {
            int count = int.Parse(msg) + _nPrintedPageCount;
            int pageCount = int.Parse(PrtContIn.Text);
            if (count <= pageCount && count >= 0)
            {
                PrtCntEdit.Text = count.ToString();
            }
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// The total shown is the number of pages queued at the start of this run plus the pages
        /// printed in earlier runs. For example, with 5 pages, a run that fails after 2 leaves 3
        /// queued, and on continue this shows 3 + 2 = 5.
        /// </summary>
        public void UpdatePrintTotalCountMethod(string msg)
        {
            PrtContIn.Text = (int.Parse(msg) + _nPrintedPageCount).ToString();
            System.Windows.Forms.Application.DoEvents();
        }
        #region definition
        #region cmd

        internal const byte CMDUSB_SET_MAT = 0x1a;

        /// <summary>
        /// These are the vendor request indexes passed to SendCmd as wIndex. They are mutable
        /// public fields rather than constants. CMD_BUF_FULL is the only request that SendCmd lets
        /// through while Transfer is streaming.
        /// </summary>
        public byte CMD_BUF_FULL = 0x16;
        public byte CMD_INQUIRY_STA = 0x13;
        public byte CMD_STATR_PRINT = 0x10;
        public byte CMD_FINISH_PRINT = 0x11;
        public byte CMD_STOP_PRINT = 0x12;
        public byte CMD_CHECK_DEVICE = 0x18;
        public byte CMD_CHECK_RIB = 0X19;
        public byte CMD_RESET_PRINT = 0x14;

        /// <summary>
        /// Several of these share a value with a field of the first group: CMD_RD_DEV_NAME and
        /// CMD_BUF_FULL are both 0x16, and CMD_STRD_MAT and CMD_CHECK_DEVICE are both 0x18.
        /// </summary>
        public byte CMD_RD_DEV_NAME = 0x16;
        public byte CMD_STRD_MAT = 0x18;
        public byte CMD_RETURN_MAT = 0x19;
        public byte CMD_RD_DEV_USED = 0x1a;
        public byte CMD_RD_LAB_USED = 0x1c;
        public byte CMD_RD_RIB_USED = 0x1e;
        public byte CMD_RD_LAB_DPI = 0x22;
        public byte CMD_RD_USER_INF = 0x58;
        public byte CMD_CLR_USER_INF = 0x59;
        public byte CMD_RD_TIMESTAMP = 0xb1;
        public byte CMD_SET_TIMESTAMP = 0xb0;
        public byte CMD_MAT_AUTHEN_RESULT = 0xb6;
        public byte CMD_READ_FIRMWARE_REV = 0xc5; //Read_FW_ver
        public byte CMD_NEXTFRM_FIRMWARE_BULK = 0xc6;
        public byte CMD_READ_REV = 0x17;
        public byte CMD_READ_FWVER = 0xc5;

        public byte CMD_Server_AuthenRequst = 0xd5;
        public byte CMD_Server_AuthenACK = 0xd6;
        public byte CMD_RETURN_UUID = 0xd7;

        #endregion
        const int INVALID_HANDLE_VALUE = -1;
        /// <summary>
        /// This is the size of _btBuf, which holds a 22-byte header plus the column data for one
        /// Transfer call.
        /// </summary>
        const int BufLength = 16384;
        #endregion

        /// <summary>
        /// PAUSE and CLOSE are the button captions that btnAssStop_Click compares against, so the
        /// button's text must match one of them for a click to have any effect.
        /// </summary>
        private string PAUSE = "终止打印";
        /// <summary>
        /// Every message compares this value with "zh-CN"; any other value selects the English
        /// text.
        /// </summary>
        private string Langage = "zh-CN";
        private string CLOSE = "关闭";
        private string DevPath { get; set; } = "";
        /// <summary>
        /// PrintImages and PageLengths are parallel lists with one entry per physical page, where
        /// index i pairs a bitmap with its length in the units InitImageData multiplies by DPI.
        /// Printed pages are removed from the front.
        /// </summary>
        private List<Bitmap> PrintImages { get; set; } = new List<Bitmap>();
        private List<float> PageLengths { get; set; } = new List<float>();
        /// <summary>
        /// DoPrint overwrites DPI and MaxDotValue in this object before any page is rendered.
        /// </summary>
        private PrintSetting PrintSetting { get; set; } = new PrintSetting();
        /// <summary>
        /// The handle starts as the invalid marker, which DoPrint tests before it reopens the
        /// device.
        /// </summary>
        private IntPtr hdev = (IntPtr)INVALID_HANDLE_VALUE;
        /// <summary>
        /// This is decoded from _btAnswer after each successful SendCmd, so every status check
        /// reads the answer to the most recent request that succeeded.
        /// </summary>
        private TP76_PRINTER_FLAG _TP76ptFlag = new TP76_PRINTER_FLAG();
        private ImgConverter _imgCnvt = new ImgConverter();
        /// <summary>
        /// The 8-byte answer to a vendor request. DoPrint reads bytes 4, 6 and 7 of it after
        /// CMD_CHECK_DEVICE.
        /// </summary>
        private byte[] _btAnswer = new byte[8];
        /// <summary>
        /// Set by the abort and close paths and by FormClosing, and cleared by the continue button
        /// and at the start of DoPrint. The worker's loops poll it between steps.
        /// </summary>
        private bool _bCancelled = false;
        /// <summary>
        /// This is true while Transfer is sending bulk packets, and SendCmd refuses every other
        /// request while it is set.
        /// </summary>
        private bool isTransferdata = false;
        /// <summary>
        /// The worker running DoPrint, started by timerStart_Tick.
        /// </summary>
        private System.Threading.Thread _thPrint = null;
        /// <summary>
        /// The column cursor for the current page. InitImageData sets total = left and index = 0,
        /// each Transfer call moves count from left to index, and PrintImage treats index == total
        /// as the page being fully sent.
        /// </summary>
        private int _nCurrentColumnIndex = 0;
        private int _nColumnLeftCount = 0;
        private int _nColumnTotalCount = 0;
        /// <summary>
        /// This buffer is reused for every chunk; Transfer rewrites the header and the data part on
        /// each call.
        /// </summary>
        private byte[] _btBuf = new Byte[BufLength];


        /// <summary>
        /// Pages finished by the current run. It is capped at _nPrintPageTotalCount and folded into
        /// _nPrintedPageCount when the worker ends.
        /// </summary>
        private int _nDevPrintedPageCount = 0;
        /// <summary>
        /// The number of pages queued when the current run started.
        /// </summary>
        private int _nPrintPageTotalCount = 0;
        /// <summary>
        /// Pages printed by all earlier runs. The UI adds it to the per-run numbers it receives.
        /// </summary>
        private int _nPrintedPageCount = 0;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblmsg;
        private System.Windows.Forms.Label lblprinted;
        private System.Windows.Forms.TextBox PrtCntEdit;
        private System.Windows.Forms.Label lbltotal;
        private System.Windows.Forms.TextBox PrtContIn;
        private System.Windows.Forms.Button btnAssStop;
        private System.Windows.Forms.Timer timerStart;
        private System.Windows.Forms.Label lblerror;
        private System.Windows.Forms.Button picReDo;




        public frmPrintCrt()
        {
            InitializeComponent();

            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// The copies are expanded here. With bitmaps A,B and Copy 2, OneByOne gives A,B,A,B and
        /// otherwise A,A,B,B. The same Bitmap references are queued repeatedly. With a Copy of 0
        /// the queue is empty, and DoPrint reports that there is nothing to print. The collated
        /// branch indexes pageLengths by bitmap position, so it needs at least as many lengths as
        /// bitmaps.
        /// </summary>
        public frmPrintCrt(string devPath, List<Bitmap> bitmaps, List<float> pageLengths, PrintSetting printSetting, string lang)
        {
            InitializeComponent();
            // This must run after InitializeComponent because it sets the texts of controls
            // created there.
            LangageENCN(lang);
            this.StartPosition = FormStartPosition.CenterScreen;

            DevPath = devPath;
            this.PrintSetting = printSetting.Clone();
            GC.Collect();

            PageLengths.Clear();
            PrintImages.Clear();


            if (this.PrintSetting.OneByOne)
            {
                for (int i = 0; i < this.PrintSetting.Copy; i++)
                {
                    PrintImages.AddRange(bitmaps);
                    PageLengths.AddRange(pageLengths);
                }
            }
            else
            {

                for (int i = 0; i < bitmaps.Count; i++)
                {
                    for (int j = 0; j < this.PrintSetting.Copy; j++)
                    {
                        PrintImages.Add(bitmaps[i]);
                        PageLengths.Add(pageLengths[i]);
                    }

                }


            }
        }

        /// <summary>
        /// The delegates are bound before the timer is enabled because the worker passes them to
        /// BeginInvoke. Load runs once the window handle exists, which BeginInvoke requires.
        /// </summary>
        private void frmPrintCrt_Load(object sender, EventArgs e)
        {
            updateMessage = UpdateMessageMethod;
            updateBtn = UpdateBtnMethod;
            updatePrintedCount = UpdatePrtintedCountMethod;
            updatePrintedTotalCount = UpdatePrintTotalCountMethod;
            // The Windows Forms timer keeps its default interval, so the worker starts shortly
            // after the form is shown, and the tick runs on the UI thread.
            timerStart.Enabled = true;

        }

        private void frmPrintCrt_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on the UI thread. The worker is cancelled and waited for, so these
            // commands go out after it has stopped; the device is then closed. Exceptions are
            // swallowed so they cannot block closing.
            try
            {
                _bCancelled = true;
                if (_thPrint != null)
                {
                    // Join blocks the UI thread until DoPrint returns, which happens at the
                    // worker's next check of _bCancelled or when its current wait ends.
                    _thPrint.Join();
                }
                // StopPrint and Reposition are sent even if the worker already ran them. Their
                // false results are ignored.
                StopPrint();
                Reposition();
                CloseUsbDev();
            }
            catch
            {
            }
        }


        private void picReDo_Click(object sender, EventArgs e)
        {
            // An error shown while the worker still prints does not start a second one.
            if (_thPrint != null && _thPrint.IsAlive)
            {
                return;
            }
            _bCancelled = false;
            timerStart.Enabled = true;
        }
        /// <summary>
        /// The button has two roles, chosen by its caption. Under PAUSE, a click cancels the
        /// running job and the caption becomes CLOSE; under CLOSE, a click cancels and closes the
        /// form. The worker sets CLOSE during the handshake and after the job, and PAUSE once
        /// printing has started.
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
                this.Close();
            }
        }
        #region Async_Event

        private void timerStart_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first so that one tick starts one worker. Only frmPrintCrt_Load and
            // the continue button enable it again. The new thread is a foreground thread, so it
            // keeps the process alive until DoPrint returns.
            timerStart.Enabled = false;
            _thPrint = new System.Threading.Thread(delegate ()
            {

                try
                {
                    DoPrint();
                }
                catch
                {
                }
                finally
                {
                    // This runs even when DoPrint fails or throws, so the pages finished before an
                    // error still count. Zeroing the run count afterward keeps it from being added
                    // twice.
                    _nPrintedPageCount += _nDevPrintedPageCount;
                    _nDevPrintedPageCount = 0;
                    GC.Collect();
                }

            });
            _thPrint.Start();
        }

        #endregion

        /// <summary>
        /// usb发送命令
        /// </summary>
        /// <param name="wIndex"></param>
        /// <param name="wValue"></param>
        /// <returns></returns>
        private bool SendCmd(byte wIndex, ushort wValue)
        {
            // While Transfer is streaming, any other request is refused with a busy message and
            // returns false without touching the device or the status flags.
            if (isTransferdata && wIndex != CMD_BUF_FULL)
            {
                SetMsg(Langage.Equals("zh-CN") ? "设备忙，稍后再试" : "Printer busy again later", string.Empty);
                return false;
            }

            // Transfer takes the same lock, so vendor requests never interleave with bulk packets.
            // The lock is reentrant, which lets Transfer's own CMD_BUF_FULL request pass inside
            // it.
            lock(this) { 
            // The request uses a 500 ms timeout. On a negative result the flags are not refreshed,
            // so later checks still see the previous answer.
            if (UsbCtrlFunc.VendorReq(hdev, wIndex, wValue, _btAnswer, 500) < 0)
            {
                return false;
            }
            _TP76ptFlag.Refresh(_btAnswer);
            return true;
            }
        }

        private void CloseUsbDev()
        {
            UsbCtrlFunc.CloseHandle(hdev);
        }

        /// <summary>
        /// The worker body. It returns false on any failed step after posting an error, and true
        /// only when every queued page was counted. Devices that UsbCtrlFunc.IsTP rejects return
        /// true without printing. The result is not used by the thread that calls it.
        /// </summary>
        private bool DoPrint()
        {
            try
            {
                // During the handshake the caption is CLOSE, so a click closes the form instead of
                // aborting a print.
                this.BeginInvoke(updateBtn, CLOSE);
            }
            catch
            {
            }


            // Each run, including a continue, drops any earlier handle and opens the device again
            // by its path.
            if (hdev != (IntPtr)INVALID_HANDLE_VALUE)
            {
                UsbCtrlFunc.CloseDev(ref hdev);
                hdev = (IntPtr)INVALID_HANDLE_VALUE;
            }

            hdev = UsbCtrlFunc.OpenByPath(this.DevPath);
            if (hdev == (IntPtr)INVALID_HANDLE_VALUE)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "无可用设备！" : "No printer available");
                return false;
            }
            if (this.PrintImages.Count == 0)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "无打印内容！" : "No printer data");
                return false;
            }
            _bCancelled = false;
            // The total is the number of pages still queued, which after a partial run is smaller
            // than the original job.
            _nPrintPageTotalCount = PrintImages.Count;
            _nDevPrintedPageCount = 0;
            try
            {
                this.BeginInvoke(this.updatePrintedTotalCount, _nPrintPageTotalCount.ToString());
                this.BeginInvoke(this.updatePrintedCount, _nDevPrintedPageCount.ToString());
            }
            catch
            {
            }
            // This clears any busy flag left from an earlier run so that the handshake requests
            // are not refused.
            isTransferdata = false;
            if (UsbCtrlFunc.IsTP(UsbCtrlFunc.GetDevType(this.DevPath)))
            {

                SetMsg(Langage.Equals("zh-CN") ? "正在检测设备..." : "Detecting the printer...", string.Empty);
                ushort wValue;
                // MaterialCode goes in the high byte and CutType in the low byte. For example,
                // material 2 with cut type 1 gives 0x0201 = 513.
                wValue = (ushort)((this.PrintSetting.MaterialCode << 8) + this.PrintSetting.CutType);
                if (!SendCmd(CMD_CHECK_DEVICE, wValue))
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "自动装入耗材失败" : "Loading consumables failure");
                    return false;
                }
                // The device reports the resolution in tenths, in a byte chosen by the material
                // range. For example, 118 becomes 11.8 dots per unit of page length. Materials 10
                // and above use fixed values.
                if (this.PrintSetting.MaterialCode <= 3)
                {
                    this.PrintSetting.DPI = _btAnswer[6] / 10f;
                }
                else if (this.PrintSetting.MaterialCode <= 6)
                {
                    this.PrintSetting.DPI = _btAnswer[4] / 10f;
                }
                else if (this.PrintSetting.MaterialCode <= 9)
                {
                    this.PrintSetting.DPI = _btAnswer[7] / 10f;
                }
                else if (this.PrintSetting.MaterialCode == 10)
                {
                    this.PrintSetting.DPI = 11.606f;
                }
                else
                {
                    this.PrintSetting.DPI = 11.8f;
                }
                // A value outside 11 to 12.8, such as the 0 that a zero byte gives, falls back to
                // 11.8.
                if (this.PrintSetting.DPI < 11f || this.PrintSetting.DPI > 12.8f)
                {
                    this.PrintSetting.DPI = 11.8f;
                }
                // This is the page height in dots. It fixes the canvas height in InitImageData
                // and, at 96 / 8 = 12 bytes per column, the chunk size in Transfer.
                this.PrintSetting.MaxDotValue = 96;

                // The checks below read the flags from the last status poll of WaitComOk.
                if (!WaitComOk())
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "自动装入耗材命令超时" : "Loading consumables overtime");
                    return false;
                }
                if (_TP76ptFlag.FSTA_REG.CoverOpen)
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "上盖异常打开" : "Cover is open");
                    return false;
                }
                if (_TP76ptFlag.FSTA_REG.MatIn)
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "测不到打印材料" : "No media");
                    return false;
                }

                if (_TP76ptFlag.FSTA_REG.RibEnd)
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "光电检测不到色带" : "Cannot find ribbon");
                    return false;
                }

                // A device that is already printing ends the run with both messages empty, which
                // clears the labels and hides the continue button.
                if (_TP76ptFlag.FSTA_REG.Prting)
                {
                    SetMsg(string.Empty, "");
                    return false;
                }
                if (_TP76ptFlag.MSTA_REG.RibRdErr)
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "色带出错" : "Ribbon error");
                    return false;
                }

                if (_TP76ptFlag.MSTA_REG.RibEnd)
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "色带用完" : "End of ribbon");
                    return false;
                }
                if (_TP76ptFlag.MSTA_REG.LabEnd)
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "贴纸用完" : "End of label");
                    return false;
                }

                if (_TP76ptFlag.MSTA_REG.LabRdErr)
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "贴纸出错" : "Lable error");
                    return false;
                }
                // Deepness goes in the high byte. The same wValue is then sent with the
                // start-print request.
                wValue = (ushort)(this.PrintSetting.Deepness << 8);
                if (!SendCmd(CMD_CHECK_RIB, wValue))
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "检测色带失败" : "Failed to detect ribbon");
                    return false;
                }
                if (!WaitComOk())
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "检测色带命令超时" : "Detect ribbon failure");
                    return false;
                }
                SetMsg(Langage.Equals("zh-CN") ? "启动打印..." : "Start printing...", string.Empty);
                if (!SendCmd(CMD_STATR_PRINT, wValue))
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "启动打印失败" : "Failed to start printing");
                    return false;
                }
                if (!WaitComOk())
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "启动打印命令超时" : "Start printing overtime");
                    return false;
                }
                try
                {
                    // From this point on, a click on the button aborts the print instead of
                    // closing the form.
                    this.BeginInvoke(updateBtn, PAUSE);
                }
                catch
                {
                }
                // i stays 0: each successful page is removed from the front, so the next page is
                // always at index 0, and the loop ends when the queue is empty.
                int i = 0;


                while (PrintImages.Count > 0)
                {
                    if (_bCancelled)
                    {
                        SetMsg(Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended", string.Empty);
                        return false;
                    }
                    bool retval = false;

                    try
                    {
                        // An exception from PrintImage is treated as a failed page.
                        retval = PrintImage(PrintImages[i], PageLengths[i]);
                    }
                    catch (Exception)
                    {


                    }

                    // On failure the page stays queued and, on continue, is printed again from its
                    // first column. The printer is told to stop and to reposition first.
                    if (!retval)
                    {
                        if (_bCancelled)
                        {
                            SetMsg(Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended", string.Empty);
                        }
                        try
                        {
                            this.BeginInvoke(updateBtn, CLOSE);
                        }
                        catch
                        {
                        }

                        StopPrint();
                        Reposition();
                        return false;
                    }
                    PrintImages.RemoveAt(i);
                    PageLengths.RemoveAt(i);


                }

                try
                {
                    this.BeginInvoke(updateBtn, CLOSE);
                }
                catch
                {
                }

                // The run succeeds only if the count of finished pages reached the number queued
                // at the start.
                if (_nDevPrintedPageCount == _nPrintPageTotalCount)
                {
                    SetMsg(Langage.Equals("zh-CN") ? "打印已完成" : "Printing completed", string.Empty);
                    return true;
                }
                else
                {
                    return false;
                }





            }
            else
            return true;
        }

        /// <summary>
        /// Polls every 500 ms. Each pass queries status, stops on the fatal errors that
        /// DevCheckErrMsg reports, and sends the next chunk of columns whenever the printer's
        /// buffer is not full. It returns false on cancel or failure, and the caller then stops and
        /// repositions.
        /// </summary>
        private bool PrintImage(Bitmap printImg, float pageLength)
        {
            InitImageData(printImg, pageLength);

            SetMsg(Langage.Equals("zh-CN") ? "打印中..." : "Printing...", string.Empty);
            while (true)
            {
                if (_bCancelled)
                {
                    return false;
                }

                System.Threading.Thread.Sleep(500);
                if (!SendCmd(CMD_INQUIRY_STA, 0))
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "状态查询命令失败!" : "Failed to check!");
                    return false;
                }
                // Only the cover, media and ribbon-detect errors end the page here; the other
                // errors are shown while polling goes on.
                if (DevCheckErrMsg(true))
                    return false;

                // A page counts as printed once all its columns have been handed over. Every page
                // but the last returns at once. The last keeps polling every 500 ms until the
                // printer is Ok with all buffers empty, then finishes and repositions; it is
                // counted on the first of these polls only. It returns true whatever
                // FinishedPrint and Reposition report.
                if (_nCurrentColumnIndex == _nColumnTotalCount)
                {
                    if (_nDevPrintedPageCount < _nPrintPageTotalCount)
                        _nDevPrintedPageCount++;
                    try
                    {
                        this.BeginInvoke(this.updatePrintedCount, Convert.ToString(_nDevPrintedPageCount));
                    }
                    catch
                    {
                    }

                    if (_nDevPrintedPageCount < _nPrintPageTotalCount)
                    {
                        return true;
                    }

                    if (_TP76ptFlag.FSTA_REG.Ok && !_TP76ptFlag.MSTA_REG.BufFull && !_TP76ptFlag.MSTA_REG.B1Full && !_TP76ptFlag.MSTA_REG.B2Full)
                    {
                        if (FinishedPrint())
                        {
                            if (Reposition())
                            {
                                SetMsg(Langage.Equals("zh-CN") ? "打印完成" : "Print completed", string.Empty);
                                return true;
                            }
                            return true;
                        }
                        return true;
                    }
                }
                else
                {
                    // When the buffer is full nothing is sent, and the next poll tries again.
                    if (!_TP76ptFlag.MSTA_REG.BufFull)
                    {
                        if (_bCancelled)
                        {
                            return false;
                        }
                        int ret = Transfer();

                        // Transfer returns 1 on success and 2 on any failure, so any other value
                        // counts as failure.
                        if (ret != 1)
                        {
                            return false;
                        }
                        if (_TP76ptFlag.FSTA_REG.Prting)
                        {
                            SetMsg(Langage.Equals("zh-CN") ? "打印中..." : "Printing...", string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 发送要打印的图片信息
        /// </summary>
        /// <returns></returns>
        int Transfer()
        {
            // Sends the next run of columns of the current page as one buffer: a 22-byte header
            // followed by 12 bytes per column, split into 512-byte bulk packets that are each
            // acknowledged by a 4-byte read. It then issues CMD_BUF_FULL. It advances the column
            // cursor and returns 1, or returns 2 after posting an error.
            lock(this) { 
                System.Windows.Forms.Application.DoEvents();
            // Each bulk packet has a 4-byte header and up to 508 data bytes.
            ushort packetDataLen = 508;
            // Column data starts after the 22-byte header.
            int nIn = 22;
            _btBuf.Initialize();
            // With MaxDotValue 96, this gives (16384 - 22) / 12 = 1363 columns per call. A page of
            // 1770 columns goes out as 1363 and then 407.
            int nColT = (BufLength - 22) / (this.PrintSetting.MaxDotValue / 8);
            ushort nCol = 0;
            // The test is strictly greater than, so when exactly nColT columns are left, the else
            // branch sends them all.
            if (_nColumnLeftCount > nColT)
            {
                _nColumnLeftCount = _nColumnLeftCount - nColT;
                nCol = (ushort)nColT;
                byte[] imgData = _imgCnvt.GetBytes(240, _nCurrentColumnIndex, nCol);
                // When the converter returns null, only the header is sent, but the cursor still
                // advances by nCol.
                if (imgData != null)
                {
                    System.Array.Copy(imgData, 0, _btBuf, nIn, imgData.Length);
                    nIn += imgData.Length;
                }
                _nCurrentColumnIndex += nCol;
            }
            else
            {
                nCol = (ushort)(_nColumnLeftCount);

                byte[] imgData = _imgCnvt.GetBytes(240, _nCurrentColumnIndex, nCol);
                if (imgData != null)
                {
                    System.Array.Copy(imgData, 0, _btBuf, nIn, imgData.Length);
                    nIn = nIn + imgData.Length;
                }
                _nCurrentColumnIndex += nCol;
            }

            
                byte[] colArray;
                // Bytes 8 and 9 carry nCol in the host byte order, which is low byte first on
                // little-endian machines.
                colArray = BitConverter.GetBytes(nCol);
                _btBuf[8] = colArray[0];
                _btBuf[9] = colArray[1];
            _btBuf[0] = 1;
            _btBuf[1] = 0;
            _btBuf[2] = 0;
            _btBuf[3] = 0;
            _btBuf[4] = 1;
            _btBuf[5] = 0;
            _btBuf[6] = 1;
            _btBuf[7] = 0;

            // Bytes 10 to 21 form a 12-byte field, the size of one 96-dot column. It is filled by
            // material range and by height truncated to an integer only when CutType is 2, and
            // zeroed otherwise.
            if (this.PrintSetting.CutType == 2)
            {
                if (this.PrintSetting.MaterialCode <= 3)
                {
                    switch ((int)this.PrintSetting.MaterialHeightmm)
                    {
                        // Only heights of 12, 9 and 6 after truncation are handled for these
                        // materials; any other height leaves these bytes unchanged.
                        case 12:
                            for (int i = 0; i < 12; i++)
                            {
                                _btBuf[10 + i] = 0xff;
                            }
                            break;

                        case 9:

                            _btBuf[10] = 0x0;
                            _btBuf[11] = 0x0;
                            _btBuf[12] = 0xfc;		// 1111 1100 b
                            _btBuf[13] = 0xff;	// 1111 1111 b
                            _btBuf[14] = 0xff;
                            _btBuf[15] = 0xff;
                            _btBuf[16] = 0xff;
                            _btBuf[17] = 0xff;
                            _btBuf[18] = 0xff;
                            _btBuf[19] = 0x3f;		// 0011 1111 b
                            _btBuf[20] = 0x0;
                            _btBuf[21] = 0x0;
                            break;

                        case 6:

                            _btBuf[10] = 0x0;
                            _btBuf[11] = 0x0;
                            _btBuf[12] = 0;		// 0000 0000 b
                            _btBuf[13] = 0xff;	// 1111 1111 b
                            _btBuf[14] = 0xff;
                            _btBuf[15] = 0xff;
                            _btBuf[16] = 0xff;
                            _btBuf[17] = 0xff;
                            _btBuf[18] = 0xff;
                            _btBuf[19] = 0x00;		//0000 0000 b
                            _btBuf[20] = 0x0;
                            _btBuf[21] = 0x0;
                            break;

                    }
                }
                else if (this.PrintSetting.MaterialCode <= 6)
                {
                    // Heights of 9 and above, 7 to 8, and 5 to 6 each get their own pattern. Below
                    // 5 the bytes written are the same as for 5 to 6.
                    if ((int)this.PrintSetting.MaterialHeightmm >= 9)
                    {
                        _btBuf[10] = 0x0;
                        _btBuf[11] = 0xc0;		// 1100 0000 b
                        _btBuf[12] = 0xff;
                        _btBuf[13] = 0xff;
                        _btBuf[14] = 0xff;
                        _btBuf[15] = 0xff;
                        _btBuf[16] = 0xff;
                        _btBuf[17] = 0xff;
                        _btBuf[18] = 0xff;
                        _btBuf[19] = 0xff;
                        _btBuf[20] = 0xff;
                        _btBuf[21] = 0xff;
                    }
                    else if ((int)this.PrintSetting.MaterialHeightmm >= 7)
                    {
                        _btBuf[10] = 0x0;
                        _btBuf[11] = 0x0;
                        _btBuf[12] = 0x0;
                        _btBuf[13] = 0x0;
                        _btBuf[14] = 0xe0;
                        _btBuf[15] = 0xff;
                        _btBuf[16] = 0xff;
                        _btBuf[17] = 0xff;
                        _btBuf[18] = 0xff;
                        _btBuf[19] = 0xff;
                        _btBuf[20] = 0xff;
                        _btBuf[21] = 0xff;
                    }
                    else if ((int)this.PrintSetting.MaterialHeightmm >= 5)
                    {
                        _btBuf[10] = 0x0;
                        _btBuf[11] = 0x0;
                        _btBuf[12] = 0x0;
                        _btBuf[13] = 0x0;
                        _btBuf[14] = 0x0;
                        _btBuf[15] = 0x0;
                        _btBuf[16] = 0x0;
                        _btBuf[17] = 0xe0;
                        _btBuf[18] = 0xff;
                        _btBuf[19] = 0xff;
                        _btBuf[20] = 0xff;
                        _btBuf[21] = 0xff;
                    }
                    else
                    {
                        _btBuf[10] = 0x0;
                        _btBuf[11] = 0x0;
                        _btBuf[12] = 0x0;
                        _btBuf[13] = 0x0;
                        _btBuf[14] = 0x0;
                        _btBuf[15] = 0x0;
                        _btBuf[16] = 0x0;
                        _btBuf[17] = 0xe0;
                        _btBuf[18] = 0xff;
                        _btBuf[19] = 0xff;
                        _btBuf[20] = 0xff;
                        _btBuf[21] = 0xff;
                    }
                }
                else
                {
                    for (int i = 0; i < 12; i++)
                    {
                        _btBuf[10 + i] = 0xff;
                    }
                }
            }
            else
            {
                for (int i = 10; i < 22; i++)
                {
                    _btBuf[i] = 0x00;
                }
            }




            // This is a ceiling division. For a full chunk, nIn = 22 + 1363 * 12 = 16378, and
            // (16378 + 507) / 508 = 33 packets.
            int packetCount = (nIn + packetDataLen - 1) / packetDataLen;
            ushort CurPos = 0;
            byte[] dBulk = new Byte[512];
            byte[] reply = new Byte[4];

            dBulk[0] = 1;
            isTransferdata = true;
            for (int i = 0; i < packetCount; i++)
            {

                // Byte 1 is a sequence number that wraps every 64 packets. Bytes 2 and 3 give the
                // data offset low byte first; for packet 1 the offset is 508, which gives 0xFC,
                // 0x01.
                dBulk[1] = (byte)(i % 64);
                CurPos = (ushort)(packetDataLen * i);
                dBulk[2] = (byte)CurPos;
                dBulk[3] = (byte)(CurPos >> 8);
                // Full packets carry 508 bytes. The last one carries the rest, and for 16378 bytes
                // that is 16378 - 32 * 508 = 122 bytes, zero-padded from index 126 to 511.
                if ((i + 1) * packetDataLen < nIn)
                {
                    Array.Copy(_btBuf, packetDataLen * i, dBulk, 4, packetDataLen);
                }
                else
                {
                    int nLeft = nIn - i * packetDataLen;
                    Array.Copy(_btBuf, packetDataLen * i, dBulk, 4, nLeft);
                    nLeft += 4;
                    for (; nLeft < 512; nLeft++)
                    {
                        dBulk[nLeft] = 0;
                    }
                }


                // Every packet must be written and then acknowledged within 500 ms each. The
                // reply's content is not inspected. On failure the busy flag is cleared before
                // returning.
                if (UsbCtrlFunc.BulkWrite(hdev, dBulk, 512, 500) < 0)
                {
                    isTransferdata = false;
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "写错误!" : "Write error!");
                    return 2;
                }
                if (UsbCtrlFunc.BulkRead(hdev, reply, 4, 500) < 0)
                {
                    isTransferdata = false;
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "读错误!" : "Read error!");
                    return 2;
                }

                System.Windows.Forms.Application.DoEvents();

            }
            // This request passes SendCmd's busy check because it is CMD_BUF_FULL, and its answer
            // refreshes the buffer flags that PrintImage checks next.
            if (!SendCmd(CMD_BUF_FULL, 0))
            {
                isTransferdata = false;
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "传输数据错误" : "Data transfering error");
                return 2;
            }
            isTransferdata = false;
            System.Threading.Thread.Sleep(10);
            return 1;
            }
        }
        /// <summary>
        /// 初始化图像信息
        /// </summary>
        /// <param name="bmpPrint"></param>
        /// <param name="pageLength"></param>
        private void InitImageData(Bitmap bmpPrint, float pageLength)
        {
            GC.Collect();

            SetMsg(Langage.Equals("zh-CN") ? "正在收集图像数据... ..." : "Collecting data... ...", string.Empty);
            // The page width in columns is the page length times DPI, rounded; for example, 50 *
            // 11.8 + 0.5 gives 590.
            _nColumnTotalCount = (int)(pageLength * this.PrintSetting.DPI + 0.5f);
            _nColumnLeftCount = _nColumnTotalCount;
            _nCurrentColumnIndex = 0;
            // 32bppArgb, as frmLibUsbPrintCrt: libgdiplus (Mono) corrupts memory when SetImg rotates a 24bpp bitmap that was drawn on.
            Bitmap canvas = new Bitmap(_nColumnTotalCount, this.PrintSetting.MaxDotValue, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics graphics = Graphics.FromImage(canvas);
            graphics.Clear(Color.White);
            // The bitmap is centered on the canvas plus the offsets. For a 590x96 canvas and a
            // 500x80 bitmap with no offsets, x = 45 and y = 8 (the vertical half uses integer
            // division). Materials 4 to 9 are bottom-aligned instead, which gives y = 16.
            int x = (int)((canvas.Width - bmpPrint.Width) / 2f + 0.5f + this.PrintSetting.OffsetH);
            int y = (int)((canvas.Height - bmpPrint.Height) / 2 + 0.5f + this.PrintSetting.OffsetV);
            if (this.PrintSetting.MaterialCode > 3 && this.PrintSetting.MaterialCode < 10)
                y = canvas.Height - bmpPrint.Height + this.PrintSetting.OffsetV;

            // Negative positions are clamped to the top-left. Anything past the right or bottom
            // edge is clipped by DrawImage.
            if (x < 0) x = 0;
            if (y < 0) y = 0;

            graphics.DrawImage(bmpPrint,
               new RectangleF(x, y, bmpPrint.Width, bmpPrint.Height),
               new RectangleF(0, 0, bmpPrint.Width, bmpPrint.Height),
               GraphicsUnit.Pixel);

            graphics.Dispose();

            // From here on, Transfer reads this page's columns through _imgCnvt.GetBytes.
            this._imgCnvt.SetImg(canvas);
            GC.Collect();
        }

        /// <summary>
        /// Only non-empty values replace the stored state and error, but the UI receives both
        /// arguments as given, so an empty one clears its label. Exceptions from BeginInvoke, such
        /// as a form without a handle, are swallowed.
        /// </summary>
        private void SetMsg(string state, string error)
        {
            try
            {
                if(!string.IsNullOrEmpty(state)) this.state = state;
                if (!string.IsNullOrEmpty(error)) this.error = error;
                this.BeginInvoke(updateMessage, state, error);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns true only for an open cover, missing media or an undetected ribbon. The other
        /// conditions only post a message and return false, and when several are set, the last
        /// SetMsg is the one shown.
        /// </summary>
        private bool DevCheckErrMsg(bool blnRuning)
        {

            if (this._TP76ptFlag.FSTA_REG.CoverOpen)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "上盖异常打开" : "Cover is open");
                return true;
            }
            if (this._TP76ptFlag.FSTA_REG.MatIn)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "测不到打印材料" : "No media");
                return true;
            }
            if (this._TP76ptFlag.FSTA_REG.RibEnd)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "光电检测不到色带" : "Cannot find ribbon");
                return true;
            }

            if (this._TP76ptFlag.FSTA_REG.RibBreak)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "色带出错" : "Ribbon error");
            }


            if (_TP76ptFlag.MSTA_REG.RibRdErr)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "色带出错" : "Ribbon error");
            }
            else if (_TP76ptFlag.MSTA_REG.RibEnd)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "色带用完" : "End of ribbon");
            }
            else if (_TP76ptFlag.MSTA_REG.LabEnd)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "贴纸用完" : "End of label");
            }
            else if (_TP76ptFlag.MSTA_REG.LabRdErr)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "贴纸出错" : "Label error");
            }
            return false;
        }

        /// <summary>
        /// 等待打印机的就绪信号
        /// </summary>
        /// <returns></returns>
        bool WaitComOk()
        {
            // This allows up to 20 polls with a 500 ms pause before each, about 10 seconds. The Ok
            // flag is tested before cancellation, so a ready printer wins over a cancel that
            // arrives at the same time. A failed query returns false at once.
            int i = 20;
            while (i > 0)
            {
                System.Threading.Thread.Sleep(500);
                if (!SendCmd(CMD_INQUIRY_STA, 0)) return false;
                if (_TP76ptFlag.MSTA_REG.Ok) return true;
                if (_bCancelled)
                {
                    return false;
                }

                System.Windows.Forms.Application.DoEvents();
                i--;
            }
            return false;
        }

        /// <summary>
        /// Sends stop only if the printer reports that it is printing, then polls up to 50 times at
        /// 120 ms, about 6 seconds. It returns true once printing has stopped or a fatal device
        /// error appears, and false if the printer was idle, a request failed or the wait ran out.
        /// </summary>
        bool StopPrint()
        {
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
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(120);
                    if (!SendCmd(CMD_INQUIRY_STA, 0))
                    {
                        return false;
                    }

                    if (DevCheckErrMsg(true))
                    {
                        // This re-posts the last stored non-empty state and error, so the message
                        // from DevCheckErrMsg stays next to the earlier state.
                        SetMsg(this.state, this.error);
                        return true;
                    }
                    if (!_TP76ptFlag.FSTA_REG.Prting)
                    {
                        SetMsg(Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended", string.Empty);
                        return true;
                    }
                    i++;
                }
            }
            return false;
        }

        bool FinishedPrint()
        {


            // The finish request's own answer is what the loop tests first, so if the printer is
            // already Ok and idle no polling happens.
            if (!SendCmd(CMD_FINISH_PRINT, 0))
            {
                return false;
            }
            int i = 0;
            // Polls up to 50 times at 500 ms, about 25 seconds, while the printer is not Ok or is
            // still printing. The result depends only on whether printing has ended.
            while (((!(_TP76ptFlag.FSTA_REG.Ok)) || _TP76ptFlag.FSTA_REG.Prting) && i < 50)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(500);
                if (!SendCmd(CMD_INQUIRY_STA, 0))
                {
                    return false;
                }
                i++;
            }
            if (!_TP76ptFlag.FSTA_REG.Prting)
            {
                return true;
            }
            return false;
        }

        bool Reposition()
        {
            if (!SendCmd(CMD_INQUIRY_STA, 0))
            {
                return false;
            }
            // A reset is sent only if the printer is not Ok or HeadPush is set. It then allows up
            // to ten 500 ms polls, and returns false when all ten have run.
            if (!_TP76ptFlag.FSTA_REG.Ok || _TP76ptFlag.FSTA_REG.HeadPush)
            {
                if (!SendCmd(CMD_RESET_PRINT, 0))
                {
                    return false;
                }
                int i = 0;
                while (((!(_TP76ptFlag.FSTA_REG.Ok)) || _TP76ptFlag.FSTA_REG.HeadPush) && i < 10)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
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

        /// <summary>
        /// 切换打印中英文
        /// </summary>
        /// <param name="lang"></param>
        public void LangageENCN(string lang)
        {
            // Any value other than "zh-CN" selects English. The button captions PAUSE and CLOSE
            // change here, and btnAssStop_Click compares the button's text against them.
            Langage = lang;
            this.Text = Langage.Equals("zh-CN") ? "打印" : "Print";
            lbltotal.Text = Langage.Equals("zh-CN") ? "总共页数" : "Total pages";
            lblprinted.Text = Langage.Equals("zh-CN") ? "已打印数量" : "Quantity printed";
            PAUSE = Langage.Equals("zh-CN") ? "终止打印" : "Abort";
            CLOSE = Langage.Equals("zh-CN") ? "关闭" : "Close";
            picReDo.Text = Langage.Equals("zh-CN") ? "继续打印" : "Continue";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the dialog. The timer keeps its default interval and is wired to
        /// timerStart_Tick. The continue button starts hidden. The count boxes are read-only and
        /// start at "0" and "1", and the update methods parse them as integers.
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
            this.lblprinted.Location = new System.Drawing.Point(174, 112);
            this.lblprinted.Name = "lblprinted";
            this.lblprinted.Size = new System.Drawing.Size(77, 12);
            this.lblprinted.TabIndex = 30;
            this.lblprinted.Text = "已打印数量：";
            // 
            // PrtCntEdit
            // 
            this.PrtCntEdit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PrtCntEdit.Location = new System.Drawing.Point(277, 109);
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
            this.lbltotal.Location = new System.Drawing.Point(12, 112);
            this.lbltotal.Name = "lbltotal";
            this.lbltotal.Size = new System.Drawing.Size(65, 12);
            this.lbltotal.TabIndex = 28;
            this.lbltotal.Text = "总共页数：";
            // 
            // PrtContIn
            // 
            this.PrtContIn.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PrtContIn.Location = new System.Drawing.Point(104, 108);
            this.PrtContIn.Name = "PrtContIn";
            this.PrtContIn.ReadOnly = true;
            this.PrtContIn.Size = new System.Drawing.Size(26, 21);
            this.PrtContIn.TabIndex = 27;
            this.PrtContIn.Text = "1";
            // 
            // btnAssStop
            // 
            this.btnAssStop.AccessibleName = "终止打印";
            this.btnAssStop.Location = new System.Drawing.Point(120, 76);
            this.btnAssStop.Name = "btnAssStop";
            this.btnAssStop.Size = new System.Drawing.Size(76, 23);
            this.btnAssStop.TabIndex = 31;
            this.btnAssStop.Text = "终止打印";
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
            this.picReDo.Location = new System.Drawing.Point(227, 76);
            this.picReDo.Name = "picReDo";
            this.picReDo.Size = new System.Drawing.Size(76, 23);
            this.picReDo.TabIndex = 35;
            this.picReDo.Text = "继续打印";
            this.picReDo.UseVisualStyleBackColor = true;
            this.picReDo.Visible = false;
            this.picReDo.Click += new System.EventHandler(this.picReDo_Click);
            // 
            // frmPrintCrt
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
            this.Name = "frmPrintCrt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打印";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPrintCrt_FormClosing);
            this.Load += new System.EventHandler(this.frmPrintCrt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
