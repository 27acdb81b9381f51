/*
 * Checks the tag buttons that add superscript, end and subscript marks to the first line. It also
 * checks the serial fields that append a serial mark and store the serial kind and range on the
 * page, and GetSnText and GetSnCount, called by name through Call.
 */
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;
using static Vellevia.Tests.EditorUi;

namespace Vellevia.Tests
{
    public class TagAndSerialTests
    {
        [Fact]
        public void TagButtonsAndSerialFieldsMarkTheLineBeingEdited()
        {
            using (var form = new frmEditor())
            {
                form.Show();
                var first = Get<TextBox>(form, "txtfirstLine");
                first.Text = "X";
                Get<Button>(form, "btnsup").PerformClick();
                first.Text += "2";
                Get<Button>(form, "btnEndsupsub").PerformClick();
                Get<Button>(form, "btnsub").PerformClick();
                first.Text += "3";
                // btnsup adds ㊤, btnEndsupsub adds ㊣ and btnsub adds ㊦ where the typed text stops.
                Assert.Equal("X㊤2㊣㊦", Doc(form).Pages[0].FirstLineText);

                Get<ComboBox>(form, "cmbSnType").SelectedIndex = 1;
                Get<TextBox>(form, "txtSnStart").Text = "8";
                Get<TextBox>(form, "txtSnEnd").Text = "12";
                var page = Doc(form).Pages[0];
                // Choosing serial kind 1 appends № to the line and stores the kind as the text
                // "0-999".
                Assert.Equal(new object[] { "X㊤2㊣㊦3№", "0-999", "8", "12" }, new object[] { page.FirstLineText, page.SNType, page.SNStart, page.SNEnd });
                Assert.True(DarkSpan(Preview(form))[0] >= 0);
            }
        }

        /// <summary>
        /// The text is start plus step times the last argument. For example, 8 + 2 = 10; hex 0F + 2
        /// = 11; A + 2 = C; x + 1 = y. The count is end - start + 1 in the same base: 12 - 8 + 1 =
        /// 5, and 0x1A - 0x0F + 1 = 12.
        /// </summary>
        [Theory]
        [InlineData(1, "8", "12", 2, "L10", 5)]
        [InlineData(2, "0F", "1A", 2, "L11", 12)]
        [InlineData(3, "A", "Z", 2, "LC", 26)]
        [InlineData(4, "x", "z", 1, "Ly", 3)]
        public void SerialTextAndCountFollowTheSerialKind(int kind, string start, string end, int step, string text, int count)
        {
            using (var form = new frmEditor())
            {
                Assert.Equal(text, Call(form, "GetSnText", "L№", kind, step, start, end, 1));
                    Assert.Equal(count, Call(form, "GetSnCount", kind, start, end, 1));
            }
        }
    }
}
