using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Vellevia.UsbDev;
using Xunit;

namespace Vellevia.Tests
{
    // Tests that set TP_STANDIN_PRINTER share this collection, so they do not run at the same time.
    [Collection("TP_STANDIN_PRINTER")]
    public class BluetoothPrintTests
    {
        [Theory]
        [InlineData("bt0")]
        [InlineData("bt1")]
        public void PrintsEveryPageOnTheChosenBluetoothPrinter(string printer)
        {
            Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", printer);
            BluetoothCtrlFunc ble = BluetoothCtrlFunc.GetInstance();
            try
            {
                Assert.NotEqual("", ble.SelectDevice());
                ble.DisConnect();
                Assert.True(ble.Connect());
                var setting = new PrintSetting { Copy = 1, CutType = 1, Deepness = 5, DPI = 11.8f, MaterialCode = 2, MaterialHeightmm = 6, MaxDotValue = 96 };
                using (var form = new frmBlePrintCrt(ble.DeviceSn, new List<Bitmap> { new Bitmap(200, 60), new Bitmap(300, 60) }, new List<float> { 30, 40 }, setting, "en-US"))
                {
                    form.Show();
                    Control state = form.Controls["lblmsg"], error = form.Controls["lblerror"];
                    var watch = Stopwatch.StartNew();
                    while (!state.Text.EndsWith("completed") && error.Text == "" && watch.Elapsed.TotalSeconds < 60)
                        Application.DoEvents();
                    Assert.Equal("", error.Text);
                    Assert.Equal("2", form.Controls["PrtCntEdit"].Text);
                }
            }
            finally
            {
                ble.DisConnect();
                Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", null);
            }
        }
    }
}
