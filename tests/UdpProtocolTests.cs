/*
 * UdpPrinterPeer listens on loopback and decodes each request with Interfaces. It keeps 32
 * registers and one file buffer, and sends back a packet with a CRC. UdpProtocolTests points
 * Interfaces at the peer's port in its constructor and closes UdpUtil and the peer in Dispose, so
 * each test gets a new peer. ReplyDelay, DropRegisterReads and BadCrc let a test make replies
 * slow, lost or corrupt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    /// <summary>A UDP printer on 127.0.0.1 that answers the register and file commands of Interfaces.</summary>
    sealed class UdpPrinterPeer : IDisposable
    {
        /// <summary>
        /// Port 0 asks the system for a free port; Port reads back the one it chose.
        /// </summary>
        readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        readonly ushort[] registers = new ushort[32];
        public byte[] File = new byte[0];
        public bool BadCrc;
        public int ReplyDelay, DropRegisterReads;
        public int Port { get { return ((IPEndPoint)udp.Client.LocalEndPoint).Port; } }

        public UdpPrinterPeer()
        {
            // A background thread does not keep the test process alive after the tests end.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] reply = Answer(udp.Receive(ref from));
                    // The delay is applied even when no reply will be sent.
                    Thread.Sleep(ReplyDelay);
                    if (reply != null)
                        udp.Send(reply, reply.Length, from);
                }
            }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
        }

        byte[] Answer(byte[] request)
        {
            UDP_Pack req = Interfaces.Bytes2UDP_Pack_struct(request);
            // Six zero bytes are appended so d[0] to d[5] exist for short requests. index is the
            // first four bytes read little-endian.
            byte[] d = req.Data.Concat(new byte[6]).ToArray();
            int index = d[0] | d[1] << 8 | d[2] << 16 | d[3] << 24;
            // By default the reply echoes 4 request bytes for a register write and 6 for every
            // other command.
            byte[] answer = d.Take(req.CMD == Constant.UDPCMD_WRIET_REG ? 4 : 6).ToArray();
            // A dropped read gets no reply at all, so the client must time out and ask again.
            if (req.CMD == Constant.UDPCMD_READ_REG && DropRegisterReads > 0)
            {
                DropRegisterReads--;
                return null;
            }
            if (req.CMD == Constant.UDPCMD_READ_REG)
                answer = Enumerable.Range(d[0], d[2]).SelectMany(r => new[] { (byte)(registers[r] >> 8), (byte)registers[r] }).ToArray();
            else if (req.CMD == Constant.UDPCMD_WRIET_REG)
                registers[d[0]] = (ushort)(d[4] << 8 | d[5]);
            else if (req.CMD == Constant.UDPCMD_SET_WIRTE_FILE_ID)
                File = new byte[index >> 16 | d[4] << 16 | d[5] << 24];
            else if (req.CMD == Constant.UDPCMD_WIRTE_FILE_DATA)
                Array.Copy(d, 6, File, index, d[4] | d[5] << 8);
            else if (req.CMD == Constant.UDPCMD_READ_FILE_DATA)
                answer = answer.Concat(File.Skip(index).Take(d[4] | d[5] << 8)).ToArray();
            var reply = new UDP_Pack { Head = req.Head, CMD = req.CMD, Length = (ushort)answer.Length, Data = answer };
            // The CRC is taken over the packet while Crc still holds its default. BadCrc flips its
            // lowest bit, which the client must reject.
            reply.Crc = (ushort)(Interfaces.CRC_A001(Interfaces.UDP_Pack_struct2Bytes(reply)) ^ (BadCrc ? 1 : 0));
            return Interfaces.UDP_Pack_struct2Bytes(reply);
        }

        public void Dispose()
        {
            udp.Close();
        }
    }

    public class UdpProtocolTests : IDisposable
    {
        readonly UdpPrinterPeer peer = new UdpPrinterPeer();

        public UdpProtocolTests()
        {
            // The client must be pointed at the peer's port before any command is sent.
            Assert.True(Interfaces.SET_IP_PORT("127.0.0.1", peer.Port));
        }

        public void Dispose()
        {
            // The client is closed before the peer's socket.
            UdpUtil.Close();
            peer.Dispose();
        }

        [Fact]
        public void RegisterWriteAndReadRoundTrip()
        {
            UDP_Pack answer = new UDP_Pack();
            Assert.True(Interfaces.WRIET_REG(Constant.UDPADDR_COPY, 0x1234, ref answer));
            Assert.True(Interfaces.READ_REG(Constant.UDPADDR_COPY, 1, ref answer));
            Assert.Equal(new byte[] { 0x12, 0x34 }, answer.Data);
        }

        [Fact]
        public void FileWrittenInSeveralPacketsArrivesWholeAndReadsBack()
        {
            var file = new File_Data();
            for (int i = 0; i < 60; i++)
            {
                file.Words.Add("第" + i + "段 label text");
                file.LableSettings.Add(new Lable_Setting { Repeat = 1 });
            }
            Interfaces.COMPLETE_FILE_DATA(ref file);
            byte[] bytes = Interfaces.FileData2Bytes(file);
            // More than two packets' worth of data makes WIRTE_FILE_DATA split the file across
            // several packets.
            Assert.True(bytes.Length > 2 * Interfaces.MAXPACKAGESIZE);

            UDP_Pack answer = new UDP_Pack();
            Assert.True(Interfaces.SET_WIRTE_FILE_ID(1, bytes.Length, ref answer));
            Assert.True(Interfaces.WIRTE_FILE_DATA(file, ref answer));
            // The peer copies each packet at its offset, so a whole match means no packet was lost
            // or misplaced.
            Assert.Equal(bytes, peer.File);

            File_Data back = null;
            Assert.True(Interfaces.SET_READ_FILE_ID(1, ref answer));
            Assert.True(Interfaces.READ_FILE_DATA(bytes.Length, ref back, ref answer));
            Assert.Equal(file.Words, back.Words);
        }

        [Fact]
        public void SlowReplyIsAwaitedAndLostStatusReadIsAskedAgain()
        {
            UDP_Pack answer = new UDP_Pack();
            peer.ReplyDelay = 50;
            // A 50 ms delay must still fall within the client's wait for a reply.
            Assert.True(Interfaces.READ_REG(Constant.UDPADDR_COPY, 1, ref answer));
            peer.ReplyDelay = 0;
            // The busy flag is polled after the file ID is set; the first poll goes unanswered.
            peer.DropRegisterReads = 1;
            // SET_WIRTE_FILE_ID succeeds only if the client asks again after the unanswered poll.
            Assert.True(Interfaces.SET_WIRTE_FILE_ID(1, 100, ref answer));
        }

        [Fact]
        public void ReplyWithBadCrcIsRefused()
        {
            peer.BadCrc = true;
            UDP_Pack answer = new UDP_Pack();
            // A reply whose CRC does not match makes READ_REG return false.
            Assert.False(Interfaces.READ_REG(Constant.UDPADDR_STATE_VAL, 1, ref answer));
        }
    }
}
