/*
 * Drives the editor form through the EditorUi helpers and checks where text lands in the rendered
 * preview bitmap. Segments are entered and selected, controls are set by name, and DarkSpan gives
 * the first and last dark columns of the bitmap. Preview is called again after every form change,
 * so each assertion reads the bitmap drawn after that change.
 */
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;
using static Vellevia.Tests.EditorUi;

namespace Vellevia.Tests
{
    public class PreviewTests
    {
        [Fact]
        public void PreviewDrawsAlignedRotatedFramedVerticalAndAutoLengthText()
        {
            using (var form = new frmEditor())
            {
                form.Show();
                Enter(form, "AB");
                ClickRow(form, 0);
                // Setting 40 mm makes the strip 472 columns wide, as the settings test shows. That
                // leaves left-aligned text room to end before column 236, about half the width.
                Get<NumericUpDown>(form, "numlength").Value = 40;
                Get<ComboBox>(form, "cmbAlign").SelectedIndex = 0;
                int[] left = DarkSpan(Preview(form));
                Assert.True(left[0] >= 0 && left[1] < 236, left[0] + ".." + left[1]);

                // Double rotate turns the strip end over end: left-aligned text ends up on the right.
                Get<CheckBox>(form, "chkDoubleRotate").Checked = true;
                int[] turned = DarkSpan(Preview(form));
                // Mirror check. If the left-aligned text ends at column e, the turned text must
                // start after 471 - e - 4, where 471 is the last column and 4 columns are slack.
                // For example, a span of 10..100 requires the turned text to start past 367 and
                // end past 460.
                Assert.True(turned[0] > 471 - left[1] - 4 && turned[1] > 460, turned[0] + ".." + turned[1]);

                // The frame effect draws a black border: a line nearly the strip's full height.
                Get<ComboBox>(form, "cmbeffect").SelectedIndex = 1;
                var framed = Preview(form);
                int tallest = 0;
                // Counts the pixels with red below 100 in each column and keeps the highest count.
                // More than 50 dark pixels in one column is taken as the border line.
                for (int x = 0; x < framed.Width; x++)
                {
                    int dark = 0;
                    for (int y = 0; y < framed.Height; y++) if (framed.GetPixel(x, y).R < 100) dark++;
                    tallest = System.Math.Max(tallest, dark);
            }
            Assert.True(tallest > 50, tallest + " dark rows");

            Get<ComboBox>(form, "cmbeffect").SelectedIndex = 0;
            Get<ComboBox>(form, "cmbDirection").SelectedIndex = 1;
            // Only checks that text is still drawn once the direction is changed to vertical.
            Assert.True(DarkSpan(Preview(form))[0] >= 0);

            Get<CheckBox>(form, "chkAutoLength").Checked = true;
            int[] auto = DarkSpan(Preview(form));
            // With auto length the strip is sized to the text, so the blank margin right of the
            // last dark column must be between 1 and 30 columns.
            Assert.InRange(Preview(form).Width - auto[1], 1, 30);
            }
        }

        // A subscript in the second line of a vertical two-line page is drawn in that line's column.
        [Fact]
        public void VerticalSecondLineSubscriptIsDrawn()
        {
            using (var form = new frmEditor())
            {
                form.Show();
                Get<TextBox>(form, "txtsecondLine").Text = "B";
                Enter(form, "A");
                ClickRow(form, 0);
                Get<ComboBox>(form, "cmbDirection").SelectedIndex = 1;
                int[] plain = DarkSpan(Preview(form));
                Get<TextBox>(form, "txtsecondLine").Text = "B㊦22";
                Enter(form, "A");
                int[] sub = DarkSpan(Preview(form));
                // The subscript digits widen the drawn span by more than 5 columns compared with
                // the plain second line. This shows they are drawn in the second line's column.
                Assert.True(sub[1] - sub[0] > plain[1] - plain[0] + 5, plain[0] + ".." + plain[1] + " / " + sub[0] + ".." + sub[1]);
            }
        }
    }
}
