/*
 * Tests two utilities: AES string encryption under a shared secret, and TargetImageParser, which
 * reads an address-tagged hex image and hands out segment parts that end in a CRC32.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using PelbeNo.Common.Utility;
using Xunit;

namespace PelbeNo.Common.Tests
{
    public class CryptoAndImageTests
    {
        [Fact]
        public void EncryptedTextComesBackOnlyWithTheSameSecret()
        {
            var first = Crypto.EncryptStringAES("licence text é", "secret");
            var second = Crypto.EncryptStringAES("licence text é", "secret");

            // Two encryptions of the same text differ, so the output is not fixed by text and
            // secret alone, yet both decrypt. A wrong secret either throws or yields other text.
            Assert.NotEqual(first, second);
            Assert.Equal("licence text é", Crypto.DecryptStringAES(first, "secret"));
            Assert.Equal("licence text é", Crypto.DecryptStringAES(second, "secret"));
            string other = null;
            try { other = Crypto.DecryptStringAES(first, "other secret"); } catch (CryptographicException) { }
            Assert.NotEqual("licence text é", other);
            // Empty plain text is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => Crypto.EncryptStringAES("", "secret"));
        }

        [Fact]
        public void TargetImageIsReadByAddressAndSentInSegmentPartsWithTheirCrc()
        {
            var file = Path.GetTempFileName();
            // Lines starting with @ set an address, hex lines give bytes and q ends the image. The
            // @8000 after q must be ignored, because the first segment still reads 01 02 03 04.
            File.WriteAllText(file, "@8000\n01 02 03 04\n@8200\nAA BB\nq\n@8000\n99\n");
            try
            {
                var parser = new TargetImageParser(file);

                var part = parser.GetPartOfSegment(TargetImageParser.FirstSegment, 0, 4);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, part.Take(4));
                var check = part.ToArray();
                // Recomputing the CRC over a copy of the part must give the same bytes, and the
                // CRC after the four data bytes must not be all zeros.
                Crc32.GenerateAndFillCrc(check, true);
                Assert.Equal(check, part);
                Assert.NotEqual(new byte[4], part.Skip(4));

                // The @8200 segment holds only two bytes, so the third byte of the part is padded
                // with 0xFF.
                Assert.Equal(new byte[] { 0xAA, 0xBB, 0xFF }, parser.GetPartOfSegment(TargetImageParser.FirstSegment + 1, 0, 3).Take(3));
                // Part 1 by number is 110 data bytes plus the 4-byte CRC.
                Assert.Equal(110 + 4, parser.GetPartOfSegmentByNumber(TargetImageParser.FirstSegment, 1).Length);
                // An offset past the segment's data gives null.
                Assert.Null(parser.GetPartOfSegment(TargetImageParser.FirstSegment, 500, 13));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
