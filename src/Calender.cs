/*
 * Adds a date-picking column to a DataGridView. CalendarColumn uses CalendarCell as its template.
 * When the user starts editing, the grid creates the type named by CalendarCell.EditType, which is
 * a CalendarEditingControl, and InitializeEditingControl loads the cell's date into it. While
 * editing, each change of the picker's value marks the control as changed and the grid's current
 * cell as dirty, and the grid reads the edited text back through EditingControlFormattedValue.
 * Cells hold DateTime values shown in the short date format.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Kutuphanem
{
    // Calendar column

    public class CalendarColumn : DataGridViewColumn
    {
        /// <summary>
        /// Passing a CalendarCell to the base constructor makes it the template that each new row's
        /// cell in this column is cloned from.
        /// </summary>
        public CalendarColumn() : base(new CalendarCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // A null template is let through; a non-null value is rejected unless its runtime type
            // is CalendarCell or one of CalendarCell's base types.
            set
            {
                // Ensure that the cell used for the template is a CalendarCell.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(CalendarCell)))
                {
                    throw new InvalidCastException("Must be a CalendarCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    public class CalendarCell : DataGridViewTextBoxCell
    {

        /// <summary>
        /// The "d" format makes the grid display the value as a short date in the current culture,
        /// matching the picker's Short format.
        /// </summary>
        public CalendarCell()
            : base()
        {
            // Use the short date format.
            this.Style.Format = "d";
        }

        public override void InitializeEditingControl(int rowIndex, object
            initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue,
                dataGridViewCellStyle);

            // The grid calls this after it has created or reused the editing control, so
            // EditingControl is an instance of the type returned by EditType.
            CalendarEditingControl ctl =
                DataGridView.EditingControl as CalendarEditingControl;

            // An empty or database-null cell opens the picker on DefaultNewRowValue, which is the
            // current date and time; any other value must be a DateTime or the cast throws.
            if (this.Value == null || this.Value == DBNull.Value)
                ctl.Value = (DateTime)this.DefaultNewRowValue;
            else
                ctl.Value = (DateTime)this.Value;

        }
        /// <summary>
        /// The grid reads this to decide which control type to create when a cell of this kind
        /// enters edit mode.
        /// </summary>
        public override Type EditType
        {
            get
            {
                return typeof(CalendarEditingControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                // Return the type of the value that CalendarCell contains.
                return typeof(DateTime);
            }
        }

        /// <summary>
        /// Evaluated on each access, so a new row gets the date and time at which it is read rather
        /// than a fixed value.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return DateTime.Now;
            }
        }
    }



    class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {

        private DataGridView dataGridView;
        /// <summary>
        /// Reported to the grid through EditingControlValueChanged; it is set on every picker value
        /// change, and the grid resets it through the setter.
        /// </summary>
        private bool valueChanged = false;
        private int rowIndex;

        public CalendarEditingControl()
        {
            this.Format = DateTimePickerFormat.Short;
        }
        public object EditingControlFormattedValue
        {
            get
            {
                // Returns the date only, formatted with the current culture, so any time part of
                // Value is dropped from the text.
                return this.Value.ToShortDateString();
            }
            set
            {
                // Non-string values are ignored; a string that DateTime.Parse cannot read throws
                // FormatException.
                if (value is String)
                {
                    this.Value = DateTime.Parse((String)value);

                }
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts 
            context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the font and the drop-down calendar's colours follow the cell style; the box
            // showing the date keeps its own colours.
            this.Font = dataGridViewCellStyle.Font;
            this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
            this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }



        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }



        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Let the DateTimePicker handle the keys listed.
            switch (key & Keys.KeyCode)
            {
                // Masking with Keys.KeyCode drops Shift, Ctrl and Alt, so Shift+Left also matches.
                // Returning true keeps these navigation keys in the picker for moving between date
                // parts; any other key is left to the grid.
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Left empty because the picker has no text selection to prepare.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        /// <summary>
        /// False tells the grid that it does not need to move or resize the control when the value
        /// changes.
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                return base.Cursor;
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // Notify the DataGridView that the contents of the cell
            // have changed.
            valueChanged = true;
            // Flags the cell as dirty so the grid commits the picked value when editing ends; this
            // needs the grid to have set EditingControlDataGridView before any value change.
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
