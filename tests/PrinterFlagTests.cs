/*
 * Checks that the two printer status parsers map raw reply bytes onto their FSTA_REG and MSTA_REG
 * flags, and that PAGE_REG_BITS packs its fields into two bytes. Each parser's replies are fed to
 * one flag object in turn, so the later asserts also show flags such as PrtSta being cleared by
 * the next reply.
 */
using Vellevia.UsbDev;
using Xunit;

namespace Vellevia.Tests
{
    public class PrinterFlagTests
    {
        [Fact]
        public void P76RefreshReadsReadyPrintingAndErrorReplies()
        {
            var flag = new P76_PRINTER_FLAG();
            flag.Refresh(new byte[] { 0x60, 0x01, 0, 0, 0, 0, 0, 0 });
            Assert.False(flag.FSTA_REG.PrtSta || flag.FSTA_REG.RibEnd || flag.FSTA_REG.LabEnd || flag.MSTA_REG.ComExeSta || flag.MSTA_REG.BufFull);

            flag.Refresh(new byte[] { 0x60, 0x00, 0x02, 0, 3, 0, 0, 0 });
            Assert.True(flag.FSTA_REG.PrtSta && flag.MSTA_REG.BufFull);
            // The page count comes from the reply: 3, the only nonzero byte after the first three.
            Assert.Equal(3, flag.pPageCnt);

            flag.Refresh(new byte[] { 0x50, 0x01, 0x04, 0, 0, 0, 0, 0 });
            Assert.True(flag.FSTA_REG.CoverOpen && flag.FSTA_REG.RibEnd && flag.MSTA_REG.MatIn);
            Assert.False(flag.FSTA_REG.LabEnd || flag.FSTA_REG.PrtSta);
        }

        [Fact]
        public void TP76RefreshReadsReadyPrintingAndErrorReplies()
        {
            var flag = new TP76_PRINTER_FLAG();
            flag.Refresh(new byte[] { 0x01, 0, 0x01, 0 });
            Assert.True(flag.FSTA_REG.Ok && flag.MSTA_REG.Ok);
            Assert.False(flag.FSTA_REG.Prting || flag.MSTA_REG.BufFull);

            flag.Refresh(new byte[] { 0x07, 0, 0x0E, 0 });
            Assert.True(flag.FSTA_REG.Prting && flag.FSTA_REG.HeadPush && flag.MSTA_REG.BufFull && flag.MSTA_REG.B1Full && flag.MSTA_REG.B2Full);
            // MSTA_REG.Ok reads false once the buffer flags are set in the same reply.
            Assert.False(flag.MSTA_REG.Ok);

            flag.Refresh(new byte[] { 0x18, 0, 0x40, 0 });
            Assert.True(flag.FSTA_REG.CoverOpen && flag.FSTA_REG.MatIn && flag.MSTA_REG.LabEnd);
            Assert.False(flag.FSTA_REG.Ok || flag.FSTA_REG.RibEnd);
        }

        [Fact]
        public void PageBitsPackStartEndAndJobEnd()
        {
            var bits = new PAGE_REG_BITS { PageSt = 1, Nodu = 4, Mat = 7, Cut = 2 };
            // Nodu, Mat and Cut give the same second byte, 0x27, in all three packings. Only the
            // first byte follows the start and end bits. Passing 1 instead of 0 turns 0x46 into
            // 0x4E.
            Assert.Equal(new byte[] { 0x41, 0x27 }, bits.ToBtyeArray(0));
            bits = new PAGE_REG_BITS { PageEnd = 1, PrtEnd = 1, Nodu = 4, Mat = 7, Cut = 2 };
            Assert.Equal(new byte[] { 0x46, 0x27 }, bits.ToBtyeArray(0));
            Assert.Equal(new byte[] { 0x4E, 0x27 }, bits.ToBtyeArray(1));
        }
    }
}
