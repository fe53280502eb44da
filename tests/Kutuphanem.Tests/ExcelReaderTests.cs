/*
 * Exercises ExcelReader on a sample workbook kept with the tests: the open check, listing sheets,
 * loading one sheet, and the error path for a missing sheet.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Kutuphanem.Tests
{
    public class ExcelReaderTests
    {
        static readonly string Dosya = Path.Combine(Depo.Kok, "tests", "Kutuphanem.Tests", "veri", "ornek.xls");

        [Fact]
        public void TestFileDosyanınAcilipAcilmadiginiSoyler()
        {
            Assert.True(new ExcelReader(Dosya).TestFile);
            Assert.False(new ExcelReader(Path.Combine(Depo.Kok, "yok.xls")).TestFile);
        }

        [Fact]
        public void SayfaAdlariAltCizgililerHaricListelenir()
        {
            // Sheet names come back with their trailing $, in this order, ready to pass to
            // belirli_sheet_yukle.
            Assert.Equal(new[] { "Sayfa1$", "Sayfa2$" }, new ExcelReader(Dosya).LoadSchemaFromFile());
        }

        [Fact]
        public void SayfaIlkSatiriKolonAdiOlarakYuklenir()
        {
            DataTable t = new ExcelReader(Dosya).belirli_sheet_yukle("Sayfa1$");

            Assert.Equal("Ad", t.Columns[0].ColumnName);
            Assert.Equal("Miktar", t.Columns[1].ColumnName);
            Assert.Equal(2, t.Rows.Count);
            // The first sheet row supplies the column names, and numeric cells come back as
            // double.
            Assert.Equal(new object[] { "elma", 5.0 }, t.Rows[0].ItemArray);
            Assert.Equal(new object[] { "armut", 7.5 }, t.Rows[1].ItemArray);
        }

        [Fact]
        public void OlmayanSayfaHataMesajiVerir()
        {
            DataTable t = null;
            // The table is captured inside the lambda because Yakala returns the error form; an
            // empty table, not null, is expected.
            Form f = Pencere.Yakala(() => t = new ExcelReader(Dosya).belirli_sheet_yukle("Yok$"), null);
            Assert.Equal("Hata", f.Text);
            Assert.Empty(t.Rows);
        }
    }
}
