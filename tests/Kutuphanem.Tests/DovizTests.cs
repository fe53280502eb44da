/*
 * Tests the rate functions of dovizislemleri against a local HTTP server run by a bash script. The
 * DovizTests class shares one TcmbSunucu. Each test writes bulletin XML into its folder, calls the
 * function, and checks the returned DataTable plus the static SonBultenTarihi and SonHata.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Kutuphanem.Tests
{
    // stubs/tcmb_sunucu.sh'i testin kendi bültenleriyle boş bir loopback portunda başlatır.
    public class TcmbSunucu : IDisposable
    {
        public readonly string Klasor = Path.Combine(Path.GetTempPath(), "tcmb_" + Guid.NewGuid().ToString("N"));
        readonly Process surec;

        public TcmbSunucu()
        {
            Directory.CreateDirectory(Path.Combine(Klasor, "kurlar"));
            // Binding to port 0 lets the OS pick a free port. The listener is stopped at once so
            // the script can bind the same number.
            TcpListener bos = new TcpListener(IPAddress.Loopback, 0);
            bos.Start();
            int port = ((IPEndPoint)bos.LocalEndpoint).Port;
            bos.Stop();
            surec = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(Depo.Kok, "stubs", "tcmb_sunucu.sh") + "\" " + port + " \"" + Klasor + "\"") { UseShellExecute = false });
            // Polls up to 100 times, 100 ms apart, until the script accepts connections; the
            // constructor returns even if it never does.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            // The address is static, so every later dovizislemleri request in this process goes to
            // this server.
            dovizislemleri.TcmbAdresi = "http://127.0.0.1:" + port + "/kurlar/";
        }

        /// <summary>
        /// kodAlisSatis is read in triples of code, forex buying and forex selling. A length that
        /// is not a multiple of three makes the index run past the end of the array.
        /// </summary>
        public void Yaz(string yol, string tarih, params string[] kodAlisSatis)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Tarih_Date Tarih=\"" + tarih + "\" Date=\"\" Bulten_No=\"1\">";
            for (int i = 0; i < kodAlisSatis.Length; i += 3)
                xml += "<Currency CrossOrder=\"" + i + "\" Kod=\"" + kodAlisSatis[i] + "\" CurrencyCode=\"" + kodAlisSatis[i] + "\"><Unit>1</Unit><Isim>" + kodAlisSatis[i] + " ADI</Isim><CurrencyName>X</CurrencyName>" +
                       "<ForexBuying>" + kodAlisSatis[i + 1] + "</ForexBuying><ForexSelling>" + kodAlisSatis[i + 2] + "</ForexSelling><BanknoteBuying>1.0</BanknoteBuying><BanknoteSelling>2.0</BanknoteSelling></Currency>";
            string dosya = Path.Combine(Klasor, "kurlar", yol);
            Directory.CreateDirectory(Path.GetDirectoryName(dosya));
            File.WriteAllText(dosya, xml + "</Tarih_Date>");
        }

        public void Dispose()
        {
            // Kill can fail if the script has already exited; that is ignored so the folder is
            // still removed.
            try { surec.Kill(); } catch { }
            Directory.Delete(Klasor, true);
        }
    }

    static class Depo
    {
        public static string Kok
        {
            get
            {
                string d = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the test binaries until it reaches a folder holding stubs. TrimEnd
                // drops the trailing separator so that GetDirectoryName yields the parent.
                while (!Directory.Exists(Path.Combine(d, "stubs")))
                    d = Path.GetDirectoryName(d.TrimEnd(Path.DirectorySeparatorChar));
                return d;
            }
        }
    }

    public class DovizTests : IClassFixture<TcmbSunucu>
    {
        readonly TcmbSunucu sunucu;

        public DovizTests(TcmbSunucu sunucu)
        {
            this.sunucu = sunucu;
        }

        [Fact]
        public void GuncelKurlarAlisVeSatisiVerir()
        {
            sunucu.Yaz("today.xml", "14.12.2026", "USD", "42.5120", "42.5886", "EUR", "49.8714", "49.9613");

            DataTable t = dovizislemleri.GuncelTcmbDovizKurlari();

            Assert.Equal("14.12.2026", dovizislemleri.SonBultenTarihi);
            Assert.Equal("", dovizislemleri.SonHata);
            // Rows keep the order they have in the XML, and the rate strings come back as double
            // values.
            Assert.Equal(new object[] { "USD", "USD ADI", 42.5120, 42.5886 }, t.Rows[0].ItemArray);
            Assert.Equal(new object[] { "EUR", "EUR ADI", 49.8714, 49.9613 }, t.Rows[1].ItemArray);
            Assert.Equal(2, t.Rows.Count);
        }

        [Fact]
        public void BelirliTarihBultenYolundanOkunur()
        {
            sunucu.Yaz("202403/05032024.xml", "05.03.2024", "CHF", "35.5920", "35.8232");

            DataTable t = dovizislemleri.BelirliTarihTcmbDovizKurlari(5, 3, 2024, false);

            Assert.Equal("05.03.2024", dovizislemleri.SonBultenTarihi);
            Assert.Single(t.Rows);
            Assert.Equal(new object[] { "CHF", "CHF ADI", 35.5920, 35.8232 }, t.Rows[0].ItemArray);
        }

        [Fact]
        public void BulteniOlmayanTarihBosTabloVeHataMesajiVerir()
        {
            // Removes any bulletin another test in this class may have written for the same day,
            // so the request has nothing to find.
            File.Delete(Path.Combine(sunucu.Klasor, "kurlar", "202403", "05032024.xml"));

            DataTable t = dovizislemleri.BelirliTarihTcmbDovizKurlari(5, 3, 2024, false);
            Assert.Empty(t.Rows);
            Assert.StartsWith("05 / 03 / 2024 Tarihli Kur Bulunamadı.", dovizislemleri.SonHata);

            // With the last argument true, the same failure is shown in a message box, which
            // Pencere.Yakala catches here.
            Form f = Pencere.Yakala(() => dovizislemleri.BelirliTarihTcmbDovizKurlari(5, 3, 2024, true), null);
            Assert.Equal("Bağlantı Hatası Kur Bulunamadı!", f.Text);
            Assert.StartsWith("05 / 03 / 2024 Tarihli Kur Bulunamadı.", Pencere.MesajMetni(f));
        }
    }
}
