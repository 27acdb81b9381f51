using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    public class SegmentCommandTests
    {
        [Fact]
        public void CopyCutPasteInsertAndDeleteReshapeTheSegmentList()
        {
            var form = new frmEditor();
            form.Show();
            try
            {
                // Vertical segments: drawing their preview must leave the copied segment alone.
                EditorUi.Get<ComboBox>(form, "cmbDirection").SelectedIndex = 1;
                EditorUi.Enter(form, "A");
                EditorUi.Enter(form, "B");
                EditorUi.Enter(form, "C");
                EditorUi.ClickRow(form, 0);
                EditorUi.Get<ToolStripMenuItem>(form, "tsmCopy").PerformClick();
                EditorUi.ClickRow(form, 2);
                EditorUi.Get<ToolStripMenuItem>(form, "tsmPaste").PerformClick();
                Assert.Equal("A|B|A|", EditorUi.Texts(form));

                EditorUi.ClickRow(form, 1);
                EditorUi.Get<ToolStripMenuItem>(form, "tsmCut").PerformClick();
                Assert.Equal("A|A|", EditorUi.Texts(form));
                // Pasting onto the last segment appends a blank one after it.
                EditorUi.ClickRow(form, 2);
                EditorUi.Get<ToolStripMenuItem>(form, "tsmPaste").PerformClick();
                Assert.Equal("A|A|B|", EditorUi.Texts(form));

                EditorUi.ClickRow(form, 1);
                EditorUi.Get<ToolStripMenuItem>(form, "tsmInsertSegment").PerformClick();
                Assert.Equal("A||A|B|", EditorUi.Texts(form));

                EditorUi.ClickRow(form, 3);
                EditorUi.Get<ToolStripMenuItem>(form, "tsmDeleteSegment").PerformClick();
                Assert.Equal("A||A|", EditorUi.Texts(form));
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
