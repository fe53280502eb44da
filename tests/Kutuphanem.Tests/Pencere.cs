/*
 * Yakala catches the dialog that a call opens, and MesajMetni and Bul read its contents. Test
 * parallelization is off because Application.OpenForms is process-wide, so parallel tests could
 * catch each other's windows.
 */
using System;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kutuphanem.Tests
{
    // Açılan modal pencereyi bir WinForms zamanlayıcısıyla bulur, incele'ye verir ve kapatır.
    static class Pencere
    {
        public static Form Yakala(Action ac, Action<Form> incele)
        {
            Form bulunan = null;
            Exception hata = null;
            Timer zamanlayici = new Timer();
            zamanlayici.Interval = 100;
            // The modal loop started by ac keeps pumping messages, so this tick runs on the test
            // thread while ac is blocked. Closing the form lets ac return.
            zamanlayici.Tick += delegate
            {
                if (Application.OpenForms.Count == 0) return;
                zamanlayici.Stop();
                bulunan = Application.OpenForms[Application.OpenForms.Count - 1];
                // A failing assertion would otherwise escape into the message loop and skip Close;
                // it is kept and rethrown once ac returns.
                try { if (incele != null) incele(bulunan); }
                catch (Exception ex) { hata = ex; }
                bulunan.Close();
            };
            zamanlayici.Start();
            ac();
            zamanlayici.Dispose();
            Assert.NotNull(bulunan);
            if (hata != null) throw new Exception("Pencere incelemesi", hata);
            return bulunan;
        }

        // Mono'nun MessageBox penceresi metni bir denetimde değil, kendi alanında tutar.
        public static string MesajMetni(Form form)
        {
            var alan = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return alan == null ? null : (string)alan.GetValue(form);
        }

        /// <summary>
        /// Searches depth-first, checking each child before its own children; returns the first
        /// match, or null if there is none.
        /// </summary>
        public static T Bul<T>(Control ust) where T : Control
        {
            foreach (Control c in ust.Controls)
            {
                if (c is T) return (T)c;
                T alt = Bul<T>(c);
                if (alt != null) return alt;
            }
            return null;
        }
    }
}
