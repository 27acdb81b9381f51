// Stand-in Bluetooth printer (TP_STANDIN_PRINTER bt0: command family 0, bt1: family 1) answering the 0x7E 0x5A frames from its own state.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace InTheHand.Net
{
    internal class StandInPrinter
    {
        static readonly Dictionary<string, StandInPrinter> printers = new Dictionary<string, StandInPrinter>();

        /// <summary>The paired printer TP_STANDIN_PRINTER names, or null when it names no Bluetooth printer.</summary>
        internal static StandInPrinter Attached
        {
            get
            {
                string name = Environment.GetEnvironmentVariable("TP_STANDIN_PRINTER");
                if (name != "bt0" && name != "bt1")
                    return null;
                lock (printers)
                {
                    if (!printers.ContainsKey(name))
                        printers[name] = new StandInPrinter(name == "bt0" ? 0 : 1);
                    return printers[name];
                }
            }
        }

        const int CommandMs = 300;        // time a command takes to execute
        const double ColumnsPerMs = 0.5;  // print speed, head columns per millisecond
        const int Buffers = 2;            // data chunks the printer holds
        const int Dpi100 = 1180;         // dots per mm x 100, for label and PVC media

        // Command codes by family: buffer done, inquiry, start, finish, stop, check device, check ribbon, read DPI, reset.
        static readonly int[][] Codes = {
            new[] { 16, 17, 19, -1, 20, 18, 25, 34, 20 },
            new[] { 22, 19, 16, 17, 18, 24, 25, -1, 20 } };
        const int BufDone = 0, Inquiry = 1, Start = 2, Stop = 4, ReadDpi = 7, Reset = 8;
        const int DataAnnounce = 0x5A;

        internal readonly string Name;
        internal readonly BluetoothAddress Address;
        readonly int family;
        readonly Stopwatch clock = Stopwatch.StartNew();
        long busyUntil, drainedAt;
        readonly MemoryStream received = new MemoryStream();
        // Columns left to print per chunk, and whether the chunk ends a page.
        readonly List<double> queue = new List<double>();
        readonly List<bool> queuePageEnd = new List<bool>();
        int pages;

        StandInPrinter(int family)
        {
            this.family = family;
            // Names as the program tells the families apart: model prefix (family 0: TP0013E) plus 10 serial characters.
            Name = (family == 0 ? "TP0013E" : "TP0005A") + "2400000001";
            Address = new BluetoothAddress(0x00A0_0000_0000 + family);
        }

        /// <summary>Takes one frame the host wrote and returns the reply.</summary>
        byte[] Answer(byte[] frame, int count)
        {
            lock (this)
            {
                long now = clock.ElapsedMilliseconds;
                Print(now);
                byte[] reply = new byte[20];
                Array.Copy(frame, reply, 8);
                reply[2] = 16;
                if (count == 512 && frame[5] == 0x02)
                {
                    received.Write(frame, 12, 500);
                }
                else if (count == 16 && frame[5] == 0x01)
                {
                    int cmd = frame[7];
                    int code = Array.IndexOf(Codes[family], cmd);
                    if (cmd == DataAnnounce)
                        received.SetLength(0);
                    else if (code == BufDone)
                        Queue(received.ToArray());
                    else if (code == ReadDpi)
                    {
                        reply[14] = reply[16] = (byte)(Dpi100 & 0xFF);
                        reply[15] = reply[17] = (byte)(Dpi100 >> 8);
                    }
                    else if (code != Inquiry && code >= 0)
                    {
                        busyUntil = now + CommandMs;
                        if (code == Start)
                            pages = 0;
                        if (code == Stop || code == Reset)
                        {
                            queue.Clear();
                            queuePageEnd.Clear();
                        }
                    }
                    if (code != ReadDpi)
                        Status(reply, now);
                }
                int sum = 0;
                for (int i = 10; i < reply.Length; i++)
                    sum += reply[i];
                reply[8] = (byte)sum;
                reply[9] = (byte)(sum >> 8);
                return reply;
            }
        }

        /// <summary>Queues a received data chunk: family 0 header has page bits in bytes 2-3 and columns in 4-5, family 1 columns in 8-9.</summary>
        void Queue(byte[] chunk)
        {
            if (chunk.Length < 22)
                return;
            int columns = family == 0 ? chunk[4] | chunk[5] << 8 : chunk[8] | chunk[9] << 8;
            queue.Add(columns);
            queuePageEnd.Add(family == 0 && (chunk[2] & 0x02) != 0);
        }

        /// <summary>Prints the queued columns the time since the last call allows; a finished page-end chunk counts a page.</summary>
        void Print(long now)
        {
            double columns = (now - drainedAt) * ColumnsPerMs;
            drainedAt = now;
            while (queue.Count > 0 && columns > 0)
            {
                double done = Math.Min(columns, queue[0]);
                columns -= done;
                queue[0] -= done;
                if (queue[0] > 0)
                    break;
                if (queuePageEnd[0])
                    pages++;
                queue.RemoveAt(0);
                queuePageEnd.RemoveAt(0);
            }
        }

        /// <summary>Writes the status words: family 0 FSTA, MSTA, pages at 14-19; family 1 FSTA at 14-15, MSTA at 18-19.</summary>
        void Status(byte[] reply, long now)
        {
            bool busy = now < busyUntil, printing = queue.Count > 0, full = queue.Count >= Buffers;
            int fsta, msta;
            if (family == 0)
            {
                // Ribbon present, label present, ready (not printing); command executing, buffer full.
                fsta = 0x20 | 0x40 | (printing ? 0 : 0x100);
                msta = (busy ? 0x01 : 0) | (full ? 0x02 : 0);
                reply[18] = (byte)pages;
                reply[19] = (byte)(pages >> 8);
            }
            else
            {
                // Ready, printing; command done, buffer full, buffer 1 and 2 in use.
                fsta = (busy ? 0 : 0x01) | (printing ? 0x02 : 0);
                msta = (busy ? 0 : 0x01) | (full ? 0x02 : 0) | (queue.Count >= 1 ? 0x04 : 0) | (queue.Count >= 2 ? 0x08 : 0);
            }
            int m = family == 0 ? 16 : 18;
            reply[14] = (byte)fsta;
            reply[15] = (byte)(fsta >> 8);
            reply[m] = (byte)msta;
            reply[m + 1] = (byte)(msta >> 8);
        }

        /// <summary>The RFCOMM stream to the printer: each write is one frame, its reply is read back.</summary>
        internal class Connection : Stream
        {
            readonly StandInPrinter printer;
            byte[] reply = new byte[0];
            int replyAt;
            bool closed;

            internal Connection(StandInPrinter printer)
            {
                this.printer = printer;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                if (closed)
                    throw new ObjectDisposedException(GetType().Name);
                byte[] frame = new byte[Math.Max(count, 16)];
                Array.Copy(buffer, offset, frame, 0, count);
                if (frame[0] == 0x7E && frame[1] == 0x5A)
                {
                    reply = printer.Answer(frame, count);
                    replyAt = 0;
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (closed)
                    throw new ObjectDisposedException(GetType().Name);
                int n = Math.Min(count, reply.Length - replyAt);
                Array.Copy(reply, replyAt, buffer, offset, n);
                replyAt += n;
                return n;
            }

            protected override void Dispose(bool disposing)
            {
                closed = true;
                base.Dispose(disposing);
            }

            public override bool CanRead { get { return !closed; } }
            public override bool CanWrite { get { return !closed; } }
            public override bool CanSeek { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
