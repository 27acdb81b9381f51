/*
 * Calls frmLibUsbPrintCrt's private LzmaCompress through reflection and decodes its output with
 * SharpCompress's LzmaStream. The output is expected to hold five property bytes, then the
 * uncompressed length as an eight-byte integer, then the compressed stream starting at offset 13.
 */
using System;
using System.IO;
using System.Reflection;
using SharpCompress.Compressors.LZMA;
using Vellevia.UsbDev;
using Xunit;

namespace Vellevia.Tests
{
    public class LzmaCompressTests
    {
        static byte[] LzmaCompress(byte[] inpbuf)
        {
            // A form is created only so that the instance method can be invoked, and it is
            // disposed right after.
            using (var form = new frmLibUsbPrintCrt())
                return (byte[])typeof(frmLibUsbPrintCrt).GetMethod("LzmaCompress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { inpbuf });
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
            // The length sits at offsets 5 to 12, which is why the stream handed to LzmaStream
            // starts at offset 13.
            long length = BitConverter.ToInt64(packed, 5);
            Assert.Equal(input.Length, length);
            var decoded = new byte[length];
            using (var lzma = new LzmaStream(props, new MemoryStream(packed, 13, packed.Length - 13), packed.Length - 13, length))
            {
                int read = 0, n;
                // Read may return fewer bytes than asked for, so the loop keeps reading until the
                // buffer is full or a read returns 0.
                while (read < decoded.Length && (n = lzma.Read(decoded, read, decoded.Length - read)) > 0)
                    read += n;
            }
            Assert.Equal(input, decoded);
        }
    }
}
