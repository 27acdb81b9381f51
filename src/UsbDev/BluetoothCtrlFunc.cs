/*
 * Holds one shared Bluetooth serial-port link. SelectDevice lets the user pick a device and stores
 * its address and trimmed name. Connect opens the serial-port service at that address and keeps
 * the stream, which Write and Read then use. Connect therefore needs a successful SelectDevice
 * first. Failures surface only as false or 0, never as exceptions.
 */
using System;
using System.Collections.Generic;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using System.IO;
using InTheHand.Net.Bluetooth;
using InTheHand.Windows.Forms;
using System.Windows.Forms;

namespace Vellevia.UsbDev
{
    public class BluetoothCtrlFunc
    {
        /// <summary>
        /// Closed and replaced on every Connect.
        /// </summary>
        BluetoothClient cli = new InTheHand.Net.Sockets.BluetoothClient();
        BluetoothAddress deviceAddress;
        string deviceName;
        Stream peerStream= null;

        /// <summary>
        /// Name chosen in SelectDevice; null until a device has been selected.
        /// </summary>
        public string DeviceSn { get { return deviceName; } }

        /// <summary>
        /// 模拟蓝牙直连时是否打开
        /// </summary>
        public bool IsEnabled { get; set; }

        private BluetoothCtrlFunc()
        {
        }
        static BluetoothCtrlFunc bleCtrlFunInstance;

        /// <summary>
        /// Created on first request; every later call returns the same instance.
        /// </summary>
        public static BluetoothCtrlFunc GetInstance()
        {
            if (bleCtrlFunInstance == null)
            {
                bleCtrlFunInstance = new BluetoothCtrlFunc();
            }
            return bleCtrlFunInstance;
        }

        public string SelectDevice()
        {
            //ShowDialog对话框对象
            SelectBluetoothDeviceDialog dialog = new SelectBluetoothDeviceDialog();
            dialog.ShowRemembered = true;
            dialog.ShowAuthenticated = true;
            dialog.ShowUnknown = true;
            // A cancelled dialog leaves any earlier address and name in place and returns an empty
            // string.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                deviceAddress = dialog.SelectedDevice.DeviceAddress;
                deviceName = dialog.SelectedDevice.DeviceName.Trim();
                return deviceName;
            }
            else
                return string.Empty;
        }

        public bool Connect()
        {
            try
            {
                // The previous client, connected or failed, is closed before it is replaced.
                cli.Close();
                cli = new BluetoothClient();
                // Uses the address stored by SelectDevice.
                var endpoint = new BluetoothEndPoint(deviceAddress, BluetoothService.SerialPort);
                cli.Connect(endpoint);
                if (cli.Connected)
                {
                    //获取连接用的通道流
                    peerStream = cli.GetStream();
                    if (peerStream != null)
                        return true;
                }
            }
            catch (Exception)
            {
            }
            // Any exception from closing, connecting or fetching the stream also ends here as
            // false.
            return false;
        }

        /// <summary>
        /// Closes the current client; the next Connect creates a new one.
        /// </summary>
        public void DisConnect()
        {
            //关闭连接
            cli.Close();
        }
        public int Write(Byte[] data)
        {
            try
            {
                // Returns 0 both when no stream exists and when the write throws; success returns
                // the full array length.
                if (peerStream == null)
                    return 0;
                peerStream.Write(data, 0, data.Length);
                return data.Length;
            }
            catch
            {
            }
            return 0;
        }

        public int Read(Byte[] data, int offset, int cnt)
        {
            try
            {
                if (peerStream == null)
                    return 0;
                // The result is the count actually read, which may be below cnt.
                return peerStream.Read(data, offset, cnt);
            }
            catch
            {
            }
            return 0;
        }

        public bool IsTP(string deviceName)
        {
            // Names shorter than 16 characters are rejected even if the prefix matches: "TP0013"
            // followed by ten more characters gives true, while "TP0013ABC" gives false.
            if (String.IsNullOrEmpty(deviceName) || deviceName.Length<16)
                return false;
            List<string> startTPs = new List<string> { "TP0013", "TP0005" };
            return startTPs.Contains(deviceName.Substring(0, 6));
        }
    }
}
