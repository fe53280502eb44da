/*
 * Checks the messageboxlarım dialogs by letting Pencere.Yakala open, inspect and close each one.
 * It covers the plain message boxes, a form that shows text beside a DataTable, and the error
 * report form filled from an exception.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Kutuphanem.Tests
{
    public class MesajTests
    {
        [Fact]
        public void MesajKutulariMetniVeBasligiGosterir()
        {
            // The three methods share a text-then-caption signature, so one loop checks all of
            // them.
            Action<string, string>[] mesajlar = { messageboxlarım.hata_mesaj, messageboxlarım.bilgi_mesaj, messageboxlarım.islem_tamam_mesaj };
            foreach (Action<string, string> mesaj in mesajlar)
            {
                Form f = Pencere.Yakala(() => mesaj("bir metin", "bir başlık"), null);
                Assert.Equal("bir başlık", f.Text);
                Assert.Equal("bir metin", Pencere.MesajMetni(f));
            }
        }

        [Fact]
        public void EkranaDokumBaslikMetinVeTabloyuGosterir()
        {
            DataTable t = new DataTable();
            t.Columns.Add("kodu");
            t.Rows.Add("USD");
            t.Rows.Add("EUR");
            // Controls are checked inside the inspect callback, while the form is still open.
            Pencere.Yakala(() => messageboxlarım.EkranaDokumVeDataVer("yazı", t, "Kurlar"), f =>
            {
                Assert.Equal("Kurlar", f.Text);
                Assert.Equal("yazı", Pencere.Bul<TextBox>(f).Text);
                DataGridView grid = Pencere.Bul<DataGridView>(f);
                Assert.Equal("USD", grid.Rows[0].Cells[0].Value);
                Assert.Equal("EUR", grid.Rows[1].Cells[0].Value);
            });
        }

        /// <summary>
        /// Expects the caption prefixed with "Hata Raporlama :" and the message at the start of the
        /// rich text box. The Exception.Data entries must appear as key and value rows in the grid.
        /// </summary>
        static void HataDetayiniDenetle(Action goster)
        {
            Pencere.Yakala(goster, f =>
            {
                Assert.Equal("Hata Raporlama :Başlık", f.Text);
                Assert.StartsWith("Hata :olmadı", Pencere.Bul<RichTextBox>(f).Text);
                DataGridView grid = Pencere.Bul<DataGridView>(f);
                Assert.Equal("anahtar", grid.Rows[0].Cells[0].Value);
                Assert.Equal("değer", grid.Rows[0].Cells[1].Value);
            });
        }

        [Fact]
        public void HataDetaylariDortTurdeGosterilir()
        {
            Exception ex = new Exception("olmadı");
            FormatException fex = new FormatException("olmadı");
            OverflowException oex = new OverflowException("olmadı");
            ArgumentNullException aex = new ArgumentNullException("p", "olmadı");
            // Each variable keeps its own static type, so each call binds to whichever overload
            // best matches that exception type.
            foreach (Exception e in new Exception[] { ex, fex, oex, aex })
                e.Data["anahtar"] = "değer";
            HataDetayiniDenetle(() => messageboxlarım.EkranaHataDetaylalarınıVer(ex, "Başlık"));
            HataDetayiniDenetle(() => messageboxlarım.EkranaHataDetaylalarınıVer(fex, "Başlık"));
            HataDetayiniDenetle(() => messageboxlarım.EkranaHataDetaylalarınıVer(oex, "Başlık"));
            HataDetayiniDenetle(() => messageboxlarım.EkranaHataDetaylalarınıVer(aex, "Başlık"));
        }
    }
}
