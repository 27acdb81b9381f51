using System;
using System.Collections.Generic;
using LibUsbDotNet;
using LibUsbDotNet.Main;

namespace Vellevia.UsbDev
{
    /// <summary>
    /// What the HID and libusb transports share. A device path is the printer's symbolic name: its
    /// pid is the DeviceType, and the HID class guid tells HID printers from libusb ones. Handles
    /// count from 1; -1 means none.
    /// </summary>
    public abstract class UsbCtrlBase
    {
        private static readonly Guid HidClassGuid = new Guid("4d1e55b2-f16f-11cf-88cb-001111000030");
        private static readonly Dictionary<IntPtr, UsbDevice> devices = new Dictionary<IntPtr, UsbDevice>();
        private static int lastHandle = 0;

        protected static List<string> GetPaths(bool hid)
        {
            List<string> paths = new List<string>();
            foreach (UsbRegistry reg in UsbDevice.AllDevices)
            {
                if (GetDevType(reg.SymbolicName) != DeviceType.UnKnown && (UsbSymbolicName.Parse(reg.SymbolicName).ClassGuid == HidClassGuid) == hid)
                {
                    paths.Add(reg.SymbolicName);
                }
            }
            return paths;
        }

        public static DeviceType GetDevType(string path)
        {
            int pid = UsbSymbolicName.Parse(path).Pid;
            return Enum.IsDefined(typeof(DeviceType), pid) ? (DeviceType)pid : DeviceType.UnKnown;
        }

        /// <summary>
        /// The P7x family (0x31xx) and the TP models speak the tube printers' protocol.
        /// </summary>
        public static bool IsTP(DeviceType type)
        {
            return ((int)type >> 8) == 0x31 || type.ToString().StartsWith("Vellevia_TP");
        }

        public static IntPtr OpenByPath(string path)
        {
            foreach (UsbRegistry reg in UsbDevice.AllDevices)
            {
                UsbDevice dev;
                if (reg.SymbolicName == path && reg.Open(out dev))
                {
                    lock (devices)
                    {
                        IntPtr handle = new IntPtr(++lastHandle);
                        devices[handle] = dev;
                        return handle;
                    }
                }
            }
            return new IntPtr(-1);
        }

        protected static void Close(IntPtr handle)
        {
            UsbDevice dev = Find(handle);
            if (dev != null)
            {
                dev.Close();
                lock (devices) devices.Remove(handle);
            }
        }

        protected static UsbDevice Find(IntPtr handle)
        {
            UsbDevice dev;
            lock (devices) devices.TryGetValue(handle, out dev);
            return dev;
        }

        /// <summary>
        /// Vendor request cmd with value; the reply fills answer. Returns the reply length, -1 on failure.
        /// </summary>
        public static int VendorReq(IntPtr handle, byte cmd, ushort value, byte[] answer, int timeout)
        {
            UsbDevice dev = Find(handle);
            UsbSetupPacket setup = new UsbSetupPacket((byte)(UsbCtrlFlags.Direction_In | UsbCtrlFlags.RequestType_Vendor | UsbCtrlFlags.Recipient_Device), cmd, (short)value, 0, (short)answer.Length);
            int len;
            return dev != null && dev.ControlTransfer(ref setup, answer, answer.Length, out len) ? len : -1;
        }

        /// <summary>
        /// Returns the bytes written, -1 on failure.
        /// </summary>
        public static int BulkWrite(IntPtr handle, byte[] buf, int len, int timeout)
        {
            UsbDevice dev = Find(handle);
            int done;
            return dev != null && dev.OpenEndpointWriter(WriteEndpointID.Ep01).Write(buf, 0, len, timeout, out done) == ErrorCode.None ? done : -1;
        }
    }

    /// <summary>
    /// libusb 驱动的打印机
    /// </summary>
    public class UsbCtrlFunc : UsbCtrlBase
    {
        public static bool IsEnabled
        {
            get { return GetDevPaths().Count > 0; }
        }

        public static List<string> GetDevPaths()
        {
            return GetPaths(false);
        }

        public static void CloseDev(ref IntPtr handle)
        {
            Close(handle);
            handle = new IntPtr(-1);
        }

        public static void CloseHandle(IntPtr handle)
        {
            Close(handle);
        }

        public static int BulkRead(IntPtr handle, byte[] buf, int len, int timeout)
        {
            UsbDevice dev = Find(handle);
            int done;
            return dev != null && dev.OpenEndpointReader(ReadEndpointID.Ep01).Read(buf, 0, len, timeout, out done) == ErrorCode.None ? done : -1;
        }
    }

    /// <summary>
    /// HID 打印机
    /// </summary>
    public class HidUsbCtrlFunc : UsbCtrlBase
    {
        public static bool IsEnabled
        {
            get { return GetDevPaths().Count > 0; }
        }

        public static List<string> GetDevPaths()
        {
            return GetPaths(true);
        }

        /// <summary>
        /// The model name, for HID and libusb paths alike, e.g. "Vellevia TP86A".
        /// </summary>
        public static string GetDevName(string path)
        {
            return GetDevType(path).ToString().Replace('_', ' ');
        }

        /// <summary>
        /// Models that take their print data in LZMA batches.
        /// </summary>
        public static bool TPProcessLZMA(DeviceType type)
        {
            return type == DeviceType.Vellevia_TP86A;
        }

        public static void CloseDev(IntPtr handle)
        {
            Close(handle);
        }
    }
}
