/*
 * Runs a small WinForms dialog that sends a list of page bitmaps to a USB label printer through
 * HidUsbCtrlFunc vendor requests and bulk writes, and shows state, errors and page counts. Load
 * wires the UI delegates and arms a one-shot timer, whose tick starts a worker thread that runs
 * DoPrint: open the device, check it, read the DPI, start printing, then either stream compressed
 * packet batches built by a second generator thread or send raw column packets page by page, and
 * finally poll until the printer stops. Every SendCmd refreshes the shared status flags that all
 * loops read. The UI thread only sets _bCancelled. The worker threads touch the UI only through
 * BeginInvoke.
 */
using SevenZip.Compression.LZMA;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using SevenZip;

namespace Vellevia.UsbDev
{
    public class frmLibUsbPrintCrt : Form
    {
        /// <summary>
        /// Target of SetMsg's BeginInvoke, so it runs on the UI thread. An empty state or error
        /// blanks its label, and the resume button is shown only while an error is displayed.
        /// </summary>
        public delegate void UpdateMessage(string state, string error);
        public UpdateMessage updateMessage;
        public void UpdateMessageMethod(string state, string error)
        {
            lblmsg.Text = string.IsNullOrEmpty(state) ? "" : (Langage.Equals("zh-CN") ? "状态" : "State") + "：" + state;
            lblerror.Text = string.IsNullOrEmpty(error) ? "" : (Langage.Equals("zh-CN") ? "错误" : "Error") + "：" + error;
            picReDo.Visible = !string.IsNullOrEmpty(error);
            Application.DoEvents();
        }
        /// <summary>
        /// Holds the last non-empty state and error passed to SetMsg, which StopPrint shows again
        /// after a device error.
        /// </summary>
        public string state { get; set; }
        public string error { get; set; }

        public delegate void UpdateBtn(    string msg );
        public UpdateBtn                                updateBtn;
        public void UpdateBtnMethod( string msg )
        {
            btnAssStop.Text = msg;
        }

        public delegate void UpdatePrintedCount(string msg);
        public UpdatePrintedCount                                updatePrintedCount;
        /// <summary>
        /// Adds the device count for the current run to the offset from earlier runs and shows it
        /// only if it lies between 0 and the total. Example: offset 3 and msg "2" give 5, shown if
        /// PrtContIn reads 8. int.Parse throws on text that is not a number.
        /// </summary>
        public void UpdatePrtintedCountMethod(string msg )
        {
            int count = int.Parse(msg) + _nPrintedPageCount;
            int pageCount = int.Parse(PrtContIn.Text);
            if (count <= pageCount && count >= 0)
            {
                PrtCntEdit.Text = count.ToString();
            }
            Application.DoEvents();
        }

        public delegate void UpdatePrintedTotalCount(string msg);
        public UpdatePrintedTotalCount                                updatePrintedTotalCount;
        /// <summary>
        /// The current run only holds the pages still to print, so the offset restores the full
        /// total. Example: 10 pages with 4 printed before a resume gives 6 + 4 = 10.
        /// </summary>
        public void UpdatePrintTotalCountMethod(string msg)
        {
            PrtContIn.Text = (int.Parse(msg) + _nPrintedPageCount).ToString();
            Application.DoEvents();
        }
        /// <summary>
        /// Request codes passed to VendorReq through SendCmd. Some pairs share a value (0x11, 0x14,
        /// 0x19, 0xc5), so both names of a pair send the same request.
        /// </summary>
        internal const byte CMDUSB_SET_MAT = 26;
        public byte CMD_BUF_FULL        = 0x10;
        public byte CMD_INQUIRY_STA     = 0x11;
        public byte CMD_STATR_PRINT     = 0x13;
        public byte CMD_FINISH_PRINT    = 0x11;
        public byte CMD_STOP_PRINT      = 0x14;
        public byte CMD_CHECK_DEVICE    = 0x12;
        public byte CMD_CHECK_RIB       = 0x19;
        public byte CMD_RESET_PRINT     = 0x14;
        public byte CMD_RD_DEV_NAME     = 0x16;
        public byte CMD_STRD_MAT        = 0x18;
        public byte CMD_RETURN_MAT      = 0x19;
        public byte CMD_RD_DEV_USED     = 0x1a;
        public byte CMD_RD_LAB_USED     = 0x1c;
        public byte CMD_RD_RIB_USED     = 0x1e;
        public byte CMD_RD_LAB_DPI      = 0x22;
        public byte CMD_RD_USER_INF     = 0x58;
        public byte CMD_CLR_USER_INF    = 0x59;
        public byte CMD_RD_TIMESTAMP    = 0xb1;
        public byte CMD_SET_TIMESTAMP   = 0xb0;
        public byte CMD_MAT_AUTHEN_RESULT = 0xb6;
        public byte CMD_READ_FIRMWARE_REV = 0xc5;
        public byte CMD_NEXTFRM_FIRMWARE_BULK = 0xc6;
        public byte CMD_READ_REV = 0x17;
        public byte CMD_READ_FWVER = 0xc5;
        public byte CMD_Server_AuthenRequst = 0xd5;
        public byte CMD_Server_AuthenACK = 0xd6;
        public byte CMD_RETURN_UUID = 0xd7;

        /// <summary>
        /// Button captions that btnAssStop_Click compares against to choose an action. LangageENCN
        /// sets them together with the captions it writes.
        /// </summary>
        private string PAUSE =  "终止打印";
        private string Langage = "zh-CN";
        private string CLOSE = "关闭";

        /// <summary>
        /// A handle equal to -1 means no device is open. DoPrint compares against this value before
        /// closing or after opening.
        /// </summary>
        private System.IntPtr hdev = new System.IntPtr( INVALID_HANDLE_VALUE );

        private const int   INVALID_HANDLE_VALUE    = -1;
        /// <summary>
        /// Size of every packet buffer, and the upper limit for a compressed batch in
        /// LZMAPrintImages.
        /// </summary>
        private const int   BufLength               = 4096;

        private string      DevPath { get; set; } = "";
        /// <summary>
        /// Parallel lists with one entry per page to print, copies included. Both are trimmed from
        /// the front as pages are sent or counted as printed.
        /// </summary>
        private List<Bitmap>                    PrintImages { get; set; } = new List<Bitmap>();
        private List<float>                     PageLengths { get; set; } = new List<float>();
        private PrintSetting                    PrintSetting { get; set; } = new PrintSetting();

