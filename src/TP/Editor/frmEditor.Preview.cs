/*
 * Renders one page of a label document into a bitmap for preview or printing, and looks up the
 * physical size of the selected material. GetMaterialInfo maps the document's material type name
 * to a material code and to material and printable heights in dots. GetPreviewBitmap reads the
 * page settings and has DrawImageH (or DrawImageV for vertical text) draw the content on a canvas
 * while measuring its length. It then places that image on the output bitmap according to the
 * alignment, trims it when auto length is on, and turns it 180 degrees when the page is set to
 * reverse. DrawImageH lays out an optional logo and one or two lines of text glyph by glyph,
 * including subscript and superscript runs, and returns the drawn length through contentLength.
 */
using ExcelDataReader;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Management;
using Vellevia.TP;
using System.Windows.Forms;

namespace Vellevia.TP.Editor
{
    public partial class frmEditor : Form
    {
        #region 常规显示操作
        /// <summary>
        /// The results depend only on localFileData.MatType and on dpi, which is in dots per
        /// millimetre. Heights are whole millimetres times dpi, and the printable height is the
        /// material height minus an allowance of 1, 2 or 4 mm that depends on the material. Example
        /// with the default dpi 12 and "9mm Lable": code 2, height 9 mm or 108 dots, printable (9 -
        /// 2) * 12 = 84 dots.
        /// </summary>
        private void GetMaterialInfo(out int materialCode, out int materialHeightmm, out int materialHeightpoint, out int printHeightpoint, int dpi = 12)
        {
            // These defaults apply when the name matches no list below. They equal the values of
            // the tube4 branch, so an unknown name gives the same sizes as that material.
            materialHeightmm = 7;
            materialHeightpoint = materialHeightmm * dpi;
            printHeightpoint = (materialHeightmm - 2) * dpi;
            materialCode = 5;
            // Each list holds the accepted spellings of one material name in Chinese and English
            // forms. List.Contains matches a whole string exactly and is case sensitive.
            List<string> tube1List = new List<string>
            {
                "Φ1套管",
                "1.0套管",
                "1.0 Tube"
            };
            List<string> tube4List = new List<string>
            {
                "Φ4套管",
                "4.0套管",
                "4.0 Tube"
            };
            List<string> tube6List = new List<string>
            {
                "Φ6套管",
                "6.0套管",
                "6.0 Tube"
            };
            List<string> label6List = new List<string>
            {
                "6mm贴纸",
                "6mm Lable"
            };
            List<string> label9List = new List<string>
            {
                "9mm贴纸",
                "9mm Lable"
            };
            List<string> label12List = new List<string>
            {
                "12mm贴纸",
                "12mm Lable"
            };
            List<string> shrink2List = new List<string>
            {
                "Φ2热缩管",
                "Φ2 Shrink tube"
            };
            List<string> shrink3List = new List<string>
            {
                "Φ3热缩管",
                "Φ3 Shrink tube"
            };
            List<string> shrink4List = new List<string>
            {
                "Φ4热缩管",
                "Φ4 Shrink tube"
            };
            List<string> shrink5List = new List<string>
            {
                "Φ5热缩管",
                "Φ5 Shrink tube"
            };
            List<string> shrink6List = new List<string>
            {
                "Φ6热缩管",
                "Φ6 Shrink tube"
            };
            List<string> shrink7List = new List<string>
            {
                "Φ7热缩管",
                "Φ7 Shrink tube"
            };
            List<string> plate4List = new List<string>
            {
                "4mm标记条",
                "4mm Plate"
            };
            List<string> plate46List = new List<string>
            {
                "4.6mm标记条",
                "4.6mm Plate"
            };
            List<string> plate9List = new List<string>
            {
                "9mm标记条",
                "9mm Plate"
            };
            // The checks are separate ifs rather than an else chain, so every list is tested. No
            // name appears in two lists, so at most one branch changes the defaults. Several
            // materials share a code (7, 8, 9 and 10) and differ only in height.
            if (tube1List.Contains(localFileData.MatType))
            {
                materialCode = 4;
                materialHeightmm = 5;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 1) * dpi;
            }
            if (tube4List.Contains(localFileData.MatType))
            {
                materialCode = 5;
                materialHeightmm = 7;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 2) * dpi;
            }
            if (tube6List.Contains(localFileData.MatType))
            {
                materialCode = 6;
                materialHeightmm = 9;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 2) * dpi;
            }
            if (label6List.Contains(localFileData.MatType))
            {
                materialCode = 1;
                materialHeightmm = 6;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 1) * dpi;
            }
            if (label9List.Contains(localFileData.MatType))
            {
                materialCode = 2;
                materialHeightmm = 9;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 2) * dpi;
            }
            // The 12 mm label is the case with the largest allowance: 144 dots tall with a
            // printable height of 8 mm, which is 96 dots at dpi 12.
            if (label12List.Contains(localFileData.MatType))
            {
                materialCode = 3;
                materialHeightmm = 12;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 4) * dpi;
            }
            if (shrink2List.Contains(localFileData.MatType))
            {
                materialCode = 7;
                materialHeightmm = 4;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 1) * dpi;
            }
            if (shrink3List.Contains(localFileData.MatType))
            {
                materialCode = 7;
                materialHeightmm = 5;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 1) * dpi;
            }
            if (shrink4List.Contains(localFileData.MatType))
            {
                materialCode = 8;
                materialHeightmm = 7;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 2) * dpi;
            }
            if (shrink5List.Contains(localFileData.MatType))
            {
                materialCode = 8;
                materialHeightmm = 9;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 2) * dpi;
            }
            if (shrink6List.Contains(localFileData.MatType))
            {
                materialCode = 9;
                materialHeightmm = 10;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 2) * dpi;
            }
            if (shrink7List.Contains(localFileData.MatType))
            {
                materialCode = 9;
                materialHeightmm = 12;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 4) * dpi;
            }
            // All three plate sizes share code 10 and a 1 mm allowance; only the height separates
            // them.
            if (plate4List.Contains(localFileData.MatType))
            {
                materialCode = 10;
                materialHeightmm = 4;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 1) * dpi;
            }
            if (plate46List.Contains(localFileData.MatType))
            {
                materialCode = 10;
                materialHeightmm = 5;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 1) * dpi;
            }
            if (plate9List.Contains(localFileData.MatType))
            {
                materialCode = 10;
                materialHeightmm = 9;
                materialHeightpoint = materialHeightmm * dpi;
                printHeightpoint = (materialHeightmm - 1) * dpi;
            }
        }
        /// <summary>
        /// 预览
        /// </summary>
        private Bitmap GetPreviewBitmap(int pageIndex, int printHeight, out int contentLength, int snNum = 0, float dpiX = 12, float dpiY = 11.8f, int maxDot = 144, bool isPrint = false)
        {
            // The out value is set before the try, so it is defined on every path. When any step
            // inside the try throws, the catch swallows the exception and execution falls through
            // to the final return of null.
            contentLength = 0;
            // This lookup sits before the try, so an invalid pageIndex throws to the caller
            // instead of producing a null result.
            var data = localFileData.Pages[pageIndex];
            try
            {
                StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
                format.FormatFlags = StringFormatFlags.NoClip;
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;

                // Text styling is resolved here from the page's stored choices via FindIndex; the
                // actual glyph drawing is done by DrawImageH or DrawImageV, which resolve the same
                // settings again.
                int fontSize = GetFontSizePoint(FindIndex(FontSizeDATA, data.FontSize), 12);/*字体大小*/
                bool isUnderLine = FindIndex(EffectDATA, data.Effect) == 6;//下划线
                bool isBorderLine = FindIndex(EffectDATA, data.Effect) == 1;//边框
                FontStyle fontStyle = GetFontStyle(FindIndex(EffectDATA, data.Effect));/*字体效果*/
                int charSpace = data.CharSpace;/*字距*/
                float charWidth = GetCharWidth(FindIndex(CharWidthDATA, data.CharWidth));/*字宽*/
                bool isVertical = FindIndex(DirectionDATA, data.Direction) == 1;/*方向水平-垂直*/
                int align = FindIndex(AlignDATA, data.Align);/*对齐方式*/
                int snType = FindIndex(SNTypeDATA, data.SNType);
                string firstString = GetSnText(data.FirstLineText, snType, snNum, data.SNStart, data.SNEnd, data.SNStep);
                string secondString = GetSnText(data.SecondLineText, snType, snNum, data.SNStart, data.SNEnd, data.SNStep);
                // The length in millimetres becomes pixels via dpiY, rounded to nearest. Example:
                // 30 mm at 11.8 gives 354.0 + 0.5 = 354.5, truncated to 354.
                int length = (int)((float)data.Length * dpiY + 0.5f);
                if (data.AutoLength)
                {
                    // With auto length the canvas starts at 100 mm (1180 pixels at 11.8), and
                    // alignment is forced to left. The final width comes from the measured content
                    // in the trim step further down.
                    length = (int)(100 * dpiY + 0.5f);
                    align = 0;
                }
                bool isHeadTailReversed = data.Revolve;//套管头尾颠倒
                // 32bpp: libgdiplus (Mono) crashes rotating a 24bpp bitmap a Graphics has drawn on.
                Bitmap bitmap = new Bitmap(length, printHeight, PixelFormat.Format32bppArgb);
                // The margin is rounded the same way. Example: 2 mm at 11.8 is 23.6 + 0.5 = 24.1,
                // which becomes 24 pixels.
                int margin = (int)((float)data.Margins * dpiY + 0.5f);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // A white background keeps areas that the copied content does not cover blank.
                    g.Clear(Color.White);
                    // Content is always drawn at 11.8 pixels per millimetre, whichever dpiY was
                    // passed. The result is a canvas of the computed length and print height, plus
                    // a measured length that includes both margins.
                    Bitmap tempBitmap = isVertical ? DrawImageV(length, printHeight, pageIndex, snNum, 11.8f, out contentLength) : DrawImageH(length, printHeight, pageIndex, snNum, 11.8f, out contentLength);
                    if (isVertical)
                    {
                        // Vertical content is rotated 270 degrees before it is copied, so the copy
                        // steps below work on the rotated layout.
                        tempBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                    // Every alignment reads the source from x = margin, which skips the left
                    // margin drawn into the content image. Except in auto length, the copy width
                    // is capped at the output width.
                    if (align == 0)
                    {
                        if (data.AutoLength)
                        {
                            // In auto length the margin is kept on both source and destination, so
                            // the content stays at its drawn position. The copy is contentLength
                            // wide.
                            Rectangle destRect = new Rectangle(margin, 0, contentLength, bitmap.Height);
                            Rectangle srcRect = new Rectangle(margin, 0, contentLength, bitmap.Height);
                            g.DrawImage(tempBitmap, destRect, srcRect, GraphicsUnit.Pixel);
                        }
                        else
                        {
                            // Left alignment places the content at x = 0 on the output.
                            Rectangle destRect = new Rectangle(0, 0, Math.Min(contentLength, bitmap.Width), bitmap.Height);
                            Rectangle srcRect = new Rectangle(margin, 0, Math.Min(contentLength, bitmap.Width), bitmap.Height);
                            g.DrawImage(tempBitmap, destRect, srcRect, GraphicsUnit.Pixel);
                        }
                    }
                    else if (align == 1)
                    {

                        // Center: destination x = max(length - contentLength + (int)(margin *
                        // 2.1), 0) / 2. Example: length 354, contentLength 200, margin 24 give
                        // widthMargin 50 and x = (354 - 200 + 50) / 2 = 102. Content wider than
                        // the canvas is clamped to start at 0.
                        int widthMargin = (int)(margin * 2.1);
                        Rectangle destRect = new Rectangle(Math.Max(length - contentLength + widthMargin, 0) / 2, 0, Math.Min(contentLength, bitmap.Width), bitmap.Height);
                        Rectangle srcRect = new Rectangle(margin, 0, Math.Min(contentLength, bitmap.Width), bitmap.Height);
                        g.DrawImage(tempBitmap, destRect, srcRect, GraphicsUnit.Pixel);
                    }
                    else if (align == 2)
                    {
                        // Right: destination x = max(length - contentLength + 2 * margin, 0). With
                        // the same numbers x = 354 - 200 + 48 = 202.
                        int widthMargin = margin * 2;
                        Rectangle destRect = new Rectangle(Math.Max(length - contentLength + widthMargin, 0), 0, Math.Min(contentLength, bitmap.Width), bitmap.Height);
                        Rectangle srcRect = new Rectangle(margin, 0, Math.Min(contentLength, bitmap.Width), bitmap.Height);
                        g.DrawImage(tempBitmap, destRect, srcRect, GraphicsUnit.Pixel);
                    }
                    // The intermediate image is disposed after its last use. The output bitmap
                    // goes to the caller, who owns it from then on.
                    tempBitmap.Dispose();
                }
                if (data.AutoLength)
                {
                    // Trims the 100 mm canvas to the measured content so the output is exactly as
                    // long as its text.
                    // 32bpp: libgdiplus (Mono) crashes rotating a 24bpp bitmap a Graphics has drawn on.
                    Bitmap tempBitmap = new Bitmap(contentLength, bitmap.Height, PixelFormat.Format32bppArgb);
                    // Copies the leftmost contentLength pixels at full height from the 100 mm
                    // canvas onto the new, shorter bitmap.
                    using (Graphics g = Graphics.FromImage(tempBitmap))
                    {
                        g.Clear(Color.White);
                        Rectangle destRect = new Rectangle(0, 0, contentLength, bitmap.Height);
                        Rectangle srcRect = new Rectangle(0, 0, contentLength, bitmap.Height);
                        g.DrawImage(bitmap, destRect, srcRect, GraphicsUnit.Pixel);
                    }
                    // The large canvas is released and replaced, so only the trimmed bitmap
                    // reaches the caller.
                    bitmap.Dispose();
                    bitmap = tempBitmap;
                }
                if (isHeadTailReversed)
                {
                    // Head-to-tail reversal turns the finished image 180 degrees after trimming,
                    // so both the content and its placement are reversed.
                    bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                }
                return bitmap;
            }
            catch
            {
            }
            finally
            {
                // The finally block runs on both the return path and the exception path, so every
                // call ends with a forced full garbage collection.
                GC.Collect();
            }
            // Reached only after an exception was caught.
            return null;
        }

        /// <summary>
        /// 横排
        /// </summary>
        /// <param name="dpiY">每MM有多少像素</param>
        private Bitmap DrawImageH(int width, int printHeight, int pageIndex, int snNum, float dpiY, out int contentLength)
        {

            // Draws horizontal content on a width-by-printHeight canvas and returns, through
            // contentLength, the right edge of the drawn text plus a trailing margin. The canvas
            // is never widened, so glyphs beyond its width are not visible, yet contentLength
            // still counts them.
            contentLength = 0;
            var data = localFileData.Pages[pageIndex];
            // With center alignment and a point origin, each glyph path is placed around that
            // point. The translation applied per glyph below shifts it back into its slot.
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags = StringFormatFlags.NoClip;
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;

            int fontSize = GetFontSizePoint(FindIndex(FontSizeDATA, data.FontSize), 12);/*字体大小*/
            bool isUnderLine = FindIndex(EffectDATA, data.Effect) == 6;//下划线
            bool isBorderLine = FindIndex(EffectDATA, data.Effect) == 1;//边框
            FontStyle fontStyle = GetFontStyle(FindIndex(EffectDATA, data.Effect));/*字体效果*/
            int charSpace = data.CharSpace;/*字距*/
            float charWidth = GetCharWidth(FindIndex(CharWidthDATA, data.CharWidth));/*字宽*/
            int snType = FindIndex(SNTypeDATA, data.SNType);
            // The margin in pixels is rounded as in GetPreviewBitmap. Note that the dpiY used here
            // is the per-millimetre value passed in by the caller.
            int margin = (int)((float)data.Margins * dpiY + 0.5f);/*左右边距*/
            /*最终图像的宽度，可能会在字符解析的时候不断加长,起始值有一个边距*/
            contentLength = margin;
            /*当前字符的X坐标*/
            int curContentX = margin;
            /*当前字符的Y坐标，横排为0*/
            int curContentY = 0;
            /*首行文本的起始X坐标，要在LOGO打印之后才知道*/
            int firstLineStartContentX = margin;
            // The canvas is 24 bits per pixel. The logo, if any, is drawn at its native size at
            // the top left just inside the margin.
            Bitmap bitmap = new Bitmap(width, printHeight, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                if (data.LOGOImage != null)
                {
                    g.DrawImage(data.LOGOImage, curContentX, curContentY);
                    // The logo pushes the start of both text lines right by its pixel width.
                    curContentX += data.LOGOImage.Width;
                }
                firstLineStartContentX = curContentX;
                /*提前声明未来需要使用的字符信息，注意长度不包含左右边距*/
                Rectangle contentRect = new Rectangle(curContentX, curContentY, printHeight, printHeight);
                // supSUBCharMatch records that the width came from the tagged run's length, so the
                // measured-width rule below is skipped for that run.
                bool supSUBCharMatch = false;
                if (data.LineCount == 1)/*单行*/
                {
                    Font font = new Font(data.FontName, fontSize, fontStyle);
                    curContentX = firstLineStartContentX;
                    contentRect.Height = printHeight;
                    // This starting width is always replaced, either by the measured width or by
                    // the subscript/superscript width, before anything is drawn.
                    contentRect.Width = (int)(font.Size * charWidth);
                    string firstString = GetSnText(data.FirstLineText, snType, snNum, data.SNStart, data.SNEnd, data.SNStep);
                    /*上下标和普通字母字体不一样，可以用作标记码第一行的基准*/
                    SizeF baseSize = MeasureString(font, "硕");
                    for (int i = 0; i < firstString.Length; i++)
                    {
                        supSUBCharMatch = false;
                        string @char = firstString[i].ToString();
                        // A subscript tag draws the run returned by GetSUPSUB at half the font
                        // size in the lower half of the print height. If that run is empty, @char
                        // is empty too, so nothing is drawn and neither the font nor the rectangle
                        // changes.
                        if (@char == SUBTag)/*对于上下标标签*/
                        {
                            @char = GetSUPSUB(firstString, i + 1);
                            if (!string.IsNullOrEmpty(@char))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 2, fontStyle);
                                contentRect.Height = printHeight / 2;
                                // A run's width is half the font size times charWidth per
                                // character. Example: fontSize 40 gives a 20-point font, and a
                                // three-character run at charWidth 1 is 20 / 2 * 1 * 3 = 30
                                // pixels.
                                contentRect.Width = (int)(font.Size / 2f * charWidth * @char.Length);
                                contentRect.Y = printHeight / 2;
                                // Skips the run's characters so they are not drawn again; the loop
                                // increment then moves past the last one. The small font and
                                // reduced rectangle stay in effect for the characters that follow
                                // until a text tag restores them.
                                i = i + @char.Length;
                                supSUBCharMatch = true;
                            }
                        }
                        else if (@char == SUPTag)
                        {
                            @char = GetSUPSUB(firstString, i + 1);
                            if (!string.IsNullOrEmpty(@char))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 2, fontStyle);
                                contentRect.Height = printHeight / 2;
                                contentRect.Width = (int)(font.Size / 2f * charWidth * @char.Length);
                                // Superscript uses the same half size but sits at the top of the
                                // print height.
                                contentRect.Y = curContentY;
                                i = i + @char.Length;
                                supSUBCharMatch = true;
                            }
                        }
                        else if (@char == TEXTTag)
                        {
                            // The text tag restores the full font, height and top position. It
                            // draws nothing itself because @char is then cleared.
                            font.Dispose();
                            font = new Font(data.FontName, fontSize, fontStyle);
                            contentRect.Height = printHeight;
                            contentRect.Width = (int)(font.Size * charWidth * @char.Length);
                            contentRect.Y = curContentY;
                            @char = "";
                        }
                        if (!string.IsNullOrEmpty(@char))
                        {
                            if (!supSUBCharMatch)
                            {
                                // Measured width scaled against the reference glyph. MeasureString
                                // is used with the current font, which may be the reduced one
                                // after a tag.
                                contentRect.Width = (int)(font.Size * charWidth * (MeasureString(font, @char).Width / baseSize.Width));
                            }
                            contentRect.X = curContentX;
                            using (GraphicsPath gp = new GraphicsPath())
                            {
                                gp.ClearMarkers();
                                // The underline style replaces the font's style only when the page
                                // effect is underline and the character is one of those in the
                                // fixed string; every other character keeps the font's own style.
                                gp.AddString(@char, font.FontFamily, (int)((isUnderLine && "690—_=€×÷≥≤≠".Contains(@char)) ? FontStyle.Underline : font.Style), font.Size, contentRect.Location, format);
                                // From the first drawn character on, charWidth is capped at 1.0,
                                // and the capped value also feeds the width calculations of later
                                // characters.
                                charWidth = Math.Min(charWidth, 1.0f);
                                Matrix mx = new Matrix();
                                mx.Scale(charWidth, 1);
                                // MatrixOrder.Append applies the translation after the scale, so
                                // the translation is not scaled. Scaling moves a glyph at X to X *
                                // charWidth, and adding X * (1 - charWidth) puts it back at X:
                                // with X 100 and charWidth 0.8, 80 + 20 = 100. Width / 2 moves the
                                // centred glyph into its slot, and Height / 5 * 3 uses integer
                                // division, so 84 gives 48.
                                mx.Translate(contentRect.Width / 2 + contentRect.X * (1.0f - charWidth), contentRect.Height / 5 * 3, MatrixOrder.Append);
                                gp.Transform(mx);
                                mx.Dispose();
                                g.FillPath(Brushes.Black, gp);
                            }
                            // Advances by the glyph width plus the character spacing, except after
                            // the last character of the line.
                            curContentX += contentRect.Width + (i == firstString.Length - 1 ? 0 : charSpace);
                        }
                    }
                    // The line's right edge, which already includes the left margin and any logo
                    // width.
                    contentLength = curContentX;
                    font.Dispose();
                }
                // Two-line mode gives each line half the print height and half the font size;
                // subscript and superscript runs use quarter sizes. One baseSize, measured with
                // the half-size font, serves both lines.
                if (data.LineCount == 2)/*双行*/
                {
                    Font font = new Font(data.FontName, fontSize / 2, fontStyle);
                    contentRect.Height = printHeight / 2;
                    contentRect.Width = (int)(font.Size * charWidth);
                    curContentX = firstLineStartContentX;
                    contentRect.Y = curContentY;
                    string firstString = GetSnText(data.FirstLineText, snType, snNum, data.SNStart, data.SNEnd, data.SNStep);
                    /*上下标和普通字母字体不一样，可以用作标记码第一行的基准*/
                    SizeF baseSize = MeasureString(font, "硕");
                    for (int i = 0; i < firstString.Length; i++)
                    {
                        supSUBCharMatch = false;
                        string @char = firstString[i].ToString();
                        if (@char == SUBTag)
                        {
                            @char = GetSUPSUB(firstString, i + 1);
                            if (!string.IsNullOrEmpty(@char))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 4, fontStyle);
                                contentRect.Height = printHeight / 4;
                                contentRect.Width = (int)(font.Size / 2f * charWidth * @char.Length);
                                // In the top line a subscript fills the second quarter of the
                                // height and a superscript the first quarter.
                                contentRect.Y = printHeight / 4;
                                i = i + @char.Length;
                                supSUBCharMatch = true;
                            }
                        }
                        else if (@char == SUPTag)
                        {
                            @char = GetSUPSUB(firstString, i + 1);
                            if (!string.IsNullOrEmpty(@char))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 4, fontStyle);
                                contentRect.Height = printHeight / 4;
                                contentRect.Width = (int)(font.Size / 2f * charWidth * @char.Length);
                                contentRect.Y = curContentY;
                                i = i + @char.Length;
                                supSUBCharMatch = true;
                            }
                        }
                        else if (@char == TEXTTag)
                        {
                            font.Dispose();
                            font = new Font(data.FontName, fontSize / 2, fontStyle);
                            contentRect.Height = printHeight / 2;
                            contentRect.Width = (int)(font.Size * charWidth * @char.Length);
                            contentRect.Y = curContentY;
                            @char = "";
                        }
                        if (!string.IsNullOrEmpty(@char))
                        {
                            if (!supSUBCharMatch)
                            {
                                contentRect.Width = (int)(font.Size * charWidth * (MeasureString(font, @char).Width / baseSize.Width));
                            }
                            contentRect.X = curContentX;
                            using (GraphicsPath gp = new GraphicsPath())
                            {
                                gp.ClearMarkers();
                                gp.AddString(@char, font.FontFamily, (int)((isUnderLine && "690—_=€×÷≥≤≠".Contains(@char)) ? FontStyle.Underline : font.Style), font.Size, contentRect.Location, format);
                                charWidth = Math.Min(charWidth, 1.0f);
                                Matrix mx = new Matrix();
                                mx.Scale(charWidth, 1);
                                mx.Translate(contentRect.Width / 2 + contentRect.X * (1.0f - charWidth), contentRect.Height / 5 * 3, MatrixOrder.Append);
                                gp.Transform(mx);
                                mx.Dispose();
                                g.FillPath(Brushes.Black, gp);
                            }
                            curContentX += contentRect.Width + (i == firstString.Length - 1 ? 0 : charSpace);
                        }
                    }
                    // Keeps the larger right edge, so the content length follows the longer line.
                    contentLength = Math.Max(contentLength, curContentX);

                    // The second line starts again with the half-size font and at the text start
                    // after the logo, whatever tag state the first line ended in.
                    font.Dispose();
                    font = new Font(data.FontName, fontSize / 2, fontStyle);
                    contentRect.Height = printHeight / 2;
                    contentRect.Width = (int)(font.Size * charWidth);
                    curContentX = firstLineStartContentX;
                    // The second line fills the lower half. Its subscripts go in the last quarter
                    // (printHeight / 4 * 3), its superscripts in the third quarter, and a text tag
                    // returns it to the top of the lower half.
                    contentRect.Y = curContentY + printHeight / 2;
                    string secondString = GetSnText(data.SecondLineText, snType, snNum, data.SNStart, data.SNEnd, data.SNStep);
                    for (int i = 0; i < secondString.Length; i++)
                    {
                        supSUBCharMatch = false;
                        string @char = secondString[i].ToString();
                        if (@char == SUBTag)
                        {
                            @char = GetSUPSUB(secondString, i + 1);
                            if (!string.IsNullOrEmpty(@char))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 4, fontStyle);
                                contentRect.Height = printHeight / 4;
                                contentRect.Width = (int)(font.Size / 2f * charWidth * @char.Length);
                                contentRect.Y = printHeight / 4 * 3;
                                i = i + @char.Length;
                                supSUBCharMatch = true;
                            }
                        }
                        else if (@char == SUPTag)
                        {
                            @char = GetSUPSUB(secondString, i + 1);
                            if (!string.IsNullOrEmpty(@char))
                            {
                                font.Dispose();
                                font = new Font(data.FontName, fontSize / 4, fontStyle);
                                contentRect.Height = printHeight / 4;
                                contentRect.Width = (int)(font.Size / 2f * charWidth * @char.Length);
                                contentRect.Y = printHeight / 2;
                                i = i + @char.Length;
                                supSUBCharMatch = true;
                            }
                        }
                        else if (@char == TEXTTag)
                        {
                            font.Dispose();
                            font = new Font(data.FontName, fontSize / 2, fontStyle);
                            contentRect.Height = printHeight / 2;
                            contentRect.Width = (int)(font.Size * charWidth * @char.Length);
                            contentRect.Y = printHeight / 2;
                            @char = "";
                        }
                        if (!string.IsNullOrEmpty(@char))
                        {
                            if (!supSUBCharMatch)
                            {
                                contentRect.Width = (int)(font.Size * charWidth * (MeasureString(font, @char).Width / baseSize.Width));
                            }
                            contentRect.X = curContentX;
                            using (GraphicsPath gp = new GraphicsPath())
                            {
                                gp.ClearMarkers();
                                gp.AddString(@char, font.FontFamily, (int)((isUnderLine && "690—_=€×÷≥≤≠".Contains(@char)) ? FontStyle.Underline : font.Style), font.Size, contentRect.Location, format);
                                charWidth = Math.Min(charWidth, 1.0f);
                                Matrix mx = new Matrix();
                                mx.Scale(charWidth, 1);
                                mx.Translate(contentRect.Width / 2 + contentRect.X * (1.0f - charWidth), contentRect.Height / 5 * 3, MatrixOrder.Append);
                                gp.Transform(mx);
                                mx.Dispose();
                                g.FillPath(Brushes.Black, gp);
                            }
                            curContentX += contentRect.Width + (i == secondString.Length - 1 ? 0 : charSpace);
                        }
                    }
                    // Content length becomes the larger right edge of the two lines, with the
                    // first line's edge already included.
                    contentLength = Math.Max(contentLength, curContentX);
                    font.Dispose();
                }
                /*处理尾部边距*/
                contentLength = contentLength + margin;
                // The border uses a 2-pixel pen and starts at (margin + 2, 2). It spans
                // contentLength - 2 * margin, which is the content without either margin, and
                // printHeight - 4. When LineCount is neither 1 nor 2, no text is drawn and
                // contentLength is 2 * margin, so the border has zero width.
                if (isBorderLine)
                {
                    Pen pen = new Pen(Color.Black);
                    pen.Width = 2;
                    g.DrawRectangle(pen, margin + pen.Width, curContentY + pen.Width, contentLength - 2 * margin, printHeight - 2.0f * pen.Width);
                    pen.Dispose();
                }
            }
            // The caller owns the returned bitmap; GetPreviewBitmap disposes it after copying from
            // it.
            return bitmap;
        }
        #endregion
    }
}
