/*
 * Checks that CalendarColumn produces DateTime cells shown as short dates, and that it refuses a
 * cell template of another type.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Kutuphanem.Tests
{
    public class CalendarTests
    {
        [Fact]
        public void HucreTarihiKisaTarihOlarakGosterir()
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.Columns.Add(new CalendarColumn());
            DateTime gun = new DateTime(2024, 3, 5, 14, 30, 0);
            grid.Rows.Add(gun);

            DataGridViewCell hucre = grid.Rows[0].Cells[0];
            Assert.IsType<CalendarCell>(hucre);
            Assert.Equal(typeof(DateTime), hucre.ValueType);
            // The value has a time of day, but the formatted text must equal the short date alone,
            // so the time is dropped on display.
            Assert.Equal(gun.ToShortDateString(), hucre.FormattedValue);
        }

        [Fact]
        public void IlgisizHucreSablonuReddedilir()
        {
            CalendarColumn kolon = new CalendarColumn();
            Assert.Throws<InvalidCastException>(() => kolon.CellTemplate = new DataGridViewCheckBoxCell());
        }
    }
}