        /// <summary>
        /// Status decoded from the last answer. SendCmd refreshes it, and the loops read its
        /// FSTA_REG and MSTA_REG flags.
        /// </summary>
        private P76_PRINTER_FLAG                _P76ptFlag = new P76_PRINTER_FLAG();
        private ImgConverter                    _imgCnvt = new ImgConverter();

        /// <summary>
        /// Reply buffer, cleared before each request. DoPrint reads the DPI bytes from it right
        /// after CMD_RD_LAB_DPI.
        /// </summary>
        private byte[]                          _btAnswer = new byte[8];

        /// <summary>
        /// Written by the UI thread and polled by the print worker and the generator thread.
        /// </summary>
        private bool                            _bCancelled = false;
        /// <summary>
        /// True between the bulk write of a raw packet and its CMD_BUF_FULL acknowledgement. While
        /// it is set, SendCmd refuses every other request.
        /// </summary>
        private bool                            isTransferdata = false;
        private Thread                          _thPrint = null;

        //  绘图数据向量
        private int                             _nCurrentColumnIndex = 0;
        /// <summary>
        /// Raw-path state for the current page: total columns, columns not yet sent, and the index
        /// of the next column to send.
        /// </summary>
        private int                             _nColumnLeftCount = 0;
        private int                             _nColumnTotalCount = 0;

        /// <summary>
        /// Packet assembly buffer. Transfer reuses it, and the generator replaces it per packet so
        /// each queued entry is its own array.
        /// </summary>
        private byte[]                          _btBuf = new byte[BufLength];

        /// <summary>
        /// Device-reported pages for the current run, pages in the current run, and pages printed
        /// in earlier runs that the displayed counts add on top.
        /// </summary>
        private int                             _nDevPrintedPageCount = 0;
        private int                             _nPrintPageTotalCount = 0;
        private int                             _nPrintedPageCount = 0;

        // TP86A
        private List<byte[]> bufferList = new List<byte[]>();
        /// <summary>
        /// Packet queue filled by the generator thread and drained by LZMAPrintImages, which takes
        /// at most bufferMAXCount packets per compressed batch. The counters track packets expected
        /// and packets sent. GenerateBufferFinished is false while a generator runs.
        /// </summary>
        private int bufferMAXCount = 8;
        private int bufferCountImage = 0;
        private int bufferTotalCount = 0;
        private int bufferTransferCount = 0;
        private bool GenerateBufferFinished = true;

        private System.ComponentModel.IContainer components = null;
        private Label lblmsg;
        private Label lblprinted;
        private TextBox PrtCntEdit;
        private Label lbltotal;
        private TextBox PrtContIn;
        private System.Windows.Forms.Button btnAssStop;
        private System.Windows.Forms.Timer timerStart;
        private Label lblerror;
        private Button picReDo;

        /// <summary>
        /// Designer constructor; it leaves the page lists empty, so a print from it ends with the
        /// no-data message.
        /// </summary>
        public frmLibUsbPrintCrt()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Expands copies into the page lists. With OneByOne the whole set repeats: pages A,B with
        /// Copy 2 give A,B,A,B. Otherwise each page repeats in place: A,A,B,B. A Copy of 0 leaves
        /// the lists empty, and the second branch needs pageLengths to have an entry for every
        /// bitmap.
        /// </summary>
        public frmLibUsbPrintCrt(
            string devPath,
            List<Bitmap> bitmaps,
            List<float> pageLengths,
            PrintSetting printSetting,
            string lang )
        {
            InitializeComponent();
            LangageENCN(lang);
            StartPosition = FormStartPosition.CenterScreen;
            DevPath = devPath;
            PrintSetting = printSetting.Clone();
            System.GC.Collect();
            PageLengths.Clear();
            PrintImages.Clear();
            if (PrintSetting.OneByOne)
            {
                for (int i = 0; i < PrintSetting.Copy; ++i)
                {
                    PrintImages.AddRange( bitmaps );
                    PageLengths.AddRange( pageLengths );
                }
            }
            else
            {
                for (int i = 0; i < bitmaps.Count; ++i)
                {
                    for (int j = 0; j < PrintSetting.Copy; ++j)
                    {
                        PrintImages.Add( bitmaps[i] );
                        PageLengths.Add( pageLengths[i] );
                    }
                }
            }
        }

        private void frmLibUsbPrintCrt_Load(object sender, EventArgs e)
        {
            // The delegates are created before the timer runs so the worker's BeginInvoke calls
            // always have a target.
            updateMessage = new UpdateMessage(UpdateMessageMethod);
            updateBtn = new UpdateBtn(UpdateBtnMethod);
            updatePrintedCount = new UpdatePrintedCount(UpdatePrtintedCountMethod);
            updatePrintedTotalCount = new UpdatePrintedTotalCount(UpdatePrintTotalCountMethod);
            timerStart.Enabled = true;
        }

        private void frmLibUsbPrintCrt_FormClosing( object sender, FormClosingEventArgs e )
        {
            try
            {
                // Cancel is set and the worker waited for, so its loops have exited before
                // StopPrint talks to the device; the device is then closed.
                _bCancelled = true;
                if( _thPrint != null )
                {
                    _thPrint.Join();
                }
                StopPrint();
                HidUsbCtrlFunc.CloseDev( hdev );
            }
            catch { }
        }

        private void picReDo_Click(object sender, EventArgs e)
        {
            // No second worker is started while the current one still runs.
            if (_thPrint != null && _thPrint.IsAlive)
            {
                return;
            }
            // Clears the cancel flag and re-arms the timer, whose tick starts a new worker on the
            // pages still left in the lists.
            _bCancelled = false;
            timerStart.Enabled = true;
        }

        /// <summary>
        /// Acts on the current caption. With PAUSE it cancels and switches the caption to CLOSE.
        /// With CLOSE it cancels and closes, which runs FormClosing. Any other caption, such as the
        /// designer's initial text, makes a click do nothing.
        /// </summary>
        private void btnAssStop_Click( object sender, EventArgs e )
        {
            if( btnAssStop.Text == PAUSE )
            {
                _bCancelled         = true;  
                btnAssStop.Text     = CLOSE;
            }
            else if( btnAssStop.Text == CLOSE )
            {
                _bCancelled         = true;  
                this.Close();
            }
        }

