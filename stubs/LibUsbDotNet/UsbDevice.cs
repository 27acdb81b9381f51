// Replacement for the LibUsbDotNet members the USB transports call; the only device it lists is the stand-in printer of StandInPrinter.cs.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    public class UsbDevice
    {
        readonly StandInPrinter printer;
        bool open = true;

        internal UsbDevice(StandInPrinter printer)
        {
            this.printer = printer;
        }

        public static UsbRegDeviceList AllDevices
        {
            get
            {
                UsbRegDeviceList list = new UsbRegDeviceList();
                StandInPrinter printer = StandInPrinter.Attached;
                if (printer != null)
                    list.Add(new UsbRegistry(printer));
                return list;
            }
        }

        public bool ControlTransfer(ref UsbSetupPacket setupPacket, object buffer, int bufferLength, out int lengthTransferred)
        {
            // A control transfer takes at least one USB frame (1 ms).
            System.Threading.Thread.Sleep(1);
            lengthTransferred = open ? printer.Control(setupPacket.Request, (byte[])buffer) : -1;
            return lengthTransferred >= 0;
        }

        public UsbEndpointWriter OpenEndpointWriter(WriteEndpointID writeEndpointID)
        {
            return new UsbEndpointWriter(this);
        }

        public UsbEndpointReader OpenEndpointReader(ReadEndpointID readEndpointID)
        {
            return new UsbEndpointReader(this);
        }

        public bool Close()
        {
            bool wasOpen = open;
            open = false;
            return wasOpen;
        }

        internal ErrorCode Bulk(bool write, byte[] buffer, int offset, int count, out int transferLength)
        {
            if (!open)
            {
                transferLength = 0;
                return ErrorCode.DeviceNotOpen;
            }
            transferLength = write ? printer.Write(buffer, offset, count) : printer.Read(buffer, offset, count);
            if (transferLength < 0)
            {
                transferLength = 0;
                return ErrorCode.IoTimedOut;
            }
            return ErrorCode.None;
        }
    }

    public class UsbEndpointWriter
    {
        readonly UsbDevice device;

        internal UsbEndpointWriter(UsbDevice device)
        {
            this.device = device;
        }

        public ErrorCode Write(byte[] buffer, int offset, int count, int timeout, out int transferLength)
        {
            return device.Bulk(true, buffer, offset, count, out transferLength);
        }
    }

    public class UsbEndpointReader
    {
        readonly UsbDevice device;

        internal UsbEndpointReader(UsbDevice device)
        {
            this.device = device;
        }

        public ErrorCode Read(byte[] buffer, int offset, int count, int timeout, out int transferLength)
        {
            return device.Bulk(false, buffer, offset, count, out transferLength);
        }
    }
}

namespace LibUsbDotNet.Main
{
    public enum ErrorCode
    {
        None = 0,
        DeviceNotOpen,
        IoTimedOut,
    }

    [Flags]
    public enum UsbCtrlFlags : byte
    {
        Recipient_Device = 0x00,
        RequestType_Vendor = 0x40,
        Direction_In = 0x80,
    }

    public enum WriteEndpointID : byte
    {
        Ep01 = 0x01,
    }

    public enum ReadEndpointID : byte
    {
        Ep01 = 0x81,
    }

    public struct UsbSetupPacket
    {
        public byte RequestType;
        public byte Request;
        public short Value;
        public short Index;
        public short Length;

        public UsbSetupPacket(byte requestType, byte request, short value, short index, short length)
        {
            RequestType = requestType;
            Request = request;
            Value = value;
            Index = index;
            Length = length;
        }
    }

    public class UsbRegDeviceList : List<UsbRegistry>
    {
    }

    public class UsbRegistry
    {
        readonly StandInPrinter printer;

        internal UsbRegistry(StandInPrinter printer)
        {
            this.printer = printer;
        }

        public string SymbolicName
        {
            get { return printer.SymbolicName; }
        }

        /// <summary>
        /// Opening always succeeds in this stub.
        /// </summary>
        public bool Open(out UsbDevice usbDevice)
        {
            usbDevice = new UsbDevice(printer);
            return true;
        }
    }

    /// <summary>
    /// Fields of a symbolic name such as \\?\usb#vid_1209&amp;pid_202c#serial#{class guid}.
    /// </summary>
    public class UsbSymbolicName
    {
        public int Pid { get; private set; }
        public Guid ClassGuid { get; private set; }

        /// <summary>
        /// Only Pid and ClassGuid are parsed here. LibUsbDotNet's UsbSymbolicName also gives Vid
        /// and SerialNumber, which this stub lacks.
        /// </summary>
        public static UsbSymbolicName Parse(string identifiers)
        {
            UsbSymbolicName name = new UsbSymbolicName();
            Match pid = Regex.Match(identifiers, @"pid_([0-9a-f]{4})", RegexOptions.IgnoreCase);
            if (pid.Success)
                name.Pid = Convert.ToInt32(pid.Groups[1].Value, 16);
            Match guid = Regex.Match(identifiers, @"\{[0-9a-f-]{36}\}", RegexOptions.IgnoreCase);
            if (guid.Success)
                name.ClassGuid = new Guid(guid.Value);
            return name;
        }
    }
}
