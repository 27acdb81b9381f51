using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    public class SegmentSettingsTests
    {
        [Fact]
        public void SettingsAreStoredOnTheSegmentListedAndPreviewed()
        {
            var form = new frmEditor();
            form.Show();
            try
            {
                EditorUi.Enter(form, "AB");
                EditorUi.ClickRow(form, 0);
                EditorUi.Get<ComboBox>(form, "cmbFontSize").SelectedIndex = 7;
                EditorUi.Get<ComboBox>(form, "cmbfontName").SelectedIndex = 1;
                EditorUi.Get<ComboBox>(form, "cmbeffect").SelectedIndex = 3;
                EditorUi.Get<ComboBox>(form, "cmbAlign").SelectedIndex = 0;
                EditorUi.Get<ComboBox>(form, "cmbcharWidth").SelectedIndex = 2;
                EditorUi.Get<NumericUpDown>(form, "numcharSpace").Value = 2;
                EditorUi.Get<NumericUpDown>(form, "numrepeat").Value = 3;
                EditorUi.Get<NumericUpDown>(form, "numlength").Value = 40;
                var page = EditorUi.File(form).Pages[0];
                Assert.Equal(new object[] { "7", "Arial", "倾斜", "居左", "80%", 2, 3, 40m },
                    new object[] { page.FontSize, page.FontName, page.Effect, page.Align, page.CharWidth, page.CharSpace, page.Repeat, page.Length });
                var grid = EditorUi.Get<DataGridView>(form, "dgvData");
                Assert.Equal("3", grid.Rows[0].Cells["Repeat"].Value);
                // 40 mm at 11.8 dots per mm.
                Assert.Equal(472, EditorUi.Preview(form).Width);

                EditorUi.Get<CheckBox>(form, "chkAutoLength").Checked = true;
                Assert.Equal("自动", grid.Rows[0].Cells["Length"].Value);
                Assert.InRange(EditorUi.Preview(form).Width, 20, 200);

                EditorUi.Get<ComboBox>(form, "cmbDirection").SelectedIndex = 1;
                EditorUi.Get<CheckBox>(form, "chkDoubleRotate").Checked = true;
                Assert.Equal(new object[] { "竖向", true }, new object[] { page.Direction, page.Revolve });
                Assert.True(EditorUi.DarkSpan(EditorUi.Preview(form))[0] >= 0);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
