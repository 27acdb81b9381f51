using System.Drawing;
using Vellevia.UsbDev;
using Xunit;

namespace Vellevia.Tests
{
    // Pixels of known colours through the converter the print windows use (bits run down a source column).
    public class ImgConverterTests
    {
        // A source two columns wide, both columns holding these colours from top to bottom.
        static Bitmap Columns(params Color[] colours)
        {
            var bmp = new Bitmap(2, colours.Length);
            for (int y = 0; y < colours.Length; y++)
                for (int x = 0; x < 2; x++)
                    bmp.SetPixel(x, y, colours[y]);
            return bmp;
        }

        [Fact]
        public void DarkAndColourPixelsAreReadAsBlueGreenRed()
        {
            var cnvt = new ImgConverter();
            // Label: bit n is source row n. Yellow is gray 226, darker than 240.
            cnvt.SetImg(Columns(Color.FromArgb(255, 255, 0), Color.White, Color.Black));
            Assert.Equal(new byte[] { 5 }, cnvt.GetBytes(240, 0, 1));
            cnvt.SetImg(Columns(Color.FromArgb(255, 0, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 0, 255)));
            Assert.Equal(new byte[] { 4 }, cnvt.GetBytes(Color.FromArgb(0, 0, 255), 0, 1));
            // Card: rotated only, so bit n is source row 2 - n. Blue is gray 28, darker than 50.
            cnvt.SetImgLcp(Columns(Color.FromArgb(0, 0, 255), Color.White, Color.Black));
            Assert.Equal(new byte[] { 5 }, cnvt.GetBytesLcp(50, 0, 1));
        }

        [Fact]
        public void ScalingToAWiderTargetCropsTheHeight()
        {
            // A white square with a blue mark at the middle of its left edge.
            using (var src = new Bitmap(40, 40))
            {
                using (Graphics g = Graphics.FromImage(src))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Blue, 0, 15, 10, 10);
                }
                using (Bitmap scaled = ImgConverter.SizeImageWithOldPercent(src, 80, 40))
                {
                    Assert.Equal(new Size(80, 40), scaled.Size);
                    Assert.True(scaled.GetPixel(8, 20).R < 100);
                }
            }
        }
    }
}
