/*
 * Renders one page of label text into a bitmap laid out vertically, either as one column or as two
 * side-by-side columns, with subscript and superscript blocks and an optional frame. It also
 * switches the UI language by loading a resource manager for the current culture, rebuilding the
 * option lists and walking the control tree. It pastes tab- and newline-separated clipboard text
 * into the pages and offers a UI scale choice that is saved and then restarts the program. These
 * parts share the form's `localFileData` pages, the `crm` resource manager, `resourceKeyLog` and
 * the option arrays that `EN_US`/`ZH_CN` fill and `DrawImageV` looks up by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using ExcelDataReader;
using Newtonsoft.Json;
using Vellevia.UsbDev;
using Vellevia.TP.Editor.Resource;

namespace Vellevia.TP.Editor
{
    public partial class frmEditor : Form
    {
        /// <summary>
        /// 绘制图片
        /// </summary>
        /// <param name="width">图片宽度</param>
        /// <param name="printHeight">图片宽度</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="snNum">序列号</param>
        private Bitmap DrawImageV(int width, int printHeight, int pageIndex, int snNum, float dpiY, out int contentLength)
        {
            // Swaps the two sizes, so the bitmap is created `printHeight` wide and `width` tall in
            // the caller's terms, and characters are stacked along the Y axis.
            int temp = width;
            width = printHeight;
            printHeight = temp;
            contentLength = 0;
            // `pageIndex` must be a valid index into `Pages`, because it is used directly.
            LocalPageData data = localFileData.Pages[pageIndex];
            // With centre alignment on both axes, each glyph path is placed relative to the point
            // handed to `AddString`. The matrix further down then shifts it into its rectangle.
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags = StringFormatFlags.NoClip;
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;

            // The option indices looked up here follow the order of the arrays that
            // `EN_US`/`ZH_CN` build, so both language lists must keep the same order.
            int fontSize = GetFontSizePoint(FindIndex(FontSizeDATA, data.FontSize), 12);
            // Index 6 is the "690 lines" effect and index 1 is "Frame" in both `EffectDATA` lists.
            // Here `underline` means only that 690 marking, not the ordinary underline style.
            bool underline = FindIndex(EffectDATA, data.Effect) == 6;
            bool border = FindIndex(EffectDATA, data.Effect) == 1;
            FontStyle fontStyle = GetFontStyle(FindIndex(EffectDATA, data.Effect));
            int charSpace = data.CharSpace;
            float charWidth = GetCharWidth(FindIndex(CharWidthDATA, data.CharWidth));
            int snType = FindIndex(SNTypeDATA, data.SNType);
            // Rounds the margin to the nearest whole pixel, e.g. Margins 2 × dpiY 11.81 = 23.62,
            // plus 0.5 gives 24.12, truncated to 24. The same value is used as the top margin here
            // and as the bottom margin at the end.
            int margins = (int)((float)data.Margins * dpiY + 0.5f);
            contentLength = margins;
            int offset = margins;
            int offsetX = 0;

            //分行显示
            int contentTempY = margins;

            // 32bpp: libgdiplus (Mono) crashes rotating a 24bpp bitmap a Graphics has drawn on.
            Bitmap bmp = new Bitmap(width, printHeight, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);//背景色白色
                // The logo is drawn at the top-left just below the margin, and text starts under
                // it because `offset` moves down by the logo height.
                if (data.LOGOImage != null)
                {
                    g.DrawImage(data.LOGOImage, offsetX, offset);
                    offset += data.LOGOImage.Height;
                }
                // Records where text begins, so both columns in two-line mode can restart from the
                // same Y.
                contentTempY = offset;
                // 设置文本框的长宽高 //计算文本的起始位置
                Rectangle strRectangle = new Rectangle(offsetX, offset, width, width);
                // Only `LineCount` 1 or 2 draws text. Any other value leaves just the logo and
                // frame, and `contentLength` becomes two margins.
                if (data.LineCount == 1) //单行
                {
                    Font font = new Font(data.FontName, fontSize, fontStyle);
                    offset = contentTempY;
                    // Plain characters before any tag get a height equal to the font's point size,
                    // unscaled by `charWidth`. The width is scaled by the unclamped `charWidth`.
                    strRectangle.Height = (int)font.Size;
                    strRectangle.Width = (int)(width * charWidth);//设置字符宽度随之增加
                    string firstString = GetSnText(data.FirstLineText, snType, snNum, data.SNStart, data.SNEnd, data.SNStep);
                    //上下标预处理
                    for (int i = 0; i < firstString.Length; i++)
                    {
                        // Each character is handled on its own and stacked downward. A
                        // sub/superscript tag instead consumes the whole block that `GetSUPSUB`
                        // returns and draws it as one path.
                        string s = firstString[i].ToString();
                        // Subscript switches to a half-size font in the right half of the column.
                        // `i += s.Length` plus the loop's increment resumes right after the block.
                        // If the block is empty, `s` is empty and the tag is skipped without
                        // drawing.
                        if (s == SUBTag)//下标
                        {
                            s = GetSUPSUB(firstString, i + 1);
                            if (!string.IsNullOrEmpty(s))
                            {
                                // The smaller font stays in effect for the following plain
                                // characters until a `TEXTTag` restores full size.
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 2, fontStyle);
                                strRectangle.Height = (int)(font.Size / 2 * charWidth * s.Length);
                                strRectangle.Width = width / 2;
                                strRectangle.X = width / 2;
                                i += s.Length;
                            }
                        }
                        else if (s == SUPTag)//上标
                        {
                            s = GetSUPSUB(firstString, i + 1);
                            if (!string.IsNullOrEmpty(s))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 2, fontStyle);
                                strRectangle.Height = (int)(font.Size / 2 * charWidth * s.Length);
                                strRectangle.Width = width / 2;
                                strRectangle.X = offsetX;
                                i += s.Length;
                            }
                        }
                        else if (s == TEXTTag)//正常
                        {
                            // `TEXTTag` restores full size and full width, then clears `s` so the
                            // tag itself is not drawn. Its height is font size × `charWidth` × 1,
                            // because `s` is the one-character tag.
                            font.Dispose();
                            font = new Font(data.FontName, fontSize, fontStyle);
                            strRectangle.Height = (int)(font.Size * charWidth * s.Length);
                            strRectangle.Width = width;
                            strRectangle.X = offsetX;
                            s = "";
                        }
                        // For sub/superscript blocks, the height covers the whole block, e.g. a
                        // 6pt font, `charWidth` 1 and 2 characters give (int)(6/2×1×2) = 6.
                        if (!string.IsNullOrEmpty(s))
                        {
                            strRectangle.Y = offset;
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                path.ClearMarkers();
                                // `"690".Contains(s)` also matches multi-character blocks such as
                                // "69" or "90", but not "96". The path em size takes the font's
                                // numeric size directly.
                                path.AddString(s, font.FontFamily, (int)(underline && "690".Contains(s) ? FontStyle.Underline : font.Style), font.Size, strRectangle.Location, format);
                                // `charWidth` is clamped in place, so every height computed later
                                // in this call uses the clamped value.
                                charWidth = Math.Min(charWidth, 1);
                                Matrix matrix = new Matrix();
                                matrix.Scale(charWidth, 1);//x方轴增加
                                // Scaling moves the origin X to X×charWidth, and adding
                                // X×(1−charWidth) brings it back to X. Width/2 then centres the
                                // glyph, e.g. X 50, width 50, charWidth 0.8 gives 40+10+25 = 75.
                                // Height/5*3 is integer math: height 12 gives 2×3 = 6.
                                matrix.Translate(strRectangle.Width / 2 + strRectangle.X * (1 - charWidth), strRectangle.Height / 5 * 3, MatrixOrder.Append);
                                path.Transform(matrix);
                                matrix.Dispose();
                                g.FillPath(Brushes.Black, path);
                            }
                            // Example: margin 24, no logo, three characters of height 12 and
                            // spacing 2 end at 24+3×14 = 66.
                            offset += strRectangle.Height + charSpace;
                        }
                    }
                    // After the bottom margin is added later, the example above gives a
                    // `contentLength` of 90.
                    contentLength = offset;
                    font.Dispose();
                }

                // Each of the two columns is half the width with a half-size font.
                // Sub/superscripts use a quarter-size font and a quarter of the width.
                if (data.LineCount == 2) //双行
                {
                    //第一行
                    Font font = new Font(data.FontName, fontSize / 2, fontStyle);
                    // Unlike single-line mode, the column width here is not scaled by `charWidth`,
                    // while the height is.
                    strRectangle.Height = (int)(font.Size * charWidth);
                    strRectangle.Width = width / 2;
                    offset = contentTempY;
                    strRectangle.X = offsetX;

                    string firstString = GetSnText(data.FirstLineText, snType, snNum, data.SNStart, data.SNEnd, data.SNStep);
                    //上下标预处理
                    for (int i = 0; i < firstString.Length; i++)
                    {
                        string s = firstString[i].ToString();
                        if (s == SUBTag)//{下标}
                        {
                            // In the left column, a subscript sits in the column's right quarter
                            // (width/2/2 equals width/4 for non-negative ints), and a superscript
                            // sits in its left quarter.
                            s = GetSUPSUB(firstString, i + 1);
                            if (!string.IsNullOrEmpty(s))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 4, fontStyle);
                                strRectangle.Height = (int)(font.Size / 2 * charWidth * s.Length);
                                strRectangle.Width = width / 4;
                                strRectangle.X = width / 2 / 2;
                                i += s.Length;
                            }
                        }
                        else if (s == SUPTag)
                        {
                            s = GetSUPSUB(firstString, i + 1);
                            if (!string.IsNullOrEmpty(s))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 4, fontStyle);
                                strRectangle.Height = (int)(font.Size / 2 * charWidth * s.Length);
                                strRectangle.Width = width / 4;
                                strRectangle.X = offsetX;
                                i += s.Length;
                            }
                        }
                        else if (s == TEXTTag)//正常
                        {
                            font.Dispose();
                            font = new Font(data.FontName, fontSize / 2, fontStyle);
                            strRectangle.Height = (int)(font.Size * charWidth * s.Length);
                            strRectangle.Width = width / 2;
                            strRectangle.X = offsetX;
                            s = "";
                        }
                        if (!string.IsNullOrEmpty(s))
                        {
                            strRectangle.Y = offset;
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                path.ClearMarkers();
                                path.AddString(s, font.FontFamily, (int)(underline && "690".Contains(s) ? FontStyle.Underline : font.Style), font.Size, strRectangle.Location, format);
                                charWidth = Math.Min(charWidth, 1);
                                Matrix matrix = new Matrix();
                                matrix.Scale(charWidth, 1);//x方轴增加
                                matrix.Translate(strRectangle.Width / 2 + strRectangle.X * (1 - charWidth), strRectangle.Height / 5 * 3, MatrixOrder.Append);
                                path.Transform(matrix);
                                matrix.Dispose();
                                g.FillPath(Brushes.Black, path);
                            }
                            offset += strRectangle.Height + charSpace;
                        }
                    }
                    // `contentLength` already holds at least the margin, and `offset` starts at or
                    // below it, so `Max` keeps the furthest Y reached.
                    contentLength = Math.Max(contentLength, offset);



                    // The second column resets the font to half size, because the first column may
                    // have ended on a quarter-size font. It then restarts at the shared text top.
                    font.Dispose();
                    font = new Font(data.FontName, fontSize / 2, fontStyle);
                    strRectangle.Height = (int)(font.Size * charWidth);
                    strRectangle.Width = width / 2;
                    offset = contentTempY;
                    strRectangle.X = offsetX + width / 2;
                    string secondString = GetSnText(data.SecondLineText, snType, snNum, data.SNStart, data.SNEnd, data.SNStep);
                    //上下标预处理
                    for (int i = 0; i < secondString.Length; i++)
                    {
                        string s = secondString[i].ToString();
                        if (s == SUBTag)//{下标}
                        {
                            s = GetSUPSUB(secondString, i + 1);
                            if (!string.IsNullOrEmpty(s))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 4, fontStyle);
                                strRectangle.Height = (int)(font.Size / 2 * charWidth * s.Length);
                                strRectangle.Width = width / 4;
                                // In the right column, the subscript sits in its right quarter.
                                strRectangle.X = width / 4 * 3;
                                i += s.Length;
                            }
                        }
                        else if (s == SUPTag)//{上标}
                        {
                            s = GetSUPSUB(secondString, i + 1);
                            if (!string.IsNullOrEmpty(s))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 4, fontStyle);
                                strRectangle.Height = (int)(font.Size / 2 * charWidth * s.Length);
                                strRectangle.Width = width / 4;
                                // In the right column, a superscript takes the left quarter,
                                // starting at width/2.
                                strRectangle.X = width / 2;
                                i += s.Length;
                            }
                        }
                        else if (s == TEXTTag)//正常
                        {
                            font.Dispose();
                            font = new Font(data.FontName, fontSize / 2, fontStyle);
                            strRectangle.Height = (int)(font.Size * charWidth * s.Length);
                            strRectangle.Width = width / 2;
                            // Plain text in the right column is anchored at width/2 even if an
                            // earlier subscript had moved X.
                            strRectangle.X = width / 2;
                            s = "";
                        }
                        if (!string.IsNullOrEmpty(s))
                        {
                            strRectangle.Y = offset;
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                path.ClearMarkers();
                                path.AddString(s, font.FontFamily, (int)(underline && "690".Contains(s) ? FontStyle.Underline : font.Style), font.Size, strRectangle.Location, format);
                                charWidth = Math.Min(charWidth, 1);
                                Matrix matrix = new Matrix();
                                matrix.Scale(charWidth, 1);//x方轴增加
                                matrix.Translate(strRectangle.Width / 2 + strRectangle.X * (1 - charWidth), strRectangle.Height / 5 * 3, MatrixOrder.Append);
                                path.Transform(matrix);
                                matrix.Dispose();
                                g.FillPath(Brushes.Black, path);
                            }
                            offset += strRectangle.Height + charSpace;
                        }
                    }
                    // The longer of the two columns decides the content length.
                    contentLength = Math.Max(contentLength, offset);
                    font.Dispose();
                }
                // Adds the bottom margin, e.g. 66 + 24 = 90.
                contentLength = contentLength + margins;
                if (border)
                {
                    Pen p = new Pen(Color.Black);
                    p.Width = 2;
                    // The 2px frame is inset by the pen width on the left, top and right. Its
                    // height is the content span without the margins, e.g. 90 − 48 = 42.
                    g.DrawRectangle(p, offsetX + p.Width, margins + p.Width, width - 2 * p.Width, contentLength - 2 * margins);
                    p.Dispose();
                }
            }
            // The caller receives a new bitmap and is responsible for disposing it.
            return bmp;
        }






        #region 多语言

        void ApplyResource(System.Windows.Forms.Control control)
        {
            // Only "en-US" selects the English resources. "zh-CN" and every other culture fall
            // back to Chinese.
            switch (System.Threading.Thread.CurrentThread.CurrentCulture.Name)
            {
                case "en-US":
                    crm = new ComponentResourceManager(typeof(Resource_en));
                    EN_US();
                    break;
                case "zh-CN":
                    crm = new ComponentResourceManager(typeof(Resource_zh));
                    ZH_CN();
                    break;
                default:
                    crm = new ComponentResourceManager(typeof(Resource_zh));
                    ZH_CN();
                    break;
            }
            // Resource keys use the root control's type name as prefix, e.g. "frmEditor.btnX". The
            // accumulated key log is then written to the console.
            applyControl(control.GetType().Name, control);
            foreach (var s in resourceKeyLog)
            {
                Console.WriteLine(s);
            }
        }


        /// <summary>
        /// Walks the control tree depth-first and keeps `topName` from the root on every recursion
        /// level. Each control's key is therefore topName + "." + its own Name, whatever its depth.
        /// </summary>
        void applyControl(string topName, System.Windows.Forms.Control control)
        {
            foreach (System.Windows.Forms.Control subControl in control.Controls)
            {
                // Matching is by exact type name, so derived strips such as `StatusStrip` do not
                // enter these item loops. They only get the plain control resources below.
                if ("ToolStrip".Equals(subControl.GetType().Name))
                {
                    ToolStrip subToolStrip = (ToolStrip)subControl;
                    for (int j = 0; j < subToolStrip.Items.Count; j++)
                    {
                        crm.ApplyResources(subToolStrip.Items[j], topName + "." + subToolStrip.Items[j].Name, Thread.CurrentThread.CurrentCulture);
                        resourceKeyLog.Add(topName + "." + subToolStrip.Items[j].Name + ".Text  " + subControl.Text);
                    }
                }
                else if ("MenuStrip".Equals(subControl.GetType().Name))
                {
                    MenuStrip subMenuStrip = (MenuStrip)subControl;
                    for (int j = 0; j < subMenuStrip.Items.Count; j++)
                    {
                        crm.ApplyResources(subMenuStrip.Items[j], topName + "." + subMenuStrip.Items[j].Name, Thread.CurrentThread.CurrentCulture);
                        resourceKeyLog.Add(topName + "." + subMenuStrip.Items[j].Name + ".Text  " + subControl.Text);
                        // Drop-down items are localized only for top menu items whose `Tag` is the
                        // string "true", and only one level deep.
                        if ("true".Equals(subMenuStrip.Items[j].Tag))
                        {
                            for (int k = 0; k < ((ToolStripDropDownItem)subMenuStrip.Items[j]).DropDown.Items.Count; k++)
                            {
                                crm.ApplyResources(((ToolStripDropDownItem)subMenuStrip.Items[j]).DropDown.Items[k], topName + "." + ((ToolStripDropDownItem)subMenuStrip.Items[j]).DropDown.Items[k].Name, Thread.CurrentThread.CurrentCulture);
                                resourceKeyLog.Add(topName + "." + ((ToolStripDropDownItem)subMenuStrip.Items[j]).DropDown.Items[k].Name + ".Text  " + subControl.Text);
                            }
                        }
                    }
                }
                // The strip itself also gets its resources after its items.
                crm.ApplyResources(subControl, topName + "." + subControl.Name, Thread.CurrentThread.CurrentCulture);
                resourceKeyLog.Add(topName + "." + subControl.Name + ".Text  " + subControl.Text);
                if (subControl.HasChildren)
                {
                    applyControl(topName, subControl);
                }
            }
            // These three items are applied at the end of every call, including each recursive
            // one, so they are re-applied once per container visited.
            this.crm.ApplyResources(this.pasteDouble, topName + "." + this.pasteDouble.Name, Thread.CurrentThread.CurrentCulture);
            this.crm.ApplyResources(this.pasteDown, topName + "." + this.pasteDown.Name, Thread.CurrentThread.CurrentCulture);
            this.crm.ApplyResources(this.pasteUp, topName + "." + this.pasteUp.Name, Thread.CurrentThread.CurrentCulture);

        }

        #region 数据网格复制粘贴

        /// <summary>
        /// 数据网格复制粘贴板获取数据
        /// </summary>
        /// <param name="type">0双行 1单行第一行 2单行第二行</param>
        public void DataGridViewCellPaste(int type = 0)
        {
            // -1 means no page is selected, and the paste is ignored.
            int rowIndex = localFileData.CurrentPageIndex;
            if (rowIndex == -1)
            {
                return;
            }
            List<string> firstTexts;
            List<string> secondTexts;
            int rowCount;
            int colCount;
            // `firstTexts` and `secondTexts` come back with exactly `rowCount` entries each.
            GetClipboardText(out firstTexts, out secondTexts, out rowCount, out colCount);
            if (colCount == 0 || rowCount == 0)
            {
                return;
            }
            for (int i = 0; i < rowCount; i++)
            {
                // Clipboard rows overwrite pages from the current one onward. Rows beyond the last
                // page become new pages.
                if (localFileData.Pages.Count > rowIndex + i)
                {
                    if (type == 0)
                    {
                        localFileData.Pages[rowIndex + i].FirstLineText = firstTexts[i];
                        // With a single column, type 0 puts the same text on both lines, e.g.
                        // clipboard "A\r\nB" sets A/A and B/B.
                        localFileData.Pages[rowIndex + i].SecondLineText = colCount > 1 ? secondTexts[i] : firstTexts[i];
                    }
                    else if (type == 1)
                    {
                        localFileData.Pages[rowIndex + i].FirstLineText = firstTexts[i];
                    }
                    else if (type == 2)
                    {
                        localFileData.Pages[rowIndex + i].SecondLineText = firstTexts[i];
                    }
                }
                else
                {
                    // A new page copies the current page's settings through `Clone`, and only its
                    // text is replaced. When the current index is valid, `Count` equals rowIndex +
                    // i here, so the `Insert` below appends.
                    LocalPageData rowData = localFileData.Pages[rowIndex].Clone();
                    if (type == 0)
                    {
                        rowData.FirstLineText = firstTexts[i];
                        rowData.SecondLineText = colCount > 1 ? secondTexts[i] : firstTexts[i];
                    }
                    else if (type == 1)
                    {
                        rowData.FirstLineText = firstTexts[i];
                    }
                    else if (type == 2)
                    {
                        rowData.SecondLineText = firstTexts[i];
                    }
                    // New pages do not carry the current page's logo.
                    rowData.LOGOImage = null;
                    localFileData.Pages.Insert(rowIndex + i, rowData);
                }
            }
            // Both the preview and the grid are refreshed for the page that was current before the
            // paste.
            RefreshPreview(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
        }

        private void GetClipboardText(out List<string> firstTexts, out List<string> secondTexts, out int rowCount, out int colCount)
        {
            rowCount = 0;
            colCount = 0;
            firstTexts = new List<string>();
            secondTexts = new List<string>();
            string clipboardText = Clipboard.GetText();
            if (string.IsNullOrEmpty(clipboardText)) return;
            // Splitting on '\r' and '\n' separately turns "\r\n" into an empty element between
            // them. Empty elements are skipped below, so "A\r\nB" yields 2 rows.
            string[] aryLine = clipboardText.Split(new[] { '\r', '\n' });//以换行符分割
            string[] aryLine_First = aryLine[0].Split(new char[] { '\t' });//以tab符分割为单元格
            // The column count comes only from the first element. If the text starts with a
            // newline, that element is "", so `colCount` is 1 and tabs in later lines are not
            // split.
            colCount = aryLine_First.Length;
            for (int i = 0; i < aryLine.Length; i++)
            {
                if (!string.IsNullOrEmpty(aryLine[i]))
                {
                    // Only the first two cells are used, and extra columns are dropped. A line
                    // without a tab goes whole into `firstTexts` with an empty second text.
                    if (colCount > 1)
                    {
                        string[] aryCell = aryLine[i].Split(new char[] { '\t' });//以tab符分割为单元格
                        if (aryCell.Length > 1)
                        {
                            firstTexts.Add(aryCell[0]);
                            secondTexts.Add(aryCell[1]);
                        }
                        else
                        {
                            firstTexts.Add(aryLine[i]);
                            secondTexts.Add(string.Empty);
                        }
                    }
                    else
                    {
                        firstTexts.Add(aryLine[i]);
                        secondTexts.Add(string.Empty);
                    }
                    rowCount = rowCount + 1;//行数加1
                    // The check runs after the row is added, so at most 2001 rows are returned.
                    if (rowCount > 2000)
                    {
                        return;
                    }
                }
            }
        }

        #endregion




        private void EN_US()
        {
            // Array order matters: `DrawImageV` and others look values up by index, and the
            // Chinese list below keeps the same order.
            ArrayList list = new ArrayList { "1.0 Tube", "4.0 Tube", "6.0 Tube", "6mm Lable", "9mm Lable", "12mm Lable", "Φ2 Shrink tube", "Φ3 Shrink tube", "Φ4 Shrink tube", "Φ5 Shrink tube", "Φ6 Shrink tube", "Φ7 Shrink tube", "4mm Plate", "4.6mm Plate", "9mm Plate" };
            MaterialDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "None", "Half cut", "Underline" };
            CutTypeDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "Auto", "1", "2", "3", "4", "5", "6", "7" };
            FontSizeDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "Horizontal", "Vertical" };
            DirectionDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "None", "Frame", "Bold", "Italic", "Underline", "Strikethrough", "690 lines" };
            EffectDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "None", "0-999", "00-FF", "A-Z", "a-z" };
            SNTypeDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "Left", "Center", "Right" };
            AlignDATA = (string[])list.ToArray(typeof(string));

            EDIT = "Edit...";
            PRINT = "Print...";

            // `InitControlOption` runs only after every array has been replaced, between the two
            // `SetControlEvent` calls.
            SetControlEvent(false);
            InitControlOption();
            SetControlEvent(true);

        }
        private void ZH_CN()
        {
            ArrayList list = new ArrayList { "1.0套管", "4.0套管", "6.0套管", "6mm贴纸", "9mm贴纸", "12mm贴纸", "Φ2热缩管", "Φ3热缩管", "Φ4热缩管", "Φ5热缩管", "Φ6热缩管", "Φ7热缩管", "4mm标记条", "4.6mm标记条", "9mm标记条" };
            MaterialDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "无", "半切", "划线" };
            CutTypeDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "自动", "1", "2", "3", "4", "5", "6", "7" };
            FontSizeDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "横向", "竖向" };
            DirectionDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "无", "边框", "加粗", "倾斜", "下划线", "删除线", "690线" };
            EffectDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "无", "0-999", "00-FF", "A-Z", "a-z" };
            SNTypeDATA = (string[])list.ToArray(typeof(string));

            list = new ArrayList { "居左", "居中", "居右" };
            AlignDATA = (string[])list.ToArray(typeof(string));

            EDIT = "编辑...";
            PRINT = "打印...";
            SetControlEvent(false);
            InitControlOption();
            SetControlEvent(true);

        }
        #endregion

        /// <summary>
        /// 测量字符串长度
        /// </summary>
        /// <param name="font"></param>
        /// <param name="measuredChar"></param>
        /// <returns></returns>
        private SizeF MeasureString(Font font, string measuredChar)
        {
            try
            {
                StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
                format.FormatFlags = StringFormatFlags.NoClip;
                // The empty proposed size places no width limit. The returned `Size` converts to
                // `SizeF`.
                return TextRenderer.MeasureText(measuredChar, font, new Size(), TextFormatFlags.NoClipping);
            }
            catch
            {
                // If measuring throws, the result is a square of 1.5 × the font size, e.g. 10
                // gives 15×15.
                return new SizeF(font.Size * 1.5f, font.Size * 1.5f);
            }
        }

        private bool IsIPAddress(string input)
        {
            string pattern = "^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
            return Regex.IsMatch(input, pattern);
        }

        private void tslPrinterState_Click(object sender, EventArgs e)
        {
            // The network settings dialog opens only for a network device that has no device path.
            if (ShareMemery.IsNetWorkDevice && string.IsNullOrWhiteSpace(devicePath))
            {
                // 创建Form
                var configForm = new frmNetWorkConfig();
                // 显示Form
                var result = configForm.ShowDialog();
                // Under Mono an undisposed dialog's finalizer detaches it from this window on the
                // finalizer thread, which lays this window out there and crashes (GDI+ error).
                configForm.Dispose();
                // The result is read before `Dispose`, so the status label is updated only on OK.
                if (result == DialogResult.OK)
                {
                    tslPrinterState.Text = ShareMemery.NetWorkIP;
                }

            }

        }

        #region 放大倍数
        /// <summary>
        /// 创建缩放比例ComboBox选项
        /// </summary>
        private void CreateScaleComboBox()
        {
            // Builds three items, 100%, 125% and 150%, with values 1.0, 1.25 and 1.5. `Text` and
            // `Value` are `ScaleItem` members.
            cmbScaler.Items.Clear();

                // 添加100%-150%选项
                for (int percent = 100; percent <= 150; percent += 25)
                {
                    string text = percent.ToString() + "%";
                    float value = percent / 100f;
                    cmbScaler.Items.Add(new ScaleItem(text, value));
                }

            // 设置显示和值成员
            cmbScaler.DisplayMember = "Text";
            cmbScaler.ValueMember = "Value";

            // 默认选中100%
            
                cmbScaler.SelectedIndex = 0;
           
            // 绑定选择改变事件
            cmbScaler.SelectedIndexChanged -= cmbScaler_SelectedIndexChanged;
            // The default index is set before the handler is attached, so it does not trigger a
            // restart. Removing the handler first avoids a double subscription when this method
            // runs again.
            cmbScaler.SelectedIndexChanged += cmbScaler_SelectedIndexChanged;
        }

        /// <summary>
        /// 缩放比例下拉列表选择改变事件
        /// </summary>
        private void cmbScaler_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a scale saves it and restarts the application, so the new value applies at
            // startup.
            if (cmbScaler.SelectedItem is ScaleItem selectedItem)
            {
                // 直接获取选中项的数值（已存储在ScaleItem的Value中）
                float expandMultiple = selectedItem.Value;
                // Values below 1 are ignored, and nothing is written.
                if (expandMultiple < 1f) return; // 防止意外值
                // `ToString` uses the current culture, so 1.25 may be written as "1,25" in
                // cultures that use a comma for decimals.
                File.WriteAllText(frmTPEditorSizePath, expandMultiple.ToString());
                // `Restart` starts a new instance, and `Exit(0)` ends this process right after.
                Application.Restart();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// 手动更新当前选中的比例（非用户操作时）
        /// </summary>
        private void UpdateScaleChecked(float expandMultiple)
        {
            for (int i = 0; i < cmbScaler.Items.Count; i++)
            {
                // The 0.001 tolerance lets a value read back as 1.25 match its item. If nothing
                // matches, the selection is left unchanged.
                if (cmbScaler.Items[i] is ScaleItem item && Math.Abs(item.Value - expandMultiple) < 0.001f)
                {
                    // 临时解除事件绑定，避免循环触发
                    cmbScaler.SelectedIndexChanged -= cmbScaler_SelectedIndexChanged;
                    // The handler is detached around this assignment, so a programmatic selection
                    // does not save the value and restart.
                    cmbScaler.SelectedIndex = i;
                    cmbScaler.SelectedIndexChanged += cmbScaler_SelectedIndexChanged;
                    break;
                }
            }
        }


         
        #endregion

        protected override void Dispose(bool disposing)
        {
            // `components` is disposed only on an explicit dispose. The base class then releases
            // the form itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
