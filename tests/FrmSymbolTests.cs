/*
 * Drives frmSymbol, the symbol and picture dialog, by showing it modally and acting on it from its
 * Shown event, then reads the page that the result is copied into. The tests check picking a
 * listed symbol, turning a supplied picture into a black-and-white square of the print height, and
 * repainting the preview each time the dialog is activated.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    public class FrmSymbolTests
    {
        // Φ4 tube, the material GetMaterialInfo falls back to: (7 - 2) mm * 12 dots.
        const int PrintHeightpoint = 60;

        // Opens the dialog as frmEditor's Insert Symbol/Image does and, once shown, lets the
        // action pick and press OK; the bitmap goes to the segment only on OK.
        static LocalPageData RunDialog(Bitmap picture, Action<frmSymbol> action)
        {
            // The page gets LOGOImage only when ShowDialog returns OK and the dialog still holds a
            // bitmap; after Cancel the field keeps its default.
            var page = new LocalPageData();
            frmSymbol m_FrmSymbol = new frmSymbol("en-US");
            if (picture != null) m_FrmSymbol.Bitmap = picture;
            // The tests expect the dialog's output to be a square of ImageHeight by ImageHeight,
            // here 60 by 60.
            m_FrmSymbol.ImageHeight = PrintHeightpoint;
            // Shown fires inside ShowDialog's message loop, so the action runs there and has to
            // close the dialog with OK or Cancel, or ShowDialog never returns.
            m_FrmSymbol.Shown += (s, e) => action(m_FrmSymbol);
            if (m_FrmSymbol.ShowDialog() == DialogResult.OK && m_FrmSymbol.Bitmap != null)
            {
                page.LOGOImage = m_FrmSymbol.Bitmap;
            }
            return page;
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ChosenSymbolAndOkGiveTheSegmentABitmapOfThePrintHeight()
        {
            int listed = 0;
            ImageList thumbs = null;
            var page = RunDialog(null, f =>
            {
                var list = Find<ListView>(f, "lstSysData");
                listed = list.Items.Count;
                thumbs = list.LargeImageList;
                // Item 4 is selected before OK; the test then expects the centre pixel (30, 30) of
                // the 60 by 60 result to be black.
                list.Items[4].Selected = true;
                Find<Button>(f, "btnOK").PerformClick();
            });

            // The list is expected to hold 37 symbols, and the last thumbnail, index 36, to be 32
            // by 32.
            Assert.Equal(37, listed);
            Assert.Equal(new Size(32, 32), thumbs.Images[36].Size);
            Assert.Equal(new Size(PrintHeightpoint, PrintHeightpoint), page.LOGOImage.Size);
            Assert.Equal(Color.Black.ToArgb(), page.LOGOImage.GetPixel(30, 30).ToArgb());
        }

        [Fact]
        public void InsertedPictureIsScaledAndThresholdedAt182()
        {
            // The left half is gray 170 and the right half gray 190, levels on either side of 182:
            // a pixel taken from the left half must come out black, one from the right half white.
            var picture = new Bitmap(200, 100);
            using (var g = Graphics.FromImage(picture))
            {
                g.Clear(Color.FromArgb(190, 190, 190));
                g.FillRectangle(new SolidBrush(Color.FromArgb(170, 170, 170)), 0, 0, 100, 100);
            }
            var page = RunDialog(picture, f => Find<Button>(f, "btnOK").PerformClick());

            Assert.Equal(new Size(PrintHeightpoint, PrintHeightpoint), page.LOGOImage.Size);
            Assert.Equal(Color.Black.ToArgb(), page.LOGOImage.GetPixel(10, 30).ToArgb());
            Assert.Equal(Color.White.ToArgb(), page.LOGOImage.GetPixel(50, 30).ToArgb());
        }

        [Fact]
        public void PreviewIsPaintedAgainEachTimeTheDialogIsActivated()
        {
            // An all-black 20 by 20 picture, so any area the preview draws over the surface turns
            // black.
            var picture = new Bitmap(20, 20);
            using (var g = Graphics.FromImage(picture))
                g.Clear(Color.Black);
            var surface = new Bitmap(300, 300);
            RunDialog(picture, f =>
            {
                MethodInfo activate = typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic);
                activate.Invoke(f, new object[] { EventArgs.Empty });
                // The panel was covered and its drawing wiped: the next activation must draw it again.
                using (var wiped = Graphics.FromImage(surface))
                {
                    // Swapping the private pnlpreviewGraphics for one that draws on a blank bitmap
                    // makes the second OnActivated paint there; a black pixel at (10, 10) proves
                    // it painted again.
                    typeof(frmSymbol).GetField("pnlpreviewGraphics", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, wiped);
                    activate.Invoke(f, new object[] { EventArgs.Empty });
                }
                // Cancel ends the dialog; this test does not look at the returned page.
                Find<Button>(f, "btnCancel").PerformClick();
            });

            Assert.Equal(Color.Black.ToArgb(), surface.GetPixel(10, 10).ToArgb());
        }
    }
}
