/*
 * Exercises frmEditor through its real controls: controls are found by their designer names and
 * their events are raised through the protected On... methods, so the form's own handlers run as
 * they would for keyboard and mouse input. One test types a line, presses Enter and clicks the new
 * row, then checks the grid, the text box and the rendered preview. The other checks that while an
 * editor exists, loading an unknown assembly still fails in the usual way.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    public class FrmEditorTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            // Controls.Find with searchAll true also looks inside nested containers; if no control
            // has the name, indexing [0] throws and the test fails there.
            return (T)form.Controls.Find(name, true)[0];
        }

        // Raises a control's event the way a user action does, through its protected On... method.
        static void Raise(Control control, string method, object args)
        {
            // The method is looked up by the exact runtime type of args, so args must be the
            // EventArgs subtype that the On... overload declares, such as KeyEventArgs for
            // OnKeyDown.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(control, new[] { args });
        }

        [Fact]
        public void TypedLineAndEnterAddASegmentWhoseRowShowsItsPreview()
        {
            var form = new frmEditor();
            form.Show();
            try
            {
                var grid = Find<DataGridView>(form, "dgvData");
                var first = Find<TextBox>(form, "txtfirstLine");
                // A fresh editor shows one grid row; after Enter there are two, the typed text
                // sits in row 0 and the box is emptied.
                Assert.Equal(1, grid.Rows.Count);

                first.Text = "AB12";
                Raise(first, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("AB12", grid.Rows[0].Cells["FirstLineText"].Value);
                Assert.Equal("", first.Text);

                // A left click on row 0 loads its text back into the box and paints the preview
                // panel, which is expected to be 60 dots high.
                Raise(grid, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(0, 0, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                Assert.Equal("AB12", first.Text);
                var preview = (Bitmap)Find<Panel>(form, "pnlPreview").BackgroundImage;
                Assert.Equal(60, preview.Height);
                // A pixel whose red channel is below 100 counts as dark; more than 200 of them
                // shows that text was drawn and the bitmap is not blank. The failure message
                // carries the count.
                int dark = 0;
                for (int x = 0; x < preview.Width; x++)
                    for (int y = 0; y < preview.Height; y++)
                        if (preview.GetPixel(x, y).R < 100) dark++;
                Assert.True(dark > 200, dark + " dark pixels");
            }
            finally
            {
                form.Dispose();
            }
        }

        // The editor's resolver serves only assemblies it embeds; any other is left to the runtime.
        [Fact]
        public void AnAssemblyTheEditorDoesNotEmbedIsStillReportedMissing()
        {
            // Only constructing the form matters here; Assembly.Load of an unknown name must still
            // end in FileNotFoundException.
            using (new frmEditor())
                Assert.IsType<System.IO.FileNotFoundException>(Record.Exception(() => Assembly.Load("No.Such.Assembly")));
        }
    }
}
