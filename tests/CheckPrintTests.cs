/*
 * Checks that the check-print command counts and marks segments that are too long. It enters a
 * 30-character line of W and a one-letter line, clicks tsmcheckprint, and expects a message that
 * counts one abnormal segment, with the first row red and the second white.
 */
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    [Collection("Editor")]
    public class CheckPrintTests
    {
        [Fact]
        public void TooLongSegmentIsMarkedRedAndCounted()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The expected message is in English, so the test runs under en-US and restores the
            // caller's culture in the finally block. Without the restore, the culture would leak
            // into the tests that run after this one on the same thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            var form = new frmEditor();
            form.Show();
            try
            {
                EditorUi.Enter(form, "WWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                EditorUi.Enter(form, "A");
                var item = (ToolStripMenuItem)Modal.Field(form, "tsmcheckprint");
                // The text compared is the message that clicking the menu item produces, as
                // Modal.MessageOf returns it.
                Assert.Equal("Total 1 segments are abnormal。", Modal.MessageOf(item.PerformClick));
                var grid = (DataGridView)form.Controls.Find("dgvData", true)[0];
                Assert.Equal(Color.Red, grid.Rows[0].DefaultCellStyle.BackColor);
                Assert.Equal(Color.White, grid.Rows[1].DefaultCellStyle.BackColor);
            }
            finally
            {
                form.Dispose();
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
