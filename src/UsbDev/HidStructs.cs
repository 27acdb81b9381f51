/*
 * Sequential layouts of two Windows HID structures: HIDD_ATTRIBUTES, holding vendor, product and
 * version IDs, and HIDP_CAPS, holding report lengths and capability counts. They are passed to the
 * HID API, so sizes must match the native ones.
 */
using System;
using System.Runtime.InteropServices;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Management;

namespace Vellevia.UsbDev
{
    #region 结构定义
    /// <summary>
    /// Int32 alignment pads the 10 bytes of fields to 12, matching native sizeof; Size must be set
    /// to that before the HID call fills the rest.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HIDD_ATTRIBUTES
    {
        public Int32 Size;
        public UInt16 VendorID;
        public UInt16 ProductID;
        public UInt16 VersionNumber;
    }
    /// <summary>
    /// All fields are 16-bit, so Pack 1 adds no padding: 5×2 + 17×2 + 10×2 = 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct HIDP_CAPS
    {
        public UInt16 Usage;
        public UInt16 UsagePage;
        public UInt16 InputReportByteLength;
        public UInt16 OutputReportByteLength;
        public UInt16 FeatureReportByteLength;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public UInt16 [] Reserved;

        public UInt16 NumberLinkCollectionNodes;
        public UInt16 NumberInputButtonCaps;
        public UInt16 NumberInputValueCaps;
        public UInt16 NumberInputDataIndices;
        public UInt16 NumberOutputButtonCaps;
        public UInt16 NumberOutputValueCaps;
        public UInt16 NumberOutputDataIndices;
        public UInt16 NumberFeatureButtonCaps;
        public UInt16 NumberFeatureValueCaps;
        public UInt16 NumberFeatureDataIndices;
    }
    #endregion
}
