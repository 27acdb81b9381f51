/*
 * Covers the editor's language toggle and its window scaling. The language menu item switches menu
 * and grid header texts between Chinese and English. A scale saved in a size file in the user's
 * Personal folder is read back by a new editor. FormScaler must enlarge status labels and
 * fixed-size menu buttons by the factor exactly once. Tests that use the shared size file save and
 * restore its contents.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    [Collection("Editor")]
    public class LanguageScaleTests
    {
        [Fact]
        public void LanguageItemSwitchesMenusAndGridBetweenChineseAndEnglish()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The editor is expected to start in Chinese under zh-CN; the earlier culture is
            // restored in finally so later tests on this thread are unaffected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            var form = new frmEditor();
            form.Show();
            try
            {
                var file = (ToolStripMenuItem)Modal.Field(form, "tsmFile");
                var grid = (DataGridView)form.Controls.Find("dgvData", true)[0];
                var language = (ToolStripMenuItem)Modal.Field(form, "tsmLanguage");
                Assert.Equal("文件", file.Text);
                // Each click toggles the language, so the second click returns the menu and the
                // grid headers to Chinese.
                language.PerformClick();
                Assert.Equal("File", file.Text);
                Assert.Equal("1st line", grid.Columns["FirstLineText"].HeaderText);
                language.PerformClick();
                Assert.Equal("文件", file.Text);
                Assert.Equal("上行", grid.Columns["FirstLineText"].HeaderText);
            }
            finally
            {
                form.Dispose();
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // Runs a test against the size file that the scale list saves to, then puts back what it held.
        static void WithSizeFile(Action<string> test)
        {
            // The same file name in the Personal folder is where the scale list saves and where a
            // new editor reads it.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/frmTPEditorSize.txt";
            // A null saved value marks that no file existed, so finally deletes the file instead
            // of writing an empty one.
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                test(path);
            }
            finally
            {
                if (saved == null) File.Delete(path); else File.WriteAllText(path, saved);
            }
        }

        // The scale list saves the choice to the size file and restarts; a new editor reads it back and scales the window.
        [Fact]
        public void SavedScaleIsSelectedAndScalesTheWindow()
        {
            WithSizeFile(path =>
            {
                int[] widths = new int[2];
                for (int i = 0; i < 2; i++)
                {
                    // A file holding "1" must select 100% and one holding "1.25" must select 125%.
                    File.WriteAllText(path, i == 0 ? "1" : "1.25");
                    using (var form = new frmEditor())
                    {
                        var scaler = (ComboBox)form.Controls.Find("cmbScaler", true)[0];
                        Assert.Equal(i == 0 ? "100%" : "125%", scaler.Text);
                        widths[i] = scaler.Width;
                    }
                }
                // Worked example: a combo box 100 wide at scale 1 must be (int)(100 * 1.25f) = 125
                // wide at 1.25; the cast truncates just as the expected width does.
                Assert.Equal((int)(widths[0] * 1.25f), widths[1]);
            });
        }

        // A size file holding no number leaves the scale the screen picks.
        [Fact]
        public void SizeFileWithoutANumberKeepsTheScreenScale()
        {
            WithSizeFile(path =>
            {
                string[] scales = new string[2];
                for (int i = 0; i < 2; i++)
                {
                    // Having no file and having a file that holds "abc" must give the same scale
                    // text and the same form width.
                    if (i == 0) File.Delete(path); else File.WriteAllText(path, "abc");
                    using (var form = new frmEditor())
                        scales[i] = ((ComboBox)form.Controls.Find("cmbScaler", true)[0]).Text + " " + form.Width;
                }
                Assert.Equal(scales[0], scales[1]);
            });
        }

        // A status label takes the strip's font and a menu button keeps its own size: each is scaled once.
        [Fact]
        public void ScalerScalesStatusLabelsAndMenuButtonsOnce()
        {
            using (var form = new Form())
            {
                var label = new ToolStripStatusLabel("A");
                // With AutoSize false the button keeps its 40 by 20 size, so at 1.5 it must become
                // 60 by 30 and not 90 by 45, which a second scaling would give.
                var button = new ToolStripButton("B") { AutoSize = false, Size = new Size(40, 20) };
                var status = new StatusStrip();
                status.Items.Add(label);
                var menu = new MenuStrip();
                menu.Items.Add(button);
                form.Controls.AddRange(new Control[] { status, menu });
                // The font size is read before scaling so the test can demand exactly 1.5 times it
                // afterwards.
                float size = label.Font.Size;
                new FormScaler().Init(form, 1.5f);
                Assert.Equal(size * 1.5f, label.Font.Size);
                Assert.Equal(new Size(60, 30), button.Size);
            }
        }
    }
}
