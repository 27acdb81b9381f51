/*
 * Tests LocalPageData cloning and how AliasValue shows and parses a 16-bit register in each
 * DisplayFormat.
 */
using System.Drawing;
using Vellevia.TP.Editor;
using Xunit;

namespace Vellevia.Tests
{
    public class ClassTests
    {
        [Fact]
        public void CloneIsDeepAndKeepsTheLogoApartFromJson()
        {
            var page = new LocalPageData { FirstLineText = "L1", SecondLineText = "L2", Repeat = 2, LOGOImage = new Bitmap(4, 3) };
            // The copy must not share the bitmap or the text fields, so changing the copy leaves
            // the original page as it was.
            LocalPageData copy = page.Clone();

            Assert.Equal("L1", copy.FirstLineText);
            // Both lines are set, so LineCount is expected to be 2.
            Assert.Equal(2, copy.LineCount);
            Assert.NotSame(page.LOGOImage, copy.LOGOImage);
            Assert.Equal(new Size(4, 3), copy.LOGOImage.Size);
            Assert.NotNull(page.LOGOImage);
            copy.FirstLineText = "changed";
            Assert.Equal("L1", page.FirstLineText);
            // The logo must stay out of the page's JSON while it is still kept on the object, as
            // the NotNull check above confirms.
            Assert.DoesNotContain("LOGOImage", Newtonsoft.Json.JsonConvert.SerializeObject(page));
        }

        [Theory]
        [InlineData(DisplayFormat.UnsigendDec, (ushort)0x1234, "4660")]
        [InlineData(DisplayFormat.Hex, (ushort)0x00FF, "0x00FF")]
        [InlineData(DisplayFormat.Separate, (ushort)0x1234, "18:52")]
        [InlineData(DisplayFormat.SignedDec, (ushort)0xFFFF, "-1")]
        public void AliasValueFormatsTheRegister(DisplayFormat format, ushort reg, string shown)
        {
            var value = new AliasValue { RegVal = reg };
            value.SetFormat(format);
            Assert.Equal(shown, value.Value);
        }

        [Fact]
        public void AliasValueParsesSeparatedBytesAndKeepsOldValueOnBadText()
        {
            // "18 52" parses as 18 * 256 + 52 = 4660 = 0x1234. The later "bad" text must leave
            // that value in place.
            var value = new AliasValue { RegVal = 7, ValFormatType = DisplayFormat.Separate, Value = "18 52" };
            value.StrtoVal();
            Assert.Equal(0x1234, value.RegVal);
            value.Value = "bad";
            value.StrtoVal();
            Assert.Equal(0x1234, value.RegVal);
        }

        [Fact]
        public void AliasValueTakesUnsignedDecimalsAboveTheSignedRange()
        {
            // 65535 is above the signed 16-bit maximum of 32767, yet it must still parse to
            // 0xFFFF.
            var value = new AliasValue { ValFormatType = DisplayFormat.UnsigendDec, Value = "65535" };
            value.StrtoVal();
            Assert.Equal(0xFFFF, value.RegVal);
        }
    }
}
