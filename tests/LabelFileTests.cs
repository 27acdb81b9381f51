using System.IO;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;
using static Vellevia.Tests.EditorUi;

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
            using (var form = new frmEditor())
            {
                form.Show();
                Enter(form, "AB");
                // An existing localFilePath is what Save writes to without asking.
                Set(form, "localFilePath", saved);
                Click(form, "tsmSave");
                Assert.Contains("\"FirstLineText\":\"AB\"", File.ReadAllText(saved));

                Modal.Answer(() => Click(form, "tsmSaveAs"), Modal.ChooseFile(form, savedAs, "fileSaveDialog"));
                Assert.Contains("\"FileName\":\"b.json\"", File.ReadAllText(savedAs));

                Click(form, "tsmNew");
                Assert.Equal("", Texts(form));

                Modal.Answer(() => Click(form, "tsmOpen"), Modal.ChooseFile(form, savedAs));
                Assert.Equal("AB|", Texts(form));
                Assert.EndsWith(savedAs, form.Text);
            }
            Directory.Delete(dir, true);
        }
    }
}
