/*
 * Runs the editor's Copy, Cut, Paste, Insert Segment and Delete Segment commands on a
 * three-segment list. After each command, Texts joins the segment texts with '|', with the empty
 * last entry being the blank trailing row.
 */
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;
using static Vellevia.Tests.EditorUi;

namespace Vellevia.Tests
{
    public class SegmentCommandTests
    {
        [Fact]
        public void CopyCutPasteInsertAndDeleteReshapeTheSegmentList()
        {
            using (var form = new frmEditor())
            {
                form.Show();
                // Vertical segments: drawing their preview must leave the copied segment alone.
                Get<ComboBox>(form, "cmbDirection").SelectedIndex = 1;
                Enter(form, "A");
                Enter(form, "B");
                Enter(form, "C");
                ClickRow(form, 0);
                Click(form, "tsmCopy");
                ClickRow(form, 2);
                Click(form, "tsmPaste");
                // Paste overwrites the selected row instead of inserting: copying row 0 onto row 2
                // turns C into A.
                Assert.Equal("A|B|A|", Texts(form));

                ClickRow(form, 1);
                Click(form, "tsmCut");
                // Cut removes the selected row and shifts the rest up.
                Assert.Equal("A|A|", Texts(form));
                // Pasting onto the last segment appends a blank one after it.
                ClickRow(form, 2);
                Click(form, "tsmPaste");
                // The cut segment B is still on the clipboard and fills the blank trailing row.
                Assert.Equal("A|A|B|", Texts(form));

                ClickRow(form, 1);
                Click(form, "tsmInsertSegment");
                // Insert puts a blank segment before the selected row.
                Assert.Equal("A||A|B|", Texts(form));

                ClickRow(form, 3);
                Click(form, "tsmDeleteSegment");
                Assert.Equal("A||A|", Texts(form));
            }
        }
    }
}
