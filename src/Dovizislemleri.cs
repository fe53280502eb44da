/*
 * Downloads the daily exchange-rate XML published by the Turkish central bank (TCMB) and turns it
 * into a four-column DataTable of code, name, buying rate and selling rate. The two public methods
 * only build an address, either for today or for a given date, and hand it to TcmbXmlIndir. That
 * method reads the whole response into memory, parses it with DataSet.ReadXml and copies the
 * Currency rows into the table. Failures are not thrown to the caller: they leave an empty table,
 * write the reason to the static SonHata and can show an error box. SonHata and SonBultenTarihi
 * are shared static fields overwritten by every call, so read them right after the call they
 * belong to.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Data;
namespace Kutuphanem
{
    public class dovizislemleri
    {
        public static string SonHata;
        /// <summary>
        /// Base address; the methods below append the file path to it.
        /// </summary>
        public static string TcmbAdresi = "https://www.tcmb.gov.tr/kurlar/";
        public static string SonBultenTarihi;

        public static DataTable GuncelTcmbDovizKurlari()
        {
            return TcmbXmlIndir(TcmbAdresi + "today.xml", false, "");
        }

        public static DataTable BelirliTarihTcmbDovizKurlari(int day, int month, int year, bool mesajgoster)
        {
            // Taking the right end of a zero-padded string gives a fixed width: month 3 gives
            // Right("03",2) = "03" and month 12 gives Right("012",2) = "12". The year is padded to
            // four digits the same way.
            string ay = Strings.Right("0" + month.ToString(), 2);
            string gun = Strings.Right("0" + day.ToString(), 2);
            string yil = Strings.Right("000" + year.ToString(), 4);

            // The address is a yyyyMM folder followed by a ddMMyyyy file name.
            string adres = TcmbAdresi + yil + ay + "/" + gun + ay + yil + ".xml";
            // Prefixed to any download error, and used as the message when the downloaded list has
            // no rows.
            string bosMesaj = gun + " / " + ay + " / " + yil + " Tarihli Kur Bulunamadı.";

            return TcmbXmlIndir(adres, mesajgoster, bosMesaj);
        }

        private static void Tls12Ac()
        {
            try
            {
                // The |= adds TLS 1.2 to the protocols already enabled instead of replacing them;
                // if setting it fails, the error is ignored and the request goes ahead.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            catch
            {
            }
        }

        private static DataTable KurTablosuOlustur()
        {
            DataTable tablo = new DataTable();
            tablo.Columns.Add("kodu");
            tablo.Columns.Add("adi");
            // alis and satis are typed double, so a row whose rate could not be parsed keeps
            // DBNull there.
            tablo.Columns.Add("alis", typeof(double));
            tablo.Columns.Add("satis", typeof(double));
            return tablo;
        }

        private static string Hucre(DataTable tablo, int satir, string kolon)
        {
            // A missing table or column, null and DBNull all give "", which callers treat as
            // absent; satir must still be a valid row index.
            if (tablo == null || !tablo.Columns.Contains(kolon))
                return "";

            object deger = tablo.Rows[satir][kolon];

            if (deger == null || deger == DBNull.Value)
                return "";

            return deger.ToString().Trim();
        }

        private static DataTable TcmbXmlIndir(string adres, bool mesajgoster, string bosMesaj)
        {
            // Cleared first so that values from an earlier call never survive into this one.
            SonHata = "";
            SonBultenTarihi = "";

            DataTable sonuc = KurTablosuOlustur();
            DataSet ds = new DataSet();

            try
            {
                Tls12Ac();

                HttpWebRequest istek = (HttpWebRequest)WebRequest.Create(adres);
                // 20000 ms, that is 20 seconds, applies both to waiting for the response and to
                // each read of the body.
                istek.Timeout = 20000;
                istek.ReadWriteTimeout = 20000;
                // A null proxy sends the request directly and bypasses any system proxy settings.
                istek.Proxy = null;
                istek.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
                istek.Accept = "application/xml,text/xml,*/*";

                using (HttpWebResponse cevap = (HttpWebResponse)istek.GetResponse())
                using (Stream akis = cevap.GetResponseStream())
                using (MemoryStream hafiza = new MemoryStream())
                {
                    byte[] tampon = new byte[8192];
                    int okunan;

                    while ((okunan = akis.Read(tampon, 0, tampon.Length)) > 0)
                        hafiza.Write(tampon, 0, okunan);

                    // Rewinds the copied body so that ReadXml parses it from the start.
                    hafiza.Position = 0;
                    ds.ReadXml(hafiza);
                }
            }
            catch (Exception ex)
            {
                // With a date request, SonHata becomes bosMesaj, a space, then the exception
                // message; for today's rates bosMesaj is empty, so only the message remains.
                SonHata = bosMesaj;

                if (SonHata != "")
                    SonHata += " " + ex.Message;
                else
                    SonHata = ex.Message;

                if (mesajgoster)
                    messageboxlarım.hata_mesaj(SonHata, "Bağlantı Hatası Kur Bulunamadı!");

                return sonuc;
            }

            try
            {
                // ReadXml turns the root element's attributes into a table, here Tarih_Date; its
                // Tarih value is kept as the bulletin date text.
                DataTable tarih = ds.Tables["Tarih_Date"];
                if (tarih != null && tarih.Rows.Count > 0 && tarih.Columns.Contains("Tarih"))
                    SonBultenTarihi = tarih.Rows[0]["Tarih"].ToString();

                DataTable doviz = ds.Tables["Currency"];

                if (doviz == null)
                {
                    SonHata = "TCMB kur listesi okunamadı.";
                    if (mesajgoster)
                        messageboxlarım.hata_mesaj(SonHata, "Bağlantı Hatası Kur Bulunamadı!");

                    return sonuc;
                }

                for (int i = 0; i < doviz.Rows.Count; i++)
                {
                    // The code is read from Kod first, then from CurrencyCode; a row with neither
                    // is skipped.
                    string kod = Hucre(doviz, i, "Kod");
                    if (kod == "")
                        kod = Hucre(doviz, i, "CurrencyCode");

                    if (kod == "") continue;

                    DataRow yeniSatir = sonuc.NewRow();
                    yeniSatir[0] = kod;
                    yeniSatir[1] = Hucre(doviz, i, "Isim");

                    try
                    {
                        yeniSatir[2] = Convert.ToDouble(stringislem.noktalıdoublevirguldonustur(Hucre(doviz, i, "ForexBuying")));
                    }
                    catch
                    {
                    }

                    try
                    {
                        yeniSatir[3] = Convert.ToDouble(stringislem.noktalıdoublevirguldonustur(Hucre(doviz, i, "ForexSelling")));
                    }
                    catch
                    {
                    }

                    sonuc.Rows.Add(yeniSatir);
                }

                // An empty result is reported as an error but is returned normally, not thrown.
                if (sonuc.Rows.Count == 0)
                {
                    SonHata = bosMesaj != "" ? bosMesaj : "TCMB kur listesi boş.";
                    if (mesajgoster)
                        messageboxlarım.hata_mesaj(SonHata, "Bağlantı Hatası Kur Bulunamadı!");
                }
            }
            catch (Exception ex)
            {
                SonHata = ex.Message;
                if (mesajgoster)
                    messageboxlarım.hata_mesaj(SonHata, "Bağlantı Hatası Kur Bulunamadı!");

                // Rows already copied are dropped, so a partly built table is never returned.
                sonuc.Rows.Clear();
            }

            return sonuc;
        }
    }
}
