/*
 * Each "set" menu command copies one setting of the selected segment onto the segments after it,
 * once its dialog is answered Yes. With rows A, B and the blank trailing row, the value changed on
 * row 1 must differ from row 0 and match row 2.
 */
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;
using static Vellevia.Tests.EditorUi;

namespace Vellevia.Tests
{
    public class SetFollowingTests
    {
        [Theory]
        [InlineData("tsmsetlength", "numlength", 33, "Length")]
        [InlineData("tsmsetrepeat", "numrepeat", 3, "Repeat")]
        [InlineData("tsmsetfontsize", "cmbFontSize", 6, "FontSize")]
        [InlineData("tsmsetdirection", "cmbDirection", 1, "Direction")]
        [InlineData("tsmseteffect", "cmbeffect", 3, "Effect")]
        [InlineData("tsmsetalign", "cmbAlign", 2, "Align")]
        [InlineData("tsmsetcharpace", "numcharSpace", 2, "CharSpace")]
        [InlineData("tsmsetcharwidth", "cmbcharWidth", 3, "CharWidth")]
        [InlineData("tsmsetall", "cmbcharWidth", 3, "CharWidth")]
        public void TheCurrentSettingGoesToItsSegmentAndTheFollowingOnes(string command, string control, int value, string property)
        {
            using (var form = new frmEditor())
            {
                form.Show();
                Enter(form, "A");
                Enter(form, "B");
                ClickRow(form, 1);
                var c = Get<Control>(form, control);
                // A combo box takes the value as an index; a numeric box takes it as the value
                // itself.
                if (c is ComboBox) ((ComboBox)c).SelectedIndex = value; else ((NumericUpDown)c).Value = value;
                // Modal.Answer runs the click and sets DialogResult.Yes on the dialog it opens.
                // For tsmsetall only CharWidth is checked.
                Modal.Answer(Get<ToolStripMenuItem>(form, command).PerformClick, f => f.DialogResult = DialogResult.Yes);
                var pages = Doc(form).Pages;
                // The setting is read by property name, so one test body covers every row of
                // InlineData.
                var p = typeof(LocalPageData).GetProperty(property);
                Assert.NotEqual(p.GetValue(pages[1]), p.GetValue(pages[0]));
                Assert.Equal(p.GetValue(pages[1]), p.GetValue(pages[2]));
            }
        }
    }
}
