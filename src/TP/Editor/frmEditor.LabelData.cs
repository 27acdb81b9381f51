/*
 * Loads spreadsheet files into a DataSet, holds the label document in localFileData, and moves its
 * values between that document and the editor's controls. InitLocalFileData builds the document
 * (from JSON or defaults) and InitControlOption fills the combo boxes from the *DATA arrays. The
 * Refresh methods push document values into controls and the Save methods pull them back. Choices
 * are stored as display strings and mapped to combo positions through FindIndex and FindContent.
 * The serial-number helpers count, check and expand the SNTag placeholder in the label text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelDataReader;
using Newtonsoft.Json;

namespace Vellevia.TP.Editor
{
    public partial class frmEditor : Form
    {
        /// <summary>
        /// Picks an ExcelDataReader reader from the file extension, reads the workbook through
        /// ReadFromExcelStream, then closes the stream, so the caller cannot reuse it afterwards.
        /// An extension outside the listed cases leaves reader null; the first member access inside
        /// ReadFromExcelStream then throws inside its try, and an empty DataSet comes back.
        /// </summary>
        private DataSet GetWorkBook(FileStream stream, string fileName)
        {

            IExcelDataReader reader = null;
            // Path.GetExtension keeps the leading dot, and ToLower makes the match
            // case-insensitive, so "Book.XLSX" is handled by the OpenXml case.
            string excelType = Path.GetExtension(fileName);
            switch (excelType.ToLower())
            {
                case ".xls":
                    reader = ExcelDataReader.ExcelReaderFactory.CreateBinaryReader(stream); break;
                case ".xlsm":
                case ".xlsx":
                    reader = ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(stream); break;
                case ".et":
                    // CreateReader detects the workbook format from the stream content rather than
                    // trusting the extension.
                    reader = ExcelReaderFactory.CreateReader(stream); break;
                case ".csv":
                    reader = ExcelDataReader.ExcelReaderFactory.CreateCsvReader(stream); break;
            }

            DataSet result = ReadFromExcelStream(reader);
            // Only reached after ReadFromExcelStream returns. That method catches its own
            // exceptions, but a throw while the reader is being created skips this close and
            // reaches the caller.
            stream.Close();
            return result;
        }


        /// <summary>
        /// 从excel单页中读数据
        /// </summary>
        public DataSet ReadFromExcelStream(IExcelDataReader excelReader)
        {

            // Returned as-is if the guard fails or an exception is swallowed, so callers must
            // handle a DataSet with no tables.
            DataSet dataSet = new DataSet();
            try
            {
                // Caps the read at 3000 rows (header included), 100 columns and only the first
                // sheet; cells outside these limits are silently ignored.
                int sheetRow = 3000;
                int sheetCol = 100;
                int sheetCount = 1;
                {
                    // An empty workbook or sheet skips all reading and yields an empty DataSet.
                    if (excelReader.RowCount > 0 && excelReader.FieldCount > 0 && excelReader.ResultsCount > 0)
                    {
                        for (int k = 0; k < excelReader.ResultsCount && k < sheetCount; k++)
                        {
                            DataTable excelTable = new DataTable();
                            // The first Read supplies the header row that becomes the column
                            // names.
                            if (excelReader.Read())
                            {
                                excelTable.TableName = excelReader.Name;
                                List<string> listFieldName = new List<string>();

                                for (int i = 0; i < excelReader.FieldCount && i < sheetCol; i++)
                                {
                                    object dataObj = excelReader.GetValue(i);       //首行
                                    // Blank or null header cells are named "F" and then pass
                                    // through the same duplicate renaming as any other name.
                                    if (dataObj == null || string.IsNullOrEmpty(dataObj.ToString()))
                                    {
                                        dataObj = "F";
                                    }

                                    dataObj = dataObj.ToString().Trim();
                                    var backObj = dataObj.ToString();
                                    // Makes every column name unique so DataTable.Columns.Add does
                                    // not throw on a duplicate. On each pass where the current
                                    // name is already taken (or equals 行号), the name becomes the
                                    // original text plus j+1. For headers A, A, A the third one
                                    // goes A→A1 (j=0), then A1→A2 (j=1), giving A, A1, A2. Blank
                                    // headers end up as F, F1.
                                    for (int j = 0; j < listFieldName.Count; j++)
                                    {
                                        if (listFieldName.Exists(x => x.Equals(dataObj.ToString())) || dataObj.Equals("行号"))       //解决表头重名问题
                                        {
                                            dataObj = backObj.ToString() + (j + 1).ToString();
                                        }
                                    }
                                    // The loop above never runs for the first column, so a leading
                                    // 行号 header is renamed here to 行号0.
                                    if (listFieldName.Count == 0 && dataObj.Equals("行号"))
                                    {
                                        dataObj = "行号0";
                                    }

                                    listFieldName.Add(dataObj.ToString());
                                    excelTable.Columns.Add(dataObj.ToString());
                                }
                                // The header names are also stored as the table's first data row,
                                // so row 0 of every table repeats the column names.
                                DataRow firstRow = excelTable.NewRow();     //表格首行
                                for (int j = 0; j < listFieldName.Count; j++)
                                {
                                    firstRow[j] = listFieldName[j];
                                }
                                excelTable.Rows.Add(firstRow);

                                // Starts at 1 because the header row has already been consumed.
                                // The loop therefore adds at most 2999 data rows after the header
                                // row.
                                for (int i = 1; i < excelReader.RowCount && i < sheetRow; i++)
                                {
                                    if (excelReader.Read())
                                    {
                                        List<string> listValue = new List<string>();
                                        for (int j = 0; j < listFieldName.Count; j++)
                                        {
                                            // Reads only as many cells as there are named columns,
                                            // which keeps each row the same width as the table.
                                            object dataObj = excelReader.GetValue(j);
                                            listValue.Add(dataObj == null ? "" : dataObj.ToString());
                                        }

                                        // A row whose cells are all empty ends the sheet, and any
                                        // rows after it are never read. Commas are stripped after
                                        // the join, so a row holding only "" and "," also counts
                                        // as empty.
                                        if (String.IsNullOrEmpty(string.Join(",", listValue.ToArray()).Replace(",", "")))
                                        {
                                            break;
                                        }
                                        var row = excelTable.NewRow();
                                        for (int j = 0; j < listFieldName.Count; j++)
                                        {
                                            row[j] = listValue[j];
                                        }
                                        excelTable.Rows.Add(row);
                                    }
                                }

                                dataSet.Tables.Add(excelTable);
                            }

                            // 是否成功读取下一个sheet
                            if (excelReader.NextResult() == false)
                            {
                                // Stops once the reader has no further sheet, although sheetCount
                                // already limits the loop to one pass.
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            // After a swallowed exception, this holds only the tables finished before the failure;
            // the table being filled at that moment is never added.
            return dataSet;
        }

        /// <summary>
        /// With an existing file path, replaces the whole document with the JSON content and shows
        /// the path in the window title as "Title-path". Otherwise it builds a one-page default
        /// document. JSON parse errors are not caught here.
        /// </summary>
        private void InitLocalFileData(string filePath = "")
        {
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                localFileData = JsonConvert.DeserializeObject<LocalFileData>(System.IO.File.ReadAllText(filePath));
                this.Text = string.Format("{0}-{1}", Title, filePath);
            }
            else
            {
                // Defaults are picked by position in the *DATA arrays, so reordering those arrays
                // changes the defaults. CurrentPageIndex 0 points at the single page added below.
                localFileData = new LocalFileData() { Cut = CutTypeDATA[1], MatType = MaterialDATA[1], Copy = 1, CurrentPageIndex = 0, Deepness = 4, FileName = "MyFile", OneByOne = true, Pages = new List<LocalPageData>() };
                // Runs once, so Repeat works out to 1 + 0 = 1 for the only page.
                for (int index = 0; index < 1; index++)
                {
                    LocalPageData page = new LocalPageData()
                    {
                        Align = AlignDATA[1],
                        AutoLength = false,
                        CharSpace = -5,
                        CharWidth = CharWidthDATA[0],
                        Direction = DirectionDATA[0],
                        Effect = EffectDATA[2],
                        FirstLineText = "",
                        FontName = FontNameDATA[0],
                        FontSize = FontSizeDATA[4],
                        Length = 20,
                        LineSpace = -5,
                        LOGOImage = null,
                        Margins = 1,
                        Repeat = 1 + index,
                        Revolve = false,
                        SecondLineText = "",
                        SNEnd = "",
                        SNStart = "",
                        SNStep = 1,
                        SNType = SNTypeDATA[0]
                    };
                    localFileData.Pages.Add(page);
                }
            }
        }

        /// <summary>
        /// Reloads each combo box from its data array while keeping the selected position, for
        /// example after the arrays change language. Clearing Items resets SelectedIndex to -1, so
        /// the index is saved first and restored after. A restored index must still exist in the
        /// new array, or the assignment throws.
        /// </summary>
        private void InitControlOption()
        {
            var index = cmbMaterial.SelectedIndex;
            // Handlers are not detached here. If SetControlEvent(true) has already run, clearing
            // and re-selecting fire the SelectedIndexChanged handlers.
            cmbMaterial.Items.Clear();
            cmbMaterial.Items.AddRange(MaterialDATA);
            cmbMaterial.SelectedIndex = index;

            index = cmbcuttype.SelectedIndex;
            cmbcuttype.Items.Clear();
            cmbcuttype.Items.AddRange(CutTypeDATA);
            cmbcuttype.SelectedIndex = index;

            index = cmbAlign.SelectedIndex;
            cmbAlign.Items.Clear();
            cmbAlign.Items.AddRange(AlignDATA);
            cmbAlign.SelectedIndex = index;

            index = cmbcharWidth.SelectedIndex;
            cmbcharWidth.Items.Clear();
            cmbcharWidth.Items.AddRange(CharWidthDATA);
            cmbcharWidth.SelectedIndex = index;

            index = cmbDirection.SelectedIndex;
            cmbDirection.Items.Clear();
            cmbDirection.Items.AddRange(DirectionDATA);
            cmbDirection.SelectedIndex = index;

            index = cmbeffect.SelectedIndex;
            cmbeffect.Items.Clear();
            cmbeffect.Items.AddRange(EffectDATA);
            cmbeffect.SelectedIndex = index;

            index = cmbfontName.SelectedIndex;
            cmbfontName.Items.Clear();
            // FontNameDATA is turned into an array with ToArray here, as everywhere else in this
            // file.
            cmbfontName.Items.AddRange(FontNameDATA.ToArray());
            cmbfontName.SelectedIndex = index;

            index = cmbFontSize.SelectedIndex;
            cmbFontSize.Items.Clear();
            cmbFontSize.Items.AddRange(FontSizeDATA);
            cmbFontSize.SelectedIndex = index;

            index = cmbSnType.SelectedIndex;
            cmbSnType.Items.Clear();
            cmbSnType.Items.AddRange(SNTypeDATA);
            cmbSnType.SelectedIndex = index;




        }

        /// <summary>
        /// Attaches or detaches the same set of change handlers as a group. Calls must alternate:
        /// attaching twice makes each handler run twice per change, while detaching a handler that
        /// is not attached does nothing.
        /// </summary>
        private void SetControlEvent(bool isEnabled)
        {
            if (isEnabled)
            {
                cmbAlign.SelectedIndexChanged += cmbAlign_SelectedIndexChanged;
                cmbcharWidth.SelectedIndexChanged += cmbcharWidth_SelectedIndexChanged;
                cmbDirection.SelectedIndexChanged += cmbDirection_SelectedIndexChanged;
                cmbeffect.SelectedIndexChanged += cmbeffect_SelectedIndexChanged;
                cmbfontName.SelectedIndexChanged += cmbfontName_SelectedIndexChanged;
                cmbFontSize.SelectedIndexChanged += cmbFontSize_SelectedIndexChanged;
                cmbMaterial.SelectedIndexChanged += cmbMaterial_SelectedIndexChanged;
                cmbSnType.SelectedIndexChanged += cmbSnType_SelectedIndexChanged;
                cmbcuttype.SelectedIndexChanged += cmbcuttype_SelectedIndexChanged;
                numdeepness.ValueChanged += numdeepness_ValueChanged;
                numcopy.ValueChanged += numcopy_ValueChanged;
                numlength.ValueChanged += numlength_ValueChanged;
                numrepeat.ValueChanged += numrepeat_ValueChanged;
                numoffsetH.ValueChanged += numoffsetH_ValueChanged;
                numoffsetV.ValueChanged += numoffsetV_ValueChanged;
                numcharSpace.ValueChanged += numcharSpace_ValueChanged;
                numrangeStart.ValueChanged += numrangeStart_ValueChanged;
                numrangeEnd.ValueChanged += numrangeEnd_ValueChanged;
                chkAutoLength.CheckedChanged += chkAutoLength_CheckedChanged;
                chkOnebyOne.CheckedChanged += chkOnebyOne_CheckedChanged;
                chkDoubleRotate.CheckedChanged += chkDoubleRotate_CheckedChanged;
                txtSnStart.TextChanged += txtSnStart_TextChanged;
                txtSnEnd.TextChanged += txtSnEnd_TextChanged;
            }
            else
            {
                cmbAlign.SelectedIndexChanged -= cmbAlign_SelectedIndexChanged;
                cmbcharWidth.SelectedIndexChanged -= cmbcharWidth_SelectedIndexChanged;
                cmbDirection.SelectedIndexChanged -= cmbDirection_SelectedIndexChanged;
                cmbeffect.SelectedIndexChanged -= cmbeffect_SelectedIndexChanged;
                cmbfontName.SelectedIndexChanged -= cmbfontName_SelectedIndexChanged;
                cmbFontSize.SelectedIndexChanged -= cmbFontSize_SelectedIndexChanged;
                cmbMaterial.SelectedIndexChanged -= cmbMaterial_SelectedIndexChanged;
                cmbSnType.SelectedIndexChanged -= cmbSnType_SelectedIndexChanged;
                cmbcuttype.SelectedIndexChanged -= cmbcuttype_SelectedIndexChanged;
                numdeepness.ValueChanged -= numdeepness_ValueChanged;
                numcopy.ValueChanged -= numcopy_ValueChanged;
                numlength.ValueChanged -= numlength_ValueChanged;
                numrepeat.ValueChanged -= numrepeat_ValueChanged;
                numoffsetH.ValueChanged -= numoffsetH_ValueChanged;
                numoffsetV.ValueChanged -= numoffsetV_ValueChanged;
                numcharSpace.ValueChanged -= numcharSpace_ValueChanged;
                numrangeStart.ValueChanged -= numrangeStart_ValueChanged;
                numrangeEnd.ValueChanged -= numrangeEnd_ValueChanged;
                chkAutoLength.CheckedChanged -= chkAutoLength_CheckedChanged;
                chkOnebyOne.CheckedChanged -= chkOnebyOne_CheckedChanged;
                chkDoubleRotate.CheckedChanged -= chkDoubleRotate_CheckedChanged;
                txtSnStart.TextChanged -= txtSnStart_TextChanged;
                txtSnEnd.TextChanged -= txtSnEnd_TextChanged;
            }
        }

        /// <summary>
        /// Copies file-level document values into the controls with handlers detached, so setting a
        /// control does not feed the value straight back into the document.
        /// </summary>
        private void RefreshFileSetting()
        {
            SetControlEvent(false);
            // A throw, for example a NumericUpDown value outside its Minimum/Maximum, skips the
            // remaining assignments. The catch swallows it, and the handlers are still reattached
            // below.
            try
            {
                cmbMaterial.SelectedIndex = FindIndex(MaterialDATA, localFileData.MatType);
                cmbcuttype.SelectedIndex = FindIndex(CutTypeDATA, localFileData.Cut);
                numdeepness.Value = localFileData.Deepness;
                numcopy.Value = localFileData.Copy;
                numoffsetH.Value = localFileData.OffsetH;
                numoffsetV.Value = localFileData.OffsetV;
                numrangeEnd.Value = localFileData.PrintRangeEnd;
                numrangeStart.Value = localFileData.PrintRangeStart;
                chkOnebyOne.Checked = localFileData.OneByOne;
            }
            catch
            {

            }

            // Must run even after a failure above, otherwise the controls would stop updating the
            // document.
            SetControlEvent(true);


        }

        /// <summary>
        /// Same detach-assign-reattach pattern as RefreshFileSetting, applied to one page. An
        /// out-of-range index returns before the handlers are touched.
        /// </summary>
        private void RefreshPageSetting(int pageIndex)
        {
            if (localFileData.Pages.Count <= pageIndex || pageIndex <= -1) return;
            SetControlEvent(false);
            try
            {
                var page = localFileData.Pages[pageIndex];

                cmbFontSize.SelectedIndex = FindIndex(FontSizeDATA, page.FontSize);
                cmbfontName.SelectedIndex = FindIndex(FontNameDATA.ToArray(), page.FontName);
                cmbDirection.SelectedIndex = FindIndex(DirectionDATA, page.Direction);
                cmbeffect.SelectedIndex = FindIndex(EffectDATA, page.Effect);
                cmbSnType.SelectedIndex = FindIndex(SNTypeDATA, page.SNType);
                cmbAlign.SelectedIndex = FindIndex(AlignDATA, page.Align);
                cmbcharWidth.SelectedIndex = FindIndex(CharWidthDATA, page.CharWidth);

                numlength.Value = page.Length;
                chkAutoLength.Checked = page.AutoLength;
                // The length box is locked while automatic length is on, so it cannot disagree
                // with the automatic value.
                numlength.Enabled = !page.AutoLength;
                numrepeat.Value = page.Repeat;
                numcharSpace.Value = page.CharSpace;
                chkDoubleRotate.Checked = page.Revolve;
                txtSnStart.Text = page.SNStart.ToString();
                txtSnEnd.Text = page.SNEnd.ToString();
            }
            catch
            {

            }
            SetControlEvent(true);
        }

        /// <summary>
        /// Rebuilds the page grid from scratch: one PageCellData row per page, column headers and
        /// order set for the current UI culture, and the given page's row selected. Pass -1 to
        /// leave the selection alone.
        /// </summary>
        private void RefreshDgvData(int pageIndex)
        {
            try
            {
                try
                {
                    // The click handler is detached while the grid is rebound and reattached at
                    // the end.
                    dgvData.CellMouseClick -= dgvData_CellMouseClick;
                    List<PageCellData> dataSource = new List<PageCellData>();
                    for (int index = 0; index < localFileData.Pages.Count; index++)
                    {
                        // Pages with automatic length show the first FontSizeDATA entry in the
                        // Length column instead of a number.
                        dataSource.Add(new PageCellData()
                        {
                            Direction = localFileData.Pages[index].Direction,
                            FirstLineText = localFileData.Pages[index].FirstLineText,
                            FontSize = localFileData.Pages[index].FontSize,
                            Length = localFileData.Pages[index].AutoLength ? FontSizeDATA[0] : localFileData.Pages[index].Length.ToString(),
                            LOGOImage = localFileData.Pages[index].LOGOImage,
                            Repeat = localFileData.Pages[index].Repeat.ToString(),
                            SecondLineText = localFileData.Pages[index].SecondLineText,
                            Align = localFileData.Pages[index].Align
                        });
                    }
                    // Clearing the binding first makes the grid drop its old rows and columns
                    // before it generates new ones from the fresh list.
                    dgvData.DataSource = null;
                    dgvData.DataSource = dataSource;


                    #region 多语言
                    if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN"))
                    {
                        // Expects at least eight generated columns. Columns are matched by
                        // property name, so their generated order does not matter; DisplayIndex
                        // sets what the user sees.
                        for (int i = 0; i < 8; i++)
                        {
                            if (dgvData.Columns[i].Name == "FirstLineText")
                            {
                                dgvData.Columns[i].HeaderText = "上行";
                                dgvData.Columns[i].FillWeight = 25;
                                dgvData.Columns[i].DisplayIndex = 0;
                            }
                            else if (dgvData.Columns[i].Name == "SecondLineText")
                            {
                                dgvData.Columns[i].HeaderText = "下行";
                                dgvData.Columns[i].FillWeight = 25;
                                dgvData.Columns[i].DisplayIndex = 1;
                            }
                            else if (dgvData.Columns[i].Name == "LOGOImage")
                            {
                                dgvData.Columns[i].HeaderText = "图片";
                                dgvData.Columns[i].FillWeight = 10;
                                // A null NullValue shows pages without a logo as empty cells
                                // instead of the image column's placeholder picture.
                                dgvData.Columns[i].DefaultCellStyle.NullValue = null;
                                dgvData.Columns[i].DisplayIndex = 6;
                                if (ShareMemery.IsNetWorkDevice)
                                {
                                    dgvData.Columns[i].Visible = false;
                                }
                            }
                            else if (dgvData.Columns[i].Name == "Length")
                            {
                                dgvData.Columns[i].HeaderText = "段长";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 2;
                            }
                            else if (dgvData.Columns[i].Name == "Repeat")
                            {
                                dgvData.Columns[i].HeaderText = "重复";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 3;
                            }
                            else if (dgvData.Columns[i].Name == "FontSize")
                            {
                                dgvData.Columns[i].HeaderText = "字号";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 4;
                            }
                            else if (dgvData.Columns[i].Name == "Direction")
                            {
                                dgvData.Columns[i].HeaderText = "方向";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 5;
                                if (ShareMemery.IsNetWorkDevice)
                                {
                                    dgvData.Columns[i].Visible = false;
                                }
                            }
                            else if (dgvData.Columns[i].Name == "Align")
                            {
                                dgvData.Columns[i].HeaderText = "对齐";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 6;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (dgvData.Columns[i].Name == "FirstLineText")
                            {
                                dgvData.Columns[i].HeaderText = "1st line";
                                dgvData.Columns[i].FillWeight = 25;
                                dgvData.Columns[i].DisplayIndex = 0;
                            }
                            else if (dgvData.Columns[i].Name == "SecondLineText")
                            {
                                dgvData.Columns[i].HeaderText = "2nd line";
                                dgvData.Columns[i].FillWeight = 25;
                                dgvData.Columns[i].DisplayIndex = 1;
                            }
                            else if (dgvData.Columns[i].Name == "LOGOImage")
                            {
                                dgvData.Columns[i].HeaderText = "Image";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DefaultCellStyle.NullValue = null;
                                dgvData.Columns[i].DisplayIndex = 6;
                            }
                            else if (dgvData.Columns[i].Name == "Length")
                            {
                                dgvData.Columns[i].HeaderText = "Length";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 2;
                            }
                            else if (dgvData.Columns[i].Name == "Repeat")
                            {
                                dgvData.Columns[i].HeaderText = "Repeat";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 3;
                            }
                            else if (dgvData.Columns[i].Name == "FontSize")
                            {
                                dgvData.Columns[i].HeaderText = "Char size";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 4;
                            }
                            else if (dgvData.Columns[i].Name == "Direction")
                            {
                                dgvData.Columns[i].HeaderText = "Direction";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 5;
                            }
                            else if (dgvData.Columns[i].Name == "Align")
                            {
                                dgvData.Columns[i].HeaderText = "Align";
                                dgvData.Columns[i].FillWeight = 10;
                                dgvData.Columns[i].DisplayIndex = 6;
                            }
                        }
                    }
                    #endregion
                    // Moves the current cell to the first cell of the page's row. An index past
                    // the last row throws, and the surrounding catch swallows it.
                    if (pageIndex != -1)
                    {
                        dgvData.CurrentCell = dgvData.Rows[pageIndex].Cells[0];
                    }
                    dgvData.CellMouseClick += dgvData_CellMouseClick;
                }
                catch
                {

                }
            }
            finally
            {
                // Runs whether or not the rebuild succeeded.
                GC.Collect();
            }
        }

        /// <summary>
        /// Shows the page's two text lines in the edit boxes and renders its preview bitmap into
        /// pnlPreview. Indexes outside the page list are ignored.
        /// </summary>
        private void RefreshPreview(int pageIndex)
        {
            if (localFileData.Pages.Count <= pageIndex || pageIndex <= -1) return;
            var page = localFileData.Pages[pageIndex];
            txtfirstLine.Text = page.FirstLineText;
            txtsecondLine.Text = page.SecondLineText;

            int imageWidth = 0;
            // GetPreviewBitmap can return null, and in that case the current preview stays in
            // place.
            Bitmap bitmap = GetPreviewBitmap(pageIndex, printHeightpoint, out imageWidth, 0, 12f, 11.8f, 144, false);

            if (bitmap != null)
            {
                // 预览添加一个虚线框
                if (FindIndex(EffectDATA, page.Effect) != 1)
                {
                    // The dashed frame is drawn unless the page's effect is the second EffectDATA
                    // entry.
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        Pen p = new Pen(Color.LightGray, 2);
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        // Inset by 2 pixels on each side so the 2-pixel pen stays inside the
                        // bitmap: a 200×50 image gets a 196×46 rectangle at (2,2).
                        g.DrawRectangle(p, 2, 2, bitmap.Width - 4, bitmap.Height - 4);
                        p.Dispose();
                    }
                }
                // The preview it replaces is shown nowhere else, so it is released.
                Image oldPreview = pnlPreview.BackgroundImage;
                // The new image is assigned before the old one is disposed, so the panel never
                // points at a disposed image.
                pnlPreview.BackgroundImage = bitmap;
                oldPreview?.Dispose();
                pnlPreview.BackgroundImageLayout = ImageLayout.Zoom;
            }
        }

        /// <summary>
        /// Stores the two text boxes into the page. When neither line contains SNTag, the page's
        /// serial settings are reset to the first type with empty bounds. The index must be valid,
        /// since it is not checked.
        /// </summary>
        private void SavePageInput(int pageIndex)
        {
            var page = localFileData.Pages[pageIndex];
            page.FirstLineText = txtfirstLine.Text;
            page.SecondLineText = txtsecondLine.Text;
            if (!page.FirstLineText.Contains(SNTag) && !page.SecondLineText.Contains(SNTag))
            {
                page.SNType = SNTypeDATA[0];
                page.SNStart = "";
                page.SNEnd = "";
            }
        }

        /// <summary>
        /// Copies the page controls into the document. A combo box with no selection (-1) stores an
        /// empty string through FindContent.
        /// </summary>
        private void SavePageSetting(int pageIndex)
        {
            var page = localFileData.Pages[pageIndex];
            page.FontSize = FindContent(FontSizeDATA, cmbFontSize.SelectedIndex);
            page.FontName = FindContent(FontNameDATA.ToArray(), cmbfontName.SelectedIndex);
            page.Direction = FindContent(DirectionDATA, cmbDirection.SelectedIndex);
            page.Effect = FindContent(EffectDATA, cmbeffect.SelectedIndex);
            page.SNType = FindContent(SNTypeDATA, cmbSnType.SelectedIndex);
            page.Align = FindContent(AlignDATA, cmbAlign.SelectedIndex);
            page.CharWidth = FindContent(CharWidthDATA, cmbcharWidth.SelectedIndex);
            page.CharSpace = (int)numcharSpace.Value;
            page.Length = numlength.Value;
            page.AutoLength = chkAutoLength.Checked;
            page.Repeat = (int)numrepeat.Value;
            page.Revolve = chkDoubleRotate.Checked;
            // Serial bounds are stored only when a serial type other than the first is selected.
            // Otherwise the old values remain, and SavePageInput clears them once the tag is gone.
            if (FindIndex(SNTypeDATA, page.SNType) != 0)
            {
                page.SNStart = txtSnStart.Text;
                page.SNEnd = txtSnEnd.Text;
            }
        }

        /// <summary>
        /// Copies the file-level controls into the document and works out the 1-based print range.
        /// </summary>
        private void SaveFileSetting()
        {
            localFileData.MatType = FindContent(MaterialDATA, cmbMaterial.SelectedIndex);
            localFileData.Cut = FindContent(CutTypeDATA, cmbcuttype.SelectedIndex);
            localFileData.Deepness = (int)numdeepness.Value;
            localFileData.Copy = (int)numcopy.Value;
            localFileData.OneByOne = chkOnebyOne.Checked;
            localFileData.OffsetH = (int)numoffsetH.Value;
            localFileData.OffsetV = (int)numoffsetV.Value;
            // A custom range is clamped to the page list. With 5 pages, start 0 and end 9 become 1
            // and 5. Start is not compared with end.
            if (chkprintRange.Checked)
            {
                localFileData.PrintRangeStart = (int)numrangeStart.Value;
                localFileData.PrintRangeEnd = (int)numrangeEnd.Value;
                if (localFileData.PrintRangeStart < 1) localFileData.PrintRangeStart = 1;
                if (localFileData.PrintRangeEnd > localFileData.Pages.Count) localFileData.PrintRangeEnd = localFileData.Pages.Count;
            }
            else
            {
                // Without a custom range, every page is printed: 1 through Pages.Count.
                localFileData.PrintRangeStart = 1;
                localFileData.PrintRangeEnd = localFileData.Pages.Count;
            }
        }

        /// <summary>
        /// Returns the position of the exact, case-sensitive match of content in the array. A null
        /// or empty array, an empty content and a value that is not found all return 0, so unknown
        /// stored values fall back to the first option.
        /// </summary>
        private int FindIndex(string[] array, string content)
        {
            if (array == null || array.Length == 0 || String.IsNullOrEmpty(content)) return 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].Equals(content)) return i;
            }
            return 0;
        }

        /// <summary>
        /// Inverse of FindIndex. Maps a combo position back to its array string, and returns an
        /// empty string for a null or empty array or a negative index such as -1 (no selection).
        /// </summary>
        private string FindContent(string[] array, int index)
        {
            if (array == null || array.Length == 0 || index < 0 || index > array.Length) return string.Empty;
            return array[index];
        }

        /// <summary>
        /// Maps a font-size position to a fixed pixel height: positions 1 to 7 give 24, 32, 40, 48,
        /// 64, 80 and 96. Position 0 and any other value give printHeightpoint.
        /// </summary>
        private int GetFontSizePoint(int fontSizeIndex, float dpi = 12)
        {
            // The Graphics is created from the form and disposed at once after DpiX is read.
            Graphics graphics = CreateGraphics();
            float scaleFactor = 72 / graphics.DpiX;    //像素和points换算   1inch=72points
            graphics.Dispose();

            switch (fontSizeIndex)
            {
                //根据换算后的dpi(实际发送图片的容器高度)选择合适的字体
                case 0:
                    return printHeightpoint;
                case 1:
                    return 24;
                case 2:
                    return 32;
                case 3:
                    return 40;
                case 4:
                    return 48;
                case 5:
                    return 64;
                case 6:
                    return 80;
                case 7:
                    return 96;
                default:
                    return printHeightpoint;
            }
        }

        private FontStyle GetFontStyle(int fontStyleIndex)
        {
            // Each position maps to a single style, never a combination. Positions 2 to 5 give
            // Bold, Italic, Underline and Strikeout; 0, 1, 6 and anything else give Regular.
            switch (fontStyleIndex)
            {
                case 0:
                    return FontStyle.Regular;
                case 1:
                    return FontStyle.Regular;
                case 2:
                    return FontStyle.Bold;
                case 3:
                    return FontStyle.Italic;
                case 4:
                    return FontStyle.Underline;
                case 5:
                    return FontStyle.Strikeout;
                case 6:
                    return FontStyle.Regular;
                default:
                    return FontStyle.Regular;
            }
        }

        private int GetCharSpace(int charSpaceIndex)
        {

            // Position 1 narrows character spacing by 5 and position 2 widens it by 5; 0 and
            // anything else give no change.
            switch (charSpaceIndex)
            {
                case 0:
                    return 0;
                case 1:
                    return -5;
                case 2:
                    return 5;
                default:
                    return 0;
            }
        }

        private float GetCharWidth(int charWidthIndex)
        {
            // Returns a width factor from 1 down to 0.25, for example 0.75 for position 3. An
            // unknown position gives 1.
            switch (charWidthIndex)
            {
                case 0:
                    return 1;
                case 1:
                    return (float)0.9;
                case 2:
                    return (float)0.8;
                case 3:
                    return (float)0.75;
                case 4:
                    return (float)0.7;
                case 5:
                    return (float)0.6;
                case 6:
                    return (float)0.5;
                case 7:
                    return (float)0.25;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Returns the text from startIndex up to the next character equal to one of the three
        /// tags, or to the end of the string if no tag follows. If startIndex is itself on a tag,
        /// the result is empty.
        /// </summary>
        private string GetSUPSUB(string content, int startIndex)
        {
            // Each character is compared as a one-character string, so a tag can match only if it
            // is exactly one character long.
            List<string> tags = new List<string>() { SUPTag, SUBTag, TEXTTag };
            //从开始位置开始搜索,遇到标记结束循环
            for (int index = startIndex; index < content.Length; index++)
            {
                if (tags.Contains(content[index].ToString()))
                {
                    return content.Substring(startIndex, index - startIndex);
                }
            }
            return content.Substring(startIndex);
        }

        /// <summary>
        /// Replaces every SNTag in content with the serial value at zero-based position snNum,
        /// computed as start + snNum × step. Type 0 returns content unchanged, and any other type
        /// outside 1 to 4 removes the tag. Bad start text throws from the parse calls.
        /// </summary>
        private string GetSnText(string content, int snType, int snNum, string snStart, string snEnd, int snstep = 1)
        {
            if (snType == 0) return content;

            string sn = "";
            if (snType == 1)
            {
                // Decimal: start "5", snNum 3, step 1 gives "8".
                int intnum = int.Parse(snStart) + snNum * snstep;
                sn = intnum.ToString();

                if (intnum < 10)
                    sn = intnum.ToString();
                else if (intnum < 100)
                    sn = intnum.ToString();
                else
                    sn = intnum.ToString();
            }
            else if (snType == 2)
            {
                // Hexadecimal: start "0A", snNum 3 gives 13 and "0D". X2 pads to at least two
                // uppercase digits, so 256 becomes "100".
                sn = (Convert.ToInt32(snStart, 16) + snNum * snstep).ToString("X2");
            }
            else if (snType == 3 || snType == 4)
            {
                // Letters: start 'A' with snNum 2 gives "C". Types 3 and 4 use the same character
                // arithmetic.
                sn = Convert.ToChar(char.Parse(snStart) + snNum * snstep).ToString();
            }
            return content.Replace(SNTag, sn);
        }

        /// <summary>
        /// Counts the serial values between the bounds, both ends included, as |start − end| / step
        /// + 1. Reversed bounds give the same count, a step of 0 throws DivideByZeroException, and
        /// types 0 or unknown give 0.
        /// </summary>
        private int GetSnCount(int snType, string snStart, string snEnd, int snstep = 1)
        {
            if (snType == 0) return 0;
            else if (snType == 1)
            {
                // "3" to "7" gives 5 values at step 1, and 4 / 2 + 1 = 3 values (3, 5, 7) at step
                // 2.
                return Math.Abs(int.Parse(snStart) - int.Parse(snEnd)) / snstep + 1;
            }
            else if (snType == 2)
            {
                // "0A" to "1F" is 10 to 31, which gives 22 values.
                return Math.Abs(Convert.ToInt32(snStart, 16) - Convert.ToInt32(snEnd, 16)) / snstep + 1;
            }
            else if (snType == 3 || snType == 4)
            {
                // 'A' to 'Z' gives 26 values, counted from the character codes.
                return Math.Abs(char.Parse(snStart) - char.Parse(snEnd)) / snstep + 1;
            }
            else
                return 0;
        }

        /// <summary>
        /// Checks the serial text boxes against the selected type. The type is matched by either of
        /// its two display names, so this works in both UI languages. Every type requires start
        /// &lt;= end; numeric types also a span below 999.
        /// </summary>
        private bool ValidSn()
        {
            // s and e hold the parsed bounds, or the letter codes for letter types.
            int s = 0, e = 0;
            // Requires a selection, because index -1 throws. A type matching none of the four
            // branches returns false.
            if (SNTypeDATA[cmbSnType.SelectedIndex].Equals("10进制数字") || SNTypeDATA[cmbSnType.SelectedIndex].Equals("0-999"))
            {
                // Parses with the current culture. 1 to 999 passes (998 < 999) but 0 to 999 fails,
                // so at most 999 values are allowed.
                if (int.TryParse(txtSnStart.Text, out s) && int.TryParse(txtSnEnd.Text, out e) && s <= e && e - s < 999)
                {
                    return true;
                }
            }
            else if (SNTypeDATA[cmbSnType.SelectedIndex].Equals("16进制数字") || SNTypeDATA[cmbSnType.SelectedIndex].Equals("00-FF"))
            {
                // AllowHexSpecifier accepts bare hex digits only, so "FF" parses as 255 while
                // "0x1F" fails. "00" to "FF" passes with a span of 255.
                if (int.TryParse(txtSnStart.Text, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out s)
                    && int.TryParse(txtSnEnd.Text, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out e)
                    && s <= e && e - s < 999)
                {
                    return true;
                }
            }
            else if (SNTypeDATA[cmbSnType.SelectedIndex].Equals("大写字母") || SNTypeDATA[cmbSnType.SelectedIndex].Equals("A-Z"))
            {
                // Each bound must be exactly one ASCII uppercase letter. The largest span is 25,
                // so the 999 limit never rejects letters.
                if (txtSnStart.Text.Length == 1 && txtSnStart.Text[0] >= 'A' && txtSnStart.Text[0] <= 'Z'
                    && txtSnEnd.Text.Length == 1 && txtSnEnd.Text[0] >= 'A' && txtSnEnd.Text[0] <= 'Z')
                {
                    s = txtSnStart.Text[0];
                    e = txtSnEnd.Text[0];
                    if (s <= e && e - s < 999)
                    {
                        return true;
                    }
                }
            }
            else if (SNTypeDATA[cmbSnType.SelectedIndex].Equals("小写字母") || SNTypeDATA[cmbSnType.SelectedIndex].Equals("a-z"))
            {
                if (txtSnStart.Text.Length == 1 && txtSnStart.Text[0] >= 'a' && txtSnStart.Text[0] <= 'z'
                    && txtSnEnd.Text.Length == 1 && txtSnEnd.Text[0] >= 'a' && txtSnEnd.Text[0] <= 'z')
                {
                    s = txtSnStart.Text[0];
                    e = txtSnEnd.Text[0];
                    if (s <= e && e - s < 999)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


    }
}
