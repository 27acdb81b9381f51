// Replacement for the 32feet Bluetooth members the program calls; the radio and its one paired device come from StandInPrinter.
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        internal readonly long Value;

        internal BluetoothAddress(long value)
        {
            Value = value;
        }
    }

    public class BluetoothEndPoint
    {
        internal readonly BluetoothAddress Address;
        internal readonly Guid Service;

        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            Address = address;
            Service = service;
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothService
    {
        /// <summary>Serial Port Profile (RFCOMM), the standard 16-bit UUID 0x1101.</summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public class BluetoothRadio
    {
        /// <summary>The local radio, or null when the machine has none.</summary>
        public static BluetoothRadio PrimaryRadio
        {
            // Gives null unless TP_STANDIN_PRINTER names bt0 or bt1, whatever radio the machine
            // has; 32feet reports the local radio.
            get { return StandInPrinter.Attached == null ? null : new BluetoothRadio(); }
        }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        public BluetoothAddress DeviceAddress { get; internal set; }
        public string DeviceName { get; internal set; }
    }

    public class BluetoothClient
    {
        Stream stream;

        public bool Connected
        {
            get { return stream != null; }
        }

        public void Connect(BluetoothEndPoint remoteEP)
        {
            StandInPrinter printer = StandInPrinter.Attached;
            if (printer == null || remoteEP.Address == null || remoteEP.Address.Value != printer.Address.Value
                || remoteEP.Service != BluetoothService.SerialPort)
                throw new SocketException(10060);
            stream = new StandInPrinter.Connection(printer);
        }

        public Stream GetStream()
        {
            if (stream == null)
                throw new InvalidOperationException("Not connected.");
            return stream;
        }

        public void Close()
        {
            if (stream != null)
                stream.Close();
            stream = null;
        }
    }
}

namespace InTheHand.Windows.Forms
{
    /// <summary>Device picker; the only device the radio knows is the paired printer, which is remembered and authenticated.</summary>
    public class SelectBluetoothDeviceDialog
    {
        public bool ShowRemembered { get; set; }
        public bool ShowAuthenticated { get; set; }
        public bool ShowUnknown { get; set; }
        public BluetoothDeviceInfo SelectedDevice { get; private set; }

        public DialogResult ShowDialog()
        {
            StandInPrinter printer = StandInPrinter.Attached;
            if (printer == null || !(ShowRemembered || ShowAuthenticated))
                return DialogResult.Cancel;
            SelectedDevice = new BluetoothDeviceInfo { DeviceAddress = printer.Address, DeviceName = printer.Name };
            return DialogResult.OK;
        }
    }
}
