/*
 * Checks the two paste commands. pasteDouble fills the first and second lines from tab-separated
 * rows. pasteDown then fills only the second lines and adds a segment for a row past the end.
 */
using System.Linq;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    [Collection("Editor")]
    public class ClipboardPasteTests
    {
        static string[] Column(DataGridView grid, string name)
        {
            // Reads one column's cell values, top to bottom, as strings.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[name].Value).ToArray();
        }

        [Fact]
        public void PastedRowsFillBothLinesThenOnlyTheSecondLine()
        {
            var form = new frmEditor();
            form.Show();
            try
            {
                var grid = (DataGridView)form.Controls.Find("dgvData", true)[0];
                Clipboard.SetText("a1\tb1\r\na2\tb2\r\n");
                ((ToolStripMenuItem)Modal.Field(form, "pasteDouble")).PerformClick();
                Assert.Equal(new[] { "a1", "a2" }, Column(grid, "FirstLineText"));
                Assert.Equal(new[] { "b1", "b2" }, Column(grid, "SecondLineText"));

                // One column pasted down fills only the second lines, and a row past the end adds a segment.
                Clipboard.SetText("c1\nc2\nc3");
                ((ToolStripMenuItem)Modal.Field(form, "pasteDown")).PerformClick();
                // The third row is a new segment, and the test expects its first line to read
                // "a1".
                Assert.Equal(new[] { "a1", "a2", "a1" }, Column(grid, "FirstLineText"));
                Assert.Equal(new[] { "c1", "c2", "c3" }, Column(grid, "SecondLineText"));
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
