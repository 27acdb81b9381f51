/*
 * Runs the editor's Insert Image menu item from end to end. The file dialog is answered with a
 * temporary PNG and the symbol dialog that follows with OK; row 0 of the grid must then hold an
 * image 60 dots high.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    [Collection("Editor")]
    public class InsertImageTests
    {
        [Fact]
        public void ChosenImagePassesTheSymbolDialogOntoTheSegment()
        {
            string png = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            using (var bitmap = new Bitmap(40, 20))
            {
                // The left 20 by 20 square is black so that the saved picture is not blank.
                Graphics.FromImage(bitmap).FillRectangle(Brushes.Black, 0, 0, 20, 20);
                bitmap.Save(png);
            }
            var form = new frmEditor();
            form.Show();
            try
            {
                var item = (ToolStripMenuItem)Modal.Field(form, "tsmInsertImage");
                // Answers are used in the order the modal windows open: first the file dialog,
                // then the symbol dialog.
                Modal.Answer(item.PerformClick, Modal.ChooseFile(form, png), f => ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick());
                var grid = (DataGridView)form.Controls.Find("dgvData", true)[0];
                var image = (Bitmap)grid.Rows[0].Cells["LOGOImage"].Value;
                Assert.Equal(60, image.Height);
            }
            finally
            {
                form.Dispose();
                // The temporary PNG is deleted in finally, so it is removed even when an assertion
                // fails.
                File.Delete(png);
            }
        }
    }
}
