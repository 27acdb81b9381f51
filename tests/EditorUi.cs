using System;
using System.Reflection;
using System.Windows.Forms;
using Vellevia.TP.Editor;

namespace Vellevia.Tests
{
    // Drives frmEditor the way a user does: its designer controls, their events, and the modal
    // dialogs its handlers open.
    static class EditorUi
    {
        public static T Get<T>(frmEditor form, string name)
        {
            return (T)typeof(frmEditor).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static void Set(frmEditor form, string name, object value)
        {
            typeof(frmEditor).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
        }

        public static object Call(frmEditor form, string method, params object[] args)
        {
            return typeof(frmEditor).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        // Types a line into the first-line box and presses Enter.
        public static void Enter(frmEditor form, string text)
        {
            var first = Get<TextBox>(form, "txtfirstLine");
            first.Text = text;
            first.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(first, new object[] { new KeyEventArgs(Keys.Return) });
        }

        // Answers the next modal window (message box, file dialog) once it is open.
        public static void Answer(Action<Form> answer)
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal)
                    {
                        timer.Stop();
                        timer.Dispose();
                        answer(f);
                        return;
                    }
                }
            };
            timer.Start();
        }

        // Types a full path into an open/save dialog and presses its Open/Save button.
        public static void AnswerFile(FileDialog dialog, string path)
        {
            Answer(f =>
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            });
        }

        // A left click on a grid row: the row becomes current and selected, then the click is raised.
        public static void ClickRow(frmEditor form, int row)
        {
            var grid = Get<DataGridView>(form, "dgvData");
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.GetType().GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
        }

        public static string Texts(frmEditor form)
        {
            var texts = new System.Collections.Generic.List<string>();
            foreach (DataGridViewRow r in Get<DataGridView>(form, "dgvData").Rows) texts.Add((string)r.Cells["FirstLineText"].Value);
            return string.Join("|", texts);
        }

        public static LocalFileData File(frmEditor form)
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
