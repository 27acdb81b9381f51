/*
 * Submits the loaded label document as one job to a print service reached over HTTP on port 15268
 * of ShareMemery.NetWorkIP, then shows the job's progress. On Load, DoPrint takes the first device
 * path the service reports, gives the job a fresh GUID in ShareMemery.NetWorkUserId, builds an
 * SDKSPParamter from printSetting and the text pages of localFileData, and posts it. Once the
 * service accepts the job, a one-second timer calls checkTimeout, which polls by that user id and
 * updates the queue, total and printed counts. The stop button's text doubles as its mode: PAUSE
 * sends a stop request, CLOSE just closes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Vellevia.TP.Editor.ApiModel;
using Vellevia.TP.Editor.Helper;
using Vellevia.UsbDev;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Vellevia.TP.Editor.NetWorkDev
{
    public partial class frmNetWorkPrintCrt : Form
    {
        /// <summary>
        /// Maps the font names shown to the user to the family names sent as FontName; GetFontName
        /// returns "" for any name not listed.
        /// </summary>
        private static readonly Dictionary<string, string> FontDic = new Dictionary<string, string>
        {
                {"宋体（英文不等宽）","Simsun"},
                {"宋体（英文等宽）","NSimsun"},
                {"楷体","KaiTi"},
                {"黑体","SimHei"},
                {"仿宋","FangSong"},
                {"微软正黑体","Microsoft JhengHei"},
                {"细明体","MingLiu"},
                {"微软雅黑","Microsoft YaHei"},
                {"隶书","LiSu"},
                {"华文彩云","STCaiyun"},
                {"华文琥珀","STHupo"},
                {"华文隶书","STLiti"},
                {"华文新魏","STXinwei"},
                {"华文行楷","STXingkai"},
                {"幼圆","YouYuan"},
        };

        /// <summary>
        /// Static, so one timer slot is shared by every instance of this form; StartTimer replaces
        /// it and FormClosing disables whichever timer is current.
        /// </summary>
        private static Timer checkTimer;

        /// <summary>
        /// PAUSE and CLOSE also act as the button's modes, because btnStopPrint_Click compares the
        /// button text against them; LangageENCN rewrites both.
        /// </summary>
        string PAUSE = "终止打印";
        string Langage = "zh-CN";
        string CLOSE = "关闭";
        string PRINTEND = "打印完成";
        /// <summary>
        /// The strings in AlignDATA are the same ones GetAlign recognises.
        /// </summary>
        public string[] FontSizeDATA = new string[] { "自动", "1", "2", "3", "4", "5", "6", "7" };
        public string[] AlignDATA = new string[] { "居左", "居中", "居右" };

        private readonly PrintSetting printSetting = null;
        private readonly LocalFileData localFileData = null;
        private int printHeightpoint = 60;

        /// <summary>
        /// LangageENCN must run after InitializeComponent because it writes to btnStopPrint. The
        /// job starts at Load, not here. With ControlBox off, the button is the user's way out.
        /// </summary>
        public frmNetWorkPrintCrt(PrintSetting _printSetting, LocalFileData _localFileData, string lang)
        {
            InitializeComponent();
            LangageENCN(lang);
            printSetting = _printSetting;
            localFileData = _localFileData;
            //通过属性设置启动界面处于锁定状态
            this.ControlBox = false;
        }
        /// <summary>
        /// 开启定时器
        /// </summary>
        private void StartTimer()
        {
            // A WinForms timer raises Tick on the UI thread, so checkTimeout can touch controls
            // and call Close directly; each poll's HTTP call is synchronous and holds the UI until
            // it returns.
            checkTimer = new Timer();
            checkTimer.Tick += new EventHandler(checkTimeout);//到了时间了执行 
            checkTimer.Enabled = true;//是否执行，设置为可用
            checkTimer.Interval = 1000;//执行时间间隔，单位为毫秒；这里实际间隔为1秒
        }
        /// <summary>
        /// 检查打印是否结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkTimeout(object sender, EventArgs e)
        {
            // On any HTTP failure the reply is "", which Json.NET parses to null, so the method
            // returns and polling simply tries again next second.
            String json = HttpHelper.GetWebResponse("http://" + ShareMemery.NetWorkIP + ":15268/api/Print/GetPrintResultConcurrent?userId=" + Uri.EscapeDataString(ShareMemery.NetWorkUserId), "");

            try
            {
                JObject jmsg = JsonConvert.DeserializeObject<JObject>(json);
                if (jmsg == null)
                    return;
                // resultCode is compared as text; any code other than "0" or "-1" does nothing and
                // the timer keeps running.
                if (jmsg["resultCode"].ToString() == "0")
                {
                    // resultValue's text is parsed a second time, which works whether the service
                    // nests it as an object or sends it as a JSON string.
                    JObject printResult = JsonConvert.DeserializeObject<JObject>(jmsg["resultValue"].ToString());

                    if (printResult != null)
                    {
                        // Detailed fields are read only when no jobs are queued ahead; otherwise
                        // only the queue box is updated.
                        if (printResult["printQueueCount"].ToString() == "0")
                        {
                            // State "1" only disables the button and returns; the counters stay as
                            // they were and polling continues.
                            if (printResult["state"].ToString() == "1")//打印机状态空闲，不depend 排队数
                            {
                                btnStopPrint.Enabled = false;
                                return;
                            }

                            btnStopPrint.Enabled = true;

                            // State "6" stops polling, shows errorMsg when there is one, and turns
                            // the button into CLOSE so the next click just closes.
                            if (printResult["state"].ToString() == "6")//任务被丢弃
                            {
                                checkTimer.Enabled = false;
                                //关闭定时器
                                if (printResult["errorMsg"] != null && !string.IsNullOrWhiteSpace(printResult["errorMsg"].ToString()))
                                {
                                    lblmsg.Text = printResult["errorMsg"].ToString();
                                }
                                btnStopPrint.Text = CLOSE;
                                return;
                            }

                            // Inside this branch the queue count is always "0".
                            PrtContQueue.Text = printResult["printQueueCount"].ToString();

                            // errorMsg wins over printDes; when both are blank, lblmsg keeps its
                            // previous text.
                            if (printResult["errorMsg"] != null && !string.IsNullOrWhiteSpace(printResult["errorMsg"].ToString()))
                            {
                                lblmsg.Text = printResult["errorMsg"].ToString();
                            }
                            else
                            {
                                if (printResult["printDes"] != null && !string.IsNullOrWhiteSpace(printResult["printDes"].ToString()))
                                {
                                    lblmsg.Text = printResult["printDes"].ToString();
                                }
                            }

                            // Totals are kept as the service's raw strings and compared as text
                            // below.
                            PrtContIn.Text = printResult["printPageTotalCount"].ToString();
                            PrtCntEdit.Text = printResult["devPrintedPageCount"].ToString();
                            // State "4" stops polling and switches to CLOSE. The done message
                            // appears only when both counts read the same and the total parses
                            // above zero: "3" and "3" show PRINTEND, while "3" and "2" keep the
                            // last message. A non-numeric total throws and closes the form via the
                            // catch.
                            if (printResult["state"].ToString() == "4")
                            {
                                btnStopPrint.Text = CLOSE;
                                checkTimer.Enabled = false;
                                if (this.PrtContIn.Text == this.PrtCntEdit.Text && !string.IsNullOrWhiteSpace(PrtContIn.Text) && int.Parse(PrtContIn.Text) > 0)
                                {
                                    lblmsg.Text = PRINTEND;
                                }
                            }
                        }
                        else
                        {
                            this.PrtContQueue.Text = printResult["printQueueCount"].ToString();
                        }
                    }
                }
                else if (jmsg["resultCode"].ToString() == "-1")
                {
                    // A "-1" reply stops polling, shows the service's errorMsg and closes the
                    // form.
                    checkTimer.Enabled = false;
                    MessageBox.Show(jmsg["errorMsg"].ToString());
                    this.Close();
                    return;

                }
            }
            catch (Exception e1)
            {
                // A missing field makes an indexer return null, so ToString throws and lands here,
                // which also stops polling and closes the form.
                checkTimer.Enabled = false;
                MessageBox.Show(e1.Message);
                this.Close();
            }



        }
        /// <summary>
        /// 开始打印
        /// </summary>
        private void DoPrint()
        {
            string devicePath = "";
            // connectDevice already shows its message and closes the form on failure, so DoPrint
            // only returns.
            if (!connectDevice(out devicePath))//获取到USB设备
            {
                return;
            }

            // A new GUID per job identifies it in the poll and stop requests; it lives in shared
            // ShareMemery, so a later print replaces it.
            ShareMemery.NetWorkUserId = Guid.NewGuid().ToString();

            SDKSPParamter oSDKSPParamter = new SDKSPParamter();
            // Only the fields below are copied. The rest keep SDKPrintSet defaults: Direction 0,
            // PaperType 1, Height 30, Width 50, Gap 3, Speed 60, MaterialWidthmm 50, zero margins
            // and HoleWidth.
            SDKPrintSet printSetTemp = new SDKPrintSet();


            printSetTemp.Deepness = printSetting.Deepness;
            //设置打印份数
            printSetTemp.Copy = printSetting.Copy;
            //整卷打印，无间隙打印
            printSetTemp.OneByOne = printSetting.OneByOne;
            //打印浓度，起过这个浓度印字模糊
            printSetTemp.MaxDotValue = printSetting.MaxDotValue;
            //打印分辨率
            printSetTemp.DPI = printSetting.DPI;
            //进纸位置点数
            printSetTemp.OffsetH = (int)(printSetting.OffsetH * printSetting.DPI);
            //中心偏移占点数
            printSetTemp.OffsetV = (int)(printSetting.OffsetV * printSetting.DPI);
            //材料型号
            printSetTemp.MaterialCode = printSetting.MaterialCode;
            //材料高度,10mm高的材料
            printSetTemp.MaterialHeightmm = printSetting.MaterialHeightmm;//宽度mm
            //切刀类型
            printSetTemp.CutType = printSetting.CutType;
            //材料高度,
            printSetTemp.PrintHeightdot = printSetting.PrintHeightdot;

            oSDKSPParamter.PrintSet = printSetTemp;

            oSDKSPParamter.UserId = ShareMemery.NetWorkUserId;

            List<SDKPrintPage> printPages = new List<SDKPrintPage>();

            // && binds tighter than ||, so a page is skipped only when it is null or both lines
            // are empty; a page with only a second line still prints.
            if (this.localFileData.Pages != null && this.localFileData.Pages.Count > 0)
            {
                foreach (LocalPageData localPageData in this.localFileData.Pages)
                {
                    if (localPageData == null || string.IsNullOrEmpty(localPageData.FirstLineText) && string.IsNullOrEmpty(localPageData.SecondLineText))//无文字则不打印
                    {
                        continue;
                    }
                    List<SDKPrintPageDrawObject> printsDrawObject = getDrawObjects(localPageData);

                    // AutoLength sends Width 0 instead of the page length. Otherwise the length is
                    // truncated to an int.
                    printPages.Add(new SDKPrintPage()
                    {
                        Width = localPageData.AutoLength ? 0 : (int)localPageData.Length,
                        Repeat = localPageData.Repeat,
                        Rotate = localPageData.Revolve ? 3 : 0,
                        DrawObjects = printsDrawObject
                    });
                    //有转印参数3；没有转印参数 0
                }
            }

            oSDKSPParamter.PrintPages = printPages;

            // Only the first page is checked. getDrawObjects returns an empty list when LineCount
            // is neither 1 nor 2, so such a first page triggers the empty-content message.
            if (oSDKSPParamter.PrintPages != null && oSDKSPParamter.PrintPages.Count > 0 && oSDKSPParamter.PrintPages[0].DrawObjects != null && oSDKSPParamter.PrintPages[0].DrawObjects.Count > 0)
            {
                string strJson = JsonConvert.SerializeObject(oSDKSPParamter);
                // The device path travels in the query string; the DevicePath property of the body
                // is left unset.
                var json = HttpHelper.GetWebResponse("http://" + ShareMemery.NetWorkIP + ":15268/api/Print/DoPrintConcurrent?devicePath=" + Uri.EscapeDataString(devicePath), strJson);

                try
                {
                    JObject jmsg = JsonConvert.DeserializeObject<JObject>(json);

                    if (jmsg != null)
                    {
                        // Only "0" starts polling. An empty reply parses to null and skips both
                        // branches, leaving the form open without a timer.
                        if (jmsg["resultCode"].ToString() == "0")//成功把任务提交到后台
                        {
                            StartTimer();
                        }
                        else if (jmsg["resultCode"].ToString() == "-1")
                        {
                            MessageBox.Show(jmsg["errorMsg"].ToString());
                            this.Close();
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    this.Close();
                }
            }
            else { MessageBox.Show("打印内容为空！"); this.Close(); }
        }
        /// <summary>
        /// 判断是否连接了设备
        /// </summary>
        private bool connectDevice(out string devicePath)
        {
            // The service answers with a resultValue holding an array of paths; the first one is
            // used when several are listed.
            devicePath = "";
            String json = HttpHelper.GetWebResponse("http://" + ShareMemery.NetWorkIP + ":15268/api/Device/GetDevicePaths", "");

            // HttpHelper returns "" on any failure, so no reply and an unreachable service look
            // the same.
            if (string.IsNullOrWhiteSpace(json))
            {
                MessageBox.Show("打印机未找到");
                this.Close();
                return false;
            }
            try
            {
                JObject jmsg = JsonConvert.DeserializeObject<JObject>(json);
                if (jmsg != null)
                {
                    if (jmsg["resultCode"].ToString() == "0")
                    {
                        JArray devicePaths = JsonConvert.DeserializeObject<JArray>(jmsg["resultValue"].ToString());
                        if (devicePaths != null && devicePaths.Count > 0)
                        {
                            devicePath = devicePaths[0].ToString();
                        }
                    }
                    else if (jmsg["resultCode"].ToString() == "-1")
                    {
                        MessageBox.Show(jmsg["errorMsg"].ToString());
                        this.Close();
                        return false;

                    }
                }
            }
            catch (Exception e1)
            {
            }
            // No device found, or a reply that could not be read, is the same as no reply.
            if (devicePath == "")
            {
                MessageBox.Show("打印机未找到");
                this.Close();
                return false;
            }
            return true;


        }


        /// <summary>
        /// 返回打印对像属性
        /// </summary>
        /// <param name="localPageData"></param>
        /// <returns></returns>
        private static List<SDKPrintPageDrawObject> getDrawObjects(LocalPageData localPageData)
        {
            // Each page yields at most one TEXT object. Two lines are joined with "\n" into a
            // single object, positioned at X from the margin and Y 0, with FontStyle set to 1.
            List<SDKPrintPageDrawObject> drawObjects = new List<SDKPrintPageDrawObject>();

            if (localPageData.LineCount == 1)
            {
                drawObjects.Add(new SDKPrintPageDrawObject()
                {
                    X = GetX(localPageData),
                    Y = GetY(localPageData),
                    Width = (int)GetFontWidth(localPageData.FontSize, localPageData.FontName, localPageData.FirstLineText),
                    Height = (int)GetFontHeight(localPageData.FontSize, localPageData.FontName, localPageData.FirstLineText),
                    Content = localPageData.FirstLineText,
                    FontName = GetFontName(localPageData.FontName),
                    FontStyle = 1,
                    Align = GetAlign(localPageData.Align),
                    FontSize = localPageData.FontSize,
                    Format = "TEXT"
                });
            }
            else if (localPageData.LineCount == 2)
            {
                drawObjects.Add(new SDKPrintPageDrawObject()
                {
                    X = GetX(localPageData),
                    Y = GetY(localPageData),
                    Width = (int)GetFontWidth(localPageData.FontSize, localPageData.FontName, localPageData.FirstLineText + "\n" + localPageData.SecondLineText),
                    Height = (int)GetFontHeight(localPageData.FontSize, localPageData.FontName, localPageData.FirstLineText + "\n" + localPageData.SecondLineText),
                    Content = localPageData.FirstLineText + "\n" + localPageData.SecondLineText,
                    FontName = GetFontName(localPageData.FontName),
                    FontStyle = 1,
                    Align = GetAlign(localPageData.Align),
                    FontSize = localPageData.FontSize,
                    Format = "TEXT"
                });
            }


            return drawObjects;
        }

        /// <summary>
        /// Resolves every address registered for the local host name.
        /// </summary>
        public static IPAddress[] GetLocalIPAddresses()
        {
            return Dns.GetHostAddresses(Dns.GetHostName());
        }

        /// <summary>
        /// The accepted strings match AlignDATA and map to 0, 1 and 2; anything else, null
        /// included, gives 0.
        /// </summary>
        private static int GetAlign(string strAlign)
        {
            int align = 0;
            if (strAlign == "居左")
            {
                align = 0;
            }
            else if (strAlign == "居中")
            {
                align = 1;
            }
            else if (strAlign == "居右")
            {
                align = 2;
            }
            return align;
        }

        private static string GetFontName(string fontName)
        {
            if (FontDic.ContainsKey(fontName))
                return FontDic[fontName];
            else
                return "";
        }
        /// <summary>
        /// 返回Y轴点数
        /// </summary>
        /// <param name="localPageData"></param>
        /// <returns></returns>
        private static decimal GetY(LocalPageData localPageData)
        {
            // Y is always 0.
            return 0;
        }
        /// <summary>
        /// 返回X轴点数
        /// </summary>
        /// <param name="localPageData"></param>
        /// <returns></returns>
        private static decimal GetX(LocalPageData localPageData)
        {
            // Margins is cast through float and truncated to an int, so 2.7 gives 2; if a cast
            // fails, the catch leaves 0.
            int TextX = 0;
            try
            {
                TextX = (int)(float)localPageData.Margins;
            }
            catch
            {
            }
            return TextX;

        }
        /// <summary>
        /// 计算字符宽度
        /// </summary>
        /// <param name="strFontSize"></param>
        /// <param name="fontName"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private static float GetFontWidth(string strFontSize, string fontName, string content)
        {
            // A size such as "自动" does not parse and leaves 0. Constructing a Font of size 0 then
            // throws, which the catch turns into a width of 0, the value the draw object treats as
            // automatic.
            float fontWidth = 0;

            try
            {
                int fontSize = 0;
                int.TryParse(strFontSize, out fontSize);
                // The 1×1 bitmap exists only to supply a Graphics for MeasureString.
                using (var bitmap = new Bitmap(1, 1))
                using (var graphic = Graphics.FromImage(bitmap))
                using (Font font = new Font(fontName, fontSize))
                {
                    fontWidth = graphic.MeasureString(content, font).Width;
                }
            }
            catch
            {

            }
            return fontWidth;
        }
        /// <summary>
        /// 计算字符高度
        /// </summary>
        /// <param name="strFontSize"></param>
        /// <param name="fontName"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private static float GetFontHeight(string strFontSize, string fontName, string content)
        {
            // Same steps as GetFontWidth. The height of content containing "\n" covers both lines,
            // and an unparsable size again yields 0.
            float fontHeight = 0;
            try
            {
                int fontSize = 0;
                int.TryParse(strFontSize, out fontSize);
                using (var bitmap = new Bitmap(1, 1))
                using (var graphic = Graphics.FromImage(bitmap))
                using (Font font = new Font(fontName, fontSize))
                {
                    fontHeight = graphic.MeasureString(content, font).Height;
                }
            }
            catch
            {

            }
            return fontHeight;
        }
        /// <summary>
        /// Any value other than exactly "zh-CN" selects English. The button text is reset to PAUSE,
        /// so calling this again after a job ends turns the button back into a stop request.
        /// </summary>
        public void LangageENCN(string lang)
        {
            Langage = lang;

            this.Text = Langage.Equals("zh-CN") ? "打印" : "Print";
            PAUSE = Langage.Equals("zh-CN") ? "终止打印" : "Abort";
            CLOSE = Langage.Equals("zh-CN") ? "关闭" : "Close";
            btnStopPrint.Text = PAUSE;
        }
        /// <summary>
        /// Hashes the GB2312 bytes of the string with MD5 and returns 32 hex digits; "x2" already
        /// gives lowercase, so ToLower changes nothing.
        /// </summary>
        public static string StrToMD5(string str)
        {
            byte[] buffer = Encoding.GetEncoding("GB2312").GetBytes(str);
            MD5 CryptMD5 = new MD5CryptoServiceProvider();
            byte[] bufferMD5 = CryptMD5.ComputeHash(buffer);
            string strNew = "";
            for (int i = 0; i < bufferMD5.Length; i++)
            {
                strNew += bufferMD5[i].ToString("x2");
            }
            return strNew.ToLower();
        }

        /// <summary>
        /// DoPrint runs before the form first appears, so its synchronous HTTP calls delay showing
        /// it, and Close here ends the form before it is seen.
        /// </summary>
        private void frmNetWorkPrintCrt_Load(object sender, EventArgs e)
        {
            DoPrint();
        }

        /// <summary>
        /// The button text selects the action. A stop request closes the form on a "0" or "-1"
        /// reply or on an exception; an empty reply parses to null and leaves the form open.
        /// </summary>
        private void btnStopPrint_Click(object sender, EventArgs e)
        {
            if (btnStopPrint.Text == this.CLOSE)
            {
                this.Close();
            }
            else if (btnStopPrint.Text == this.PAUSE)
            {
                var json = HttpHelper.GetWebResponse("http://" + ShareMemery.NetWorkIP + ":15268/api/Print/StopPrintConcurrent?userId=" + Uri.EscapeDataString(ShareMemery.NetWorkUserId), "");
                try
                {
                    JObject jmsg = JsonConvert.DeserializeObject<JObject>(json);

                    if (jmsg != null)
                    {
                        if (jmsg["resultCode"].ToString() == "0")//成功把任务提交到后台
                        {
                            //关闭定时器
                            this.Close();
                            return;
                        }
                        else if (jmsg["resultCode"].ToString() == "-1")
                        {
                            MessageBox.Show(jmsg["errorMsg"].ToString());
                            this.Close();
                            return;
                        }
                    }
                }
                catch (Exception e1)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Disabling the shared timer here stops any further polls once the form closes by any
        /// path.
        /// </summary>
        private void frmNetWorkPrintCrt_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (checkTimer != null)
            {
                checkTimer.Enabled = false;
            }
        }
    }
}
