/*
 * Checks the byte-level helpers on Interfaces: the CRC over a whole stream and over a packet, UDP
 * packet encoding and decoding, round trips of the font and firmware file records, and splitting a
 * bitmap into column buffers. Each test builds a structure, encodes it, then compares the decoded
 * fields or the buffer headers with what was put in.
 */
using System.Drawing;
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
            // StreamCRC_A001 covers every byte it is given.
            Assert.Equal(0x4B37, Interfaces.StreamCRC_A001(text));
            byte[] withCrc = new byte[text.Length + 2];
            text.CopyTo(withCrc, 0);
            // withCrc holds the nine text bytes and then two trailing bytes; setting one of those
            // to 0xAA must leave CRC_A001 unchanged, which shows it stops two bytes short of the
            // end.
            withCrc[9] = 0xAA;
            Assert.Equal(0x4B37, Interfaces.CRC_A001(withCrc));
        }

        [Fact]
        public void PacketEncodesLittleEndianAndDecodesBack()
        {
            var pack = new UDP_Pack { Head = Constant.UPD_HEAD, CMD = Constant.UDPCMD_WRIET_REG, Length = 3, Data = new byte[] { 1, 2, 3 } };
            byte[] bytes = Interfaces.UDP_Pack_struct2Bytes(pack);
            // The packet is encoded twice: the first pass, with Crc still zero, supplies the bytes
            // for CRC_A001, which leaves out the trailing CRC field; the second pass writes the
            // stored Crc.
            pack.Crc = Interfaces.CRC_A001(bytes);
            bytes = Interfaces.UDP_Pack_struct2Bytes(pack);

            // Expected layout: the two head bytes, then CMD and Length as two bytes each, low byte
            // first, then the three data bytes; the CRC follows.
            Assert.Equal(new byte[] { 0x7E, 0x5A, 1, 0, 3, 0, 1, 2, 3 }, bytes.Take(9));
            UDP_Pack back = Interfaces.Bytes2UDP_Pack_struct(bytes);
            Assert.Equal(pack.CMD, back.CMD);
            Assert.Equal(pack.Data, back.Data);
            Assert.Equal(pack.Crc, back.Crc);
        }

        [Fact]
        public void ShortOrTruncatedPacketsAreRefused()
        {
            // Nine bytes are refused. The ten-byte packet declares Length 5 (bytes 4 and 5) but
            // carries only two data bytes before its two-byte tail, so it is refused as truncated.
            Assert.Null(Interfaces.Bytes2UDP_Pack_struct(new byte[9]));
            Assert.Null(Interfaces.Bytes2UDP_Pack_struct(new byte[] { 0x7E, 0x5A, 0, 0, 5, 0, 1, 2, 0, 0 }));
        }

        [Fact]
        public void FontAndFirmwareFilesDecodeTheirSettingsAndData()
        {
            var file = new File_Data();
            file.Words.Add("TP");
            // Each setting field gets a different value, so two fields swapped in encoding or
            // decoding would show in the comparison.
            file.LableSettings.Add(new Lable_Setting { xiushi = 2, Dir = 1, Lins = 1, ZiHao = 5, FrameStyle = 3 });
            Interfaces.COMPLETE_FILE_DATA(ref file);
            File_Data back;
            Assert.True(Interfaces.Bytes2FileData(Interfaces.FileData2Bytes(file), out back));
            Lable_Setting setting = back.LableSettings[0];
            Assert.Equal(new[] { 2, 1, 1, 5, 3 }, new[] { setting.xiushi, setting.Dir, setting.Lins, setting.ZiHao, setting.FrameStyle }.Select(v => (int)v));

            // Only Data is compared after the firmware round trip.
            var firm = new FirmFile_Data { Data = new byte[] { 1, 2, 3 }, DataOffeset = 16 };
            Interfaces.COMPLETE_FILE_DATA(ref firm);
            FirmFile_Data firmBack;
            Assert.True(Interfaces.Bytes2FileData(Interfaces.FileData2Bytes(firm), out firmBack));
            Assert.Equal(firm.Data, firmBack.Data);
        }

        [Fact]
        public void BitmapIsSplitIntoBuffersOfWholeColumnsAsTheirHeadersSay()
        {
            // 24 dots high: 3 bytes a column, which does not divide a buffer of 8000 bytes.
            var file = new Bitmap_Data();
            // 6000 columns of 3 bytes make 18000 bytes of column data; the test reads each
            // buffer's own header instead of assuming how the columns are split.
            Interfaces.COMPLETE_FILE_DATA(ref file, new Bitmap(6000, 24));

            Assert.Equal(3, file.Bit_Bufs.Count);
            int columns = 0;
            for (int i = 0; i < file.Bit_Bufs.Count; i++)
            {
                byte[] buffer = file.Bit_Bufs[i];
                // Bytes 4 and 5 hold the buffer's column count, low byte first, and byte 6 the
                // bytes per column; the length must be 14 header bytes plus their product.
                int width = buffer[4] | buffer[5] << 8;
                Assert.Equal(14 + width * buffer[6], buffer.Length);
                Assert.Equal(file.BMP_Infs[i].BufSize, buffer.Length);
                columns += width;
            }
            Assert.Equal(6000, columns);
            // The header's FileSize must equal the length of the whole encoded record.
            Assert.Equal(file.BitmapHeader.FileSize, Interfaces.FileData2Bytes(file).Length);
        }
    }
}
