/*
 * Prepares bitmaps for a printer that takes one bit per pixel, and offers helpers for scaling,
 * cropping, locating and outlining images. SetImg or SetImgLcp must run first: each reorients the
 * caller's bitmap, copies its pixels as 32-bit rows into a private buffer, and records the size
 * and stride. The GetBytes variants then read a band of those rows and pack each pixel into one
 * bit, chosen by a gray threshold or a color match. The static methods do not touch that buffer
 * and can be used alone.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Vellevia.UsbDev
{
    /// <summary>
    /// Holds one prepared image at a time, and each Set call drops the previous one. Reading bands
    /// is only meaningful after a Set call.
    /// </summary>
    public class ImgConverter
    {
        /// <summary>
        /// Raw local-heap allocation; a pointer from LocalAlloc is meant to be released with
        /// LocalFree.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr LocalAlloc(int flags, int size);
        [DllImport("kernel32.dll")]
        public static extern IntPtr LocalFree(IntPtr memBlock);

        /// <summary>
        /// All three overloads bind to RtlMoveMemory, which copies count bytes and allows the
        /// source and destination to overlap.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public unsafe static extern void CopyMemory(byte* dst, byte* src, int count);
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public unsafe static extern void CopyMemory(byte* dst, IntPtr src, int count);
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public unsafe static extern void CopyMemory(byte* dst, byte[] src, int count);

        /// <summary>
        /// BitBlt copies a pixel block between device contexts, combining source and destination by
        /// the raster operation in dwRop.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, UInt32 dwRop);

        /// <summary>
        /// The standard GDI raster codes: SRCAND ANDs source with destination, and SRCINVERT XORs
        /// them.
        /// </summary>
        public const UInt32 SRCAND = (UInt32)0x008800C6;    /* DSa */
        public const UInt32 SRCINVERT = (UInt32)(0x00660046);    /* DSx */

        /// <summary>
        /// Pack = 1 removes padding, so the struct is 14 bytes (2+4+2+2+4) and matches the on-disk
        /// bitmap file header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct tagBITMAPFILEHEADER
        {
            public Int16 bfType;
            public Int32 bfSize;
            public Int16 bfReserved1;
            public Int16 bfReserved2;
            public Int32 bfOffBits;
        }

        /// <summary>
        /// Forty bytes with no padding, laid out like the Windows BITMAPINFOHEADER.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct tagBITMAPINFOHEADER
        {
            public Int32 biSize;
            public Int32 biWidth;
            public Int32 biHeight;
            public Int16 biPlanes;
            public Int16 biBitCount;
            public Int32 biCompression;
            public Int32 biSizeImage;
            public Int32 biXPelsPerMeter;
            public Int32 biYPelsPerMeter;
            public Int32 biClrUsed;
            public Int32 biClrImportant;
        }

        /// <summary>
        /// Fields are in memory order blue, green, red, reserved, the same order as the pixel bytes
        /// this class reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct tagRGBQUAD
        {
            public byte rgbBlue;
            public byte rgbGreen;
            public byte rgbRed;
            public byte rgbReserved;
        }

        /// <summary>
        /// Carries a single palette entry, so it describes only the header plus the first color.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct tagBITMAPINFO
        {
            public tagBITMAPINFOHEADER bmiHeader;
            public tagRGBQUAD bmiColors;
        }

        public tagBITMAPFILEHEADER FileHeader
        {
            get { return _tagFileHeader; }
        }

        public tagBITMAPINFOHEADER InfoHeader
        {
            get { return _tagInfoHeader; }
        }
        /// <summary>
        /// The size after the Set call's rotation, so Width is the source height and Height is the
        /// source width.
        /// </summary>
        public Size ImageSize
        {
            get { return _szBmp; }
        }

        /// <summary>
        /// Both margins are row offsets inside the last band read by the threshold GetBytes,
        /// counted from its nIndex and not from the top of the image.
        /// </summary>
        public int MarginPrevIndex
        {
            get { return marginPrevIndex; }
        }
        public int MarginBackIndex
        {
            get { return marginBackIndex; }
        }

        private tagBITMAPFILEHEADER _tagFileHeader = new tagBITMAPFILEHEADER();
        private tagBITMAPINFOHEADER _tagInfoHeader = new tagBITMAPINFOHEADER();
        private Size _szBmp = new Size();
        /// <summary>
        /// Bytes per row in _btData, as GDI+ reports it for the 32-bit format requested; GetBytes
        /// uses it to find each row.
        /// </summary>
        private int _nStride = 0;
        /// <summary>
        /// All rows of the prepared image, top to bottom, 4 bytes per pixel in blue, green, red,
        /// alpha order.
        /// </summary>
        private byte[] _btData = null;


        private int marginPrevIndex = 0;
        private int marginBackIndex = 0;


        public ImgConverter()
        {
        }

        /// <summary>
        /// 标签打印
        /// </summary>
        /// <param name="bmp"></param>
        public void SetImg(Bitmap bmp)
        {
            Dispose();

            // Rotating 90° clockwise and then mirroring left to right transposes the image: source
            // pixel (x, y) ends up at (y, x), so each source column becomes one row.
            bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
            bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);

            _szBmp = bmp.Size;
            // Asking for Format32bppArgb makes GDI+ convert any source format, so each pixel is 4
            // bytes at offset 4*x whatever the input was.
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, _szBmp.Width, _szBmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly
                    , System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Application.DoEvents();
            _nStride = bmpData.Stride;
            // Rows are copied as a single block, padding included, which is why later reads step
            // by _nStride and not by 4*Width.
            _btData = new byte[_nStride * bmp.Height];
            System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, _btData, 0, _btData.Length);
            // The bitmap passed in is rotated in place and then disposed here, so the caller must
            // not use it after this call.
            try
            {
                bmp.UnlockBits(bmpData);
                bmp.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 卡片打印
        /// </summary>
        /// <param name="bmp"></param>
        public void SetImgLcp(Bitmap bmp)
        {
            Dispose();

            // Rotation only, with no mirror: source column x becomes row x, and the source's
            // bottom edge lands on the left.
            bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);

            _szBmp = bmp.Size;
            // Format32bppRgb still gives 4 bytes per pixel, so the GetBytes variants read this
            // buffer the same way, and its fourth byte plays no part in the gray or color tests.
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, _szBmp.Width, _szBmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly
                    , System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            Application.DoEvents();
            _nStride = bmpData.Stride;
            _btData = new byte[_nStride * bmp.Height];
            System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, _btData, 0, _btData.Length);
            try
            {
                bmp.UnlockBits(bmpData);
                bmp.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Only drops the pixel buffer and forces a collection; size and stride keep their values.
        /// A band read after this finds no buffer, its copy throws, and it returns null.
        /// </summary>
        public void Dispose()
        {
            if (_btData != null)
            {
                _btData = null;
            }
            GC.Collect();
            Application.DoEvents();
        }

        /// <summary>
        /// Returns nCnt rows starting at row nIndex, packed one bit per pixel with a bit set for
        /// dark pixels. It returns null when no rows are left from nIndex or when the copy fails,
        /// for example for a negative nIndex.
        /// </summary>
        public byte[] GetBytes(int threshold, int nIndex, int nCnt)
        {
            nCnt = Math.Min(_szBmp.Height - nIndex, nCnt);
            if (nCnt <= 0)
            {
                return null;
            }

            // Rounds up to whole bytes; a width of 10 pixels needs (10+7)/8 = 2 bytes per row, and
            // the last 6 bits stay zero.
            int nBytePerRow = (_szBmp.Width + 7) / 8;
            byte[] btData = new byte[nBytePerRow * nCnt];
            if (btData == null || btData.Length != nBytePerRow * nCnt)
            {
                return null;
            }

            byte[] btRowData = new byte[_nStride * nCnt];
            try
            {
                // The band begins at byte _nStride*nIndex. With a 100-pixel-wide image (stride
                // 400), nIndex 5 and nCnt 3, the copy takes bytes 2000 to 3199.
                Array.Copy(_btData, _nStride * nIndex, btRowData, 0, btRowData.Length);
            }
            catch
            {
                return null;
            }

            int nGray = 0;
            bool bGetBegin = true;
            for (int i = 0; i < nCnt; i++)
            {
                for (int x = 0; x < _szBmp.Width; x++)
                {
                    // Each pixel is blue, green, red, alpha in memory.
                    // The weights sum to 1.00, so gray stays within 0–255. A pixel is marked when
                    // gray is below threshold, so a higher threshold marks more pixels.
                    nGray = (int)(0.30 * btRowData[i * _nStride + 4 * (x) + 2] + 0.59 * btRowData[i * _nStride + 4 * (x) + 1] +
                     0.11 * btRowData[i * _nStride + 4 * (x)]);
                    if (nGray < threshold)
                    {
                        // Bits are packed least significant first: pixel x = 9 goes into byte 1 of
                        // the row as mask 1 << 1 = 0x02.
                        btData[i * nBytePerRow + x / 8] |= (byte)(1 << (x % 8));

                        // marginPrevIndex takes the first band row with a marked pixel and
                        // marginBackIndex the last. When no pixel is marked, both keep the values
                        // from the earlier call.
                        if (bGetBegin)
                        {
                            marginPrevIndex = i;
                            bGetBegin = false;
                        }
                        marginBackIndex = i;


                    }
                }
            }

            return btData;
        }

        /// <summary>
        /// Same thresholding and bit packing as the first GetBytes, but the margin properties are
        /// not updated.
        /// </summary>
        public byte[] GetBytesLcp(int threshold, int nIndex, int nCnt)
        {
            // nCnt is clipped to the rows left from nIndex onward, as in GetBytes. There is no
            // early return: a count of 0 yields an empty array, and a negative count makes the
            // allocation throw.
            nCnt = Math.Min(_szBmp.Height - nIndex, nCnt);

            int nBytePerRow = (_szBmp.Width + 7) / 8;
            byte[] btData = new byte[nBytePerRow * nCnt];
            if (btData == null || btData.Length != nBytePerRow * nCnt)
            {
                return null;
            }

            byte[] btRowData = new byte[_nStride * nCnt];
            try
            {
                Array.Copy(_btData, _nStride * nIndex, btRowData, 0, btRowData.Length);
            }
            catch
            {
                return null;
            }

            int nGray = 0;
            for (int i = 0; i < nCnt; i++)
            {
                for (int x = 0; x < _szBmp.Width; x++)
                {
                    nGray = (int)(0.30 * btRowData[i * _nStride + 4 * x + 2] + 0.59 * btRowData[i * _nStride + 4 * x + 1] +
                     0.11 * btRowData[i * _nStride + 4 * x]);
                    if (nGray < threshold)
                    {
                        btData[i * nBytePerRow + x / 8] |= (byte)(1 << (x % 8));
                    }
                }
            }

            return btData;
        }

        /// <summary>
        /// Marks pixels whose color is close to clr rather than darker than a threshold; clipping,
        /// bit packing and null returns follow GetBytesLcp.
        /// </summary>
        public byte[] GetBytes(Color clr, int nIndex, int nCnt)
        {
            nCnt = Math.Min(_szBmp.Height - nIndex, nCnt);

            int nBytePerRow = (_szBmp.Width + 7) / 8;
            byte[] btData = new byte[nBytePerRow * nCnt];
            if (btData == null || btData.Length != nBytePerRow * nCnt)
            {
                return null;
            }

            byte[] btRowData = new byte[_nStride * nCnt];
            try
            {
                Array.Copy(_btData, _nStride * nIndex, btRowData, 0, btRowData.Length);
            }
            catch
            {
                return null;
            }

            for (int i = 0; i < nCnt; i++)
            {
                for (int x = 0; x < _szBmp.Width; x++)
                {
                    Color clrSrc = Color.FromArgb(btRowData[i * _nStride + 4 * x + 2], btRowData[i * _nStride + 4 * x + 1], btRowData[i * _nStride + 4 * x]);
                    // Each channel may differ by up to 13: for clr (200, 100, 50), the pixel (213,
                    // 87, 63) matches but (214, 100, 50) does not. Alpha is not compared.
                    if (Math.Abs(clrSrc.R - clr.R) <= 13 && Math.Abs(clrSrc.G - clr.G) <= 13 &&
                        Math.Abs(clrSrc.B - clr.B) <= 13)
                    {
                        btData[i * nBytePerRow + x / 8] |= (byte)(1 << (x % 8));
                    }
                }
            }

            return btData;
        }

        /// <summary>
        /// 等比缩放
        /// </summary>
        /// <param name="srcImage">原图</param>
        /// <param name="iWidth">新图宽</param>
        /// <param name="iHeight">新图高</param>
        /// <returns></returns>
        public static Bitmap SizeImageWithOldPercent(Image srcImage, int iWidth, int iHeight)
        {
            try
            {
                /*源图宽度及高度 */
                int iSrcImageWidth = srcImage.Width;
                int iSrcImageHeight = srcImage.Height;

                /*对/90右对齐*/
                int begintX = 0;
                int begintY = 0;

                /*按那个边来缩放*/
                double dWidth = 1;
                // dWidth is the target aspect ratio divided by the source's. For a 400×300 source
                // and a 200×200 target, it is 1 × 300/400 = 0.75, so the width is cropped to
                // round(400 × 0.75) = 300.
                dWidth = ((double)iWidth / (double)iHeight) * ((double)srcImage.Height / (double)srcImage.Width);

                if (dWidth > 1)
                {
                    iSrcImageHeight = int.Parse(Math.Round(srcImage.Height / dWidth).ToString());
                }
                else if (dWidth < 1)
                {
                    iSrcImageWidth = int.Parse(Math.Round(srcImage.Width * dWidth).ToString());
                }

                /*水平位置*/
                if (iSrcImageWidth != srcImage.Width)
                {
                    // The crop is centred: (400 − 300)/2 = 50 for the example above. Math.Round on
                    // decimal rounds halves to even, so 50.5 becomes 50.
                    begintX = Math.Abs(int.Parse(Math.Round((Convert.ToDecimal(srcImage.Width) - Convert.ToDecimal(iSrcImageWidth)) / 2).ToString()));
                }
                else
                {
                    /*垂直位置*/
                    if (iSrcImageHeight != srcImage.Height)
                    {
                        begintY = Math.Abs(int.Parse(Math.Round((Convert.ToDecimal(srcImage.Height) - Convert.ToDecimal(iSrcImageHeight)) / 2).ToString()));
                    }
                }

                // The centred crop has the target's aspect ratio, so stretching it onto the full
                // iWidth×iHeight canvas keeps proportions. The caller owns the returned bitmap,
                // and srcImage is left undisposed.
                Bitmap bitmap = new Bitmap(iWidth, iHeight);
                Bitmap bitmapScale = CutImage(srcImage, begintX, begintY, iSrcImageWidth, iSrcImageHeight);

                Graphics gp = Graphics.FromImage(bitmap);
                gp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;

                gp.DrawImage(bitmapScale, new Rectangle(0, 0, iWidth, iHeight), new Rectangle(0, 0, bitmapScale.Width, bitmapScale.Height), GraphicsUnit.Pixel);
                gp.Dispose();
                bitmapScale.Dispose();

                return bitmap;
            }
            catch (Exception)
            {
                // Any failure, such as a zero height or a crop that fails, ends in null rather
                // than an exception.
                return null;
            }
        }

        /// <summary>
        /// 裁切图片
        /// </summary>
        /// <param name="srcImage">原图</param>
        /// <param name="StartX">开始X坐标</param>
        /// <param name="StartY">开始Y坐标</param>
        /// <param name="iWidth">宽度</param>
        /// <param name="iHeight">高度</param>
        /// <returns></returns>
        public static Bitmap CutImage(System.Drawing.Image srcImage, int StartX, int StartY, int iWidth, int iHeight)
        {
            if (srcImage == null)
            {
                return null;
            }

            int w = srcImage.Width;
            int h = srcImage.Height;
            // A start outside the image returns null. A width or height reaching past the edge is
            // cut back to fit, so a 100-wide image with StartX 80 and iWidth 50 gives a 20-wide
            // crop.
            if (StartX >= w || StartY >= h)
            {
                return null;
            }

            if (StartX + iWidth > w)
            {
                iWidth = w - StartX;
            }

            if (StartY + iHeight > h)
            {
                iHeight = h - StartY;
            }

            try
            {
                // A width or height of zero or less makes the Bitmap constructor throw, which the
                // catch turns into null.
                Bitmap bmpOut = new Bitmap(iWidth, iHeight);
                Graphics g = Graphics.FromImage(bmpOut);
                g.DrawImage(srcImage, new Rectangle(0, 0, iWidth, iHeight), new Rectangle(StartX, StartY, iWidth, iHeight), GraphicsUnit.Pixel);
                g.Dispose();

                return bmpOut;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 选取图片颜色范围所在的矩形
        /// </summary>
        /// <param name="sourceImage">原始图片</param>
        /// <param name="targetColor">目标颜色匹配,传入Color.Empty将使用透明色</param>
        /// <returns></returns>
        public static Rectangle GetColorRect(Bitmap sourceImage, Color targetColor)
        {
            // Matching is on exact ARGB. left and top start at the image size and shrink to the
            // first matching column and row, while right and bottom grow to the last. Width is last
            // minus first, so a single matching pixel gives a 0×0 rectangle at that pixel.
            // GetPixel runs once per pixel.
            Rectangle rectMatching = new Rectangle(0, 0, 0, 0);

            // A null or zero-sized image, or one with no matching pixel, returns an empty
            // rectangle at the origin.
            if (sourceImage != null && sourceImage.Width > 0 && sourceImage.Height > 0)
            {
                int left = sourceImage.Width;
                int top = sourceImage.Height;
                int right = 0;
                int bottom = 0;

                Color pixel = System.Drawing.Color.Black;
                for (int i = 0; i < sourceImage.Width; i++)
                {
                    for (int j = 0; j < sourceImage.Height; j++)
                    {
                        pixel = sourceImage.GetPixel(i, j);

                        if (pixel.A == targetColor.A && pixel.B == targetColor.B && pixel.G == targetColor.G && pixel.R == targetColor.R)
                        {
                            if (i < left)
                            {
                                left = i;
                            }

                            if (j < top)
                            {
                                top = j;
                            }

                            if (i > right)
                            {
                                right = i;
                            }

                            if (j > bottom)
                            {
                                bottom = j;
                            }
                        }
                    }
                }
                // left stays at Width only when nothing matched, so this test tells a real match
                // from none.
                if (left < sourceImage.Width)
                {
                    rectMatching = new Rectangle(left, top, right - left, bottom - top);
                }
            }

            return rectMatching;
        }

        /// <summary>
        /// 画圆角矩形
        /// </summary>
        /// <param name="rect">矩形</param>
        /// <param name="cornerRadius">圆角</param>
        /// <returns></returns>
        public static System.Drawing.Drawing2D.GraphicsPath DrawRoundRect(RectangleF rect, float cornerRadius)
        {
            // Builds a closed outline clockwise from the top-left corner: each corner arc spans
            // 90° inside a box twice the radius wide, and straight edges join the arcs.
            // CloseFigure lets the path be filled as well as stroked.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius, rect.Y);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2,
            cornerRadius * 2, 270, 90);
            path.AddLine(rect.Right, rect.Y + cornerRadius, rect.Right, rect.Y + rect.Height
            - cornerRadius);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height -
            cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            path.AddLine(rect.Right - cornerRadius, rect.Bottom, rect.X + cornerRadius,
            rect.Bottom);
            path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius
            * 2, 90, 90);
            path.AddLine(rect.X, rect.Bottom - cornerRadius, rect.X, rect.Y + cornerRadius);
            path.CloseFigure();
            return path;
        }

    }
}
