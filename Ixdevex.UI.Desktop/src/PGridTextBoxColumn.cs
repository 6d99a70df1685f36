using System;
using System.Windows.Forms;
using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// Represents a grid column containing text boxes.
    /// </summary>
    public class PGridTextBoxColumn : DataGridViewTextBoxColumn, IPGridColumn {
        private Member columnMember;
        private DataClass dataClass;
        
        /// <summary>
        /// A new TextBoxGridColumn should be created in the Visual Studio 2005 designer.
        /// </summary>
        public PGridTextBoxColumn() { CellTemplate = new PGridTextBoxCell(); }

        /// <summary>
        /// A text box cell that writes to its row only an edit that changed its text, as .NET's grid
        /// does; Mono's grid writes every edit it ends, and a click on a cell begins one.
        /// </summary>
        class PGridTextBoxCell : DataGridViewTextBoxCell {
            protected override bool SetValue(int rowIndex, object value) {
                if (IsInEditMode && !((IDataGridViewEditingControl)DataGridView.EditingControl).EditingControlValueChanged) return false;
                return base.SetValue(rowIndex, value);
            }
        }

        private DesktopUserInterface UI {
            get { return ((PWindow)DataGridView.FindForm()).UI; }
        }

        /// <summary>
        /// This method is called by Ixdevex to set up bindings for a newly created DataGridViewColumn.
        /// </summary>
        /// <param name="ixdevexGrid"></param>
        public void SetBindings(PGrid ixdevexGrid) {
            columnMember = ((IClassified)ixdevexGrid.BoundCollection).Class.FindMember(0, DataPropertyName);   // misses if there are multiple static properties or slots of the same name
            dataClass = columnMember == null ? null : columnMember.MemberClass as DataClass;
            if (dataClass != null) {
                if (dataClass.BaseDataType.TakesLength()) MaxInputLength = dataClass.Length;
                ValueType = ((PersistentClass)dataClass).TargetType;
            }
        }

        /// <summary>
        /// Provides default IPGridColumn behaviour when a cell enters edit mode.  The cell is passed in here
        /// because it may not be CurrentCell at the point where this method is being called.
        /// </summary>
        public void BeginEdit(DataGridViewCell cell) { }

        /// <summary>
        /// Provides default IPGridColumn behaviour when a cell exits edit mode.  The cell is passed in here
        /// because it may not be CurrentCell at the point where this method is being called.
        /// </summary>
        public void EndEdit(DataGridViewCell cell) { }

        /// <summary>
        /// Provides default IPGridColumn input validation.  The relevant cell is passed in here
        /// because it may not be CurrentCell at the point where this method is being called.
        /// </summary>
        public bool Validating(DataGridViewCell cell) {
            bool isValid = true;
            if (dataClass != null) {
                object failure;
                isValid = dataClass.Validate((string) cell.EditedFormattedValue, out failure);
                if (!isValid) UI.Warn((string) failure);
            }
            return isValid;
        }
    }
}
