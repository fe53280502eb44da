/*
 * Wraps MessageBox for error, information and plain messages, and builds throw-away modal forms
 * for richer output. EkranaDokumVeDataVer and the EkranaHataDetaylalarınıVer overloads all lay out
 * a form the same way: a horizontal SplitContainer with text in the top panel and a DataGridView
 * in the bottom one. The form is shown with ShowDialog, so the caller waits until the user closes
 * it. Any exception while building or showing such a form is reported through hata_mesaj instead
 * of being thrown.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Kutuphanem
{
   public class messageboxlarım
     {

       //hata mesaj
       public static void hata_mesaj(string Mesaj,string Baslik)
       {
           // MessageBoxIcon.Hand is the standard stop/error icon, the same value as
           // MessageBoxIcon.Error.
           MessageBox.Show(Mesaj, Baslik, MessageBoxButtons.OK, MessageBoxIcon.Hand);
       }


       //bilgi vermek içim
       public static void bilgi_mesaj(string Mesaj, string Baslik)
       {
           MessageBox.Show(Mesaj, Baslik, MessageBoxButtons.OK, MessageBoxIcon.Information);
       }

       
       //işlem tamam mesajı
       public static void islem_tamam_mesaj(string Mesaj, string Baslik)
       {
           // MessageBoxIcon.None shows the text with no icon.
           MessageBox.Show(Mesaj, Baslik, MessageBoxButtons.OK, MessageBoxIcon.None);
       }
          
       //form içinde yapılan mesajlarda bu fonksiyonu kullanıyorum çıktı sağlamak için
       public static void EkranaDokumVeDataVer(string Yazi, DataTable DataTablo,string Başlık)
       {
           Form form1 = new Form();
           form1.Text = Başlık;
           try
           {
               SplitContainer Split_container = new SplitContainer();
               Split_container.Dock = DockStyle.Fill;
               Split_container.Orientation = Orientation.Horizontal;
               // With Orientation.Horizontal the two panels are stacked, and this gives the top
               // text panel a height of 190 pixels.
               Split_container.SplitterDistance = 190;
               form1.Controls.Add(Split_container);
               TextBox Text = new TextBox();
               Text.Multiline = true;
               Text.Dock = DockStyle.Fill;
               Text.Text = Yazi;
               Split_container.Panel1.Controls.Add(Text);
               DataGridView grid = new DataGridView();
               grid.Dock = DockStyle.Fill;
               // Binding the DataTable lets the grid generate one column per table column; a null
               // table leaves the grid empty.
               grid.DataSource = DataTablo;
               Split_container.Panel2.Controls.Add(grid);
               // ShowDialog blocks until the form closes; Dispose then frees the form together
               // with its child controls.
               form1.ShowDialog();
               form1.Dispose();
           }
           catch(Exception ex)
           {

               hata_mesaj(ex.Message, "Forma Çıktı Verme Hatası");
           }
       }


       /// <summary>
       /// The overloads for Exception, FormatException, OverflowException and ArgumentNullException
       /// have the same body. C# picks one by the argument's compile-time type, so an exception
       /// held in a variable of type Exception always uses this one, whatever its runtime type.
       /// </summary>
       public static void EkranaHataDetaylalarınıVer(Exception ex, string Başlık)
       {
           Form form1 = new Form();
           
           form1.Text = "Hata Raporlama :" + Başlık;
           try
           {
               SplitContainer Split_container = new SplitContainer();
               Split_container.Dock = DockStyle.Fill;
               Split_container.Orientation = Orientation.Horizontal;
               Split_container.SplitterDistance = 190;
               form1.Controls.Add(Split_container);
               RichTextBox Text = new RichTextBox();
               Text.Multiline = true;
               Text.Dock = DockStyle.Fill;
               // Builds a report of the message, source, stack trace, inner exception, target
               // method and help link, one item per line; a null InnerException or TargetSite
               // prints as empty.
               Text.Text = "Hata :" + ex.Message + " \n";
               Text.Text += " Hata Kaynağı :" + ex.Source + " \n";
               Text.Text += " Hata Yığın İzleme :" + ex.StackTrace + " \n";
               Text.Text += " Hata İç İstisna :" + ((ex.InnerException == null) ? "" : ex.InnerException.ToString()) + " \n";
               Text.Text += " Hata Hedef Sitesi :" + ((ex.TargetSite == null) ? "" : ex.TargetSite.ToString()) + " \n";
               Text.Text += " Hata Yardım Linki :" + ex.HelpLink;
               Split_container.Panel1.Controls.Add(Text);
               DataGridView grid = new DataGridView();
               grid.Dock = DockStyle.Fill;

               // A two-column grid lists the exception's Data dictionary, one row per key/value
               // pair; with no Data entries, only the grid's new-row line shows.
               grid.Columns.Add("Key", "Hata Key");
               grid.Columns.Add("Value", "Hata Değeri");
               grid.Columns[0].Width = 100;
               grid.Columns[1].Width = 400;
               foreach (System.Collections.DictionaryEntry DE in ex.Data)
               {
                   // Rows.Add() returns the index of the new row, which is then used to fill its
                   // two cells.
                   int satir = grid.Rows.Add();
                   grid.Rows[satir].Cells[0].Value = DE.Key;
                   grid.Rows[satir].Cells[1].Value = DE.Value;
               }
               Split_container.Panel2.Controls.Add(grid);
               form1.ShowDialog();
               form1.Dispose();
           }
           catch (Exception mex)
           {
               // A failure while building the report is shown as a plain error box, so this method
               // does not throw it.
               hata_mesaj(mex.Message, "Forma Çıktı Verme Hatası");
           }
       }


       /// <summary>
       /// Produces the same report as the Exception overload; chosen when the argument's static
       /// type is FormatException.
       /// </summary>
       public static void EkranaHataDetaylalarınıVer(FormatException ex, string Başlık)
       {
           Form form1 = new Form();

           form1.Text = "Hata Raporlama :" + Başlık;
           try
           {
               SplitContainer Split_container = new SplitContainer();
               Split_container.Dock = DockStyle.Fill;
               Split_container.Orientation = Orientation.Horizontal;
               Split_container.SplitterDistance = 190;
               form1.Controls.Add(Split_container);
               RichTextBox Text = new RichTextBox();
               Text.Multiline = true;
               Text.Dock = DockStyle.Fill;
               Text.Text = "Hata :" + ex.Message + " \n";
               Text.Text += " Hata Kaynağı :" + ex.Source + " \n";
               Text.Text += " Hata Yığın İzleme :" + ex.StackTrace + " \n";
               Text.Text += " Hata İç İstisna :" + ((ex.InnerException == null) ? "" : ex.InnerException.ToString()) + " \n";
               Text.Text += " Hata Hedef Sitesi :" + ((ex.TargetSite == null) ? "" : ex.TargetSite.ToString()) + " \n";
               Text.Text += " Hata Yardım Linki :" + ex.HelpLink;
               Split_container.Panel1.Controls.Add(Text);
               DataGridView grid = new DataGridView();
               grid.Dock = DockStyle.Fill;

               grid.Columns.Add("Key", "Hata Key");
               grid.Columns.Add("Value", "Hata Değeri");
               grid.Columns[0].Width = 100;
               grid.Columns[1].Width = 400;
               foreach (System.Collections.DictionaryEntry DE in ex.Data)
               {
                   int satir = grid.Rows.Add();
                   grid.Rows[satir].Cells[0].Value = DE.Key;
                   grid.Rows[satir].Cells[1].Value = DE.Value;
               }
               Split_container.Panel2.Controls.Add(grid);
               form1.ShowDialog();
               form1.Dispose();
           }
           catch (Exception mex)
           {
               hata_mesaj(mex.Message, "Forma Çıktı Verme Hatası");
           }
       }


       /// <summary>
       /// Produces the same report as the Exception overload; chosen when the argument's static
       /// type is OverflowException.
       /// </summary>
       public static void EkranaHataDetaylalarınıVer(OverflowException ex, string Başlık)
       {
           Form form1 = new Form();

           form1.Text = "Hata Raporlama :" + Başlık;
           try
           {
               SplitContainer Split_container = new SplitContainer();
               Split_container.Dock = DockStyle.Fill;
               Split_container.Orientation = Orientation.Horizontal;
               Split_container.SplitterDistance = 190;
               form1.Controls.Add(Split_container);
               RichTextBox Text = new RichTextBox();
               Text.Multiline = true;
               Text.Dock = DockStyle.Fill;
               Text.Text = "Hata :" + ex.Message + " \n";
               Text.Text += " Hata Kaynağı :" + ex.Source + " \n";
               Text.Text += " Hata Yığın İzleme :" + ex.StackTrace + " \n";
               Text.Text += " Hata İç İstisna :" + ((ex.InnerException == null) ? "" : ex.InnerException.ToString()) + " \n";
               Text.Text += " Hata Hedef Sitesi :" + ((ex.TargetSite == null) ? "" : ex.TargetSite.ToString()) + " \n";
               Text.Text += " Hata Yardım Linki :" + ex.HelpLink;
               Split_container.Panel1.Controls.Add(Text);
               DataGridView grid = new DataGridView();
               grid.Dock = DockStyle.Fill;

               grid.Columns.Add("Key", "Hata Key");
               grid.Columns.Add("Value", "Hata Değeri");
               grid.Columns[0].Width = 100;
               grid.Columns[1].Width = 400;
               foreach (System.Collections.DictionaryEntry DE in ex.Data)
               {
                   int satir = grid.Rows.Add();
                   grid.Rows[satir].Cells[0].Value = DE.Key;
                   grid.Rows[satir].Cells[1].Value = DE.Value;
               }
               Split_container.Panel2.Controls.Add(grid);
               form1.ShowDialog();
               form1.Dispose();
           }
           catch (Exception mex)
           {
               hata_mesaj(mex.Message, "Forma Çıktı Verme Hatası");
           }
       }


       /// <summary>
       /// Produces the same report as the Exception overload; chosen when the argument's static
       /// type is ArgumentNullException.
       /// </summary>
       public static void EkranaHataDetaylalarınıVer(ArgumentNullException ex, string Başlık)
       {
           Form form1 = new Form();

           form1.Text = "Hata Raporlama :" + Başlık;
           try
           {
               SplitContainer Split_container = new SplitContainer();
               Split_container.Dock = DockStyle.Fill;
               Split_container.Orientation = Orientation.Horizontal;
               Split_container.SplitterDistance = 190;
               form1.Controls.Add(Split_container);
               RichTextBox Text = new RichTextBox();
               Text.Multiline = true;
               Text.Dock = DockStyle.Fill;
               Text.Text = "Hata :" + ex.Message + " \n";
               Text.Text += " Hata Kaynağı :" + ex.Source + " \n";
               Text.Text += " Hata Yığın İzleme :" + ex.StackTrace + " \n";
               Text.Text += " Hata İç İstisna :" + ((ex.InnerException == null) ? "" : ex.InnerException.ToString()) + " \n";
               Text.Text += " Hata Hedef Sitesi :" + ((ex.TargetSite == null) ? "" : ex.TargetSite.ToString()) + " \n";
               Text.Text += " Hata Yardım Linki :" + ex.HelpLink;
               Split_container.Panel1.Controls.Add(Text);
               DataGridView grid = new DataGridView();
               grid.Dock = DockStyle.Fill;

               grid.Columns.Add("Key", "Hata Key");
               grid.Columns.Add("Value", "Hata Değeri");
               grid.Columns[0].Width = 100;
               grid.Columns[1].Width = 400;
               foreach (System.Collections.DictionaryEntry DE in ex.Data)
               {
                   int satir = grid.Rows.Add();
                   grid.Rows[satir].Cells[0].Value = DE.Key;
                   grid.Rows[satir].Cells[1].Value = DE.Value;
               }
               Split_container.Panel2.Controls.Add(grid);
               form1.ShowDialog();
               form1.Dispose();
           }
           catch (Exception mex)
           {
               hata_mesaj(mex.Message, "Forma Çıktı Verme Hatası");
           }
       }
    }
}
