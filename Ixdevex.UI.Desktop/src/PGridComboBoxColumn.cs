using System;
using System.Windows.Forms;
using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// This class is used to represent a column of DataGridView showing a dropdown combo box
    /// as its cell display, and where that combo box can be populated with combo items of the
    /// stored object's own class member types.
    /// </summary>
    public class PGridComboBoxColumn : DataGridViewComboBoxColumn, IPGridColumn {
        private BindingSource fullList;     // contains all linked objects
        private BindingSource cellList;     // contains the potential values for one cell
        private Member columnMember;
        private Property columnProperty;
        private LinkageEventHandler addedObjectHandler;
        private IIxdevexList allObjects;

        /// <summary>
        /// Default constructor - should be used within the Visual Studio 2005 designer.
        /// </summary>
        public PGridComboBoxColumn() {
            addedObjectHandler = AllObjects_Changed;
            CellTemplate = new PGridComboBoxCell();
        }

        /// <summary>
        /// A combo box cell that commits the value of the item chosen (none for the empty object, the row's
        /// own when nothing is chosen), where Mono's own commits the item's text; that begins an edit with
        /// the row's value chosen; and writes to its row only a value that differs from the row's.
        /// </summary>
        class PGridComboBoxCell : DataGridViewComboBoxCell {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
                System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter) {
                ComboBox editor = DataGridView == null ? null : DataGridView.EditingControl as ComboBox;
                if (editor == null)
                    return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
                if (editor.SelectedIndex < 0) return GetValue(RowIndex);    // nothing chosen: the row keeps its value
                Persistent chosen = editor.SelectedValue as Persistent;
                return chosen != null && Persistent.IsEmptyOrNull(chosen) ? null : editor.SelectedValue;
            }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                object value = GetValue(rowIndex);
                if (value != null) ((ComboBox)DataGridView.EditingControl).SelectedValue = value;    // Mono's chooses the list's first item
            }

            protected override bool SetValue(int rowIndex, object value) {
                return !object.Equals(value, GetValue(rowIndex)) && base.SetValue(rowIndex, value);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (allObjects != null) allObjects.Changed -= addedObjectHandler;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method binds this column to the PGrid containing it.
        /// </summary>
        /// <param name="pg">The containing PGrid.</param>
        public void SetBindings(PGrid pg) {
            if (allObjects != null) allObjects.Changed -= addedObjectHandler;
            allObjects = (IIxdevexList) ((BindingSource) pg.DataSource).DataSource;
            columnMember = ((IClassified)allObjects).Class.FindMember(0, DataPropertyName);   // misses if there are multiple static properties or slots of the same name
            columnProperty = columnMember as Property;
            DataClass dataClass = columnMember.MemberClass as DataClass;

            if (dataClass != null && dataClass.IsMultiValue) {
                // Simple picklist descended from an enum
                DataSource = ((PersistentClass)dataClass).TargetType.GetField("sourcePairs").GetValue(null);
                DisplayMember = "text";
                ValueMember = "ordinal";
            } else if (columnProperty != null && columnProperty.FromClauseAccessString != String.Empty) {
                // Data picklist
                if (fullList != null) {
                    // Implies rebind - cleanup old bindings
                    DataSource = null;
                    fullList.Dispose();
                    cellList.Dispose();
                }
                fullList = new BindingSource();
                fullList.DataSource = typeof(Persistent);
                cellList = new BindingSource();
                cellList.DataSource = typeof(Persistent);

                foreach (Persistent container in allObjects) {
                    Persistent item = (Persistent) (container.GetType().GetProperty(DataPropertyName).GetValue(container, null));
                    if (item != null && !fullList.Contains(item)) fullList.Add(item);
                }
                DataSource = fullList;
                DisplayMember = "NominativeText";
                ValueMember = "ThisObj";
                allObjects.Changed += addedObjectHandler;
            }
        }

        /// <summary>
        /// This method is called whenever an item links itself into allObjects.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="args">Allows the containing collection and the new containee to be identified.</param>
        void AllObjects_Changed(object sender, LinkageEventArgs args) {
            if (args.Reason == LinkageEventArgs.EventReason.LinkCreation) {
                Persistent added = args.Containee;
                if (added == null) return;
                Persistent pickable = (Persistent)(added.GetType().GetProperty(DataPropertyName).GetValue(added, null));
                if (pickable != null && !fullList.Contains(pickable)) fullList.Add(pickable);
            }
        }

        /// <summary>
        /// This method prepares a cell for editing, by providing it with its array of legitimate options.
        /// </summary>
        /// <param name="cell">The cell that is about to begin editing.</param>
        public void BeginEdit(DataGridViewCell cell) {
            PGrid pg = this.DataGridView as PGrid;
            if (pg != null && cellList != null) {
                Persistent row = pg.GetRowObject(cell.RowIndex);
                if (row != null) {
                    cellList.Clear();
                    cellList.Add(columnMember.MemberObjectClass.EmptyObject);
                    IIxdevexList pList = columnProperty == null ? null : (IIxdevexList) row.Traverse(columnProperty.FromClauseAccessString);
                    if (pList != null) {
                        foreach (Persistent p in pList) cellList.Add(p);
                    }
                    ((DataGridViewComboBoxCell) cell).DataSource = cellList;
                }
            }
        }

        /// <summary>
        /// This method restores the cell to its pre-edit state and fixes up references if necessary.
        /// </summary>
        /// <param name="cell">The cell which is exiting edit mode.</param>
        public void EndEdit(DataGridViewCell cell) {
            PGrid pg = this.DataGridView as PGrid;
            if (pg != null && cellList != null) {
                Persistent row = pg.GetRowObject(cell.RowIndex);
                if (row != null) {
                    Persistent cellValue = cell.Value as Persistent;
                    if (cellValue == null || Persistent.IsEmptyOrNull(cellValue)) {
                        cellValue = null;
                        cell.Value = null;
                    }
                    if(cellValue != null && !fullList.Contains(cellValue)) fullList.Add(cellValue);
                    ((DataGridViewComboBoxCell) cell).DataSource = fullList;
                }
            }
        }

        /// <summary>
        /// This method performs a default validation.
        /// </summary>
        public bool Validating(DataGridViewCell cell) {
            return true;
        }
    }
}
