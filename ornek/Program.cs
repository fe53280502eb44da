using System;
using System.Data;
using Kutuphanem;

namespace Ornek
{
    // Kütüphanenin örneği: verilen kur sunucusundan bugünün kurlarını alıp pencerede gösterir.
    // Kullanım: Ornek.exe [kur sunucusunun adresi, ör. http://127.0.0.1:8765/kurlar/]
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
                dovizislemleri.TcmbAdresi = args[0];

            DataTable kurlar = dovizislemleri.GuncelTcmbDovizKurlari();
            string yazi = dovizislemleri.SonBultenTarihi != "" ? "Bülten Tarihi : " + dovizislemleri.SonBultenTarihi : dovizislemleri.SonHata;
            messageboxlarım.EkranaDokumVeDataVer(yazi, kurlar, "TCMB Döviz Kurları");
        }
    }
}
