/*
 * Checks how HidUsbCtrlFunc and UsbCtrlFunc read device type and name from a device path, which
 * models they treat as TP or LZMA, and that requests work only on a handle opened by path. The
 * device test sets TP_STANDIN_PRINTER to "hid" and clears it in finally. The shared collection
 * keeps this test from running at the same time as others that set the same variable.
 */
using System;
using Vellevia.UsbDev;
using Xunit;

namespace Vellevia.Tests
{
    // Tests that plug in a stand-in printer through TP_STANDIN_PRINTER share this collection, so they never run at once.
    [Collection("TP_STANDIN_PRINTER")]
    public class UsbCtrlFuncTests
    {
        [Fact]
        public void PathTellsTypeAndName()
        {
            string hid = @"\\?\hid#vid_1209&pid_202f#7&2a&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
            // Type and name follow from the vid and pid part of the path. A pid not known to the
            // code, such as 7777, gives UnKnown.
            Assert.Equal(DeviceType.Vellevia_TP86A, HidUsbCtrlFunc.GetDevType(hid));
            Assert.Equal("Vellevia TP76", HidUsbCtrlFunc.GetDevName(@"\\?\usb#vid_1209&pid_202c#6&2b&0&1#{a5dcbf10-6530-11d2-901f-00c04fb951ed}"));
            Assert.Equal(DeviceType.UnKnown, UsbCtrlFunc.GetDevType(@"\\?\usb#vid_1209&pid_7777#1#{a5dcbf10-6530-11d2-901f-00c04fb951ed}"));
        }

        [Fact]
        public void TPModelsAndLzmaModels()
        {
            Assert.True(HidUsbCtrlFunc.IsTP(DeviceType.P76));
            Assert.True(UsbCtrlFunc.IsTP(DeviceType.Vellevia_TP76));
            Assert.False(UsbCtrlFunc.IsTP(DeviceType.Vellevia_BP327));
            Assert.True(HidUsbCtrlFunc.TPProcessLZMA(DeviceType.Vellevia_TP86A));
            Assert.False(HidUsbCtrlFunc.TPProcessLZMA(DeviceType.P76));
        }

        [Fact]
        public void VendorRequestGoesThroughAnOpenHandleOnly()
        {
            Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", "hid");
            try
            {
                // With "hid" set, only the HID side reports itself enabled.
                Assert.True(HidUsbCtrlFunc.IsEnabled);
                Assert.False(UsbCtrlFunc.IsEnabled);
                IntPtr hdev = HidUsbCtrlFunc.OpenByPath(HidUsbCtrlFunc.GetDevPaths()[0]);
                byte[] answer = new byte[8];
                // The request returns 8, filling the whole answer buffer.
                Assert.Equal(8, HidUsbCtrlFunc.VendorReq(hdev, 0x11, 0, answer, 200));

                HidUsbCtrlFunc.CloseDev(hdev);
                // Once the handle is closed, both VendorReq and BulkWrite return -1 instead of
                // throwing.
                Assert.Equal(-1, HidUsbCtrlFunc.VendorReq(hdev, 0x11, 0, answer, 200));
                Assert.Equal(-1, HidUsbCtrlFunc.BulkWrite(hdev, answer, 8, 500));
                // This path opens to an IntPtr of -1 rather than to a usable handle.
                Assert.Equal(new IntPtr(-1), HidUsbCtrlFunc.OpenByPath(@"\\?\hid#vid_1209&pid_3102#1#{4d1e55b2-f16f-11cf-88cb-001111000030}"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TP_STANDIN_PRINTER", null);
            }
        }
    }
}
