/*
 * Dialog for choosing, editing and saving a monochrome symbol bitmap. The System tab lists vector
 * symbols rebuilt from embedded resources and, for zh-CN only, bitmaps from headimgList. The My
 * tab lists .bmp files from a Custom folder under the user's Personal folder. Selecting an item
 * renders its Tag (a GraphicsPath or a Bitmap) as an ImageHeight-square bitmap, thresholds it to
 * black and white with convertToBMW, stores it in Bitmap and draws it enlarged on the preview
 * panel, where clicks toggle single pixels. Bitmap, listViewItemText, scale and the preview
 * Graphics created in Load are shared by all handlers, so Load must run before any painting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Vellevia.TP.Editor
{
    public class frmSymbol : Form
    {
        /// <summary>
        /// Holds both the image passed in by the caller and the result read back afterwards; a
        /// selection replaces it with a new bitmap, and preview clicks edit it in place.
        /// </summary>
        public Bitmap Bitmap { set; get; }
        /// <summary>
        /// Every symbol is normalized to this square size; at scale 4, 96 pixels become 384 screen
        /// pixels, which fits inside the 400×400 preview panel.
        /// </summary>
        public int ImageHeight { set; get; } = 96;

        private ListView lstSysData;

        private Button btnOK;
        private Button btnCancel;
        private Panel pnlpreview;
        private ImageList systemimgList;
        private Button btnSave;
        private SaveFileDialog saveFileDialog;
        private Label lblpreview;
        private TabControl tabSymbol;
        private TabPage tabPageSys;
        private TabPage tabPageCustom;
        private ListView lstCustomData;
        private ImageList customimgList;
        /// <summary>
        /// Screen pixels per bitmap pixel; painting and click mapping both divide or multiply by
        /// it, so they stay aligned.
        /// </summary>
        private int scale = 4;
        /// <summary>
        /// Drawing goes straight to the screen through this object rather than through a Paint
        /// handler, so the preview is only redrawn when this code repaints it.
        /// </summary>
        private Graphics pnlpreviewGraphics = null;
        private Button btndeleteCusomSymbol;
        private ImageList headimgList;
        /// <summary>
        /// Name of the last loaded item. The selection handlers compare against it so that
        /// reselecting the same item keeps pixel edits, and save and delete use it as the file
        /// name. An empty value means the image came from the caller.
        /// </summary>
        private string listViewItemText = "";
        /// <summary>
        /// Ends with a directory separator so that a file name can be appended directly.
        /// </summary>
        private string customFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Custom") + Path.DirectorySeparatorChar;
        /// <summary>
        /// Decides whether the head images join the System list; the constructor sets it through
        /// LangageENCN before Load fills the lists.
        /// </summary>
        private string Langage = "zh-CN";// "en-US";

        private System.ComponentModel.IContainer components = null;
      
        /// <summary>
        /// The language is applied after InitializeComponent because it rewrites the text of
        /// controls that method creates.
        /// </summary>
        public frmSymbol(string lang)
        {
            InitializeComponent();
            LangageENCN(lang);
        }
        private void frmSymbol_Load(object sender, EventArgs e)
        {
            InitSysListData();
            InitCustomListData();
            // Must exist before pnlPreviewPaint or a preview click uses it; both run only after
            // Load.
            pnlpreviewGraphics = this.pnlpreview.CreateGraphics();
            if (this.Bitmap != null)
            {
                // Clearing the name makes a save of the caller's image use a numbered file name.
                listViewItemText = "";
                // ZoomPicture stretches to the square without keeping the aspect ratio; the
                // threshold then leaves only pure black or white pixels.
                this.Bitmap = ZoomPicture(this.Bitmap, ImageHeight, ImageHeight);
                this.Bitmap = convertToBMW(this.Bitmap);
            }
        }
        /// <summary>
        /// Repaints on each activation because drawing done directly on the panel is not kept when
        /// the window is covered.
        /// </summary>
        private void frmSymbol_Activated(object sender, EventArgs e)
        {
            if (this.Bitmap != null)
            {
                pnlPreviewPaint(this.Bitmap,scale,scale);
            }
        }
        /// <summary>
        /// Clearing selections keeps an item from one tab from staying highlighted on the other;
        /// the current Bitmap and name remain.
        /// </summary>
        private void tabSymbol_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in this.lstSysData.Items)
            {
                lvi.Selected = false;
            }
            foreach (ListViewItem lvi in this.lstCustomData.Items)
            {
                lvi.Selected = false;
            }
            // Delete is offered only on the second tab, where items are files.
            this.btndeleteCusomSymbol.Visible = this.tabSymbol.SelectedIndex == 1;
        }
        private void lstSysData_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Deselection also raises this event, leaving nothing selected; the current image is
            // kept in that case.
            if (lstSysData.SelectedItems.Count == 0) return;
            var lvItem = lstSysData.SelectedItems[0];
            // Reselecting the item already loaded returns early, so pixel edits made to it are not
            // lost.
            if (this.listViewItemText.Equals(lvItem.Text)) return;
            this.listViewItemText = lvItem.Text;
            if (lvItem.Tag != null)
            {
                // The path is cloned because GetBitmapFromGraphicsPath scales and moves the path
                // it receives; the original stored in the Tag stays as loaded.
                var gp = (lvItem.Tag as GraphicsPath)?.Clone() as GraphicsPath;
                this.Bitmap = convertToBMW(GetBitmapFromGraphicsPath(gp, ImageHeight));
            }
            else
            {
                // A null Tag marks a head image, which is looked up by its key, the item text.
                this.Bitmap = new Bitmap(this.headimgList.Images[this.listViewItemText]);
                this.Bitmap = ZoomPicture(this.Bitmap, ImageHeight, ImageHeight);
                this.Bitmap = convertToBMW(this.Bitmap);
            }
            this.pnlPreviewPaint(this.Bitmap, scale, scale);
        }
        private void lstCustomData_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (lstCustomData.SelectedItems.Count == 0) return;
            var lvItem = lstCustomData.SelectedItems[0];
            if (this.listViewItemText.Equals(lvItem.Text)) return;
            this.listViewItemText = lvItem.Text;

            // The Tag is the bitmap already thresholded when the list was loaded; it is resized
            // and thresholded again into a new bitmap, so the Tag copy is never edited.
            this.Bitmap = lvItem.Tag as Bitmap;
            this.Bitmap = ZoomPicture(this.Bitmap, ImageHeight, ImageHeight);
            this.Bitmap = convertToBMW(this.Bitmap);
            this.pnlPreviewPaint(this.Bitmap, scale, scale);
        }
        private void pnlpreview_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.Bitmap == null) return;
            // Integer division maps screen to bitmap pixels: with scale 4, a click at (10, 7) hits
            // pixel (2, 1). Clicks right of or below the bitmap area fail the next check and are
            // ignored.
            var x = e.X / scale;
            var y = e.Y / scale;
            if (x < this.Bitmap.Width && y < this.Bitmap.Height)
            {
                // A blue channel of 0 counts as black, matching pnlPreviewPaint; the pixel flips
                // color and only its cell is redrawn.
                if (this.Bitmap.GetPixel(x, y).B == 0)
                {
                    this.Bitmap.SetPixel(x, y, Color.White);
                    this.pnlpreviewGraphics.FillRectangle(Brushes.White, x * scale, y * scale, scale, scale);
                }
                else
                {
                    this.Bitmap.SetPixel(x, y, Color.Black);
                    this.pnlpreviewGraphics.FillRectangle(Brushes.Black, x * scale, y * scale, scale, scale);
                }
            }
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (this.Bitmap == null) return;
            try
            {
                // With no name, the number of files already in the folder becomes the name: three
                // files give "3.bmp".
                if (string.IsNullOrEmpty(this.listViewItemText))
                {
                    this.listViewItemText = Directory.GetFiles(this.customFilePath).Length.ToString();
                }
                // Custom item texts are file names with the extension, while system ids such as
                // "05" have none; stripping it first keeps the extension from being doubled.
                this.listViewItemText = this.listViewItemText.Replace(".bmp", "");
                var path = this.customFilePath + this.listViewItemText + ".bmp";
                this.Bitmap.Save(path);
                // The list is reloaded and the My tab shown, so the saved symbol appears at once.
                this.InitCustomListData();
                if (this.tabSymbol.SelectedIndex != 1)
                {
                    this.tabSymbol.SelectedIndex = 1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
        private void btndeleteCusomSymbol_Click(object sender, EventArgs e)
        {
            // Only a selected custom symbol on the second tab can be deleted; built-in ones on tab 0
            // have no file.
            if (this.Bitmap == null || this.tabSymbol.SelectedIndex == 0 || this.lstCustomData.SelectedItems.Count == 0 || string.IsNullOrEmpty(this.listViewItemText)) return;
            try
            {
                // Yes falls through to the deletion and No returns; a YesNo box gives no other
                // result.
                var result = MessageBox.Show(this, "确认删除？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                switch (result)
                {
                    case DialogResult.Yes:
                        break;
                    case DialogResult.No:
                        return;
                }
                // The item text is the file name with ".bmp", so it is stripped and added back to
                // rebuild the path.
                this.listViewItemText = this.listViewItemText.Replace(".bmp", "");
                var path = this.customFilePath + this.listViewItemText + ".bmp";
                File.Delete(path);
                this.InitCustomListData();

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// pnlpreview Paint绘图
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="scaleX">X填充倍数</param>
        /// <param name="scaleY">Y倍数</param>
        private void pnlPreviewPaint(Bitmap bmp, int scaleX = 4, int scaleY = 4)
        {
            // The guard rejects a null bitmap or non-positive factors; the cells themselves are
            // sized by the scale field.
            if (bmp == null || scaleX <= 0 || scaleY <= 0) return;
            try
            {
                // The label fills the panel as a child control and would cover the drawing, so it
                // is hidden.
                lblpreview.Visible = false;
                // The whole panel is cleared first so nothing from an earlier drawing remains
                // outside the new bitmap.
                pnlpreviewGraphics.FillRectangle(Brushes.White, this.pnlpreview.ClientRectangle);
                //绘图
                for (int x = 0; x < bmp.Width; x++)
                {
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        // Each bitmap pixel becomes a filled cell, 9216 cells for 96×96; after
                        // thresholding all three channels are either 0 or 255, so testing blue is
                        // enough.
                        pnlpreviewGraphics.FillRectangle(bmp.GetPixel(x, y).B == 0 ? Brushes.Black : Brushes.White, x * scale, y * scale, scale, scale);
                    }
                }
                //辅助
                pnlpreviewGraphics.DrawLine(Pens.Red, new Point(0, bmp.Height * scale),
                    new Point(bmp.Width * scale, bmp.Height * scale));
                // With the line above, this marks the bottom and right edges of the editable area
                // in red, at 384 for a 96-pixel bitmap at scale 4.
                pnlpreviewGraphics.DrawLine(Pens.Red, new Point(bmp.Width * scale, 0),
                    new Point(bmp.Width * scale, bmp.Height * scale));
            }
            catch
            {

            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// GraphicsPath转Bitmap
        /// </summary>
        /// <param name="gpGPath"></param>
        /// <param name="imageHeight"></param>
        /// <returns></returns>
        private Bitmap GetBitmapFromGraphicsPath(GraphicsPath gpGPath, int imageHeight)
        {
            // A null path gives null; convertToBMW then fails inside its try and returns that
            // null.
            if (gpGPath == null) return null;
            System.Drawing.RectangleF rF = gpGPath.GetBounds();
            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
            // A single factor keeps proportions and fits the larger side: bounds of 48×24 into 96
            // give ratioX 2 and ratioY 4, so ratio 2 yields 96×48.
            float ratioX = ((float)imageHeight * 1.0F / (rF.Width));
            float ratioY = ((float)imageHeight * 1.0F / (rF.Height));
            float ratio = ratioX < ratioY ? ratioX : ratioY;
            m.Scale(ratio, ratio);
            gpGPath.Transform(m);
            rF = gpGPath.GetBounds();
            m = new System.Drawing.Drawing2D.Matrix();
            // Shifts by half of the unused space in each direction; for 96×48 in 96 that is 0
            // horizontally and 24 vertically.
            m.Translate(((float)imageHeight - rF.Width) / 2, ((float)imageHeight - rF.Height) / 2);
            gpGPath.Transform(m);
            Bitmap _tmpB = new Bitmap(imageHeight, imageHeight);
            Graphics g = Graphics.FromImage(_tmpB);
            g.Clear(Color.White);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The outline is drawn as well as filled, so thin parts of the shape also appear black
            // on the white background.
            g.DrawPath(Pens.Black, gpGPath);
            g.FillPath(Brushes.Black, gpGPath);
            g.Dispose();
            return _tmpB;
        }

        /// <summary>  
        /// 按照指定大小缩放图片  
        /// </summary>  
        /// <param name="SourceImage">原图片</param>  
        /// <param name="width">指定宽</param>  
        /// <param name="height">指定高</param>  
        /// <returns>返回一个Image</returns>  
        public Bitmap ZoomPicture(Bitmap SourceImage, int width, int height)
        {
            // The white background replaces any transparent area, and the 24bpp format matches
            // what convertToBMW locks. On any failure the source is returned unchanged.
            try
            {
                //创建一张画布（Bitmap）  
                Bitmap newBitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                //创建画板  
                Graphics newGp = Graphics.FromImage(newBitmap);
                //用白色清空  
                newGp.Clear(Color.White);
                //画图片    
                newGp.DrawImage(SourceImage, 0, 0, width, height);
                newGp.Dispose();
                return newBitmap;
            }
            catch (Exception)
            {

            }
            finally
            {
                GC.Collect();
            }
            return SourceImage;
        }

        /// <summary>
        /// 转黑白
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        private Bitmap convertToBMW(Bitmap bmp)
        {
            GC.Collect();
            try
            {
                // 黑点像素数量
                int numBlackPoints = 0;

                // The pixels are copied into a managed array as 24bpp rows of Stride bytes;
                // LockBits converts other source formats to this layout.
                Size size = bmp.Size;
                // 锁定位图（方便操作）
                BitmapData data = bmp.LockBits(new Rectangle(Point.Empty, size),
                        ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                // 拷入缓冲区
                byte[] buffer = new byte[data.Height * data.Stride];
                Marshal.Copy(data.Scan0, buffer, 0, buffer.Length);
                // Stride includes row padding to four bytes: width 96 gives 288 bytes, width 10
                // gives 30 bytes padded to 32, so rows are indexed by stride and not by 3 × width.
                int bmpStride = data.Stride;
                // 释放位图
                bmp.UnlockBits(data);

                // 设置黑白阈值
                int level = 182;

                for (int i = 0; i < size.Height; ++i)
                {
                    for (int j = 0; j < size.Width; ++j)
                    {
                        // Bytes are stored in blue, green, red order at offsets 0, 1 and 2. Their
                        // mean below 182 makes the pixel black and otherwise white: (200, 150,
                        // 190) averages 180 and turns black.
                        int t = (buffer[i * bmpStride + 3 * j + 2] + buffer[i * bmpStride + 3 * j + 1] + buffer[i * bmpStride + 3 * j]) / 3;
                        if (t < level)
                        {
                            numBlackPoints++;
                            buffer[i * bmpStride + 3 * j + 2] = 0x00;
                            buffer[i * bmpStride + 3 * j + 1] = 0x00;
                            buffer[i * bmpStride + 3 * j] = 0x00;
                        }
                        else
                        {
                            buffer[i * bmpStride + 3 * j + 2] = 0xFF;
                            buffer[i * bmpStride + 3 * j + 1] = 0xFF;
                            buffer[i * bmpStride + 3 * j] = 0xFF;
                        }
                    }
                }

                // 创建一张新的黑白图
                Bitmap bmpMono = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
                // 锁定新图
                data = bmpMono.LockBits(new Rectangle(Point.Empty, size),
                        ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                // 拷入新图
                Marshal.Copy(buffer, 0, data.Scan0, buffer.Length);
                // 释放资源
                bmpMono.UnlockBits(data);
                buffer = null;
                GC.Collect();
                return bmpMono;
            }
            catch
            {
            }
            finally
            {
                GC.Collect();
            }
            // Reached only when an exception occurred; the input bitmap is returned as it was.
            return bmp;
        }

        /// <summary>
        /// Fills the System tab, reusing systemimgList entries already added under the same key.
        /// </summary>
        private void InitSysListData()
        {
            #region 资源文件初始化
            lstSysData.Items.Clear();
            // Mono builds the list lazily and keeps the added bitmap until then; with the handle made,
            // Add copies the image, as the Dispose calls below expect.
            var handle = this.systemimgList.Handle;
            var assem = Assembly.GetExecutingAssembly();
            var filepath = "";
            // Loads resources 01 to 37; a resource that is missing or cannot be read throws and is
            // skipped by the empty catch.
            for (int i = 1; i < 38; i++)
            {
                try
                {
                    var _id = i.ToString("D2");
                    filepath = $"Vellevia.TP.Editor.符号.电气电子.{ i.ToString("D2")}.dat";
                    using (var stream = assem.GetManifestResourceStream(filepath))
                    {
                        var binaryFmt = new BinaryFormatter();
                        // Each resource holds three serialized objects, read in this order: the
                        // fill mode, the point array and the point-type array, which together
                        // rebuild the GraphicsPath.
                        var fillMode = (FillMode)binaryFmt.Deserialize(stream);
                        var pnts = (System.Drawing.PointF[])binaryFmt.Deserialize(stream);
                        var types = (byte[])binaryFmt.Deserialize(stream);
                        var gpGPath = new GraphicsPath(pnts, types, fillMode);

                        // Keys already present are not added again, so reloading does not
                        // duplicate thumbnails; the 96-pixel rendering is shrunk to the list's
                        // 32×32 size.
                        if (!this.systemimgList.Images.ContainsKey(_id))
                        {
                            Bitmap _tmpB = GetBitmapFromGraphicsPath(gpGPath, ImageHeight);
                            this.systemimgList.Images.Add(_id, _tmpB);
                            _tmpB.Dispose();
                        }
                        var lvi = new ListViewItem();
                        // The path, not the thumbnail, is kept so that a selection can render it
                        // at full size.
                        lvi.Tag = gpGPath;
                        lvi.Text = _id;
                        lvi.ImageKey = _id;
                        lstSysData.Items.Add(lvi);
                    }
                }
                catch
                {
                }
            }
            #region 添加中文提示牌
            // Head images are added only for zh-CN; their null Tag later tells the selection
            // handler to read them from headimgList.
            if (this.Langage.Equals("zh-CN"))
            {
                for (int i = 0; i < this.headimgList.Images.Count; i++)
                {
                    try
                    {
                        var _id = this.headimgList.Images.Keys[i];
                        if (!this.systemimgList.Images.ContainsKey(_id))
                        {
                            Bitmap _tmpB = new Bitmap(this.headimgList.Images[i]);
                            this.systemimgList.Images.Add(_id, _tmpB);
                            _tmpB.Dispose();
                        }
                        var lvi = new ListViewItem();
                        lvi.Tag = null;
                        lvi.Text = _id;
                        lvi.ImageKey = _id;
                        lstSysData.Items.Add(lvi);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            #endregion
            #endregion
        }
        private void InitCustomListData()
        {
            #region 我的
            //自定符号
            lstCustomData.Items.Clear();
            // The folder is created if missing, so the GetFiles calls here and in btnSave_Click
            // find it.
            if (!Directory.Exists(customFilePath))
            {
                Directory.CreateDirectory(customFilePath);
            }
            var bmps = Directory.GetFiles(customFilePath);
            if (bmps != null && bmps.Length > 0)
            {
                for (int i = 0; i < bmps.Length; ++i)
                {
                    // Only names ending in lowercase ".bmp" are loaded; other files are ignored.
                    if (bmps[i].EndsWith(".bmp"))
                    {
                        Bitmap bmp = new Bitmap(bmps[i]);
                        Bitmap bitmap = convertToBMW(bmp);

                        // The bitmap read from disk is disposed once converted, so it no longer
                        // holds the file open and save or delete can replace or remove it.
                        bmp.Dispose();
                        FileInfo fileInfo = new FileInfo(bmps[i]);
                        var _id = fileInfo.Name;
                        // Keyed by file name with extension, which is also the item text that save
                        // and delete turn back into a path.
                        if (!this.customimgList.Images.ContainsKey(_id))
                        {
                            this.customimgList.Images.Add(_id, bitmap);
                        }
                        var lvi = new ListViewItem();
                        // The thresholded copy is kept so that a selection can show it without
                        // reading the file again.
                        lvi.Tag = bitmap;
                        lvi.Text = _id;
                        lvi.ImageKey = _id;
                        lstCustomData.Items.Add(lvi);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Any value other than "zh-CN" gives English labels.
        /// </summary>
        public void LangageENCN(string lang)
        {
            this.Langage = lang;
            this.Text = this.Langage.Equals("zh-CN") ? "符号&图片" : "Symbol&Image";
            this.btndeleteCusomSymbol.Text = this.Langage.Equals("zh-CN") ? "删除" : "Delete";
            this.btnSave.Text = this.Langage.Equals("zh-CN") ? "保存" : "Save";
            this.btnCancel.Text = this.Langage.Equals("zh-CN") ? "取消" : "Cancel";
            this.btnOK.Text = this.Langage.Equals("zh-CN") ? "确定" : "OK";
            this.lblpreview.Text = this.Langage.Equals("zh-CN") ? "预览编辑" : "Preview Edit";


            for (int i = 0; i < this.tabSymbol.TabPages.Count; i++)
            {
                // Tabs are found by their current Chinese titles, so once set to English they no
                // longer match and keep the English titles.
                if ("系统".Equals(this.tabSymbol.TabPages[i].Text))
                {
                    this.tabSymbol.TabPages[i].Text = this.Langage.Equals("zh-CN") ? "系统" : "System";
                }
                else if ("我的".Equals(this.tabSymbol.TabPages[i].Text))
                {
                    this.tabSymbol.TabPages[i].Text = this.Langage.Equals("zh-CN") ? "我的" : "My";
                }
            }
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
        /// Designer layout: it wires the event handlers, gives both list views 32×32 thumbnail
        /// lists, and loads headimgList from resources with file names as keys, which become item
        /// texts and save names.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSymbol));
            this.lstSysData = new System.Windows.Forms.ListView();
            this.systemimgList = new System.Windows.Forms.ImageList(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlpreview = new System.Windows.Forms.Panel();
            this.lblpreview = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.tabSymbol = new System.Windows.Forms.TabControl();
            this.tabPageSys = new System.Windows.Forms.TabPage();
            this.tabPageCustom = new System.Windows.Forms.TabPage();
            this.lstCustomData = new System.Windows.Forms.ListView();
            this.customimgList = new System.Windows.Forms.ImageList(this.components);
            this.btndeleteCusomSymbol = new System.Windows.Forms.Button();
            this.headimgList = new System.Windows.Forms.ImageList(this.components);
            this.pnlpreview.SuspendLayout();
            this.tabSymbol.SuspendLayout();
            this.tabPageSys.SuspendLayout();
            this.tabPageCustom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstSysData
            // 
            this.lstSysData.AutoArrange = false;
            this.lstSysData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstSysData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSysData.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lstSysData.HideSelection = false;
            this.lstSysData.LargeImageList = this.systemimgList;
            this.lstSysData.Location = new System.Drawing.Point(3, 3);
            this.lstSysData.MultiSelect = false;
            this.lstSysData.Name = "lstSysData";
            this.lstSysData.Size = new System.Drawing.Size(424, 367);
            this.lstSysData.TabIndex = 0;
            this.lstSysData.UseCompatibleStateImageBehavior = false;
            this.lstSysData.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(lstSysData_ItemSelectionChanged);
            // 
            // systemimgList
            // 
            this.systemimgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.systemimgList.ImageSize = new System.Drawing.Size(32, 32);
            this.systemimgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(781, 415);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(689, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlpreview
            // 
            this.pnlpreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlpreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlpreview.Controls.Add(this.lblpreview);
            this.pnlpreview.Location = new System.Drawing.Point(456, 4);
            this.pnlpreview.Name = "pnlpreview";
            this.pnlpreview.Size = new System.Drawing.Size(400, 400);
            this.pnlpreview.TabIndex = 3;
            this.pnlpreview.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlpreview_MouseClick);
            // 
            // lblpreview
            // 
            this.lblpreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblpreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblpreview.Location = new System.Drawing.Point(0, 0);
            this.lblpreview.Name = "lblpreview";
            this.lblpreview.Size = new System.Drawing.Size(398, 398);
            this.lblpreview.TabIndex = 1;
            this.lblpreview.Text = "预览编辑";
            this.lblpreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(597, 415);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "图像文件|*.bmp";
            // 
            // tabSymbol
            // 
            this.tabSymbol.Controls.Add(this.tabPageSys);
            this.tabSymbol.Controls.Add(this.tabPageCustom);
            this.tabSymbol.Location = new System.Drawing.Point(12, 5);
            this.tabSymbol.Name = "tabSymbol";
            this.tabSymbol.SelectedIndex = 0;
            this.tabSymbol.Size = new System.Drawing.Size(438, 399);
            this.tabSymbol.TabIndex = 6;
            this.tabSymbol.SelectedIndexChanged += new System.EventHandler(this.tabSymbol_SelectedIndexChanged);
            // 
            // tabPageSys
            // 
            this.tabPageSys.Controls.Add(this.lstSysData);
            this.tabPageSys.Location = new System.Drawing.Point(4, 22);
            this.tabPageSys.Name = "tabPageSys";
            this.tabPageSys.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSys.Size = new System.Drawing.Size(430, 373);
            this.tabPageSys.TabIndex = 0;
            this.tabPageSys.Text = "系统";
            this.tabPageSys.UseVisualStyleBackColor = true;
            // 
            // tabPageCustom
            // 
            this.tabPageCustom.Controls.Add(this.lstCustomData);
            this.tabPageCustom.Location = new System.Drawing.Point(4, 22);
            this.tabPageCustom.Name = "tabPageCustom";
            this.tabPageCustom.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCustom.Size = new System.Drawing.Size(430, 373);
            this.tabPageCustom.TabIndex = 1;
            this.tabPageCustom.Text = "我的";
            this.tabPageCustom.UseVisualStyleBackColor = true;
            // 
            // lstCustomData
            // 
            this.lstCustomData.AutoArrange = false;
            this.lstCustomData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstCustomData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstCustomData.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lstCustomData.HideSelection = false;
            this.lstCustomData.LargeImageList = this.customimgList;
            this.lstCustomData.Location = new System.Drawing.Point(3, 3);
            this.lstCustomData.MultiSelect = false;
            this.lstCustomData.Name = "lstCustomData";
            this.lstCustomData.Size = new System.Drawing.Size(424, 367);
            this.lstCustomData.TabIndex = 1;
            this.lstCustomData.UseCompatibleStateImageBehavior = false;
            this.lstCustomData.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(lstCustomData_ItemSelectionChanged);
            // 
            // customimgList
            // 
            this.customimgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.customimgList.ImageSize = new System.Drawing.Size(32, 32);
            this.customimgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btndeleteCusomSymbol
            // 
            this.btndeleteCusomSymbol.Location = new System.Drawing.Point(12, 410);
            this.btndeleteCusomSymbol.Name = "btndeleteCusomSymbol";
            this.btndeleteCusomSymbol.Size = new System.Drawing.Size(75, 23);
            this.btndeleteCusomSymbol.TabIndex = 7;
            this.btndeleteCusomSymbol.Text = "删除";
            this.btndeleteCusomSymbol.UseVisualStyleBackColor = true;
            this.btndeleteCusomSymbol.Visible = false;
            this.btndeleteCusomSymbol.Click += new System.EventHandler(this.btndeleteCusomSymbol_Click);
            // 
            // headimgList
            // 
            this.headimgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("headimgList.ImageStream")));
            this.headimgList.TransparentColor = System.Drawing.Color.Transparent;
            this.headimgList.Images.SetKeyName(0, "火箭.bmp");
            this.headimgList.Images.SetKeyName(1, "轮船.bmp");
            this.headimgList.Images.SetKeyName(2, "毛毛虫.bmp");
            this.headimgList.Images.SetKeyName(3, "热气球.bmp");
            this.headimgList.Images.SetKeyName(4, "双心.bmp");
            this.headimgList.Images.SetKeyName(5, "兔子.bmp");
            this.headimgList.Images.SetKeyName(6, "小飞机.bmp");
            this.headimgList.Images.SetKeyName(7, "小猴子.bmp");
            this.headimgList.Images.SetKeyName(8, "小考拉.bmp");
            this.headimgList.Images.SetKeyName(9, "小老虎.bmp");
            this.headimgList.Images.SetKeyName(10, "小男生.bmp");
            this.headimgList.Images.SetKeyName(11, "小女孩.bmp");
            this.headimgList.Images.SetKeyName(12, "小汽车.bmp");
            this.headimgList.Images.SetKeyName(13, "小汽车2.bmp");
            this.headimgList.Images.SetKeyName(14, "小狮子.bmp");
            this.headimgList.Images.SetKeyName(15, "小太阳.bmp");
            this.headimgList.Images.SetKeyName(16, "小星球.bmp");
            this.headimgList.Images.SetKeyName(17, "小星星_.bmp");
            this.headimgList.Images.SetKeyName(18, "小鱼.bmp");
            this.headimgList.Images.SetKeyName(19, "足球.bmp");
            // 
            // frmSymbol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 450);
            this.Controls.Add(this.btndeleteCusomSymbol);
            this.Controls.Add(this.tabSymbol);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.pnlpreview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSymbol";
            this.Text = "符号&图片";
            this.Activated += new System.EventHandler(this.frmSymbol_Activated);
            this.Load += new System.EventHandler(this.frmSymbol_Load);
            this.pnlpreview.ResumeLayout(false);
            this.tabSymbol.ResumeLayout(false);
            this.tabPageSys.ResumeLayout(false);
            this.tabPageCustom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
