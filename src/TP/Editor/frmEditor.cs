/*
 * Main editor window for a document of printable pages: it creates, opens, saves and imports that
 * document and prints it over the network, HID or LibUSB, or Bluetooth. The constructor sets up
 * embedded-assembly loading, option lists, USB watching and window scaling. Load, New and Open
 * then run the same order: load the document, then refresh the file settings, page settings, grid
 * and preview for CurrentPageIndex. localFileData holds the open document, and localPageDataTemp
 * is a scratch page shared by import and print. USB insert and remove events re-run GetDeviceName
 * on the UI thread, which sets devicePath, and printing branches on that value and the
 * network-mode flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Vellevia.TP.Editor.Helper;
using Vellevia.UsbDev;
using System.Drawing.Printing;
using System.Reflection;
using Newtonsoft.Json;
using System.IO;
using System.Resources;
using System.Drawing;
using Vellevia.TP.Editor.Properties;
using System.Threading;
using System.Drawing.Text;
using System.Management;
using ExcelDataReader;
using Vellevia.TP.Editor.NetWorkDev;
using InTheHand.Net.Bluetooth;

namespace Vellevia.TP.Editor
{
    public partial class frmEditor : Form
    {
        /// <summary>
        /// Option lists for the editor's choices. Pages store the chosen text, and FindIndex maps
        /// it back to a position, so the order of entries matters: for example, Cut is sent to the
        /// printer as its index in CutTypeDATA.
        /// </summary>
        public string[] DeepnessDATA = new string[7] { "1", "2", "3", "4", "5", "6", "7" };
        public string[] MaterialDATA = new string[15] { "1.0套管", "4.0套管", "6.0套管", "6mm贴纸", "9mm贴纸", "12mm贴纸", "Φ2热缩管", "Φ3热缩管", 
            "Φ4热缩管", "Φ5热缩管", "Φ6热缩管", "Φ7热缩管", "4mm标记条", "4.6mm标记条", "9mm标记条" };
        public string[] CutTypeDATA = new string[3] { "无", "半切", "划线" };
        public string[] FontSizeDATA = new string[8] { "自动", "1", "2", "3", "4", "5", "6", "7" };
        /// <summary>
        /// Only the preset names are listed here; the constructor appends every installed family
        /// not already in the list, so these presets stay first.
        /// </summary>
        public List<string> FontNameDATA = new List<string>()
        {             
           "黑体",
            "Arial",
            "Arialbd",
            "Calibri",
            "Calibrib",
            "宋体",
            "楷体",
            "Swis721 BT",
        };
        public string[] DirectionDATA = new string[2] { "横向", "竖向" };
        public string[] EffectDATA = new string[7] { "无", "边框", "加粗", "倾斜", "下划线", "删除线", "690线" };
        /// <summary>
        /// The first entry is the no-serial choice; import resets each page's SNType to it.
        /// </summary>
        public string[] SNTypeDATA = new string[5] { "无", "0-999", "00-FF", "A-Z", "a-z" };
        public string[] AlignDATA = new string[3] { "居左", "居中", "居右" };
        public string[] CharWidthDATA = new string[8] { "100%", "90%", "80%", "75%", "70%", "60%", "50%", "25%" };
        public string[] CharSpaceDATA = new string[3] { "标准", "紧缩", "加宽" };
        public readonly string SNTag = "№";
        public readonly string SUPTag = "㊤";
        public readonly string SUBTag = "㊦";
        public readonly string TEXTTag = "㊣";
       
        public readonly string Title = "TP-Editor 1.2";
        public string EDIT = "编辑...";
        public string PRINT = "打印...";

        private ComponentResourceManager crm;
        /// <summary>
        /// Both paths sit in the user's Personal folder. The size file holds a single number that
        /// InitControlDpi reads as the window scale.
        /// </summary>
        private string tpEditorIpPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\tpEditorIp.txt";
        private string frmTPEditorSizePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\frmTPEditorSize.txt";

        /// <summary>
        /// Current window scale, copied from ShareMemery.ExpandMultiple in InitControlDpi and used
        /// to initialise the scaler and the scale combo box.
        /// </summary>
        private float expandMultiple = 1f;
        private int EditLine = 1;
        private string localFilePath = "";
        /// <summary>
        /// Stays null until InitLocalFileData runs in Load, so nothing that reads it may run before
        /// the form has loaded.
        /// </summary>
        private LocalFileData localFileData = null;
        /// <summary>
        /// Scratch page shared by import, where it is the template cloned for each row, and
        /// printing, where it holds the page being rendered.
        /// </summary>
        private LocalPageData localPageDataTemp = null;

        /// <summary>
        /// Defaults only; GetMaterialInfo overwrites all four before each print.
        /// </summary>
        private int materialCode = 5;
        private int materialHeightmm = 7;
        private int materialHeightpoint = 84;
        private int printHeightpoint = 60;
        /// <summary>
        /// Divisor that turns a rendered bitmap's pixel width into the page-length units used by
        /// Length and Margins.
        /// </summary>
        private float dpiY = 11.8f;

        /// <summary>
        /// Empty when no USB printer was found. Network printing runs only while this is empty, so
        /// a detected USB device takes priority over network mode.
        /// </summary>
        private string devicePath = "";
        FormScaler _scaler = new FormScaler();

        /// <summary>
        /// Created by InitUsbEvent and set back to null if setup fails.
        /// </summary>
        ManagementEventWatcher insertWatcher = null;
        ManagementEventWatcher removeWatcher = null;
        List<string> resourceKeyLog = new List<string>();
        /// <summary>
        /// Setup order matters: the assembly resolver is hooked before InitializeComponent so
        /// embedded libraries can load when controls are built, and the option lists are filled
        /// before InitControlOption uses them.
        /// </summary>
        public frmEditor()
        {
            //set dll from embbed resource
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            InitializeComponent();
            this.Text = Title;

            //find all installed fonts in this pc
            InstalledFontCollection installedFonts = new InstalledFontCollection();
            FontFamily[] installfonts = installedFonts.Families;
            // Installed families whose name is already a preset are skipped, so no font is listed
            // twice.
            List<string> fontNames = (from f in installfonts where !FontNameDATA.Contains(f.Name) select f.Name).ToList();
            FontNameDATA.AddRange(fontNames);
            InitControlOption();

            // USB watching is started only in USB mode; in network mode no watchers exist.
            if (!ShareMemery.IsNetWorkDevice)
            {
                InitUsbEvent();
            }
            // Scaling is chosen here and applied by the scaler before the scale combo box is built
            // and ticked with the same value.
            InitControlDpi(this);

            CreateScaleComboBox();
            UpdateScaleChecked(expandMultiple);

            //设置窗体居中
            Rectangle rect = Screen.FromControl(this).WorkingArea; //获取屏幕工作区大小
            // Centres the window in the working area of its screen; for example, a working area at
            // left 0 that is 1920 wide with a 1000-wide window gives Left = 460.
            this.Left = rect.Left + (rect.Width - this.Width) / 2;
            this.Top = rect.Top + (rect.Height - this.Height) / 2;
        }

        /// <summary>
        /// Picks a default scale from the primary screen size. For example, 2560x1440 gives 1.2,
        /// 1920x1080 gives 1.1 because the width is above 1366, and 1366x768 gives 1.0. A number
        /// saved in the size file replaces that default.
        /// </summary>
        private void InitControlDpi(Form form)
        {
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;
            if (screenWidth > 1920 || screenHeight > 1080)
            {
                ShareMemery.ExpandMultiple = 1.2f;
            }
            else if (screenWidth > 1366 || screenHeight > 768)
            {
                ShareMemery.ExpandMultiple = 1.1f;
            }
            else
            {
                ShareMemery.ExpandMultiple = 1.0f;
            }
            //读取缓存文件预设界面大小
            if (File.Exists(frmTPEditorSizePath))
            {
                string textSize = File.ReadAllText(frmTPEditorSizePath);
                // A saved scale overrides the screen-size default; text that is not a number
                // keeps the default.
                float savedMultiple;
                if (float.TryParse(textSize, out savedMultiple)) ShareMemery.ExpandMultiple = savedMultiple;
            }
            expandMultiple = ShareMemery.ExpandMultiple;
            //初始化数据
            this.AutoScaleMode = AutoScaleMode.None;
            _scaler.Init(this, expandMultiple);
        }

        private void frmEditor_Load(object sender, EventArgs e)
        {
            // Resources are applied before any data refresh, so refreshed texts are not
            // overwritten afterwards.
            ApplyResource(this);
            // An empty path makes a new document, and the four refreshes below read its
            // CurrentPageIndex.
            InitLocalFileData("");
            RefreshFileSetting();
            RefreshPageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
            //usb模式 返回当前连接的正确打印机名称
            if (!ShareMemery.IsNetWorkDevice)
            {
                // In USB mode this fills devicePath before the network check below, so a connected
                // USB printer keeps the network setup from running.
                GetDeviceName();
            }
            //判断设备模式
            //网络模式 
            if (ShareMemery.IsNetWorkDevice && string.IsNullOrWhiteSpace(devicePath))
            {
                //网络模式 连接最后一次ip的打印机
                if (File.Exists(ShareMemery.TpEditorIpPath))
                {
                    try
                    {
                        // Any error while reading or checking the saved address is ignored, and
                        // the fallback below applies.
                        string ip = File.ReadAllText(ShareMemery.TpEditorIpPath);
                        if (!string.IsNullOrWhiteSpace(ip))
                        {
                            // Only text that passes IsIPAddress is used; anything else leaves
                            // NetWorkIP as it was.
                            if (IsIPAddress(ip))
                            {
                                ShareMemery.NetWorkIP = ip;
                                tslPrinterState.Text = ip;
                                // The request to the saved address runs on its own thread so the
                                // window can open without waiting on the network; its response is
                                // not used here.
                                new System.Threading.Thread(() =>
                                    {
                                        HttpHelper.GetWebResponse("http://" + ShareMemery.NetWorkIP + ":15268/api/Device/GetDevicePaths", "");
                                    }).Start();
                            }
                        }
                    }
                    catch { }
                }

                // Loopback is the fallback when no valid saved address exists.
                if (string.IsNullOrWhiteSpace(ShareMemery.NetWorkIP))
                {
                    string ip = "127.0.0.1";
                    ShareMemery.NetWorkIP = ip;
                    tslPrinterState.Text = ip;
                }
                //网络模式不需要的控件，按钮一并初始化
                lblprintrange.Visible = false;
                numrangeStart.Visible = false;
                lblrangeTo.Visible = false;
                numrangeEnd.Visible = false;
                chkprintRange.Visible = false;
                lblsupsub.Visible = false;
                btnsup.Visible = false;
                btnsub.Visible = false;
                btnEndsupsub.Visible = false;
                lblSn.Visible = false;
                cmbSnType.Visible = false;
                txtSnStart.Visible = false;
                lblLine.Visible = false;
                txtSnEnd.Visible = false;
                lblcharwidth.Visible = false;
                cmbcharWidth.Visible = false;
                lblcharspace.Visible = false;
                numcharSpace.Visible = false;
                lbleffect.Visible = false;
                cmbeffect.Visible = false;
                lblDirection.Visible = false;
                cmbDirection.Visible = false;
                tsbtnInsertSymbol.Visible = false;
                tsbtnInsertImage.Visible = false;
            }
        }
        private void frmEditor_Activated(object sender, EventArgs e)
        {

        }

        private void frmEditor_SizeChanged(object sender, EventArgs e)
        {
        }

        private void frmEditor_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Yes cancels this close and starts a save, so the window stays open and a later close
        /// asks again. No lets the close go ahead without saving.
        /// </summary>
        private void frmEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "是否保存？" : "Save the changes?", Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            switch (result)
            {
                case DialogResult.Yes:
                    e.Cancel = true;
                    tsmSave.PerformClick();
                    break;
                case DialogResult.No:
                    break;
            }
        }

        //监听是否有usb打印机连接当前电脑
        private void InitUsbEvent()
        {
            try
            {
                ManagementScope managementScope = new ManagementScope(@"root\CIMV2");
                managementScope.Options.EnablePrivileges = true;
                // USB插入事件
                WqlEventQuery insertQuery = new WqlEventQuery("__InstanceCreationEvent", new TimeSpan(0, 0, 3), "TargetInstance isa 'Win32_USBControllerDevice'"); //每隔3秒扫描一次，判断USB是否连接
                insertWatcher = new ManagementEventWatcher(managementScope, insertQuery);
                insertWatcher.EventArrived += new EventArrivedEventHandler(InsertWatcher_EventArrived);
                insertWatcher.Start();

                // USB拔出事件
                WqlEventQuery removeQuery = new WqlEventQuery("__InstanceDeletionEvent", new TimeSpan(0, 0, 3), "TargetInstance isa 'Win32_USBControllerDevice'");   //每隔3秒扫描一次，判断USB是否连接
                removeWatcher = new ManagementEventWatcher(managementScope, removeQuery);
                removeWatcher.EventArrived += new EventArrivedEventHandler(RemoveWatcher_EventArrived);
                removeWatcher.Start();
            }
            catch
            {
                if (insertWatcher != null)
                {
                    insertWatcher.Stop();
                    insertWatcher = null;
                }
                if (removeWatcher != null)
                {
                    removeWatcher.Stop();
                    removeWatcher = null;
                }
            }
        }
        /// <summary>
        /// WMI raises this on its own thread, so GetDeviceName is run through Invoke on the UI
        /// thread, where it may update the status label. Errors from Invoke, for example after the
        /// window is gone, are ignored.
        /// </summary>
        private void RemoveWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            try
            {
                WatcherUSBDEVICE watchDev = new WatcherUSBDEVICE(GetDeviceName);
                this.Invoke(watchDev);
            }
            catch { }
        }

        private void InsertWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            try
            {
                WatcherUSBDEVICE watchDev = new WatcherUSBDEVICE(GetDeviceName);
                this.Invoke(watchDev);
            }
            catch { }
        }

        /// <summary>
        /// Clears devicePath first, then tries HID devices and, if none are found, LibUSB devices;
        /// the first path found is used. With neither, the status label shows the no-printer text
        /// and devicePath stays empty, which lets network printing run. Exceptions leave devicePath
        /// empty.
        /// </summary>
        public void GetDeviceName()
        {
            try
            {
                devicePath = "";
                List<string> devPaths = HidUsbCtrlFunc.GetDevPaths();
                if (devPaths != null && devPaths.Count > 0)
                {
                    devicePath = devPaths[0];
                    tslPrinterState.Text = HidUsbCtrlFunc.GetDevName(devicePath);
                }
                else
                {
                    //LibUSB驱动
                    devPaths = UsbCtrlFunc.GetDevPaths();
                    if (devPaths != null && devPaths.Count > 0)
                    {
                        devicePath = devPaths[0];
                        tslPrinterState.Text = HidUsbCtrlFunc.GetDevName(devicePath);
                    }
                    else
                    {
                        tslPrinterState.Text = Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "打印机未连接" : "No Printer";
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Messages with id 0x14 return without reaching base.WndProc, so the default handling for
        /// that message never runs for this window.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x14)
            {
                return;
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Loads a missing assembly from a byte array in Properties.Resources. The key is the
        /// simple name with dots turned into underscores: "Foo.Bar, Culture=neutral" and
        /// "Foo.Bar.dll" both become "Foo_Bar". Names ending in "_resources" return null, so
        /// satellite resource lookups fall through to the runtime.
        /// </summary>
        System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Console.WriteLine(args.Name);
            string dllName = args.Name.Contains(",") ? args.Name.Substring(0, args.Name.IndexOf(',')) : args.Name.Replace(".dll", "");
            dllName = dllName.Replace(".", "_");
            if (dllName.EndsWith("_resources")) return null;
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(GetType().Namespace + ".Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            byte[] bytes = (byte[])rm.GetObject(dllName);
            // An assembly not embedded under exactly the derived key is left to the runtime.
            if (bytes == null) return null;
            return System.Reflection.Assembly.Load(bytes);
        }

        private void tsmNew_Click(object sender, EventArgs e)
        {
            // Clearing the path means the next Save asks for a file name.
            localFilePath = "";
            InitLocalFileData("");
            RefreshFileSetting();
            RefreshPageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        private void tsmOpen_Click(object sender, EventArgs e)
        {
            if (fileOpenDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The path is stored only after loading succeeds, so a failed open keeps the
                    // previous path for Save.
                    InitLocalFileData(fileOpenDialog.FileName);
                    localFilePath = fileOpenDialog.FileName;
                    RefreshFileSetting();
                    RefreshPageSetting(localFileData.CurrentPageIndex);
                    RefreshDgvData(localFileData.CurrentPageIndex);
                    RefreshPreview(localFileData.CurrentPageIndex);
                }
                catch
                {
                    MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "文件打开失败" : "Failed to open the file");
                }
            }
        }

        /// <summary>
        /// Imports rows from the first sheet of a workbook as pages, replacing every page in the
        /// document. Columns, when present: 0 first line, 1 second line, 2 length, 3 repeat, 4 font
        /// size.
        /// </summary>
        private void tsmExport_Click(object sender, EventArgs e)
        {
            //第一步：读取excel文件，导出数据，更新界面数据显示
            if (fileOpenDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (FileStream stream = new FileStream(fileOpenDialog.FileName, FileMode.Open, FileAccess.Read))
                    {
                        // GetWorkBook reads the open stream, so the stream must stay open until it
                        // returns.
                        DataSet result = GetWorkBook(stream, fileOpenDialog.FileName);

                        //使用第一个sheet
                        if (result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0 && result.Tables[0].Columns.Count > 0)
                        {
                            DataTable dtable = result.Tables[0];
                            // At most 3000 rows are imported; extra rows are ignored.
                            int rowsCount = Math.Min(3000, dtable.Rows.Count);
                            int columnsCount = dtable.Columns.Count;
                            if (rowsCount > 0 && columnsCount > 0)
                            {
                                // An empty document first gets one page carrying the current
                                // on-screen settings, so there is always a last page to copy
                                // settings from.
                                if (localFileData.Pages.Count == 0)
                                {
                                    localFileData.Pages.Add(new LocalPageData());
                                    SavePageSetting(localFileData.Pages.Count - 1);
                                }

                                //可选字段
                                localPageDataTemp = localFileData.Pages[localFileData.Pages.Count - 1].Clone();
                                localFileData.Pages.Clear();
                                localPageDataTemp.SNType = SNTypeDATA[0];
                                localPageDataTemp.SNStart = "";
                                localPageDataTemp.SNEnd = "";
                                localPageDataTemp.FirstLineText = "";
                                localPageDataTemp.SecondLineText = "";
                                localPageDataTemp.Repeat = 1;

                                for (int i = 0; i < rowsCount; i++)
                                {
                                    DataRow dr = dtable.Rows[i];
                                    if (dr != null)
                                    {
                                        LocalPageData tempLocalPageData = localPageDataTemp.Clone();
                                        // A blank cell reads as DBNull, whose text is empty, so a
                                        // blank cell gives an empty line rather than keeping the
                                        // template text.
                                        if (dr[0] != null)
                                        {
                                            tempLocalPageData.FirstLineText = dr[0].ToString();

                                        }
                                        if (columnsCount > 1 && dr[1] != null)
                                        {
                                            tempLocalPageData.SecondLineText = dr[1].ToString();
                                        }
                                        if (columnsCount > 2 && dr[2] != null)
                                        {
                                            decimal length = 0;
                                            // Text that does not parse keeps the template length.
                                            // Parsed values are raised to at least 6, so "4" gives
                                            // 6 and "12.5" stays 12.5.
                                            if (decimal.TryParse(dr[2].ToString(), out length))
                                            {
                                                tempLocalPageData.Length = Math.Max(6, length);
                                            }
                                        }
                                        if (columnsCount > 3 && dr[3] != null)
                                        {
                                            int repeat = 0;
                                            // Repeat is raised to at least 1, so "0" or "-3" gives
                                            // 1; text that does not parse keeps the template value
                                            // of 1.
                                            if (int.TryParse(dr[3].ToString(), out repeat))
                                            {
                                                tempLocalPageData.Repeat = Math.Max(1, repeat);
                                            }
                                        }
                                        if (columnsCount > 4 && dr[4] != null)
                                        {
                                            tempLocalPageData.FontSize = FindContent(FontSizeDATA, FindIndex(FontSizeDATA, dr[4].ToString()));
                                            if (ShareMemery.IsNetWorkDevice)
                                            {
                                                // In network mode the automatic size, the first
                                                // FontSizeDATA entry, is replaced with "3".
                                                if (tempLocalPageData.FontSize == "自动")
                                                {
                                                    tempLocalPageData.FontSize = "3";
                                                }
                                            }
                                        }
                                        localFileData.Pages.Add(tempLocalPageData);
                                    }
                                }
                                // Import starts on the first page; the file-level settings are not
                                // refreshed here.
                                localFileData.CurrentPageIndex = 0;
                                RefreshPageSetting(localFileData.CurrentPageIndex);
                                RefreshDgvData(localFileData.CurrentPageIndex);
                                RefreshPreview(localFileData.CurrentPageIndex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "导入失败" : "Import failed");
                }
            }
        }

        //保存
        private void tsmSave_Click(object sender, EventArgs e)
        {
            // If the user cancels the dialog here, nothing is saved.
            if (string.IsNullOrEmpty(localFilePath) || !File.Exists(localFilePath))
            {
                fileSaveDialog.Title = "保存";
                if (fileSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    localFilePath = fileSaveDialog.FileName;
                }
                else
                {
                    return;
                }
            }
            try
            {
                // Only the file name is stored in the document, not the folder.
                localFileData.FileName = Path.GetFileName(localFilePath);
                File.WriteAllText(localFilePath, JsonConvert.SerializeObject(localFileData));
                // Reloading from the saved file makes the in-memory document match what was
                // written. Write or reload errors are ignored, and localFilePath keeps the new
                // path.
                InitLocalFileData(localFilePath);
            }
            catch { }
        }

        //另存为
        private void tsmSaveAs_Click(object sender, EventArgs e)
        {
            fileSaveDialog.Title = "另存为";
            // Save As always asks for a path, even when the current one exists.
            if (fileSaveDialog.ShowDialog() == DialogResult.OK)
            {
                localFilePath = fileSaveDialog.FileName;
            }
            else
            {
                return;
            }
            try
            {
                localFileData.FileName = Path.GetFileName(localFilePath);
                File.WriteAllText(localFilePath, JsonConvert.SerializeObject(localFileData));
                InitLocalFileData(localFilePath);
            }
            catch { }
        }

        private void tsmSaveSD_Click(object sender, EventArgs e)
        {
        }

        private void tsbtnPreview_Click(object sender, EventArgs e)
        {
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        /// <summary>
        /// Network mode with no USB device hands the whole document to the network print window,
        /// which does its own rendering. Otherwise pages are rendered here and passed to the USB or
        /// Bluetooth print window.
        /// </summary>
        private void tsmPrint_Click(object sender, EventArgs e)
        {
            //网络模式下打印代码
            if (ShareMemery.IsNetWorkDevice && string.IsNullOrWhiteSpace(devicePath))
            {

                // SaveFileSetting comes first so copies, cut, deepness, offsets and one-by-one
                // mode reflect the current controls before they are copied into PrintSetting.
                SaveFileSetting();
                GetMaterialInfo(out materialCode, out materialHeightmm, out materialHeightpoint, out printHeightpoint, 12);
                PrintSetting printSetting = new PrintSetting()
                {
                    Copy = localFileData.Copy,
                    CutType = FindIndex(CutTypeDATA, localFileData.Cut),
                    Deepness = localFileData.Deepness,
                    DPI = 11.8f,
                    MaterialCode = materialCode,
                    MaterialHeightmm = materialHeightmm,
                    MaxDotValue = 96,
                    OffsetH = localFileData.OffsetH,
                    OffsetV = localFileData.OffsetV,
                    PrintHeightdot = printHeightpoint,
                    OneByOne = localFileData.OneByOne
                };
                // Disposed here: under Mono an undisposed dialog's finalizer lays this window out on
                // the finalizer thread and crashes (GDI+ error).
                using (var printForm = new NetWorkDev.frmNetWorkPrintCrt(printSetting, localFileData, Thread.CurrentThread.CurrentCulture.Name))
                    printForm.ShowDialog();

            }
            //设备打印
            else
            {
                //HID首先判断 如果未开启无法打印代码
                if (!HidUsbCtrlFunc.IsEnabled)
                {
                    //libusb 判断
                    if (!UsbCtrlFunc.IsEnabled)
                    {
                        //蓝牙打印
                        if (BluetoothRadio.PrimaryRadio != null)
                        {
                            string deviceName = "";
                            // A device is picked only while no serial is stored; once one is
                            // stored, deviceName stays empty and the existing Bluetooth state is
                            // used without reconnecting.
                            if (string.IsNullOrEmpty(BluetoothCtrlFunc.GetInstance().DeviceSn))
                            {
                                deviceName = BluetoothCtrlFunc.GetInstance().SelectDevice();
                                tslPrinterState.Text = deviceName;
                            }
                            //从libusb切换到bluetooth
                            if (!string.IsNullOrEmpty(deviceName))
                            {
                                // The old link is dropped before connecting to the new device; if
                                // connecting fails, printing stops here with nothing rendered.
                                BluetoothCtrlFunc.GetInstance().DisConnect();
                                bool isConnect = BluetoothCtrlFunc.GetInstance().Connect();
                                if (!isConnect)
                                {
                                    return;
                                }
                                BluetoothCtrlFunc.GetInstance().IsEnabled = true;
                            }
                        }
                    }
                }
                SaveFileSetting();
                GetMaterialInfo(out materialCode, out materialHeightmm, out materialHeightpoint, out printHeightpoint, 12);
                PrintSetting printSetting = new PrintSetting()
                {
                    Copy = localFileData.Copy,
                    CutType = FindIndex(CutTypeDATA, localFileData.Cut),
                    Deepness = localFileData.Deepness,
                    DPI = 11.8f,
                    MaterialCode = materialCode,
                    MaterialHeightmm = materialHeightmm,
                    MaxDotValue = 96,
                    OffsetH = localFileData.OffsetH,
                    OffsetV = localFileData.OffsetV,
                    PrintHeightdot = printHeightpoint,
                    OneByOne = localFileData.OneByOne
                };
                //强制回收系统中没有使用到的内存。
                GC.Collect();
                int count = 0;
                // bitmaps and bitmapWidths are parallel lists: entry n of each describes the same
                // printed piece.
                List<Bitmap> bitmaps = new List<Bitmap>();
                List<float> bitmapWidths = new List<float>();
                //printRanage
                for (int i = localFileData.PrintRangeStart - 1; i < localFileData.PrintRangeEnd; i++)
                {
                    if (i >= localFileData.Pages.Count)
                    {
                        break;
                    }
                    localPageDataTemp = localFileData.Pages[i];
                    // Pages with no first line, no second line and no logo are skipped.
                    if (localPageDataTemp == null || (string.IsNullOrEmpty(localPageDataTemp.FirstLineText) && string.IsNullOrEmpty(localPageDataTemp.SecondLineText) && localPageDataTemp.LOGOImage == null)) { }
                    else
                    {
                        // Each repeat renders the page again, and with serial numbers each repeat
                        // renders a full run. For example, Repeat 2 with a serial count of 3 gives
                        // 6 bitmaps for this page.
                        for (int j = 0; j < localPageDataTemp.Repeat; j++)
                        {
                            int snCount = GetSnCount(FindIndex(SNTypeDATA, localPageDataTemp.SNType), localPageDataTemp.SNStart, localPageDataTemp.SNEnd, localPageDataTemp.SNStep);
                            // A count of zero, for example when serial numbering is off, renders
                            // one bitmap with serial index 0.
                            if (snCount > 0)
                            {
                                for (int k = 0; k < snCount; k++)
                                {
                                    Bitmap bitmap = GetPreviewBitmap(i, printHeightpoint, out count, k, 12, 11.8f, 144, false);
                                    bitmaps.Add(bitmap);
                                    if (localPageDataTemp.AutoLength)
                                    {
                                        // Automatic length is the rendered width in page units
                                        // plus a margin on each side; a 236-pixel bitmap with
                                        // Margins 2 gives 236 / 11.8 + 4 = 24. Otherwise the
                                        // page's fixed Length is used.
                                        bitmapWidths.Add(bitmap.Width / dpiY + (float)localPageDataTemp.Margins * 2);
                                    }
                                    else
                                    {
                                        bitmapWidths.Add((float)localPageDataTemp.Length);
                                    }
                                }
                            }
                            else
                            {
                                Bitmap bitmap = GetPreviewBitmap(i, printHeightpoint, out count, 0, 12, 11.8f, 144, false);
                                bitmaps.Add(bitmap);
                                if (localPageDataTemp.AutoLength)
                                {
                                    bitmapWidths.Add(bitmap.Width / dpiY + (float)localPageDataTemp.Margins * 2);
                                }
                                else
                                {
                                    bitmapWidths.Add((float)localPageDataTemp.Length);
                                }
                            }
                        }
                        // The scratch page is cleared after each rendered page.
                        localPageDataTemp = null;
                    }
                }

                // The same priority order as above chooses the print window, so bitmaps go to the
                // transport that was detected first. Each is disposed as the network one above.
                if (HidUsbCtrlFunc.IsEnabled)
                {
                    using (var printForm = new frmLibUsbPrintCrt(devicePath, bitmaps, bitmapWidths, printSetting, Thread.CurrentThread.CurrentCulture.Name))
                        printForm.ShowDialog();
                }
                else if (UsbCtrlFunc.IsEnabled)
                {
                    using (var printForm = new frmPrintCrt(devicePath, bitmaps, bitmapWidths, printSetting, Thread.CurrentThread.CurrentCulture.Name))
                        printForm.ShowDialog();
                }
                else if (BluetoothRadio.PrimaryRadio != null && BluetoothCtrlFunc.GetInstance().IsEnabled)
                {
                    // Bluetooth printing targets the stored device serial instead of devicePath.
                    using (var printForm = new frmBlePrintCrt(BluetoothCtrlFunc.GetInstance().DeviceSn, bitmaps, bitmapWidths, printSetting, Thread.CurrentThread.CurrentCulture.Name))
                        printForm.ShowDialog();
                }
            }
        }
    }
}