        private void timerStart_Tick( object sender, EventArgs e )
        {
            // Disabled first so each arming of the timer starts exactly one worker.
            timerStart.Enabled = false;
            // DoPrint's return value is dropped. Only an exception it throws is turned into an
            // error message here.
            _thPrint = new Thread(new ThreadStart(() =>
            {
                try
                {
                    DoPrint();
                }
                catch (Exception ex)
                {
                    SetMsg(string.Empty, ex.Message);
                }
                finally
                {
                    // Pages printed in this run are added to the running offset once. After a
                    // resume, the displayed counts still include earlier runs.
                    _nPrintedPageCount += _nDevPrintedPageCount;
                    _nDevPrintedPageCount = 0;
                    GC.Collect();
                }
            }));
            _thPrint.Start();
        }

        /// <summary>
        /// Apart from CMD_BUF_FULL, requests are refused while a raw packet is in flight. Any
        /// positive VendorReq result counts as success and refreshes the flags. A status inquiry
        /// made while the printing flag is set also updates the device page count and posts it to
        /// the UI.
        /// </summary>
        public bool SendCmd( short wIndex, ushort wValue )
        {
            if( isTransferdata && wIndex != CMD_BUF_FULL )
            {
                SetMsg( Langage.Equals("zh-CN") ? "设备忙，稍后再试" : "Printer is busy ,Try again later", string.Empty);
                return false;
            }
            Array.Clear( _btAnswer, 0 ,_btAnswer.Length );
            if( HidUsbCtrlFunc.VendorReq( hdev, (byte)wIndex, wValue, _btAnswer, 200 ) > 0 )
            {
                _P76ptFlag.Refresh( _btAnswer );
                if(_P76ptFlag.FSTA_REG.PrtSta&&(wIndex==CMD_INQUIRY_STA))
                {
                    _nDevPrintedPageCount=_P76ptFlag.pPageCnt;
                    try
                    {
                        this.BeginInvoke(updatePrintedCount, new object[] { Convert.ToString(_nDevPrintedPageCount)});
                    }
                    catch { }
                    Application.DoEvents();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reopens the device, then runs the TP sequence: check device, wait, read DPI, start
        /// print, send pages, then poll until printing stops. Device types that IsTP rejects skip
        /// all of this and return true at the end. Success requires the device count to reach the
        /// number of pages in this run.
        /// </summary>
        private bool DoPrint()
        {
            try
            {
                this.BeginInvoke(updateBtn, new object[] { CLOSE});
            }
            catch { }
            // A handle left by a previous run is closed first so a resume reopens the device
            // afresh.
            if( hdev != new System.IntPtr( INVALID_HANDLE_VALUE ) )
            {
                HidUsbCtrlFunc.CloseDev( hdev );
                hdev = new System.IntPtr( INVALID_HANDLE_VALUE );
            }
            hdev = HidUsbCtrlFunc.OpenByPath( DevPath );
            if( hdev == new System.IntPtr( INVALID_HANDLE_VALUE ) )
            {
                SetMsg( string.Empty, Langage.Equals("zh-CN") ? "无可用设备！" : "No printer available");
                return false;
            }
            if( PrintImages.Count == 0)
            {
                SetMsg( string.Empty, Langage.Equals("zh-CN") ? "无打印内容！" : "No printer data");
                return false;
            }
            _bCancelled = false;
            _nPrintPageTotalCount = PrintImages.Count;
            _nDevPrintedPageCount = 0;
            try
            {
                this.BeginInvoke(updatePrintedTotalCount, new object[] { _nPrintPageTotalCount.ToString() });
                this.BeginInvoke(updatePrintedCount, new object[] { _nDevPrintedPageCount.ToString() });
            }
            catch { }
            isTransferdata = false;
            if( HidUsbCtrlFunc.IsTP( HidUsbCtrlFunc.GetDevType( DevPath ) ) )
            {
                SetMsg( Langage.Equals("zh-CN") ? "正在检测设备..." : "Detecting the printer...", string.Empty);
                // Material code in the high byte and cut type in the low byte. Example: material 5
                // and cut 1 give 0x0501.
                ushort    wValue = (ushort)((PrintSetting.MaterialCode << 8) + PrintSetting.CutType);
                if( !SendCmd( CMD_CHECK_DEVICE, wValue ) )
                {
                    SetMsg( string.Empty, Langage.Equals("zh-CN") ? "检测设备失败" : "Failed to detect printer");
                    return false;
                }
                if (!WaitComOk() )
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "检测设备超时" : "Detect printer overtime");
                    return false;
                }
                if (DevCheckErrMsg(false))
                    return false;
                // The reply carries DPI values ×100 as little-endian byte pairs, and the pair is
                // chosen by material range: bytes 2–3 for codes up to 3, 0–1 for 4–6, 4–5 for 7–9.
                // The result is not checked, and since the answer was cleared first, a zero reply
                // falls to the 11.8 default below.
                SendCmd( CMD_RD_LAB_DPI, 0 );
                if( PrintSetting.MaterialCode <= 3 )
                {
                     ushort    dpi = (ushort)(_btAnswer[2] + (_btAnswer[3] << 8));
                     PrintSetting.DPI = dpi / 100f;
                }
                else if( PrintSetting.MaterialCode <= 6)
                {
                     ushort    dpi = (ushort)(_btAnswer[0] + (_btAnswer[1] << 8));
                     PrintSetting.DPI = dpi / 100f;
                }
                else if (PrintSetting.MaterialCode <= 9)
                {
                    ushort dpi = (ushort)(_btAnswer[4] + (_btAnswer[5] << 8));
                    PrintSetting.DPI = dpi / 100f;
                }
                else if (PrintSetting.MaterialCode == 10)
                {
                    PrintSetting.DPI = 11.606f;
                }
                else
                {
                     PrintSetting.DPI = 11.8f;
                }
                // Values outside 11 to 12.8 are replaced. Example: a reply of 1181 gives 11.81 and
                // is kept, while 0 becomes 11.8.
                if( PrintSetting.DPI < 11 || PrintSetting.DPI > 12.8f )
                {
                     PrintSetting.DPI = 11.8f;
                }
                 // Deepness goes in the high byte and the low byte is zero. Example: 3 gives
                 // 0x0300.
                 wValue = (ushort)(PrintSetting.Deepness << 8);
                SetMsg( Langage.Equals("zh-CN") ? "启动打印..." : "Start printing...", string.Empty);
                if( !SendCmd( CMD_STATR_PRINT, wValue ) )
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "启动打印失败" : "Failed to start printing"); 
                    return false;
                }
                if ( !WaitComOk() )
                {
                    SetMsg(string.Empty, _bCancelled ? Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended" : Langage.Equals("zh-CN") ? "启动打印命令超时" : "Start printing overtime");
                    return false;
                }
                try
                {
                    this.BeginInvoke(updateBtn, new object[] { PAUSE });
                }
                catch { }
                // The device type decides between the compressed batch path and the raw
                // page-by-page path.
                if( HidUsbCtrlFunc.TPProcessLZMA( HidUsbCtrlFunc.GetDevType( DevPath ) ) )
                {
                    if (!LZMAPrintImages())
                    {
                        // Pages the printer counted are dropped so a resume starts at the first unprinted one.
                        PrintImages.RemoveRange(0, Math.Min(_nDevPrintedPageCount, PrintImages.Count));
                        PageLengths.RemoveRange(0, Math.Min(_nDevPrintedPageCount, PageLengths.Count));
                        return false;
                    }
                }
                else
                {
                    // index stays 0. The iterator removes the front page and its length only after
                    // PrintImage succeeds, so a failed or cancelled page stays in the lists for a
                    // resume. Callees have already shown the failure message.
                    for( int index = 0; PrintImages.Count > 0; PrintImages.RemoveAt(index), PageLengths.RemoveAt(index) )
                    {
                        if (!PrintImage(PrintImages[index], PageLengths[index]) || _bCancelled)
                        {
                            if( _bCancelled )
                            {
                                StopPrint();
                                SetMsg( Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended", string.Empty);
                                return false;
                            }
                            try
                            {
                                this.BeginInvoke(updateBtn, new object[] { CLOSE });
                            }
                            catch { }
                            return false;
                        }
                    }
                }
                try
                {
                    this.BeginInvoke( updateBtn, new object[] { CLOSE } );
                }
                catch { }
                // Sending ends before printing does, so this polls status with no delay until the
                // printing flag clears or a cancel arrives. A device error ends the run with
                // false.
                while( true )
                {
                    if( !SendCmd( CMD_INQUIRY_STA, 0 ) )
                    {
                        SetMsg(string.Empty, Langage.Equals("zh-CN") ? "状态查询命令失败!" : "Failed to check!");
                        return false;
                    }
                    if( DevCheckErrMsg( true ) )
                    {
                        return false;
                    }
                    SetMsg(Langage.Equals("zh-CN") ? "打印中..." : "Printing...", string.Empty);
                    if( !_P76ptFlag.FSTA_REG.PrtSta || _bCancelled )
                    {
                        break;
                    }
                }
                if( _nDevPrintedPageCount >= _nPrintPageTotalCount )
                {
                    SetMsg(Langage.Equals("zh-CN") ? "打印已完成" : "Printing completed", string.Empty);
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Polls every 20 ms: cancel, status, device errors. While columns remain and the printer
        /// buffer is not full, it sends the next packet. When the buffer is full it keeps polling.
        /// It returns true once every column has been sent, which may be before the page is
        /// printed.
        /// </summary>
        private bool PrintImage(Bitmap printImg, float pageLength)
        {
            InitImageData(printImg, pageLength);
            while (true)
            {
                Thread.Sleep(20);
                if (_bCancelled)
                {
                    return false;
                }
                if (!SendCmd(CMD_INQUIRY_STA, 0))
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "状态查询命令失败!" : "Failed to check!"); 
                    return false;
                }
                if (DevCheckErrMsg(true))
                {
                    return false;
                }
                if (_P76ptFlag.FSTA_REG.PrtSta)
                {
                    SetMsg(Langage.Equals("zh-CN") ? "打印中..." : "Printing...", string.Empty);
                }
                if (_nCurrentColumnIndex != _nColumnTotalCount)
                {
                    if (!_P76ptFlag.MSTA_REG.BufFull)
                    {
                        if (_bCancelled)
                        {
                            return false;
                        }
                        if (Transfer() != 1)
                        {
                            return false;
                        }
                        continue;
                    }
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Renders one page onto a white canvas one pixel per column. Its width is the page length
        /// times DPI, rounded: 40 × 11.8 = 472. Its height is MaxDotValue. The canvas goes to
        /// _imgCnvt, where Transfer and the generator read column bytes.
        /// </summary>
        private void InitImageData(Bitmap bmpPrint, float pageLength)
        {
            GC.Collect();
            SetMsg(Langage.Equals("zh-CN") ? "正在收集图像数据... ..." : "Collecting data... ...", string.Empty);
            _nColumnTotalCount = (int)(pageLength * PrintSetting.DPI + 0.5f );
            _nColumnLeftCount  = _nColumnTotalCount;
            _nCurrentColumnIndex = 0;
            Bitmap bmpSrc = new Bitmap( _nColumnTotalCount, PrintSetting.MaxDotValue, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
            Graphics graph = Graphics.FromImage( bmpSrc );
            graph.Clear( Color.White );      
            // Centered horizontally, then shifted by OffsetH.
            int startX = (int)((bmpSrc.Width - bmpPrint.Width) / 2f + 0.5f + PrintSetting.OffsetH);
            int startY = bmpSrc.Height - bmpPrint.Height;
            // For material 10 the vertical shift depends on the integer part of the material
            // height: up to 4 gives 44, 5–9 gives 16, 10–11 gives 6, anything larger gives 0. The
            // bias from the first formula is always replaced by one of these.
            if (PrintSetting.MaterialCode == 10)
            {

                int yBias = PrintSetting.MaxDotValue - (int)(PrintSetting.MaterialHeightmm * PrintSetting.DPI + 0.5f);
                if ((int)PrintSetting.MaterialHeightmm <= 4) 
                {
                    yBias = 44;
                }
                else if ((int)PrintSetting.MaterialHeightmm > 4 && (int)PrintSetting.MaterialHeightmm <= 9)
                {
                    yBias = 16;
                }
                else if((int)PrintSetting.MaterialHeightmm > 9 && (int)PrintSetting.MaterialHeightmm < 12)
                {
                    yBias = 6;
                }
                else
                {
                    yBias = 0;
                }
                startY = (bmpSrc.Height - bmpPrint.Height) / 2 + PrintSetting.OffsetV + yBias;

            }
            else
            {
                // Other materials are centered, moved up 12 rows for codes 7–9, then shifted by
                // OffsetV. Example: canvas 96, image 64, code 8 gives 16 − 12 = 4 plus OffsetV.
                startY = (int)((bmpSrc.Height - bmpPrint.Height) / 2 + ((PrintSetting.MaterialCode == 7 || PrintSetting.MaterialCode == 8 || PrintSetting.MaterialCode == 9) ? -12 : 0) + 0.5f + PrintSetting.OffsetV);
            }
            graph.DrawImage( bmpPrint, new RectangleF( startX, startY, bmpPrint.Width, bmpPrint.Height ), new RectangleF( 0, 0, bmpPrint.Width, bmpPrint.Height ), GraphicsUnit.Pixel );
            graph.Dispose();
            _imgCnvt.SetImg( bmpSrc );
            bmpSrc.Dispose();
            GC.Collect(0);
        }

        /// <summary>
        /// Builds and sends one raw packet. Bytes 0–1 hold the checksum, 2–3 the page bits, 4–5 the
        /// column count, 6 the bytes per column, 8 and 10 are set to 1, and column data starts at
        /// 14. It returns 1 on success and 2 on failure, and the lock serializes calls.
        /// </summary>
        private int Transfer()
        {
            lock (this)
            {
                SetMsg(Langage.Equals("zh-CN") ? "正在传输数据..." : "Data transfering ...", string.Empty);
                Application.DoEvents();
                int realLen = 14;
                int data_len_perColumn = PrintSetting.MaxDotValue / 8;
                _btBuf.Initialize();
                PAGE_REG_BITS xPageBit=new PAGE_REG_BITS();
                if (_nCurrentColumnIndex == 0)
                {
                    xPageBit.PageSt = 1;
                }
                xPageBit.Nodu = PrintSetting.Deepness;
                xPageBit.Mat =
                    PrintSetting.MaterialCode <= 3 ? 0 :
                    PrintSetting.MaterialCode <= 6 ? 6 :
                    PrintSetting.MaterialCode <= 9 ? 7 : 8;
                xPageBit.Cut = PrintSetting.CutType;
                // 4074 data bytes per packet plus the 14-byte header fits BufLength. Example:
                // MaxDotValue 96 gives 12 bytes per column and 339 columns, so 4068 + 14 = 4082
                // bytes.
                int nColsPerPacket = (4074 / (PrintSetting.MaxDotValue / 8));
                if (_nColumnLeftCount > nColsPerPacket )
                {
                    _nColumnLeftCount -= nColsPerPacket;
                    _btBuf[4] = (byte)nColsPerPacket;
                    _btBuf[5] = (byte)(nColsPerPacket >> 8);
                    byte[] columnBytes = _imgCnvt.GetBytes(240, _nCurrentColumnIndex, nColsPerPacket);
                    Array.Copy(columnBytes, 0, _btBuf, 14, columnBytes.Length);
                    realLen += columnBytes.Length;
                    _nCurrentColumnIndex += nColsPerPacket;
                }
                else
                {
                    xPageBit.PageEnd = 1;
                    // Sent pages are removed from the front, so one entry left means this is the
                    // last page of the job.
                    if (PrintImages.Count <= 1)
                    {
                        xPageBit.PrtEnd = 1;
                    }
                    _btBuf[4] = (byte)_nColumnLeftCount;
                    _btBuf[5] = (byte)(_nColumnLeftCount >> 8);
                    byte[] columnBytes = _imgCnvt.GetBytes(240, _nCurrentColumnIndex, _nColumnLeftCount);
                    Array.Copy(columnBytes, 0, _btBuf, 14, columnBytes.Length);
                    realLen += columnBytes.Length;
                    _nCurrentColumnIndex += _nColumnLeftCount;
                }
                Array.Copy(xPageBit.ToBtyeArray(0), 0, _btBuf, 2, 2);
                _btBuf[6] = (byte)data_len_perColumn;
                _btBuf[8] = 1;
                _btBuf[9] = 0;
                _btBuf[10] = 1;
                _btBuf[11] = 0;
                _btBuf[12] = 0;
                _btBuf[13] = 0;
                // Packet length is columns × bytes per column + 14. The checksum adds header bytes
                // 2–13 plus the byte at index 255, 511, … once per full 256 bytes, wrapping at 16
                // bits. Example: 4082 bytes give 15 extra bytes, the last at index 3839.
                ushort packageLen = _btBuf[5];
                packageLen <<= 8;
                packageLen += _btBuf[4];
                packageLen *= _btBuf[6];
                packageLen += 14;
                ushort checkSum = 0;
                for (int i = 2; i < 14; i++)
                {
                    checkSum += _btBuf[i];
                }
                ushort countAddPackageLen = (ushort)(packageLen / 256);
                if (countAddPackageLen > 0)
                {
                    for (int i = 0; i < countAddPackageLen; ++i)
                    {
                        checkSum += _btBuf[(i + 1) * 256 - 1];
                    }
                }
                _btBuf[0] = (byte)checkSum;
                _btBuf[1] = (byte)(checkSum >> 8);
                byte cmd = 0x5a;
                ushort len = (ushort)realLen;
                byte[] buf = new byte[len];
                Array.Copy(_btBuf, 0, buf, 0, len);
                // The announce request carries the length as its value. The flag is set only after
                // it, because the guard in SendCmd would otherwise refuse this request.
                if (!SendCmd(cmd, len))
                {
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "传输数据错误" : "Data transfering error");
                    return 2;
                }
                isTransferdata = true;
                if (HidUsbCtrlFunc.BulkWrite(hdev, buf, len, 500) < 0)
                {
                    isTransferdata = false;
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "批量写错误!" : "Write error!");
                    return 2;
                }
                Application.DoEvents();
                // CMD_BUF_FULL passes the guard while the flag is still set. Its answer refreshes
                // the flags, so the page count read below is current.
                if (!SendCmd(CMD_BUF_FULL, 0))
                {
                    isTransferdata = false;
                    SetMsg(string.Empty, Langage.Equals("zh-CN") ? "传输数据错误" : "Data transfering error");
                    return 2;
                }
                isTransferdata = false;
                _nDevPrintedPageCount = _P76ptFlag.pPageCnt;
                Thread.Sleep(10);
                return 1;
            }
        }
        
        /// <summary>
        /// Up to 20 polls 500 ms apart, about 10 s, waiting for the command-executing flag to
        /// clear. A completed command is checked before cancel, so it wins over a cancel seen in
        /// the same poll.
        /// </summary>
        private bool WaitComOk()
        {
            int nCount = 20;
            while (nCount > 0)
            {
                Thread.Sleep(500);
                if (!SendCmd(CMD_INQUIRY_STA, 0))
                {
                    return false;
                }
                if (!_P76ptFlag.MSTA_REG.ComExeSta)
                {
                    return true;
                }
                if (_bCancelled)
                {
                    return false;
                }
                Application.DoEvents();
                --nCount;
            }
            return false;
        }

        /// <summary>
        /// Sends the stop request only if the printer reports printing, then polls up to 50 times
        /// 120 ms apart, about 6 s. A device error shows the stored messages again and counts as
        /// stopped. It returns false if the printer was idle, a request failed, or the wait ran
        /// out.
        /// </summary>
        private bool StopPrint()
        {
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
                int count = 0;
                while (count < 50)
                {
                    Application.DoEvents() ;
                    Thread.Sleep(120);
                    if (!SendCmd(CMD_INQUIRY_STA, 0))
                    {
                        return false;
                    }
                    if (DevCheckErrMsg(true))
                    {
                        SetMsg(state, error); 
                        return true;
                    }
                    if (!_P76ptFlag.FSTA_REG.PrtSta)
                    {
                        SetMsg(Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended!", string.Empty);
                        return true;
                    }
                    ++count;
                }
            }
            return false;
        }
                        
        /// <summary>
        /// Checks the flags in a fixed order. The first one set posts its error and returns true,
        /// so the order decides which message appears when several flags are set at once.
        /// </summary>
        private bool DevCheckErrMsg(bool blnRuning)
        {
            if (_P76ptFlag.FSTA_REG.CoverOpen)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "上盖没盖好" : "Cover is open"); 
                return true;
            }
            if (_P76ptFlag.FSTA_REG.RibEnd)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "光电检测不到色带" : "Cannot find ribbon");  
                return true;
            }
            if (_P76ptFlag.FSTA_REG.LabEnd)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "贴纸用完" : "End of label"); 
                return true;
            }
            if (_P76ptFlag.FSTA_REG.LabRwErr)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "贴纸读取错误" : "Read label error"); 
                return true;
            }
            if (_P76ptFlag.FSTA_REG.qCutErr)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "切刀出错" : "Cutter error");
                return true;
            }
            if (_P76ptFlag.FSTA_REG.MatOut)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "出口检测不到材料" : "No media"); 
                return true;
            }
            if (_P76ptFlag.MSTA_REG.RibRdErr)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "色带出错" : "Ribbon error"); 
                return true;
            }
            if (_P76ptFlag.MSTA_REG.MatIn)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "入口检测不到材料" : "No media"); 
                return true;
            }
            if (_P76ptFlag.MSTA_REG.LabRdErr)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "贴纸读取错误" : "Read label error"); 
                return true;
            }
            if (_P76ptFlag.MSTA_REG.RibBreak)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "色带断带" : "Ribbon error"); 
                return true;
            }
            if (_P76ptFlag.MSTA_REG.RibOver)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "色带用完" : "End of ribbon"); 
                return true;
            }
            if (_P76ptFlag.MSTA_REG.LabOver)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "贴纸用完" : "End of label"); 
                return true;
            }
            if (_P76ptFlag.FSTA_REG.NeedAuthen)
            {
                SetMsg(string.Empty, Langage.Equals("zh-CN") ? "请联网认证" : "Please connect for authentication"); 
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only non-empty values overwrite the stored state and error. The posted update still gets
        /// both arguments as given, so an empty one blanks its label. Exceptions from BeginInvoke,
        /// such as after the form is gone, are swallowed.
        /// </summary>
        private void SetMsg(string state, string error) 
        {
            try
            {
                if (!string.IsNullOrEmpty(state)) this.state = state;
                if (!string.IsNullOrEmpty(error)) this.error = error;
                this.BeginInvoke(updateMessage, new object[] { state, error });
            }
            catch { }
        }
        private bool LZMAPrintImages()
        {
            // A resumed run waits for the stopped run's generator, then starts from a cleared list.
            while (!GenerateBufferFinished) Thread.Sleep(20);
            GenerateBufferFinished = false;
            bufferList.Clear();
            // Exceptions in the generator are swallowed, and the finished flag is set either way
            // so the sender and later runs are not left waiting.
            new Thread(new ThreadStart(() =>
            {
                try
                {
                    TP86AGenerateBufferList();
                }
                catch (Exception) { }
                GenerateBufferFinished = true;
            })).Start();

            // Keeps going while packets are still queued or the generator thread has not finished,
            // so an empty list alone does not end the job early. A cancel enters it too: the
            // generator stops at once on it, which could otherwise end the loop unchecked.
            while( _bCancelled || (bufferTransferCount < bufferTotalCount && bufferList.Count > 0 ) || !GenerateBufferFinished) 
            {
                if (_bCancelled)//打印被终止
                {
                    StopPrint();
                    SetMsg(Langage.Equals("zh-CN") ? "打印被终止！" : "Printing was suspended", string.Empty);
                    return false;
                }
                // A batch starts with up to 8 queued packets and loses one packet at a time until
                // the compressed result fits BufLength. length ends one below the batch size,
                // hence length + 1 below. Example: five packets compress to 4200 bytes, four fit,
                // and length is 3. A null entry means "wait and retry the same size".
                if( !_P76ptFlag.MSTA_REG.BufFull&& bufferList.Count > 0 )
                {
                    try
                    {
                        byte[] buf = null;
                        int length = Math.Min(bufferMAXCount, bufferList.Count);
                        bool isReturn = false;
                        do
                        {
                            isReturn = false;
                            List<byte> dataToSend = new List<byte>();
                            lock (bufferList)
                            {
                                for (int i = 0; i < length; ++i)
                                {
                                    if (bufferList[i] == null)
                                    {
                                        Thread.Sleep(20);
                                        isReturn = true;
                                        break;
                                    }
                                    dataToSend.AddRange(bufferList[i]);
                                }
                            }
                            if (!isReturn)
                            {
                                buf = LzmaCompress(dataToSend.ToArray());
                                --length;
                            }
                        } while (buf == null || buf.Length > BufLength);
                        SetMsg("正在传送数据... ...", string.Empty);
                        if (TP86ATransfer(buf) == 1)
                        {
                            bufferTransferCount += length + 1;
                            lock (bufferList) bufferList.RemoveRange(0, length + 1);
                            Thread.Sleep(20);
                            if (!SendCmd(CMD_INQUIRY_STA, 0))
                            {
                                SetMsg(string.Empty, "状态查询命令失败!");
                                return false;
                            }
                            SetMsg("打印中...", string.Empty);
                        }
                        else
                        {
                            SetMsg(string.Empty, "传输数据错误!");
                            return false;
                        }
                    }
                    catch (Exception) { }
                    finally
                    {
                        GC.Collect();
                    }
                }
                else
                {
                    // While the printer buffer is full or nothing is queued, it polls every 20 ms.
                    // If printing stops before the queue is drained, it re-polls after 500 ms,
                    // reports any device error, and otherwise treats the run as stopped.
                    Thread.Sleep(20);
                    if (!SendCmd(CMD_INQUIRY_STA, 0))
                    {
                        SetMsg(string.Empty, "状态查询命令失败!");
                        return false;
                    }
                    if (!_P76ptFlag.FSTA_REG.PrtSta)
                    {
                        Thread.Sleep(500);
                        if (!SendCmd(CMD_INQUIRY_STA, 0))
                        {
                            SetMsg(string.Empty, "状态查询命令失败!");
                            return false;
                        }
                        if (DevCheckErrMsg(true))
                        {
                            return false;
                        }
                        SetMsg("打印被终止", string.Empty);
                        try
                        {
                            this.BeginInvoke(updateBtn, new object[] { CLOSE });
                        }
                        catch { }
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Renders each page and cuts it into packets with the same header layout as Transfer. Here
        /// the bytes per column come from the image width rounded up to whole bytes, and the page
        /// bits from ToBtyeArray(1). bufferTotalCount grows per page, so the sender keeps waiting
        /// while pages are still being cut. It stops quietly on cancel.
        /// </summary>
        private void TP86AGenerateBufferList()
        {
            bufferList.Clear();
            bufferTotalCount = 0;
            bufferTransferCount = 0;
            for (int a = 0; a < PrintImages.Count; ++a)
            {
                if (_bCancelled) return;
                InitImageData(PrintImages[a], PageLengths[a]);
                int data_len_perColumn = (_imgCnvt.ImageSize.Width + 7) / 8;
                int nColsPerPacket = (4074 / (PrintSetting.MaxDotValue / 8));
                // Ceiling division. Example: 472 columns at 339 per packet give 2 packets, of 339
                // and 133 columns.
                bufferCountImage = (_nColumnTotalCount + nColsPerPacket - 1) / nColsPerPacket;
                bufferTotalCount += bufferCountImage;

                for (int i = 0; i < bufferCountImage; ++i)
                {
                    if (_bCancelled) return;
                    PAGE_REG_BITS xPageBit=new PAGE_REG_BITS();
                    xPageBit.Nodu = PrintSetting.Deepness;
                    xPageBit.Mat =
                        PrintSetting.MaterialCode <= 3 ? 0 :
                        PrintSetting.MaterialCode <= 6 ? 6 :
                        PrintSetting.MaterialCode <= 9 ? 7 : 8;
                    xPageBit.Cut = PrintSetting.CutType;
                    int nColumCount = 0;
                    if (i == 0)
                    {
                        xPageBit.PageSt = 1;
                    }
                    if (i == (bufferCountImage - 1))
                    {
                        xPageBit.PageEnd = 1;
                        if (a == PrintImages.Count - 1)
                        {
                            xPageBit.PrtEnd = 1;
                        }
                        nColumCount = _nColumnTotalCount - nColsPerPacket * i;
                    }
                    else
                    {
                        nColumCount = nColsPerPacket;
                    }
                    // A fresh array per packet, because the queue keeps references to these
                    // arrays.
                    _btBuf = new byte[BufLength];
                    _btBuf[4] = (byte)nColumCount;
                    _btBuf[5] = (byte)((uint)nColumCount >> 8);
                    byte[] columnBytes = _imgCnvt.GetBytes(240, nColsPerPacket * i, nColumCount);
                    Array.Copy(columnBytes, 0, _btBuf, 14, columnBytes.Length);
                    Array.Copy(xPageBit.ToBtyeArray(1), 0, _btBuf, 2, 2);
                    _btBuf[6] = (byte)data_len_perColumn;
                    _btBuf[8] = 1;
                    _btBuf[9] = 0;
                    _btBuf[10] = 1;
                    _btBuf[11] = 0;
                    _btBuf[12] = 0;
                    _btBuf[13] = 0;
                    ushort dataToSendLen = _btBuf[5];
                    dataToSendLen <<= 8;
                    dataToSendLen += _btBuf[4];
                    dataToSendLen *= _btBuf[6];
                    dataToSendLen += 14;
                    ushort checkSum = 0;
                    for (int j = 2; j < 14; ++j)
                    {
                        checkSum += _btBuf[j];
                    }
                    ushort countAddPackageLen = (ushort)(dataToSendLen / 256);
                    if (countAddPackageLen > 0)
                    {
                        for (int j = 0; j < countAddPackageLen; ++j)
                        {
                            checkSum += _btBuf[(j + 1) * 256 - 1];
                        }
                    }
                    _btBuf[0] = (byte)checkSum;
                    _btBuf[1] = (byte)((uint)checkSum >> 8);
                    lock (bufferList) bufferList.Add(_btBuf);
                }
            }
        }

        /// <summary>
        /// Announces the length with request 0x5c, bulk writes with a 500 ms timeout, waits 50 ms,
        /// then confirms with CMD_BUF_FULL carrying the length. It returns 1 only if all three
        /// steps succeed and 0 otherwise, including for null input.
        /// </summary>
        private int TP86ATransfer( byte[] dataSend, ushort speed = 60 )
        {
            int nAnswer = 0;
            if( dataSend != null )
            {
                byte cmd = 0x5c;
                ushort len = (ushort)dataSend.Length;
                if (SendCmd(cmd, len))
                {
                    if (HidUsbCtrlFunc.BulkWrite(hdev, dataSend, len, 500) > 0)
                    {
                        Thread.Sleep(50);
                        if (SendCmd(CMD_BUF_FULL, len))
                        {
                            nAnswer = 1;
                        }
                    }
                }
            }
            return nAnswer;
        }
        
        
        /// <summary>
        /// Encoder settings: 8 KiB dictionary, position bits 2, literal context bits 3, literal
        /// position bits 0, algorithm 2, 128 fast bytes, bt4 match finder, no end marker. The
        /// output is the coder properties, then the input length as 8 little-endian bytes, then the
        /// compressed stream.
        /// </summary>
        private byte[] LzmaCompress(byte[] inpbuf)
        {
            CoderPropID[] propIDs = new CoderPropID[8] {
                   CoderPropID.DictionarySize,
                   CoderPropID.PosStateBits,
                   CoderPropID.LitContextBits,
                   CoderPropID.LitPosBits,
                   CoderPropID.Algorithm,
                   CoderPropID.NumFastBytes,
                   CoderPropID.MatchFinder,
                   CoderPropID.EndMarker
            };
            object[] properties = new object[8] {
                    0x2000,
                    2,
                    3,
                    0,
                    2,
                    128,
                    "bt4",
                    false
            };

            Encoder enc = new Encoder();

            enc.SetCoderProperties(propIDs, properties);
            System.IO.MemoryStream inMS = new System.IO.MemoryStream(inpbuf);
            System.IO.MemoryStream outMS = new System.IO.MemoryStream();
            enc.WriteCoderProperties(outMS);
            long fileSize = inMS.Length;
            for (int i = 0; i < 8; i++)
            {
                outMS.WriteByte((byte)(fileSize >> (8 * i)));
            }
            enc.Code(inMS, outMS, -1, -1, null);
            return outMS.ToArray();
        }

        /// <summary>
        /// Any value other than "zh-CN" selects English, and a null value throws on Equals. It
        /// writes control captions, so it has to run after InitializeComponent.
        /// </summary>
        public void LangageENCN(string lang)
        {
            Langage = lang;
            this.Text       = Langage.Equals("zh-CN") ? "打印" : "Print";
            lbltotal.Text   = Langage.Equals("zh-CN") ? "总共页数" : "Total pages";
            lblprinted.Text = Langage.Equals("zh-CN") ? "已打印数量" : "Quantity printed";
            PAUSE           = Langage.Equals("zh-CN") ? "终止打印" : "Abort";
            CLOSE           = Langage.Equals("zh-CN") ? "关闭" : "Close";
            picReDo.Text    = Langage.Equals("zh-CN") ? "继续打印" : "Continue";
        }


        /// <summary>
        /// Disposes the designer container, which holds the timer.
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
        /// Designer layout with Chinese captions. The resume button starts hidden until an error is
        /// shown, and the timer keeps its default interval.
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
            // lblmsg
            this.lblmsg.AccessibleName = "准备就绪";
            this.lblmsg.Location = new System.Drawing.Point(28, 48);
            this.lblmsg.Name = "lblmsg";
            this.lblmsg.Size = new System.Drawing.Size(250, 15);
            this.lblmsg.TabIndex = 11;
            this.lblmsg.Text = "准备就绪";
            this.lblmsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // lblprinted
            this.lblprinted.AccessibleName = "已打印数量：";
            this.lblprinted.AutoSize = true;
            this.lblprinted.Location = new System.Drawing.Point(165, 111);
            this.lblprinted.Name = "lblprinted";
            this.lblprinted.Size = new System.Drawing.Size(77, 12);
            this.lblprinted.TabIndex = 30;
            this.lblprinted.Text = "已打印数量：";
            // PrtCntEdit
            this.PrtCntEdit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PrtCntEdit.Location = new System.Drawing.Point(277, 108);
            this.PrtCntEdit.Name = "PrtCntEdit";
            this.PrtCntEdit.ReadOnly = true;
            this.PrtCntEdit.Size = new System.Drawing.Size(26, 21);
            this.PrtCntEdit.TabIndex = 29;
            this.PrtCntEdit.Text = "0";
            // lbltotal
            this.lbltotal.AccessibleName = "总共页数：";
            this.lbltotal.AutoSize = true;
            this.lbltotal.Location = new System.Drawing.Point(12, 111);
            this.lbltotal.Name = "lbltotal";
            this.lbltotal.Size = new System.Drawing.Size(65, 12);
            this.lbltotal.TabIndex = 28;
            this.lbltotal.Text = "总共页数：";
            // PrtContIn
            this.PrtContIn.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PrtContIn.Location = new System.Drawing.Point(93, 108);
            this.PrtContIn.Name = "PrtContIn";
            this.PrtContIn.ReadOnly = true;
            this.PrtContIn.Size = new System.Drawing.Size(26, 21);
            this.PrtContIn.TabIndex = 27;
            this.PrtContIn.Text = "1";
            // btnAssStop
            this.btnAssStop.AccessibleName = "暂停打印";
            this.btnAssStop.Location = new System.Drawing.Point(115, 79);
            this.btnAssStop.Name = "btnAssStop";
            this.btnAssStop.Size = new System.Drawing.Size(76, 23);
            this.btnAssStop.TabIndex = 31;
            this.btnAssStop.Text = "暂停打印";
            this.btnAssStop.UseVisualStyleBackColor = true;
            this.btnAssStop.Click += new System.EventHandler(this.btnAssStop_Click);
            // timerStart
            this.timerStart.Tick += new System.EventHandler(this.timerStart_Tick);
            // lblerror
            this.lblerror.ForeColor = System.Drawing.Color.Red;
            this.lblerror.Location = new System.Drawing.Point(28, 20);
            this.lblerror.Name = "lblerror";
            this.lblerror.Size = new System.Drawing.Size(250, 15);
            this.lblerror.TabIndex = 32;
            this.lblerror.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // picReDo
            this.picReDo.AccessibleName = "继续打印";
            this.picReDo.Location = new System.Drawing.Point(227, 79);
            this.picReDo.Name = "picReDo";
            this.picReDo.Size = new System.Drawing.Size(76, 23);
            this.picReDo.TabIndex = 36;
            this.picReDo.Text = "继续打印";
            this.picReDo.UseVisualStyleBackColor = true;
            this.picReDo.Visible = false;
            this.picReDo.Click += new System.EventHandler(this.picReDo_Click);
            // frmLibUsbPrintCrt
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
            this.Name = "frmLibUsbPrintCrt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打印";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLibUsbPrintCrt_FormClosing);
            this.Load += new System.EventHandler(this.frmLibUsbPrintCrt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
