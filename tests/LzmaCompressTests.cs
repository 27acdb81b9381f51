using System;
using System.IO;
using SevenZip;
using SevenZip.Compression.LZMA;
using SharpCompress.Compressors.LZMA;
using Xunit;

namespace Vellevia.Tests
{
    public class LzmaCompressTests
    {
        // Codes as frmLibUsbPrintCrt.LzmaCompress does, until that form builds.
        static byte[] LzmaCompress(byte[] inpbuf)
        {
            var enc = new Encoder();
            enc.SetCoderProperties(
                new[] { CoderPropID.DictionarySize, CoderPropID.PosStateBits, CoderPropID.LitContextBits, CoderPropID.LitPosBits,
                        CoderPropID.Algorithm, CoderPropID.NumFastBytes, CoderPropID.MatchFinder, CoderPropID.EndMarker },
                new object[] { 0x2000, 2, 3, 0, 2, 128, "bt4", false });
            var outMS = new MemoryStream();
            enc.WriteCoderProperties(outMS);
            for (int i = 0; i < 8; i++)
                outMS.WriteByte((byte)(inpbuf.LongLength >> (8 * i)));
            enc.Code(new MemoryStream(inpbuf), outMS, -1, -1, null);
            return outMS.ToArray();
        }

        [Fact]
        public void LzmaCompressOutputDecodesToItsInput()
        {
            var input = new byte[20000];
            var random = new Random(5);
            for (int i = 0; i < input.Length; i++)
                input[i] = (byte)(i % 97 < 60 ? i % 13 : random.Next(256));

            byte[] packed = LzmaCompress(input);

            Assert.True(packed.Length < input.Length);
            byte[] props = new byte[5];
            Array.Copy(packed, props, 5);
            Assert.Equal(new byte[] { 0x5D, 0x00, 0x20, 0x00, 0x00 }, props);
            long length = BitConverter.ToInt64(packed, 5);
            Assert.Equal(input.Length, length);
            var decoded = new byte[length];
            using (var lzma = new LzmaStream(props, new MemoryStream(packed, 13, packed.Length - 13), packed.Length - 13, length))
            {
                int read = 0, n;
                while (read < decoded.Length && (n = lzma.Read(decoded, read, decoded.Length - read)) > 0)
                    read += n;
            }
            Assert.Equal(input, decoded);
        }
    }
}
