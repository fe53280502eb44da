/*
 * Covers piyot_tablo_islemleri: transposing a table around a key column, grouping one column by
 * two others with a sum or last value, and copying a DataGridView into a DataTable.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Kutuphanem.Tests
{
    public class PiyotTabloTests
    {
        [Fact]
        public void Piyot2TabloyuDevirir()
        {
            DataTable t = new DataTable();
            t.Columns.Add("Ad");
            t.Columns.Add("Ocak");
            t.Columns.Add("Subat");
            t.Rows.Add("a", "1", "2");
            t.Rows.Add("b", "3", "4");

            // Each value of Ad becomes a column and each other column becomes a row, so Ocak
            // yields the row Ocak, 1, 3.
            DataTable r = piyot_tablo_islemleri.piyot_tablo2(t, "Ad");

            Assert.Equal(new[] { "Ad", "a", "b" }, new[] { r.Columns[0].ColumnName, r.Columns[1].ColumnName, r.Columns[2].ColumnName });
            Assert.Equal(2, r.Rows.Count);
            Assert.Equal(new object[] { "Ocak", "1", "3" }, r.Rows[0].ItemArray);
            Assert.Equal(new object[] { "Subat", "2", "4" }, r.Rows[1].ItemArray);

            // A second row with key a would give a duplicate column name, which must throw.
            t.Rows.Add("a", "5", "6");
            Assert.Throws<Exception>(() => piyot_tablo_islemleri.piyot_tablo2(t, "Ad"));
        }

        static DataTable Satislar()
        {
            DataTable t = new DataTable();
            t.Columns.Add("ay");
            t.Columns.Add("ürün adı");
            t.Columns.Add("tutar");
            t.Rows.Add("Ocak", "elma", "5");
            t.Rows.Add("Subat", "elma", "7");
            t.Rows.Add("Ocak", "armut", "2");
            t.Rows.Add("Ocak", "elma", "3");
            return t;
        }

        [Fact]
        public void Piyot1XeGoreYdenZyiToplarVeBoslariDoldurur()
        {
            DataTable t = Satislar();
            // The row with an empty amount adds nothing, so elma in Ocak sums 5 + 3 to 8.
            t.Rows.Add("Ocak", "elma", "");
            DataTable r = piyot_tablo_islemleri.piyot_tablo_1(t, "ay", "ürün adı", "tutar", "-", true);

            Assert.Equal(new[] { "ürün adı", "Ocak", "Subat" }, new[] { r.Columns[0].ColumnName, r.Columns[1].ColumnName, r.Columns[2].ColumnName });
            Assert.Equal(2, r.Rows.Count);
            Assert.Equal(new object[] { "elma", "8", "7" }, r.Rows[0].ItemArray);
            // armut has no Subat row, so that cell gets the fill value "-".
            Assert.Equal(new object[] { "armut", "2", "-" }, r.Rows[1].ItemArray);

            // With summing off, the last value wins: elma in Ocak ends at 3, the later of 5 and 3.
            // The missing cell gets the empty fill string.
            DataTable sonDeger = piyot_tablo_islemleri.piyot_tablo_1(Satislar(), "ay", "ürün adı", "tutar", "", false);
            Assert.Equal(new object[] { "elma", "3", "7" }, sonDeger.Rows[0].ItemArray);
            Assert.Equal("", sonDeger.Rows[1]["Subat"].ToString());
        }

        [Fact]
        public void Piyot1YVeyaZVerilmezseHataVerir()
        {
            // An empty Y or Z column name must throw instead of returning a table.
            Assert.Throws<Exception>(() => piyot_tablo_islemleri.piyot_tablo_1(Satislar(), "ay", "", "tutar", "", false));
            Assert.Throws<Exception>(() => piyot_tablo_islemleri.piyot_tablo_1(Satislar(), "ay", "ürün adı", "", "", false));
        }

        [Fact]
        public void DatagridTabloyaDonerSonKolonVeUcSatirHaric()
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.Columns.Add("a", "A");
            grid.Columns.Add("b", "B");
            grid.Columns.Add("c", "C");
            for (int i = 0; i < 5; i++)
                grid.Rows.Add("a" + i, "b" + i, "c" + i);

            // Five rows by three columns come back as two by two: the last column and the last
            // three rows are dropped, and the headers become column names.
            DataTable t = piyot_tablo_islemleri.datagridi_tabloya_don(grid);

            Assert.Equal(2, t.Columns.Count);
            Assert.Equal("A", t.Columns[0].ColumnName);
            Assert.Equal("B", t.Columns[1].ColumnName);
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal(new object[] { "a1", "b1" }, t.Rows[1].ItemArray);
        }
    }
}
