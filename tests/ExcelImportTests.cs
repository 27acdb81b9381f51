using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    // Answers the modal window (message box, file dialog) a handler opens, from a timer that ticks in that window's loop.
    static class Modal
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static object Field(object owner, string name, Type type = null)
        {
            return (type ?? owner.GetType()).GetField(name, Any).GetValue(owner);
        }

        // Answers the modal windows open shows, in turn, each with the next answer.
        public static void Answer(Action open, params Action<Form>[] answers)
        {
            int next = 0;
            Form last = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null || dialog == last || next == answers.Length) return;
                last = dialog;
                answers[next++](dialog);
            };
            timer.Start();
            try { open(); }
            finally { timer.Dispose(); }
        }

        // Types the path into the editor's open (or the named) dialog and presses its Open/Save button.
        public static Action<Form> ChooseFile(frmEditor editor, string path, string dialogName = "fileOpenDialog")
        {
            var dialog = (FileDialog)Field(editor, dialogName);
            return f =>
            {
                ((ComboBox)Field(dialog, "fileNameComboBox", typeof(FileDialog))).Text = path;
                ((Button)Field(dialog, "openSaveButton", typeof(FileDialog))).PerformClick();
            };
        }

        // The text of the message box the action shows; the box is closed.
        public static string MessageOf(Action open)
        {
            string text = null;
            Answer(open, f => { text = (string)Field(f, "msgbox_text"); f.Close(); });
            return text;
        }
    }

    [Collection("Editor")]
    public class ExcelImportTests
    {
        [Fact]
        public void CsvRowsReplaceTheSegments()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string csv = Path.Combine(dir, "rows.csv");
            File.WriteAllText(csv, "Name,Text,Len,Rep\nA1,B1,3,0\nA2,B2,20,2\n");
            var form = new frmEditor();
            form.Show();
            try
            {
                var item = (ToolStripMenuItem)Modal.Field(form, "tsmExport");
                Modal.Answer(item.PerformClick, Modal.ChooseFile(form, csv));
                var grid = (DataGridView)form.Controls.Find("dgvData", true)[0];
                Assert.Equal(new[] { "Name", "A1", "A2" }, grid.Rows.Cast<DataGridViewRow>().Take(3).Select(r => r.Cells["FirstLineText"].Value));
                Assert.Equal("B2", grid.Rows[2].Cells["SecondLineText"].Value);
                Assert.Equal("6", grid.Rows[1].Cells["Length"].Value);
            }
            finally
            {
                form.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
