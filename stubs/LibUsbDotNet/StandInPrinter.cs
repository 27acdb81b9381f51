// Stand-in USB printers (no hardware): the one TP_STANDIN_PRINTER names (hid, hid-lzma, usb) answers vendor requests from its own state.
using System;
using System.Collections.Generic;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace LibUsbDotNet.Main
{
    internal abstract class StandInPrinter
    {
        static string attachedKind;
        static StandInPrinter attached;

        /// <summary>
        /// The printer plugged in; changing the variable unplugs it and plugs in another.
        /// </summary>
        internal static StandInPrinter Attached
        {
            get
            {
                string kind = Environment.GetEnvironmentVariable("TP_STANDIN_PRINTER");
                lock (typeof(StandInPrinter))
                {
                    if (kind != attachedKind)
                    {
                        attachedKind = kind;
                        attached = kind == "hid" ? new HidPrinter(0x3101)
                            : kind == "hid-lzma" ? new HidPrinter(0x202f)
                            : kind == "usb" ? (StandInPrinter)new LibUsbPrinter() : null;
                    }
                    return attached;
                }
            }
        }

        internal string SymbolicName;
        protected bool printing;
        /// <summary>
        /// Data received and not yet printed: page bits of HID packets, packet counts of libusb chunks.
        /// </summary>
        protected readonly Queue<int> queued = new Queue<int>();
        DateTime busyUntil, nextPrinted;

        /// <summary>
        /// A command runs 300 ms; each queued block prints in 200 ms.
        /// </summary>
        protected bool Busy
        {
            get { return DateTime.UtcNow < busyUntil; }
        }

        protected void Command()
        {
            busyUntil = DateTime.UtcNow.AddMilliseconds(300);
        }

        protected void Queue(int block)
        {
            if (queued.Count == 0)
                nextPrinted = DateTime.UtcNow.AddMilliseconds(200);
            queued.Enqueue(block);
        }

        protected void Advance()
        {
            for (; queued.Count > 0 && DateTime.UtcNow >= nextPrinted; nextPrinted = nextPrinted.AddMilliseconds(200))
                queued.Dequeue();
        }

        internal abstract int Control(byte request, byte[] answer);
        internal abstract int Write(byte[] buffer, int offset, int count);

        internal virtual int Read(byte[] buffer, int offset, int count)
        {
            return -1;
        }
    }

    /// <summary>
    /// HID printer answering in the P76_PRINTER_FLAG layout (FSTA, MSTA, page count). Packets are
    /// announced by request 0x5a (plain) or 0x5c (LZMA batch of 4096-byte packets); pages count at
    /// the page-end bit (PAGE_REG_BITS, bytes 2-3) of each packet received, and printing ends when
    /// the job-end packet has printed.
    /// </summary>
    internal class HidPrinter : StandInPrinter
    {
        bool jobEnd;
        int pages;
        byte announced;

        internal HidPrinter(int pid)
        {
            SymbolicName = string.Format(@"\\?\hid#vid_1209&pid_{0:x4}#7&2a&0&0000#{{4d1e55b2-f16f-11cf-88cb-001111000030}}", pid);
        }

        internal override int Control(byte request, byte[] answer)
        {
            lock (this)
            {
                Array.Clear(answer, 0, answer.Length);
                Advance();
                switch (request)
                {
                    case 0x12: Command(); break;                                        // check device
                    case 0x13: Command(); printing = true; jobEnd = false; pages = 0; queued.Clear(); break; // start
                    case 0x14: printing = false; queued.Clear(); break;                 // stop
                    case 0x5a: case 0x5c: announced = request; break;                   // data follows
                    case 0x22:                                                           // dots per mm x 100: PVC, label, 7..9
                        answer[0] = answer[2] = answer[4] = 1181 & 0xff;
                        answer[1] = answer[3] = answer[5] = 1181 >> 8;
                        return answer.Length;
                }
                if (jobEnd && queued.Count == 0)
                    printing = false;
                int fsta = 0x60 | (printing ? 0 : 0x100);
                int msta = (Busy ? 1 : 0) | (queued.Count >= 8 ? 2 : 0);
                answer[0] = (byte)fsta;
                answer[1] = (byte)(fsta >> 8);
                answer[2] = (byte)msta;
                answer[4] = (byte)pages;
                answer[5] = (byte)(pages >> 8);
                return answer.Length;
            }
        }

        internal override int Write(byte[] buffer, int offset, int count)
        {
            lock (this)
            {
                if (announced == 0 || !printing)
                    return -1;
                byte[] data = new byte[count];
                Array.Copy(buffer, offset, data, 0, count);
                if (announced == 0x5c)
                    data = Unpack(data);
                announced = 0;
                for (int i = 0; i + 4 <= data.Length; i += 4096)
                {
                    int bits = data[i + 2] | (data[i + 3] << 8);
                    Queue(bits);
                    if ((bits & 2) != 0) pages++;
                    if ((bits & 4) != 0) jobEnd = true;
                }
                return count;
            }
        }

        /// <summary>
        /// A batch is 5 coder-property bytes, the unpacked length (8 bytes, little-endian), then the LZMA stream.
        /// </summary>
        static byte[] Unpack(byte[] batch)
        {
            byte[] props = new byte[5];
            Array.Copy(batch, props, 5);
            long size = BitConverter.ToInt64(batch, 5);
            byte[] data = new byte[size];
            using (LzmaStream lzma = new LzmaStream(props, new MemoryStream(batch, 13, batch.Length - 13), batch.Length - 13, size))
            {
                int done = 0, n;
                while (done < size && (n = lzma.Read(data, done, (int)size - done)) > 0)
                    done += n;
            }
            return data;
        }
    }

    /// <summary>
    /// libusb printer answering in the TP76_PRINTER_FLAG layout. Data comes as 512-byte bulk packets
    /// (byte 0 is 1), each acknowledged by a 4-byte read; request 0x16 buffers the chunk, two
    /// buffers at most. Printing ends once finish (0x11) has run and nothing is left.
    /// </summary>
    internal class LibUsbPrinter : StandInPrinter
    {
        bool finishing;
        int packets;
        byte[] ack;

        internal LibUsbPrinter()
        {
            SymbolicName = @"\\?\usb#vid_1209&pid_202c#6&2b&0&1#{a5dcbf10-6530-11d2-901f-00c04fb951ed}";
        }

        internal override int Control(byte request, byte[] answer)
        {
            lock (this)
            {
                Array.Clear(answer, 0, answer.Length);
                Advance();
                switch (request)
                {
                    case 0x18:                                                           // check device, dots per mm x 10
                        Command();
                        answer[4] = answer[6] = answer[7] = 118;
                        break;
                    case 0x19: Command(); break;                                        // check ribbon
                    case 0x10: Command(); printing = true; finishing = false; queued.Clear(); break; // start
                    case 0x11: Command(); finishing = true; break;                      // finish
                    case 0x12: printing = false; queued.Clear(); break;                 // stop
                    case 0x16:                                                           // chunk complete
                        if (packets > 0) Queue(packets);
                        packets = 0;
                        break;
                }
                if (finishing && !Busy && queued.Count == 0)
                    printing = false;
                answer[0] = (byte)(printing ? 7 : 1);
                answer[2] = (byte)((Busy ? 0 : 1) | (queued.Count >= 2 ? 0x0e : queued.Count == 1 ? 4 : 0));
                return answer.Length;
            }
        }

        internal override int Write(byte[] buffer, int offset, int count)
        {
            lock (this)
            {
                if (!printing || buffer[offset] != 1)
                    return -1;
                packets++;
                ack = new byte[] { 1, buffer[offset + 1], 0, 0 };
                return count;
            }
        }

        internal override int Read(byte[] buffer, int offset, int count)
        {
            lock (this)
            {
                if (ack == null)
                    return -1;
                count = Math.Min(count, ack.Length);
                Array.Copy(ack, 0, buffer, offset, count);
                ack = null;
                return count;
            }
        }
    }
}
