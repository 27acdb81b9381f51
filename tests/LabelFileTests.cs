using System.IO;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    public class LabelFileTests
    {
        [Fact]
        public void SaveSaveAsNewAndOpenGoThroughJsonFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string saved = Path.Combine(dir, "a.json"), savedAs = Path.Combine(dir, "b.json");
            File.WriteAllText(saved, "");
            var form = new frmEditor();
            form.Show();
            try
            {
                EditorUi.Enter(form, "AB");
                // An existing localFilePath is what Save writes to without asking.
                EditorUi.Set(form, "localFilePath", saved);
                EditorUi.Get<ToolStripMenuItem>(form, "tsmSave").PerformClick();
                Assert.Contains("\"FirstLineText\":\"AB\"", File.ReadAllText(saved));

                EditorUi.AnswerFile(EditorUi.Get<SaveFileDialog>(form, "fileSaveDialog"), savedAs);
                EditorUi.Get<ToolStripMenuItem>(form, "tsmSaveAs").PerformClick();
                Assert.Contains("\"FileName\":\"b.json\"", File.ReadAllText(savedAs));

                EditorUi.Get<ToolStripMenuItem>(form, "tsmNew").PerformClick();
                Assert.Equal("", EditorUi.Texts(form));

                EditorUi.AnswerFile(EditorUi.Get<OpenFileDialog>(form, "fileOpenDialog"), savedAs);
                EditorUi.Get<ToolStripMenuItem>(form, "tsmOpen").PerformClick();
                Assert.Equal("AB|", EditorUi.Texts(form));
                Assert.EndsWith(savedAs, form.Text);
            }
            finally
            {
                form.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
