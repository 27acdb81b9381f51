using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Vellevia.UsbDev;
using Xunit;

namespace Vellevia.Tests
{
    [Collection("TP_STANDIN_PRINTER")]
    public class UsbPrintTests
    {
        [Theory]
        [InlineData("hid")]
        [InlineData("hid-lzma")]
        [InlineData("usb")]
        public void PrintsEveryPageOnTheAttachedUsbPrinter(string printer)
        {
            Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", printer);
            try
            {
                bool hid = HidUsbCtrlFunc.IsEnabled;
                string path = hid ? HidUsbCtrlFunc.GetDevPaths()[0] : UsbCtrlFunc.GetDevPaths()[0];
                var setting = new PrintSetting { Copy = 1, CutType = 1, Deepness = 5, DPI = 11.8f, MaterialCode = 2, MaterialHeightmm = 6, MaxDotValue = 96 };
                var bitmaps = new List<Bitmap> { new Bitmap(200, 60), new Bitmap(300, 60) };
                var lengths = new List<float> { 30, 40 };
                using (Form form = hid ? (Form)new frmLibUsbPrintCrt(path, bitmaps, lengths, setting, "en-US") : new frmPrintCrt(path, bitmaps, lengths, setting, "en-US"))
                {
                    form.Show();
                    Control state = form.Controls["lblmsg"], error = form.Controls["lblerror"];
                    var watch = Stopwatch.StartNew();
                    while (!state.Text.EndsWith("Printing completed") && error.Text == "" && watch.Elapsed.TotalSeconds < 60)
                        Application.DoEvents();
                    Assert.Equal("", error.Text);
                    Assert.Equal("2", form.Controls["PrtCntEdit"].Text);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", null);
            }
        }
    }
}
