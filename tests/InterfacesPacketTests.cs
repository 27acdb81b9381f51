using System.Linq;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    public class InterfacesPacketTests
    {
        [Fact]
        public void CrcLeavesOutTheLastTwoBytes()
        {
            // CRC-16/MODBUS check value for "123456789".
            byte[] text = System.Text.Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(0x4B37, Interfaces.StreamCRC_A001(text));
            byte[] withCrc = new byte[text.Length + 2];
            text.CopyTo(withCrc, 0);
            withCrc[9] = 0xAA;
            Assert.Equal(0x4B37, Interfaces.CRC_A001(withCrc));
        }

        [Fact]
        public void PacketEncodesLittleEndianAndDecodesBack()
        {
            var pack = new UDP_Pack { Head = Constant.UPD_HEAD, CMD = Constant.UDPCMD_WRIET_REG, Length = 3, Data = new byte[] { 1, 2, 3 } };
            byte[] bytes = Interfaces.UDP_Pack_struct2Bytes(pack);
            pack.Crc = Interfaces.CRC_A001(bytes);
            bytes = Interfaces.UDP_Pack_struct2Bytes(pack);

            Assert.Equal(new byte[] { 0x7E, 0x5A, 1, 0, 3, 0, 1, 2, 3 }, bytes.Take(9));
            UDP_Pack back = Interfaces.Bytes2UDP_Pack_struct(bytes);
            Assert.Equal(pack.CMD, back.CMD);
            Assert.Equal(pack.Data, back.Data);
            Assert.Equal(pack.Crc, back.Crc);
        }

        [Fact]
        public void ShortOrTruncatedPacketsAreRefused()
        {
            Assert.Null(Interfaces.Bytes2UDP_Pack_struct(new byte[9]));
            Assert.Null(Interfaces.Bytes2UDP_Pack_struct(new byte[] { 0x7E, 0x5A, 0, 0, 5, 0, 1, 2, 0, 0 }));
        }
    }
}
