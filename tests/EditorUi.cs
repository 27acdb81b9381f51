using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Vellevia.TP.Editor;

namespace Vellevia.Tests
{
    // Drives frmEditor the way a user does: its designer controls and their events (Modal answers
    // the dialogs its handlers open).
    static class EditorUi
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(frmEditor form, string name)
        {
            return (T)typeof(frmEditor).GetField(name, Any).GetValue(form);
        }

        public static void Click(frmEditor form, string name)
        {
            Get<ToolStripMenuItem>(form, name).PerformClick();
        }

        public static void Set(frmEditor form, string name, object value)
        {
            typeof(frmEditor).GetField(name, Any).SetValue(form, value);
        }

        public static object Call(frmEditor form, string method, params object[] args)
        {
            return typeof(frmEditor).GetMethod(method, Any).Invoke(form, args);
        }

        // Types a line into the first-line box and presses Enter.
        public static void Enter(frmEditor form, string text)
        {
            var first = Get<TextBox>(form, "txtfirstLine");
            first.Text = text;
            first.GetType().GetMethod("OnKeyDown", Any).Invoke(first, new object[] { new KeyEventArgs(Keys.Return) });
        }

        // A left click on a grid row: the row becomes current and selected, then the click is raised.
        public static void ClickRow(frmEditor form, int row)
        {
            var grid = Get<DataGridView>(form, "dgvData");
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.GetType().GetMethod("OnCellMouseClick", Any)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
        }

        public static string Texts(frmEditor form)
        {
            return string.Join("|", Get<DataGridView>(form, "dgvData").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["FirstLineText"].Value));
        }

        public static LocalFileData Doc(frmEditor form)
        {
            return Get<LocalFileData>(form, "localFileData");
        }

        public static System.Drawing.Bitmap Preview(frmEditor form)
        {
            return (System.Drawing.Bitmap)Get<Panel>(form, "pnlPreview").BackgroundImage;
        }

        // First and last column holding a dark (text or frame) pixel, or -1 when none.
        public static int[] DarkSpan(System.Drawing.Bitmap bmp)
        {
            int first = -1, last = -1;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).R < 100) { if (first < 0) first = x; last = x; break; }
            return new[] { first, last };
        }
    }
}
