using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    public class PreviewTests
    {
        [Fact]
        public void PreviewDrawsAlignedRotatedFramedVerticalAndAutoLengthText()
        {
            var form = new frmEditor();
            form.Show();
            try
            {
                EditorUi.Enter(form, "AB");
                EditorUi.ClickRow(form, 0);
                EditorUi.Get<NumericUpDown>(form, "numlength").Value = 40;
                EditorUi.Get<ComboBox>(form, "cmbAlign").SelectedIndex = 0;
                int[] left = EditorUi.DarkSpan(EditorUi.Preview(form));
                Assert.True(left[0] >= 0 && left[1] < 236, left[0] + ".." + left[1]);

                // Double rotate turns the strip end over end: left-aligned text ends up on the right.
                EditorUi.Get<CheckBox>(form, "chkDoubleRotate").Checked = true;
                int[] turned = EditorUi.DarkSpan(EditorUi.Preview(form));
                Assert.True(turned[0] > 471 - left[1] - 4 && turned[1] > 460, turned[0] + ".." + turned[1]);

                // The frame effect draws a black border: a line nearly the strip's full height.
                EditorUi.Get<ComboBox>(form, "cmbeffect").SelectedIndex = 1;
                var framed = EditorUi.Preview(form);
                int tallest = 0;
                for (int x = 0; x < framed.Width; x++)
                {
                    int dark = 0;
                    for (int y = 0; y < framed.Height; y++) if (framed.GetPixel(x, y).R < 100) dark++;
                    tallest = System.Math.Max(tallest, dark);
                }
                Assert.True(tallest > 50, tallest + " dark rows");

                EditorUi.Get<ComboBox>(form, "cmbeffect").SelectedIndex = 0;
                EditorUi.Get<ComboBox>(form, "cmbDirection").SelectedIndex = 1;
                Assert.True(EditorUi.DarkSpan(EditorUi.Preview(form))[0] >= 0);

                EditorUi.Get<CheckBox>(form, "chkAutoLength").Checked = true;
                int[] auto = EditorUi.DarkSpan(EditorUi.Preview(form));
                Assert.InRange(EditorUi.Preview(form).Width - auto[1], 1, 30);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
