using System;
using System.Windows.Forms;
using Ixdevex;
using System.ComponentModel;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// Represents a DataGridView column each of whose cells displays a button that runs an operation
    /// on its row object (within the grid's bound collection).
    /// </summary>
    public class PGridOperationColumn : DataGridViewImageColumn, IPGridColumn {
        private string operationName;
        private object[] parameters;
        private bool handlerBound;

        /// <summary>
        /// A new PGridOperationColumn should be constructed in the Visual Studio 2005 designer.
        /// It can also be constructed in code.
        /// </summary>
        public PGridOperationColumn() {
        }

        /// <summary>
        /// The fully qualified name of the operation run on the row object when a cell is clicked,
        /// e.g. "Ixdevex.Persistent.Object.Show".
        /// </summary>
        [Description("The fully qualified case sensitive name of the operation to execute when a cell is clicked."), Category("Behavior"), DefaultValue(null)]
        public string OperationName {
            get { return operationName; }
            set { operationName = value; }
        }

        /// <summary>
        /// Parameters passed to the operation; none when null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object[] Parameters {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// This method is called by Ixdevex upon creation of this column.  This ensures that the button and
        /// its ContentClick handler are bound to the correct PGrid.
        /// </summary>
        /// <param name="pGrid">The PGrid that is hosting this column.</param>
        public void SetBindings(PGrid pGrid) {
            if (!handlerBound) {
                pGrid.CellContentClick += new DataGridViewCellEventHandler(ixdevexGrid_CellContentClick);
                handlerBound = true;
            }
            if (Image == null && !String.IsNullOrEmpty(operationName))
                Image = PWindow.StandardImageList.Images[operationName.Substring(operationName.LastIndexOf('.') + 1)];
        }

        /// <summary>
        /// Upon a single click inside a cell, run the operation on the row object if it is enabled for it;
        /// ignore all other click events.
        /// </summary>
        private void ixdevexGrid_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            if (this.Index != e.ColumnIndex || e.RowIndex < 0) return;

            PGrid pGrid = this.DataGridView as PGrid;
            if (pGrid == null) return;

            Persistent rowObject = pGrid.GetRowObject(e.RowIndex);
            Operation operation = String.IsNullOrEmpty(operationName) ? null : Operation.FindOperation(operationName);
            PWindow pWindow = pGrid.FindForm() as PWindow;
            if (rowObject == null || operation == null || pWindow == null) return;

            OperationPresence presence = operation.Presence(pWindow.UI.Session, rowObject, pGrid.BoundCollection);
            if (!presence.IsEnabled) {
                pWindow.UI.Warn(String.IsNullOrEmpty(presence.Tooltip) ? "{0} is not available here" : presence.Tooltip, operation.FriendlyName);
                return;
            }
            ExecutionResultHandler erh = PWindow.FindHandler(this.DataGridView);
            operation.ExecuteConcurrent(erh, rowObject, pGrid.BoundCollection, parameters == null ? new object[0] : parameters);
        }

        /// <summary>
        /// Provides default IPGridColumn behaviour when a cell enters edit mode.
        /// </summary>
        public void BeginEdit(System.Windows.Forms.DataGridViewCell cell) { }

        /// <summary>
        /// Provides default IPGridColumn behaviour when a cell exits edit mode.
        /// </summary>
        public void EndEdit(System.Windows.Forms.DataGridViewCell cell) { }

        /// <summary>
        /// Provides default IPGridColumn input validation.
        /// </summary>
        public bool Validating(System.Windows.Forms.DataGridViewCell cell) {
            return true;
        }
    }
}
