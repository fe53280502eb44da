/*
 * Checks the triple-DES wrapper _CryptoEngine, the hash and byte helpers in sifreleme,
 * netsisgenel.turkcesorunu, and stringislem's decimal conversion under two cultures.
 */
using System;
using System.Globalization;
using System.Threading;
using Xunit;

namespace Kutuphanem.Tests
{
    public class SifrelemeTests
    {
        const string Anahtar = "123456789012345678901234";

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UcluDesSifreleyipGeriCozer(bool useHashing)
        {
            _CryptoEngine motor = new _CryptoEngine(Anahtar);
            string sifreli = motor.Encrypt("Gizli metin ğüşiöç", useHashing);
            Assert.NotEqual("Gizli metin ğüşiöç", sifreli);
            // Throws FormatException unless the ciphertext is valid Base64.
            Convert.FromBase64String(sifreli);
            Assert.Equal("Gizli metin ğüşiöç", motor.Decrypt(sifreli, useHashing, false));
        }

        [Fact]
        public void YanlisAnahtarBosDoner()
        {
            string sifreli = new _CryptoEngine(Anahtar).Encrypt("Gizli metin", true);
            // Decrypting with another key must give an empty string rather than an exception.
            Assert.Equal("", new _CryptoEngine("baska bir anahtar 123456").Decrypt(sifreli, true, false));
        }

        [Fact]
        public void Md5VeByteYardimcilari()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", sifreleme.HashString("abc"));
            Assert.Equal("CE-14-73-CF-80-C6-B3-FD-A8-E3-DF-C0-06-AD-C3-15", sifreleme.string_to_md5string("abc"));
            // Each character gives two bytes, low byte first, as in UTF-16 little-endian; a
            // non-string argument gives an empty array.
            Assert.Equal(new byte[] { 97, 0, 98, 0 }, sifreleme.degeri_byte_donustur("ab"));
            Assert.Empty(sifreleme.degeri_byte_donustur(5));
            Assert.Equal("ab", sifreleme.byte_to_string(new byte[] { 97, 98 }));
            Assert.Null(sifreleme.byte_to_string(null));
        }

        [Fact]
        public void TurkceSorunuBozukMetniDuzeltir()
        {
            Assert.Equal("ş", netsisgenel.turkcesorunu("ÅŸ"));
        }

        [Theory]
        [InlineData("tr-TR")]
        [InlineData("")]
        public void NoktaliKurMetniKulturleOkunur(string kultur)
        {
            // The thread culture carries into later tests on the same thread, so it is restored in
            // finally.
            CultureInfo eski = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(kultur);
                // tr-TR uses a comma as its decimal separator and the invariant culture a dot; the
                // converted text must parse to the same number under both.
                Assert.Equal(34.9238, Convert.ToDouble(stringislem.noktalıdoublevirguldonustur("34.9238")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = eski;
            }
        }
    }
}
