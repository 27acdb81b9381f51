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
                // Cancelling Save As writes nowhere, not over the open file.
                Enter(form, "CD");
                Modal.Answer(() => Click(form, "tsmSaveAs"), f => f.Close());
                Assert.DoesNotContain("CD", File.ReadAllText(savedAs));

                Click(form, "tsmNew");
                Assert.Equal("", Texts(form));
                // New leaves no path behind: Save asks for a name and the earlier file stays. The
                // dialog is cancelled: a dialog shown a second time opens in this folder, and Mono
                // would remember it for later tests after it is deleted.
                string before = File.ReadAllText(savedAs);
                Modal.Answer(() => Click(form, "tsmSave"), f => f.Close());
                Assert.Equal(before, File.ReadAllText(savedAs));

                Modal.Answer(() => Click(form, "tsmOpen"), Modal.ChooseFile(form, savedAs));
                Assert.Equal("AB|", Texts(form));
                Assert.EndsWith(savedAs, form.Text);
            }
            // A file that does not load is reported and keeps the path of the label that did, and Save writes there.
            string notes = Path.Combine(dir, "notes.txt");
            File.WriteAllText(notes, "not a label");
            using (var form = new frmEditor())
            {
                form.Show();
                Set(form, "localFilePath", saved);
                Modal.Answer(() => Click(form, "tsmOpen"), Modal.ChooseFile(form, notes), f => f.Close());
                Click(form, "tsmSave");
                Assert.Equal("not a label", File.ReadAllText(notes));
            }
            Directory.Delete(dir, true);
        }
    }
}
