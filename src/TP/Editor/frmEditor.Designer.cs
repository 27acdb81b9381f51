namespace Vellevia.TP.Editor
{
    partial class frmEditor
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.tsmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveSD = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmcheckprint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDeleteSegment = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmInsertSegment = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmInsertImage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmInsertSymbol = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmsetlength = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmsetrepeat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmsetfontsize = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmsetdirection = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmseteffect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmsetalign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmsetcharpace = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmsetcharwidth = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmsetall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHelpWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSuport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbtnNew = new System.Windows.Forms.ToolStripButton();
            this.tsbtnOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnCut = new System.Windows.Forms.ToolStripButton();
            this.tsbtnCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbtnPaste = new System.Windows.Forms.ToolStripButton();
            this.tsbtnAddSegment = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDeleteSegment = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnInsertImage = new System.Windows.Forms.ToolStripButton();
            this.tsbtnInsertSymbol = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnPreview = new System.Windows.Forms.ToolStripButton();
            this.tsbtnPrint = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tslPrinterState = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pasteDouble = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteUp = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteDown = new System.Windows.Forms.ToolStripMenuItem();
            this.lblmaterial = new System.Windows.Forms.Label();
            this.cmbMaterial = new System.Windows.Forms.ComboBox();
            this.lblcut = new System.Windows.Forms.Label();
            this.cmbcuttype = new System.Windows.Forms.ComboBox();
            this.lbldeepness = new System.Windows.Forms.Label();
            this.numdeepness = new System.Windows.Forms.NumericUpDown();
            this.lblcopy = new System.Windows.Forms.Label();
            this.numcopy = new System.Windows.Forms.NumericUpDown();
            this.chkOnebyOne = new System.Windows.Forms.CheckBox();
            this.lbloffsetH = new System.Windows.Forms.Label();
            this.numoffsetH = new System.Windows.Forms.NumericUpDown();
            this.lbloffsetV = new System.Windows.Forms.Label();
            this.numoffsetV = new System.Windows.Forms.NumericUpDown();
            this.lblprintrange = new System.Windows.Forms.Label();
            this.numrangeStart = new System.Windows.Forms.NumericUpDown();
            this.lblrangeTo = new System.Windows.Forms.Label();
            this.numrangeEnd = new System.Windows.Forms.NumericUpDown();
            this.chkprintRange = new System.Windows.Forms.CheckBox();
            this.cmbScaler = new System.Windows.Forms.ComboBox();
            this.lblfirstLine = new System.Windows.Forms.Label();
            this.txtfirstLine = new System.Windows.Forms.TextBox();
            this.lblsecondLine = new System.Windows.Forms.Label();
            this.txtsecondLine = new System.Windows.Forms.TextBox();
            this.lblsupsub = new System.Windows.Forms.Label();
            this.btnsup = new System.Windows.Forms.Button();
            this.btnsub = new System.Windows.Forms.Button();
            this.btnEndsupsub = new System.Windows.Forms.Button();
            this.lblSn = new System.Windows.Forms.Label();
            this.cmbSnType = new System.Windows.Forms.ComboBox();
            this.txtSnStart = new System.Windows.Forms.TextBox();
            this.lblLine = new System.Windows.Forms.Label();
            this.txtSnEnd = new System.Windows.Forms.TextBox();
            this.lbllength = new System.Windows.Forms.Label();
            this.numlength = new System.Windows.Forms.NumericUpDown();
            this.chkAutoLength = new System.Windows.Forms.CheckBox();
            this.lblrepeat = new System.Windows.Forms.Label();
            this.numrepeat = new System.Windows.Forms.NumericUpDown();
            this.chkDoubleRotate = new System.Windows.Forms.CheckBox();
            this.lblfontsize = new System.Windows.Forms.Label();
            this.cmbfontName = new System.Windows.Forms.ComboBox();
            this.cmbFontSize = new System.Windows.Forms.ComboBox();
            this.lblDirection = new System.Windows.Forms.Label();
            this.cmbDirection = new System.Windows.Forms.ComboBox();
            this.lbleffect = new System.Windows.Forms.Label();
            this.cmbeffect = new System.Windows.Forms.ComboBox();
            this.lblalign = new System.Windows.Forms.Label();
            this.cmbAlign = new System.Windows.Forms.ComboBox();
            this.lblcharwidth = new System.Windows.Forms.Label();
            this.cmbcharWidth = new System.Windows.Forms.ComboBox();
            this.lblcharspace = new System.Windows.Forms.Label();
            this.numcharSpace = new System.Windows.Forms.NumericUpDown();
            this.cmbcharSpace = new System.Windows.Forms.ComboBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageFile = new System.Windows.Forms.TabPage();
            this.tabPageInput = new System.Windows.Forms.TabPage();
            this.tabPageSegment = new System.Windows.Forms.TabPage();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.dgvData = new System.Windows.Forms.DataGridView();
            this.fileOpenDialog = new System.Windows.Forms.OpenFileDialog();
            this.fileSaveDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageFile.SuspendLayout();
            this.tabPageInput.SuspendLayout();
            this.tabPageSegment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numdeepness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numcopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numoffsetH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numoffsetV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numrangeStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numrangeEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numlength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numrepeat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numcharSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFile,
            this.tsmEdit,
            this.tsmHelp,
            this.tsmLanguage});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(820, 25);
            this.menuStrip.TabIndex = 0;
            // 
            // tsmFile
            // 
            this.tsmFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNew,
            this.tsmOpen,
            this.tsmSave,
            this.tsmSaveAs,
            this.tsmSaveSD,
            this.tsmExport,
            this.toolStripSeparator1,
            this.tsmPrint,
            this.tsmcheckprint,
            this.toolStripSeparator2,
            this.tsmExit});
            this.tsmFile.Name = "tsmFile";
            this.tsmFile.Size = new System.Drawing.Size(200, 22);
            this.tsmFile.Text = "文件";
            this.tsmFile.Tag = "true";
            // 
            // tsmNew
            // 
            this.tsmNew.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_new;
            this.tsmNew.Name = "tsmNew";
            this.tsmNew.Size = new System.Drawing.Size(200, 22);
            this.tsmNew.Text = "新建";
            this.tsmNew.Click += new System.EventHandler(this.tsmNew_Click);
            // 
            // tsmOpen
            // 
            this.tsmOpen.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_open;
            this.tsmOpen.Name = "tsmOpen";
            this.tsmOpen.Size = new System.Drawing.Size(200, 22);
            this.tsmOpen.Text = "打开";
            this.tsmOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // tsmSave
            // 
            this.tsmSave.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_save;
            this.tsmSave.Name = "tsmSave";
            this.tsmSave.Size = new System.Drawing.Size(200, 22);
            this.tsmSave.Text = "保存";
            this.tsmSave.Click += new System.EventHandler(this.tsmSave_Click);
            // 
            // tsmSaveAs
            // 
            this.tsmSaveAs.Name = "tsmSaveAs";
            this.tsmSaveAs.Size = new System.Drawing.Size(200, 22);
            this.tsmSaveAs.Text = "另存为";
            this.tsmSaveAs.Click += new System.EventHandler(this.tsmSaveAs_Click);
            // 
            // tsmSaveSD
            // 
            this.tsmSaveSD.Name = "tsmSaveSD";
            this.tsmSaveSD.Size = new System.Drawing.Size(200, 22);
            this.tsmSaveSD.Text = "保存到SD卡";
            this.tsmSaveSD.Visible = false;
            this.tsmSaveSD.Click += new System.EventHandler(this.tsmSaveSD_Click);
            // 
            // tsmExport
            // 
            this.tsmExport.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_excel;
            this.tsmExport.Name = "tsmExport";
            this.tsmExport.Size = new System.Drawing.Size(200, 22);
            this.tsmExport.Text = "导入Excel";
            this.tsmExport.Click += new System.EventHandler(this.tsmExport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(197, 6);
            // 
            // tsmPrint
            // 
            this.tsmPrint.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_print;
            this.tsmPrint.Name = "tsmPrint";
            this.tsmPrint.Size = new System.Drawing.Size(200, 22);
            this.tsmPrint.Text = "打印";
            this.tsmPrint.Click += new System.EventHandler(this.tsmPrint_Click);
            // 
            // tsmcheckprint
            // 
            this.tsmcheckprint.Name = "tsmcheckprint";
            this.tsmcheckprint.Size = new System.Drawing.Size(200, 22);
            this.tsmcheckprint.Text = "检查打印";
            this.tsmcheckprint.Click += new System.EventHandler(this.tsmcheckprint_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(197, 6);
            // 
            // tsmExit
            // 
            this.tsmExit.Name = "tsmExit";
            this.tsmExit.Size = new System.Drawing.Size(200, 22);
            this.tsmExit.Text = "退出";
            this.tsmExit.Click += new System.EventHandler(this.tsmExit_Click);
            // 
            // tsmEdit
            // 
            this.tsmEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCut,
            this.tsmCopy,
            this.tsmPaste,
            this.tsmDeleteSegment,
            this.tsmInsertSegment,
            this.tsmInsertImage,
            this.tsmInsertSymbol,
            this.toolStripSeparator3,
            this.tsmsetlength,
            this.tsmsetrepeat,
            this.tsmsetfontsize,
            this.tsmsetdirection,
            this.tsmseteffect,
            this.tsmsetalign,
            this.tsmsetcharpace,
            this.tsmsetcharwidth,
            this.tsmsetall});
            this.tsmEdit.Name = "tsmEdit";
            this.tsmEdit.Size = new System.Drawing.Size(200, 22);
            this.tsmEdit.Text = "编辑";
            this.tsmEdit.Tag = "true";
            // 
            // tsmCut
            // 
            this.tsmCut.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_cut;
            this.tsmCut.Name = "tsmCut";
            this.tsmCut.Size = new System.Drawing.Size(200, 22);
            this.tsmCut.Text = "剪切";
            this.tsmCut.Click += new System.EventHandler(this.tsmCut_Click);
            // 
            // tsmCopy
            // 
            this.tsmCopy.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_copy;
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.Size = new System.Drawing.Size(200, 22);
            this.tsmCopy.Text = "复制";
            this.tsmCopy.Click += new System.EventHandler(this.tsmCopy_Click);
            // 
            // tsmPaste
            // 
            this.tsmPaste.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_paster;
            this.tsmPaste.Name = "tsmPaste";
            this.tsmPaste.Size = new System.Drawing.Size(200, 22);
            this.tsmPaste.Text = "粘贴";
            this.tsmPaste.Click += new System.EventHandler(this.tsmPaste_Click);
            // 
            // tsmDeleteSegment
            // 
            this.tsmDeleteSegment.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_delete;
            this.tsmDeleteSegment.Name = "tsmDeleteSegment";
            this.tsmDeleteSegment.Size = new System.Drawing.Size(200, 22);
            this.tsmDeleteSegment.Text = "删除段";
            this.tsmDeleteSegment.Click += new System.EventHandler(this.tsmDeleteSegment_Click);
            // 
            // tsmInsertSegment
            // 
            this.tsmInsertSegment.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_insert;
            this.tsmInsertSegment.Name = "tsmInsertSegment";
            this.tsmInsertSegment.Size = new System.Drawing.Size(200, 22);
            this.tsmInsertSegment.Text = "插入段";
            this.tsmInsertSegment.Click += new System.EventHandler(this.tsmInsertSegment_Click);
            // 
            // tsmInsertImage
            // 
            this.tsmInsertImage.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_image;
            this.tsmInsertImage.Name = "tsmInsertImage";
            this.tsmInsertImage.Size = new System.Drawing.Size(200, 22);
            this.tsmInsertImage.Text = "插入图片";
            this.tsmInsertImage.Click += new System.EventHandler(this.tsmInsertImage_Click);
            // 
            // tsmInsertSymbol
            // 
            this.tsmInsertSymbol.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_symbol;
            this.tsmInsertSymbol.Name = "tsmInsertSymbol";
            this.tsmInsertSymbol.Size = new System.Drawing.Size(200, 22);
            this.tsmInsertSymbol.Text = "插入符号";
            this.tsmInsertSymbol.Click += new System.EventHandler(this.tsmInsertSymbol_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(197, 6);
            // 
            // tsmsetlength
            // 
            this.tsmsetlength.Name = "tsmsetlength";
            this.tsmsetlength.Size = new System.Drawing.Size(200, 22);
            this.tsmsetlength.Text = "设置后续段段长";
            this.tsmsetlength.Click += new System.EventHandler(this.tsmsetlength_Click);
            // 
            // tsmsetrepeat
            // 
            this.tsmsetrepeat.Name = "tsmsetrepeat";
            this.tsmsetrepeat.Size = new System.Drawing.Size(200, 22);
            this.tsmsetrepeat.Text = "设置后续段重复";
            this.tsmsetrepeat.Click += new System.EventHandler(this.tsmsetrepeat_Click);
            // 
            // tsmsetfontsize
            // 
            this.tsmsetfontsize.Name = "tsmsetfontsize";
            this.tsmsetfontsize.Size = new System.Drawing.Size(200, 22);
            this.tsmsetfontsize.Text = "设置后续段字体字号";
            this.tsmsetfontsize.Click += new System.EventHandler(this.tsmsetfontsize_Click);
            // 
            // tsmsetdirection
            // 
            this.tsmsetdirection.Name = "tsmsetdirection";
            this.tsmsetdirection.Size = new System.Drawing.Size(200, 22);
            this.tsmsetdirection.Text = "设置后续段方向";
            this.tsmsetdirection.Click += new System.EventHandler(this.tsmsetdirection_Click);
            // 
            // tsmseteffect
            // 
            this.tsmseteffect.Name = "tsmseteffect";
            this.tsmseteffect.Size = new System.Drawing.Size(200, 22);
            this.tsmseteffect.Text = "设置后续段字效";
            this.tsmseteffect.Click += new System.EventHandler(this.tsmseteffect_Click);
            // 
            // tsmsetalign
            // 
            this.tsmsetalign.Name = "tsmsetalign";
            this.tsmsetalign.Size = new System.Drawing.Size(200, 22);
            this.tsmsetalign.Text = "设置后续段对齐";
            this.tsmsetalign.Click += new System.EventHandler(this.tsmsetalign_Click);
            // 
            // tsmsetcharpace
            // 
            this.tsmsetcharpace.Name = "tsmsetcharpace";
            this.tsmsetcharpace.Size = new System.Drawing.Size(200, 22);
            this.tsmsetcharpace.Text = "设置后续段字间距";
            this.tsmsetcharpace.Click += new System.EventHandler(this.tsmsetcharpace_Click);
            // 
            // tsmsetcharwidth
            // 
            this.tsmsetcharwidth.Name = "tsmsetcharwidth";
            this.tsmsetcharwidth.Size = new System.Drawing.Size(200, 22);
            this.tsmsetcharwidth.Text = "设置后续段字宽";
            this.tsmsetcharwidth.Click += new System.EventHandler(this.tsmsetcharwidth_Click);
            // 
            // tsmsetall
            // 
            this.tsmsetall.Name = "tsmsetall";
            this.tsmsetall.Size = new System.Drawing.Size(200, 22);
            this.tsmsetall.Text = "设置全部到后续段";
            this.tsmsetall.Click += new System.EventHandler(this.tsmsetall_Click);
            // 
            // tsmHelp
            // 
            this.tsmHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmHelpWeb,
            this.tsmSuport,
            this.tsmAbout});
            this.tsmHelp.Name = "tsmHelp";
            this.tsmHelp.Size = new System.Drawing.Size(200, 22);
            this.tsmHelp.Text = "帮助";
            this.tsmHelp.Tag = "true";
            // 
            // tsmHelpWeb
            // 
            this.tsmHelpWeb.Name = "tsmHelpWeb";
            this.tsmHelpWeb.Size = new System.Drawing.Size(200, 22);
            this.tsmHelpWeb.Text = "使用帮助";
            this.tsmHelpWeb.Click += new System.EventHandler(this.tsmHelpWeb_Click);
            // 
            // tsmSuport
            // 
            this.tsmSuport.Name = "tsmSuport";
            this.tsmSuport.Size = new System.Drawing.Size(200, 22);
            this.tsmSuport.Text = "技术支持";
            this.tsmSuport.Click += new System.EventHandler(this.tsmSuport_Click);
            // 
            // tsmAbout
            // 
            this.tsmAbout.Name = "tsmAbout";
            this.tsmAbout.Size = new System.Drawing.Size(200, 22);
            this.tsmAbout.Text = "关于";
            this.tsmAbout.Click += new System.EventHandler(this.tsmAbout_Click);
            // 
            // tsmLanguage
            // 
            this.tsmLanguage.Name = "tsmLanguage";
            this.tsmLanguage.Size = new System.Drawing.Size(200, 22);
            this.tsmLanguage.Text = "中文/English";
            this.tsmLanguage.Click += new System.EventHandler(this.tsmLanguage_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnNew,
            this.tsbtnOpen,
            this.tsbtnSave,
            this.toolStripSeparator4,
            this.tsbtnCut,
            this.tsbtnCopy,
            this.tsbtnPaste,
            this.tsbtnAddSegment,
            this.tsbtnDeleteSegment,
            this.toolStripSeparator5,
            this.tsbtnInsertImage,
            this.tsbtnInsertSymbol,
            this.tsbtnExcel,
            this.toolStripSeparator6,
            this.tsbtnPreview,
            this.tsbtnPrint});
            this.toolStrip.Location = new System.Drawing.Point(0, 25);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(820, 25);
            this.toolStrip.TabIndex = 1;
            // 
            // tsbtnNew
            // 
            this.tsbtnNew.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_new;
            this.tsbtnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnNew.Name = "tsbtnNew";
            this.tsbtnNew.Size = new System.Drawing.Size(60, 22);
            this.tsbtnNew.Text = "新建";
            this.tsbtnNew.Click += new System.EventHandler(this.tsmNew_Click);
            // 
            // tsbtnOpen
            // 
            this.tsbtnOpen.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_open;
            this.tsbtnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnOpen.Name = "tsbtnOpen";
            this.tsbtnOpen.Size = new System.Drawing.Size(60, 22);
            this.tsbtnOpen.Text = "打开";
            this.tsbtnOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // tsbtnSave
            // 
            this.tsbtnSave.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_save;
            this.tsbtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSave.Name = "tsbtnSave";
            this.tsbtnSave.Size = new System.Drawing.Size(60, 22);
            this.tsbtnSave.Text = "保存";
            this.tsbtnSave.Click += new System.EventHandler(this.tsmSave_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(197, 6);
            // 
            // tsbtnCut
            // 
            this.tsbtnCut.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_cut;
            this.tsbtnCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnCut.Name = "tsbtnCut";
            this.tsbtnCut.Size = new System.Drawing.Size(60, 22);
            this.tsbtnCut.Text = "剪切";
            this.tsbtnCut.Click += new System.EventHandler(this.tsmCut_Click);
            // 
            // tsbtnCopy
            // 
            this.tsbtnCopy.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_copy;
            this.tsbtnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnCopy.Name = "tsbtnCopy";
            this.tsbtnCopy.Size = new System.Drawing.Size(60, 22);
            this.tsbtnCopy.Text = "复制";
            this.tsbtnCopy.Click += new System.EventHandler(this.tsmCopy_Click);
            // 
            // tsbtnPaste
            // 
            this.tsbtnPaste.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_paster;
            this.tsbtnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPaste.Name = "tsbtnPaste";
            this.tsbtnPaste.Size = new System.Drawing.Size(60, 22);
            this.tsbtnPaste.Text = "粘贴";
            this.tsbtnPaste.Click += new System.EventHandler(this.tsmPaste_Click);
            // 
            // tsbtnAddSegment
            // 
            this.tsbtnAddSegment.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_insert;
            this.tsbtnAddSegment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddSegment.Name = "tsbtnAddSegment";
            this.tsbtnAddSegment.Size = new System.Drawing.Size(60, 22);
            this.tsbtnAddSegment.Text = "插入段";
            this.tsbtnAddSegment.Click += new System.EventHandler(this.tsmInsertSegment_Click);
            // 
            // tsbtnDeleteSegment
            // 
            this.tsbtnDeleteSegment.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_delete;
            this.tsbtnDeleteSegment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnDeleteSegment.Name = "tsbtnDeleteSegment";
            this.tsbtnDeleteSegment.Size = new System.Drawing.Size(60, 22);
            this.tsbtnDeleteSegment.Text = "删除段";
            this.tsbtnDeleteSegment.Click += new System.EventHandler(this.tsmDeleteSegment_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(197, 6);
            // 
            // tsbtnInsertImage
            // 
            this.tsbtnInsertImage.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_image;
            this.tsbtnInsertImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnInsertImage.Name = "tsbtnInsertImage";
            this.tsbtnInsertImage.Size = new System.Drawing.Size(60, 22);
            this.tsbtnInsertImage.Text = "图片";
            this.tsbtnInsertImage.Click += new System.EventHandler(this.tsmInsertImage_Click);
            // 
            // tsbtnInsertSymbol
            // 
            this.tsbtnInsertSymbol.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_symbol;
            this.tsbtnInsertSymbol.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnInsertSymbol.Name = "tsbtnInsertSymbol";
            this.tsbtnInsertSymbol.Size = new System.Drawing.Size(60, 22);
            this.tsbtnInsertSymbol.Text = "符号";
            this.tsbtnInsertSymbol.Click += new System.EventHandler(this.tsmInsertSymbol_Click);
            // 
            // tsbtnExcel
            // 
            this.tsbtnExcel.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_excel;
            this.tsbtnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnExcel.Name = "tsbtnExcel";
            this.tsbtnExcel.Size = new System.Drawing.Size(60, 22);
            this.tsbtnExcel.Text = "Excel";
            this.tsbtnExcel.Click += new System.EventHandler(this.tsmExport_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(197, 6);
            // 
            // tsbtnPreview
            // 
            this.tsbtnPreview.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_preview;
            this.tsbtnPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPreview.Name = "tsbtnPreview";
            this.tsbtnPreview.Size = new System.Drawing.Size(60, 22);
            this.tsbtnPreview.Text = "预览";
            this.tsbtnPreview.Click += new System.EventHandler(this.tsbtnPreview_Click);
            // 
            // tsbtnPrint
            // 
            this.tsbtnPrint.Image = global::Vellevia.TP.Editor.Properties.Resources.ico_print;
            this.tsbtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPrint.Name = "tsbtnPrint";
            this.tsbtnPrint.Size = new System.Drawing.Size(60, 22);
            this.tsbtnPrint.Text = "打印";
            this.tsbtnPrint.Click += new System.EventHandler(this.tsmPrint_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslPrinterState});
            this.statusStrip.Location = new System.Drawing.Point(0, 618);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(820, 22);
            this.statusStrip.TabIndex = 5;
            // 
            // tslPrinterState
            // 
            this.tslPrinterState.Image = global::Vellevia.TP.Editor.Properties.Resources.printer1;
            this.tslPrinterState.Name = "tslPrinterState";
            this.tslPrinterState.Size = new System.Drawing.Size(100, 17);
            this.tslPrinterState.Text = "打印机未连接";
            this.tslPrinterState.Click += new System.EventHandler(this.tslPrinterState_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pasteDouble,
            this.pasteUp,
            this.pasteDown});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(160, 70);
            // 
            // pasteDouble
            // 
            this.pasteDouble.Name = "pasteDouble";
            this.pasteDouble.Size = new System.Drawing.Size(160, 22);
            this.pasteDouble.Text = "粘贴双行";
            this.pasteDouble.Click += new System.EventHandler(this.pasteDouble_Click);
            // 
            // pasteUp
            // 
            this.pasteUp.Name = "pasteUp";
            this.pasteUp.Size = new System.Drawing.Size(160, 22);
            this.pasteUp.Text = "粘贴到上行";
            this.pasteUp.Click += new System.EventHandler(this.pasteUp_Click);
            // 
            // pasteDown
            // 
            this.pasteDown.Name = "pasteDown";
            this.pasteDown.Size = new System.Drawing.Size(160, 22);
            this.pasteDown.Text = "粘贴到下行";
            this.pasteDown.Click += new System.EventHandler(this.pasteDown_Click);
            // 
            // lblmaterial
            // 
            this.lblmaterial.AutoSize = true;
            this.lblmaterial.Location = new System.Drawing.Point(10, 15);
            this.lblmaterial.Name = "lblmaterial";
            this.lblmaterial.Size = new System.Drawing.Size(29, 12);
            this.lblmaterial.TabIndex = 1;
            this.lblmaterial.Text = "耗材";
            // 
            // cmbMaterial
            // 
            this.cmbMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMaterial.FormattingEnabled = true;
            this.cmbMaterial.Location = new System.Drawing.Point(80, 12);
            this.cmbMaterial.Name = "cmbMaterial";
            this.cmbMaterial.Size = new System.Drawing.Size(150, 20);
            this.cmbMaterial.TabIndex = 2;
            // 
            // lblcut
            // 
            this.lblcut.AutoSize = true;
            this.lblcut.Location = new System.Drawing.Point(300, 15);
            this.lblcut.Name = "lblcut";
            this.lblcut.Size = new System.Drawing.Size(29, 12);
            this.lblcut.TabIndex = 3;
            this.lblcut.Text = "切割";
            // 
            // cmbcuttype
            // 
            this.cmbcuttype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbcuttype.FormattingEnabled = true;
            this.cmbcuttype.Location = new System.Drawing.Point(370, 12);
            this.cmbcuttype.Name = "cmbcuttype";
            this.cmbcuttype.Size = new System.Drawing.Size(100, 20);
            this.cmbcuttype.TabIndex = 4;
            // 
            // lbldeepness
            // 
            this.lbldeepness.AutoSize = true;
            this.lbldeepness.Location = new System.Drawing.Point(520, 15);
            this.lbldeepness.Name = "lbldeepness";
            this.lbldeepness.Size = new System.Drawing.Size(29, 12);
            this.lbldeepness.TabIndex = 5;
            this.lbldeepness.Text = "浓度";
            // 
            // numdeepness
            // 
            this.numdeepness.Location = new System.Drawing.Point(590, 12);
            this.numdeepness.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numdeepness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numdeepness.Name = "numdeepness";
            this.numdeepness.Size = new System.Drawing.Size(60, 21);
            this.numdeepness.TabIndex = 6;
            this.numdeepness.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // lblcopy
            // 
            this.lblcopy.AutoSize = true;
            this.lblcopy.Location = new System.Drawing.Point(10, 47);
            this.lblcopy.Name = "lblcopy";
            this.lblcopy.Size = new System.Drawing.Size(29, 12);
            this.lblcopy.TabIndex = 7;
            this.lblcopy.Text = "份数";
            // 
            // numcopy
            // 
            this.numcopy.Location = new System.Drawing.Point(80, 44);
            this.numcopy.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numcopy.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numcopy.Name = "numcopy";
            this.numcopy.Size = new System.Drawing.Size(60, 21);
            this.numcopy.TabIndex = 8;
            this.numcopy.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkOnebyOne
            // 
            this.chkOnebyOne.AutoSize = true;
            this.chkOnebyOne.Location = new System.Drawing.Point(160, 46);
            this.chkOnebyOne.Name = "chkOnebyOne";
            this.chkOnebyOne.Size = new System.Drawing.Size(72, 16);
            this.chkOnebyOne.TabIndex = 9;
            this.chkOnebyOne.Text = "逐份打印";
            this.chkOnebyOne.UseVisualStyleBackColor = true;
            // 
            // lbloffsetH
            // 
            this.lbloffsetH.AutoSize = true;
            this.lbloffsetH.Location = new System.Drawing.Point(300, 47);
            this.lbloffsetH.Name = "lbloffsetH";
            this.lbloffsetH.Size = new System.Drawing.Size(29, 12);
            this.lbloffsetH.TabIndex = 10;
            this.lbloffsetH.Text = "水平偏移";
            // 
            // numoffsetH
            // 
            this.numoffsetH.Location = new System.Drawing.Point(370, 44);
            this.numoffsetH.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numoffsetH.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.numoffsetH.Name = "numoffsetH";
            this.numoffsetH.Size = new System.Drawing.Size(60, 21);
            this.numoffsetH.TabIndex = 11;
            // 
            // lbloffsetV
            // 
            this.lbloffsetV.AutoSize = true;
            this.lbloffsetV.Location = new System.Drawing.Point(520, 47);
            this.lbloffsetV.Name = "lbloffsetV";
            this.lbloffsetV.Size = new System.Drawing.Size(29, 12);
            this.lbloffsetV.TabIndex = 12;
            this.lbloffsetV.Text = "垂直偏移";
            // 
            // numoffsetV
            // 
            this.numoffsetV.Location = new System.Drawing.Point(590, 44);
            this.numoffsetV.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numoffsetV.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.numoffsetV.Name = "numoffsetV";
            this.numoffsetV.Size = new System.Drawing.Size(60, 21);
            this.numoffsetV.TabIndex = 13;
            // 
            // lblprintrange
            // 
            this.lblprintrange.AutoSize = true;
            this.lblprintrange.Location = new System.Drawing.Point(10, 79);
            this.lblprintrange.Name = "lblprintrange";
            this.lblprintrange.Size = new System.Drawing.Size(29, 12);
            this.lblprintrange.TabIndex = 14;
            this.lblprintrange.Text = "打印范围";
            // 
            // numrangeStart
            // 
            this.numrangeStart.Location = new System.Drawing.Point(80, 76);
            this.numrangeStart.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numrangeStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numrangeStart.Name = "numrangeStart";
            this.numrangeStart.Size = new System.Drawing.Size(60, 21);
            this.numrangeStart.TabIndex = 15;
            this.numrangeStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblrangeTo
            // 
            this.lblrangeTo.AutoSize = true;
            this.lblrangeTo.Location = new System.Drawing.Point(145, 79);
            this.lblrangeTo.Name = "lblrangeTo";
            this.lblrangeTo.Size = new System.Drawing.Size(29, 12);
            this.lblrangeTo.TabIndex = 16;
            this.lblrangeTo.Text = "~";
            // 
            // numrangeEnd
            // 
            this.numrangeEnd.Location = new System.Drawing.Point(160, 76);
            this.numrangeEnd.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numrangeEnd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numrangeEnd.Name = "numrangeEnd";
            this.numrangeEnd.Size = new System.Drawing.Size(60, 21);
            this.numrangeEnd.TabIndex = 17;
            this.numrangeEnd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkprintRange
            // 
            this.chkprintRange.AutoSize = true;
            this.chkprintRange.Location = new System.Drawing.Point(300, 78);
            this.chkprintRange.Name = "chkprintRange";
            this.chkprintRange.Size = new System.Drawing.Size(72, 16);
            this.chkprintRange.TabIndex = 18;
            this.chkprintRange.Text = "启用范围";
            this.chkprintRange.UseVisualStyleBackColor = true;
            this.chkprintRange.CheckedChanged += new System.EventHandler(this.chkprintRange_CheckedChanged);
            // 
            // cmbScaler
            // 
            this.cmbScaler.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScaler.FormattingEnabled = true;
            this.cmbScaler.Location = new System.Drawing.Point(590, 76);
            this.cmbScaler.Name = "cmbScaler";
            this.cmbScaler.Size = new System.Drawing.Size(70, 20);
            this.cmbScaler.TabIndex = 19;
            // 
            // lblfirstLine
            // 
            this.lblfirstLine.AutoSize = true;
            this.lblfirstLine.Location = new System.Drawing.Point(10, 15);
            this.lblfirstLine.Name = "lblfirstLine";
            this.lblfirstLine.Size = new System.Drawing.Size(29, 12);
            this.lblfirstLine.TabIndex = 20;
            this.lblfirstLine.Text = "上行";
            // 
            // txtfirstLine
            // 
            this.txtfirstLine.Location = new System.Drawing.Point(80, 12);
            this.txtfirstLine.Name = "txtfirstLine";
            this.txtfirstLine.Size = new System.Drawing.Size(600, 21);
            this.txtfirstLine.TabIndex = 21;
            this.txtfirstLine.Enter += new System.EventHandler(this.txtfirstLine_Enter);
            this.txtfirstLine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtfirstLine_KeyDown);
            // 
            // lblsecondLine
            // 
            this.lblsecondLine.AutoSize = true;
            this.lblsecondLine.Location = new System.Drawing.Point(10, 47);
            this.lblsecondLine.Name = "lblsecondLine";
            this.lblsecondLine.Size = new System.Drawing.Size(29, 12);
            this.lblsecondLine.TabIndex = 22;
            this.lblsecondLine.Text = "下行";
            // 
            // txtsecondLine
            // 
            this.txtsecondLine.Location = new System.Drawing.Point(80, 44);
            this.txtsecondLine.Name = "txtsecondLine";
            this.txtsecondLine.Size = new System.Drawing.Size(600, 21);
            this.txtsecondLine.TabIndex = 23;
            this.txtsecondLine.Enter += new System.EventHandler(this.txtsecondLine_Enter);
            this.txtsecondLine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtsecondLine_KeyDown);
            // 
            // lblsupsub
            // 
            this.lblsupsub.AutoSize = true;
            this.lblsupsub.Location = new System.Drawing.Point(10, 79);
            this.lblsupsub.Name = "lblsupsub";
            this.lblsupsub.Size = new System.Drawing.Size(29, 12);
            this.lblsupsub.TabIndex = 24;
            this.lblsupsub.Text = "上下标";
            // 
            // btnsup
            // 
            this.btnsup.Location = new System.Drawing.Point(80, 75);
            this.btnsup.Name = "btnsup";
            this.btnsup.Size = new System.Drawing.Size(60, 23);
            this.btnsup.TabIndex = 25;
            this.btnsup.Text = "上标";
            this.btnsup.UseVisualStyleBackColor = true;
            this.btnsup.Click += new System.EventHandler(this.btnsup_Click);
            // 
            // btnsub
            // 
            this.btnsub.Location = new System.Drawing.Point(145, 75);
            this.btnsub.Name = "btnsub";
            this.btnsub.Size = new System.Drawing.Size(60, 23);
            this.btnsub.TabIndex = 26;
            this.btnsub.Text = "下标";
            this.btnsub.UseVisualStyleBackColor = true;
            this.btnsub.Click += new System.EventHandler(this.btnsub_Click);
            // 
            // btnEndsupsub
            // 
            this.btnEndsupsub.Location = new System.Drawing.Point(210, 75);
            this.btnEndsupsub.Name = "btnEndsupsub";
            this.btnEndsupsub.Size = new System.Drawing.Size(75, 23);
            this.btnEndsupsub.TabIndex = 27;
            this.btnEndsupsub.Text = "回到正文";
            this.btnEndsupsub.UseVisualStyleBackColor = true;
            this.btnEndsupsub.Click += new System.EventHandler(this.btnEndsupsub_Click);
            // 
            // lblSn
            // 
            this.lblSn.AutoSize = true;
            this.lblSn.Location = new System.Drawing.Point(300, 79);
            this.lblSn.Name = "lblSn";
            this.lblSn.Size = new System.Drawing.Size(29, 12);
            this.lblSn.TabIndex = 28;
            this.lblSn.Text = "序列号";
            // 
            // cmbSnType
            // 
            this.cmbSnType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSnType.FormattingEnabled = true;
            this.cmbSnType.Location = new System.Drawing.Point(370, 76);
            this.cmbSnType.Name = "cmbSnType";
            this.cmbSnType.Size = new System.Drawing.Size(80, 20);
            this.cmbSnType.TabIndex = 29;
            // 
            // txtSnStart
            // 
            this.txtSnStart.Location = new System.Drawing.Point(460, 76);
            this.txtSnStart.Name = "txtSnStart";
            this.txtSnStart.Size = new System.Drawing.Size(50, 21);
            this.txtSnStart.TabIndex = 30;
            // 
            // lblLine
            // 
            this.lblLine.AutoSize = true;
            this.lblLine.Location = new System.Drawing.Point(515, 79);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(29, 12);
            this.lblLine.TabIndex = 31;
            this.lblLine.Text = "-";
            // 
            // txtSnEnd
            // 
            this.txtSnEnd.Location = new System.Drawing.Point(530, 76);
            this.txtSnEnd.Name = "txtSnEnd";
            this.txtSnEnd.Size = new System.Drawing.Size(50, 21);
            this.txtSnEnd.TabIndex = 32;
            // 
            // lbllength
            // 
            this.lbllength.AutoSize = true;
            this.lbllength.Location = new System.Drawing.Point(10, 15);
            this.lbllength.Name = "lbllength";
            this.lbllength.Size = new System.Drawing.Size(29, 12);
            this.lbllength.TabIndex = 33;
            this.lbllength.Text = "段长";
            // 
            // numlength
            // 
            this.numlength.DecimalPlaces = 1;
            this.numlength.Location = new System.Drawing.Point(80, 12);
            this.numlength.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numlength.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numlength.Name = "numlength";
            this.numlength.Size = new System.Drawing.Size(70, 21);
            this.numlength.TabIndex = 34;
            this.numlength.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // chkAutoLength
            // 
            this.chkAutoLength.AutoSize = true;
            this.chkAutoLength.Location = new System.Drawing.Point(160, 14);
            this.chkAutoLength.Name = "chkAutoLength";
            this.chkAutoLength.Size = new System.Drawing.Size(72, 16);
            this.chkAutoLength.TabIndex = 35;
            this.chkAutoLength.Text = "自动";
            this.chkAutoLength.UseVisualStyleBackColor = true;
            // 
            // lblrepeat
            // 
            this.lblrepeat.AutoSize = true;
            this.lblrepeat.Location = new System.Drawing.Point(300, 15);
            this.lblrepeat.Name = "lblrepeat";
            this.lblrepeat.Size = new System.Drawing.Size(29, 12);
            this.lblrepeat.TabIndex = 36;
            this.lblrepeat.Text = "重复";
            // 
            // numrepeat
            // 
            this.numrepeat.Location = new System.Drawing.Point(370, 12);
            this.numrepeat.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numrepeat.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numrepeat.Name = "numrepeat";
            this.numrepeat.Size = new System.Drawing.Size(60, 21);
            this.numrepeat.TabIndex = 37;
            this.numrepeat.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkDoubleRotate
            // 
            this.chkDoubleRotate.AutoSize = true;
            this.chkDoubleRotate.Location = new System.Drawing.Point(520, 14);
            this.chkDoubleRotate.Name = "chkDoubleRotate";
            this.chkDoubleRotate.Size = new System.Drawing.Size(72, 16);
            this.chkDoubleRotate.TabIndex = 38;
            this.chkDoubleRotate.Text = "头尾颠倒";
            this.chkDoubleRotate.UseVisualStyleBackColor = true;
            // 
            // lblfontsize
            // 
            this.lblfontsize.AutoSize = true;
            this.lblfontsize.Location = new System.Drawing.Point(10, 47);
            this.lblfontsize.Name = "lblfontsize";
            this.lblfontsize.Size = new System.Drawing.Size(29, 12);
            this.lblfontsize.TabIndex = 39;
            this.lblfontsize.Text = "字体字号";
            // 
            // cmbfontName
            // 
            this.cmbfontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbfontName.FormattingEnabled = true;
            this.cmbfontName.Location = new System.Drawing.Point(80, 44);
            this.cmbfontName.Name = "cmbfontName";
            this.cmbfontName.Size = new System.Drawing.Size(130, 20);
            this.cmbfontName.TabIndex = 40;
            // 
            // cmbFontSize
            // 
            this.cmbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontSize.FormattingEnabled = true;
            this.cmbFontSize.Location = new System.Drawing.Point(215, 44);
            this.cmbFontSize.Name = "cmbFontSize";
            this.cmbFontSize.Size = new System.Drawing.Size(65, 20);
            this.cmbFontSize.TabIndex = 41;
            // 
            // lblDirection
            // 
            this.lblDirection.AutoSize = true;
            this.lblDirection.Location = new System.Drawing.Point(300, 47);
            this.lblDirection.Name = "lblDirection";
            this.lblDirection.Size = new System.Drawing.Size(29, 12);
            this.lblDirection.TabIndex = 42;
            this.lblDirection.Text = "方向";
            // 
            // cmbDirection
            // 
            this.cmbDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDirection.FormattingEnabled = true;
            this.cmbDirection.Location = new System.Drawing.Point(370, 44);
            this.cmbDirection.Name = "cmbDirection";
            this.cmbDirection.Size = new System.Drawing.Size(100, 20);
            this.cmbDirection.TabIndex = 43;
            // 
            // lbleffect
            // 
            this.lbleffect.AutoSize = true;
            this.lbleffect.Location = new System.Drawing.Point(520, 47);
            this.lbleffect.Name = "lbleffect";
            this.lbleffect.Size = new System.Drawing.Size(29, 12);
            this.lbleffect.TabIndex = 44;
            this.lbleffect.Text = "字效";
            // 
            // cmbeffect
            // 
            this.cmbeffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbeffect.FormattingEnabled = true;
            this.cmbeffect.Location = new System.Drawing.Point(590, 44);
            this.cmbeffect.Name = "cmbeffect";
            this.cmbeffect.Size = new System.Drawing.Size(100, 20);
            this.cmbeffect.TabIndex = 45;
            // 
            // lblalign
            // 
            this.lblalign.AutoSize = true;
            this.lblalign.Location = new System.Drawing.Point(10, 79);
            this.lblalign.Name = "lblalign";
            this.lblalign.Size = new System.Drawing.Size(29, 12);
            this.lblalign.TabIndex = 46;
            this.lblalign.Text = "对齐";
            // 
            // cmbAlign
            // 
            this.cmbAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAlign.FormattingEnabled = true;
            this.cmbAlign.Location = new System.Drawing.Point(80, 76);
            this.cmbAlign.Name = "cmbAlign";
            this.cmbAlign.Size = new System.Drawing.Size(100, 20);
            this.cmbAlign.TabIndex = 47;
            // 
            // lblcharwidth
            // 
            this.lblcharwidth.AutoSize = true;
            this.lblcharwidth.Location = new System.Drawing.Point(300, 79);
            this.lblcharwidth.Name = "lblcharwidth";
            this.lblcharwidth.Size = new System.Drawing.Size(29, 12);
            this.lblcharwidth.TabIndex = 48;
            this.lblcharwidth.Text = "字宽";
            // 
            // cmbcharWidth
            // 
            this.cmbcharWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbcharWidth.FormattingEnabled = true;
            this.cmbcharWidth.Location = new System.Drawing.Point(370, 76);
            this.cmbcharWidth.Name = "cmbcharWidth";
            this.cmbcharWidth.Size = new System.Drawing.Size(100, 20);
            this.cmbcharWidth.TabIndex = 49;
            // 
            // lblcharspace
            // 
            this.lblcharspace.AutoSize = true;
            this.lblcharspace.Location = new System.Drawing.Point(520, 79);
            this.lblcharspace.Name = "lblcharspace";
            this.lblcharspace.Size = new System.Drawing.Size(29, 12);
            this.lblcharspace.TabIndex = 50;
            this.lblcharspace.Text = "字间距";
            // 
            // numcharSpace
            // 
            this.numcharSpace.Location = new System.Drawing.Point(590, 76);
            this.numcharSpace.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numcharSpace.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.numcharSpace.Name = "numcharSpace";
            this.numcharSpace.Size = new System.Drawing.Size(60, 21);
            this.numcharSpace.TabIndex = 51;
            this.numcharSpace.Value = new decimal(new int[] {
            5,
            0,
            0,
            -2147483648});
            // 
            // cmbcharSpace
            // 
            this.cmbcharSpace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbcharSpace.FormattingEnabled = true;
            this.cmbcharSpace.Location = new System.Drawing.Point(660, 76);
            this.cmbcharSpace.Name = "cmbcharSpace";
            this.cmbcharSpace.Size = new System.Drawing.Size(60, 20);
            this.cmbcharSpace.TabIndex = 52;
            this.cmbcharSpace.Visible = false;
            this.cmbcharSpace.SelectedIndexChanged += new System.EventHandler(this.cmbcharSpace_SelectedIndexChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageFile);
            this.tabControl.Controls.Add(this.tabPageInput);
            this.tabControl.Controls.Add(this.tabPageSegment);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Location = new System.Drawing.Point(0, 50);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 1;
            this.tabControl.Size = new System.Drawing.Size(820, 150);
            this.tabControl.TabIndex = 2;
            // 
            // tabPageFile
            // 
            this.tabPageFile.Controls.Add(this.lblmaterial);
            this.tabPageFile.Controls.Add(this.cmbMaterial);
            this.tabPageFile.Controls.Add(this.lblcut);
            this.tabPageFile.Controls.Add(this.cmbcuttype);
            this.tabPageFile.Controls.Add(this.lbldeepness);
            this.tabPageFile.Controls.Add(this.numdeepness);
            this.tabPageFile.Controls.Add(this.lblcopy);
            this.tabPageFile.Controls.Add(this.numcopy);
            this.tabPageFile.Controls.Add(this.chkOnebyOne);
            this.tabPageFile.Controls.Add(this.lbloffsetH);
            this.tabPageFile.Controls.Add(this.numoffsetH);
            this.tabPageFile.Controls.Add(this.lbloffsetV);
            this.tabPageFile.Controls.Add(this.numoffsetV);
            this.tabPageFile.Controls.Add(this.lblprintrange);
            this.tabPageFile.Controls.Add(this.numrangeStart);
            this.tabPageFile.Controls.Add(this.lblrangeTo);
            this.tabPageFile.Controls.Add(this.numrangeEnd);
            this.tabPageFile.Controls.Add(this.chkprintRange);
            this.tabPageFile.Controls.Add(this.cmbScaler);
            this.tabPageFile.Location = new System.Drawing.Point(4, 22);
            this.tabPageFile.Name = "tabPageFile";
            this.tabPageFile.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFile.Size = new System.Drawing.Size(812, 124);
            this.tabPageFile.TabIndex = 0;
            this.tabPageFile.Text = "文件设置";
            this.tabPageFile.UseVisualStyleBackColor = true;
            // 
            // tabPageInput
            // 
            this.tabPageInput.Controls.Add(this.lblfirstLine);
            this.tabPageInput.Controls.Add(this.txtfirstLine);
            this.tabPageInput.Controls.Add(this.lblsecondLine);
            this.tabPageInput.Controls.Add(this.txtsecondLine);
            this.tabPageInput.Controls.Add(this.lblsupsub);
            this.tabPageInput.Controls.Add(this.btnsup);
            this.tabPageInput.Controls.Add(this.btnsub);
            this.tabPageInput.Controls.Add(this.btnEndsupsub);
            this.tabPageInput.Controls.Add(this.lblSn);
            this.tabPageInput.Controls.Add(this.cmbSnType);
            this.tabPageInput.Controls.Add(this.txtSnStart);
            this.tabPageInput.Controls.Add(this.lblLine);
            this.tabPageInput.Controls.Add(this.txtSnEnd);
            this.tabPageInput.Location = new System.Drawing.Point(4, 22);
            this.tabPageInput.Name = "tabPageInput";
            this.tabPageInput.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageInput.Size = new System.Drawing.Size(812, 124);
            this.tabPageInput.TabIndex = 1;
            this.tabPageInput.Text = "输入";
            this.tabPageInput.UseVisualStyleBackColor = true;
            // 
            // tabPageSegment
            // 
            this.tabPageSegment.Controls.Add(this.lbllength);
            this.tabPageSegment.Controls.Add(this.numlength);
            this.tabPageSegment.Controls.Add(this.chkAutoLength);
            this.tabPageSegment.Controls.Add(this.lblrepeat);
            this.tabPageSegment.Controls.Add(this.numrepeat);
            this.tabPageSegment.Controls.Add(this.chkDoubleRotate);
            this.tabPageSegment.Controls.Add(this.lblfontsize);
            this.tabPageSegment.Controls.Add(this.cmbfontName);
            this.tabPageSegment.Controls.Add(this.cmbFontSize);
            this.tabPageSegment.Controls.Add(this.lblDirection);
            this.tabPageSegment.Controls.Add(this.cmbDirection);
            this.tabPageSegment.Controls.Add(this.lbleffect);
            this.tabPageSegment.Controls.Add(this.cmbeffect);
            this.tabPageSegment.Controls.Add(this.lblalign);
            this.tabPageSegment.Controls.Add(this.cmbAlign);
            this.tabPageSegment.Controls.Add(this.lblcharwidth);
            this.tabPageSegment.Controls.Add(this.cmbcharWidth);
            this.tabPageSegment.Controls.Add(this.lblcharspace);
            this.tabPageSegment.Controls.Add(this.numcharSpace);
            this.tabPageSegment.Controls.Add(this.cmbcharSpace);
            this.tabPageSegment.Location = new System.Drawing.Point(4, 22);
            this.tabPageSegment.Name = "tabPageSegment";
            this.tabPageSegment.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSegment.Size = new System.Drawing.Size(812, 124);
            this.tabPageSegment.TabIndex = 2;
            this.tabPageSegment.Text = "段设置";
            this.tabPageSegment.UseVisualStyleBackColor = true;
            // 
            // pnlPreview
            // 
            this.pnlPreview.BackColor = System.Drawing.Color.White;
            this.pnlPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPreview.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPreview.Location = new System.Drawing.Point(0, 200);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(820, 110);
            this.pnlPreview.TabIndex = 3;
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvData.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvData.Location = new System.Drawing.Point(0, 310);
            this.dgvData.Name = "dgvData";
            this.dgvData.ReadOnly = true;
            this.dgvData.RowHeadersWidth = 60;
            this.dgvData.RowTemplate.Height = 23;
            this.dgvData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvData.Size = new System.Drawing.Size(820, 308);
            this.dgvData.TabIndex = 4;
            this.dgvData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvData_KeyDown);
            this.dgvData.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvData_MouseClick);
            this.dgvData.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvData_RowStateChanged);
            // 
            // fileOpenDialog
            // 
            // 
            // fileSaveDialog
            // 
            // 
            // frmEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 640);
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.pnlPreview);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "frmEditor";
            this.Text = "TP-Editor";
            this.Activated += new System.EventHandler(this.frmEditor_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditor_FormClosing);
            this.Load += new System.EventHandler(this.frmEditor_Load);
            this.SizeChanged += new System.EventHandler(this.frmEditor_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmEditor_KeyDown);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageFile.ResumeLayout(false);
            this.tabPageFile.PerformLayout();
            this.tabPageInput.ResumeLayout(false);
            this.tabPageInput.PerformLayout();
            this.tabPageSegment.ResumeLayout(false);
            this.tabPageSegment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numdeepness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numcopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numoffsetH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numoffsetV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numrangeStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numrangeEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numlength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numrepeat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numcharSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmFile;
        private System.Windows.Forms.ToolStripMenuItem tsmNew;
        private System.Windows.Forms.ToolStripMenuItem tsmOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmSave;
        private System.Windows.Forms.ToolStripMenuItem tsmSaveAs;
        private System.Windows.Forms.ToolStripMenuItem tsmSaveSD;
        private System.Windows.Forms.ToolStripMenuItem tsmExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmPrint;
        private System.Windows.Forms.ToolStripMenuItem tsmcheckprint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmExit;
        private System.Windows.Forms.ToolStripMenuItem tsmEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmCut;
        private System.Windows.Forms.ToolStripMenuItem tsmCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmPaste;
        private System.Windows.Forms.ToolStripMenuItem tsmDeleteSegment;
        private System.Windows.Forms.ToolStripMenuItem tsmInsertSegment;
        private System.Windows.Forms.ToolStripMenuItem tsmInsertImage;
        private System.Windows.Forms.ToolStripMenuItem tsmInsertSymbol;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmsetlength;
        private System.Windows.Forms.ToolStripMenuItem tsmsetrepeat;
        private System.Windows.Forms.ToolStripMenuItem tsmsetfontsize;
        private System.Windows.Forms.ToolStripMenuItem tsmsetdirection;
        private System.Windows.Forms.ToolStripMenuItem tsmseteffect;
        private System.Windows.Forms.ToolStripMenuItem tsmsetalign;
        private System.Windows.Forms.ToolStripMenuItem tsmsetcharpace;
        private System.Windows.Forms.ToolStripMenuItem tsmsetcharwidth;
        private System.Windows.Forms.ToolStripMenuItem tsmsetall;
        private System.Windows.Forms.ToolStripMenuItem tsmHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmHelpWeb;
        private System.Windows.Forms.ToolStripMenuItem tsmSuport;
        private System.Windows.Forms.ToolStripMenuItem tsmAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmLanguage;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tsbtnNew;
        private System.Windows.Forms.ToolStripButton tsbtnOpen;
        private System.Windows.Forms.ToolStripButton tsbtnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbtnCut;
        private System.Windows.Forms.ToolStripButton tsbtnCopy;
        private System.Windows.Forms.ToolStripButton tsbtnPaste;
        private System.Windows.Forms.ToolStripButton tsbtnAddSegment;
        private System.Windows.Forms.ToolStripButton tsbtnDeleteSegment;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbtnInsertImage;
        private System.Windows.Forms.ToolStripButton tsbtnInsertSymbol;
        private System.Windows.Forms.ToolStripButton tsbtnExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbtnPreview;
        private System.Windows.Forms.ToolStripButton tsbtnPrint;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel tslPrinterState;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem pasteDouble;
        private System.Windows.Forms.ToolStripMenuItem pasteUp;
        private System.Windows.Forms.ToolStripMenuItem pasteDown;
        private System.Windows.Forms.Label lblmaterial;
        private System.Windows.Forms.ComboBox cmbMaterial;
        private System.Windows.Forms.Label lblcut;
        private System.Windows.Forms.ComboBox cmbcuttype;
        private System.Windows.Forms.Label lbldeepness;
        private System.Windows.Forms.NumericUpDown numdeepness;
        private System.Windows.Forms.Label lblcopy;
        private System.Windows.Forms.NumericUpDown numcopy;
        private System.Windows.Forms.CheckBox chkOnebyOne;
        private System.Windows.Forms.Label lbloffsetH;
        private System.Windows.Forms.NumericUpDown numoffsetH;
        private System.Windows.Forms.Label lbloffsetV;
        private System.Windows.Forms.NumericUpDown numoffsetV;
        private System.Windows.Forms.Label lblprintrange;
        private System.Windows.Forms.NumericUpDown numrangeStart;
        private System.Windows.Forms.Label lblrangeTo;
        private System.Windows.Forms.NumericUpDown numrangeEnd;
        private System.Windows.Forms.CheckBox chkprintRange;
        private System.Windows.Forms.ComboBox cmbScaler;
        private System.Windows.Forms.Label lblfirstLine;
        private System.Windows.Forms.TextBox txtfirstLine;
        private System.Windows.Forms.Label lblsecondLine;
        private System.Windows.Forms.TextBox txtsecondLine;
        private System.Windows.Forms.Label lblsupsub;
        private System.Windows.Forms.Button btnsup;
        private System.Windows.Forms.Button btnsub;
        private System.Windows.Forms.Button btnEndsupsub;
        private System.Windows.Forms.Label lblSn;
        private System.Windows.Forms.ComboBox cmbSnType;
        private System.Windows.Forms.TextBox txtSnStart;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.TextBox txtSnEnd;
        private System.Windows.Forms.Label lbllength;
        private System.Windows.Forms.NumericUpDown numlength;
        private System.Windows.Forms.CheckBox chkAutoLength;
        private System.Windows.Forms.Label lblrepeat;
        private System.Windows.Forms.NumericUpDown numrepeat;
        private System.Windows.Forms.CheckBox chkDoubleRotate;
        private System.Windows.Forms.Label lblfontsize;
        private System.Windows.Forms.ComboBox cmbfontName;
        private System.Windows.Forms.ComboBox cmbFontSize;
        private System.Windows.Forms.Label lblDirection;
        private System.Windows.Forms.ComboBox cmbDirection;
        private System.Windows.Forms.Label lbleffect;
        private System.Windows.Forms.ComboBox cmbeffect;
        private System.Windows.Forms.Label lblalign;
        private System.Windows.Forms.ComboBox cmbAlign;
        private System.Windows.Forms.Label lblcharwidth;
        private System.Windows.Forms.ComboBox cmbcharWidth;
        private System.Windows.Forms.Label lblcharspace;
        private System.Windows.Forms.NumericUpDown numcharSpace;
        private System.Windows.Forms.ComboBox cmbcharSpace;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageFile;
        private System.Windows.Forms.TabPage tabPageInput;
        private System.Windows.Forms.TabPage tabPageSegment;
        private System.Windows.Forms.Panel pnlPreview;
        private System.Windows.Forms.DataGridView dgvData;
        private System.Windows.Forms.OpenFileDialog fileOpenDialog;
        private System.Windows.Forms.SaveFileDialog fileSaveDialog;
    }
}
