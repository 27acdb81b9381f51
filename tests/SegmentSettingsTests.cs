/*
 * Sets every segment control on the first segment, then reads the stored settings back from the
 * document's first page. It also checks the grid's Repeat cell and the preview width.
 */
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;
using static Vellevia.Tests.EditorUi;

namespace Vellevia.Tests
{
    public class SegmentSettingsTests
    {
        [Fact]
        public void SettingsAreStoredOnTheSegmentListedAndPreviewed()
        {
            using (var form = new frmEditor())
            {
                form.Show();
                Enter(form, "AB");
                ClickRow(form, 0);
                Get<ComboBox>(form, "cmbFontSize").SelectedIndex = 7;
                Get<ComboBox>(form, "cmbfontName").SelectedIndex = 1;
                Get<ComboBox>(form, "cmbeffect").SelectedIndex = 3;
                Get<ComboBox>(form, "cmbAlign").SelectedIndex = 0;
                Get<ComboBox>(form, "cmbcharWidth").SelectedIndex = 2;
                Get<NumericUpDown>(form, "numcharSpace").Value = 2;
                Get<NumericUpDown>(form, "numrepeat").Value = 3;
                Get<NumericUpDown>(form, "numlength").Value = 40;
                var page = Doc(form).Pages[0];
                // Combo box settings are stored as their display text, numeric ones as numbers.
                // Length is a decimal, so 40m is expected rather than 40.
                Assert.Equal(new object[] { "7", "Arial", "倾斜", "居左", "80%", 2, 3, 40m },
                    new object[] { page.FontSize, page.FontName, page.Effect, page.Align, page.CharWidth, page.CharSpace, page.Repeat, page.Length });
                Assert.Equal("3", Get<DataGridView>(form, "dgvData").Rows[0].Cells["Repeat"].Value);
                // 40 mm at 11.8 dots per mm.
                Assert.Equal(472, Preview(form).Width);
            }
        }
    }
}
