using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Vellevia.UsbDev;
using Xunit;

namespace Vellevia.Tests
{
    // Print started from the editor with a stand-in printer attached by TP_STANDIN_PRINTER.
    [Collection("TP_STANDIN_PRINTER")]
    public class PrintFromEditorTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static void Raise(Control control, string method, object args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(control, new[] { args });
        }

        static string PrinterState(Form editor)
        {
            return ((StatusStrip)editor.Controls.Find("statusStrip", true)[0]).Items["tslPrinterState"].Text;
        }

        static void WaitFor(Func<bool> done, int seconds)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
                Application.DoEvents();
        }

        // Three segments (B repeated twice, C numbered 1-3) with Copy 2: (1 + 2 + 3) * 2 = 12 labels; plain: A, B, C, 6 labels.
        // During the print window's run, onWindow acts on it; the window is closed once it says completed (or onWindow closed it).
        // lengthC, when given, is segment C's length in mm. Print is clicked prints times; the last window's texts are returned.
        static string[] PrintFromEditor(string printer, Action<Form> onWindow, out string status, int lengthC = 0, int prints = 1, bool plain = false)
        {
            Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", printer);
            var editor = new frmEditor();
            string[] seen = null;
            var timer = new Timer { Interval = 200 };
            try
            {
                editor.Show();
                status = PrinterState(editor);
                foreach (string text in new[] { "A", "B", "C" })
                    EditorUi.Enter(editor, text);
                if (!plain)
                {
                    EditorUi.ClickRow(editor, 1);
                    Find<NumericUpDown>(editor, "numrepeat").Value = 2;
                    EditorUi.ClickRow(editor, 2);
                    Find<ComboBox>(editor, "cmbSnType").SelectedIndex = 1;
                    Find<TextBox>(editor, "txtSnStart").Text = "1";
                    Find<TextBox>(editor, "txtSnEnd").Text = "3";
                }
                Find<NumericUpDown>(editor, "numcopy").Value = 2;
                if (lengthC > 0)
                    Find<NumericUpDown>(editor, "numlength").Value = lengthC;
                timer.Tick += (s, e) =>
                {
                    foreach (Form window in Application.OpenForms)
                        if (window != editor && seen == null)
                        {
                            seen = new string[0];
                            timer.Stop();
                            onWindow(window);
                            WaitFor(() => window.Controls["lblmsg"].Text.EndsWith("Printing completed") || window.Controls["lblerror"].Text != "" || !window.Visible, 60);
                            seen = new[] { window.Controls["PrtCntEdit"].Text, window.Controls["PrtContIn"].Text, window.Controls["lblmsg"].Text, window.Controls["lblerror"].Text };
                            window.Close();
                            return;
                        }
                };
                for (int i = 0; i < prints; i++)
                {
                    seen = null;
                    timer.Start();
                    ((ToolStripMenuItem)typeof(frmEditor).GetField("tsmPrint", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor)).PerformClick();
                }
                return seen;
            }
            finally
            {
                timer.Dispose();
                // A new start of the program: no Bluetooth printer chosen yet.
                BluetoothCtrlFunc.GetInstance().DisConnect();
                typeof(BluetoothCtrlFunc).GetField("bleCtrlFunInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", null);
                editor.Dispose();
            }
        }

        [Theory]
        [InlineData("hid")]
        [InlineData("hid-lzma")]
        [InlineData("usb")]
        [InlineData("bt0")]
        [InlineData("bt1")]
        public void PrintFinishesAllLabels(string printer)
        {
            string[] seen = PrintFromEditor(printer, w => { }, out _);
            Assert.Equal(new[] { "12", "12", "State：Printing completed", "" }, seen);
        }

        // Stop and Continue on the LZMA model, through LZMAPrintImages.
        [Fact]
        public void AbortStopsTheRunAndContinueFinishesIt()
        {
            string stopped = null;
            string[] seen = PrintFromEditor("hid-lzma", window =>
            {
                Control stop = window.Controls["btnAssStop"];
                // Abort as soon as it shows, while the labels are still being sent.
                WaitFor(() => stop.Text == "Abort", 60);
                Raise(stop, "OnClick", EventArgs.Empty);
                WaitFor(() => window.Controls["lblmsg"].Text.Contains("suspended") || window.Controls["lblerror"].Text != "", 30);
                stopped = window.Controls["lblmsg"].Text + "|" + stop.Text;
                WaitFor(() => false, 3); // the stopped run winds down
                Raise(window.Controls["picReDo"], "OnClick", EventArgs.Empty);
            }, out _);
            Assert.Equal("State：Printing was suspended|Close", stopped);
            Assert.Equal(new[] { "12", "12", "State：Printing completed", "" }, seen);
        }

        // The last label is two full chunks (673 columns), still printing when the window polls after sending it.
        [Fact]
        public void LastLabelStillPrintingIsCountedOnce()
        {
            string[] seen = PrintFromEditor("bt1", w => { }, out _, 57);
            Assert.Equal(new[] { "12", "12", "State：Printing completed", "" }, seen);
        }

        // Continue clicked while the run prints (as when a ribbon warning shows it) starts no second run.
        [Fact]
        public void ContinueDuringARunLeavesItAlone()
        {
            string[] seen = PrintFromEditor("usb", window =>
            {
                WaitFor(() => window.Controls["PrtCntEdit"].Text == "2", 60);
                Raise(window.Controls["picReDo"], "OnClick", EventArgs.Empty);
            }, out _);
            Assert.Equal(new[] { "12", "12", "State：Printing completed", "" }, seen);
        }

        // Closing the window mid-run ends that run before the window goes, so a print right after finishes.
        [Fact]
        public void ClosingMidRunLetsTheNextPrintFinish()
        {
            bool closed = false;
            string[] seen = PrintFromEditor("hid-lzma", window =>
            {
                if (closed)
                    return;
                WaitFor(() => window.Controls["PrtCntEdit"].Text != "0", 60);
                window.Close();
                closed = true;
            }, out _, prints: 2, plain: true);
            Assert.Equal(new[] { "6", "6", "State：Printing completed", "" }, seen);
        }

        [Fact]
        public void StatusLabelNamesTheUsbPrinterOrSaysNone()
        {
            string status;
            Assert.Null(PrintFromEditor(null, w => { }, out status)); // Print opens no window
            Assert.Equal("No Printer", status);
            Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", "usb");
            try
            {
                using (var editor = new frmEditor())
                {
                    editor.Show();
                    Assert.Equal(HidUsbCtrlFunc.GetDevName(UsbCtrlFunc.GetDevPaths()[0]), PrinterState(editor));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", null);
            }
        }
    }
}
