using System;
using System.Windows.Forms;
using Ixdevex;
using System.ComponentModel;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// Represents a DataGridView column each of whose cells displays a button or a link leading to a descent into
    /// a child collection of its row objects.
    /// </summary>
    public class PGridAccessColumn : DataGridViewImageColumn, IPGridColumn {
        private Layout displayLayout;
        private string paneName;
        private Member columnMember;
        private string imageKey;
        private string dataPropertyName;
        private bool handlerBound;

        /// <summary>
        /// A new PAccessGridColumn should be constructed in the Visual Studio 2005 designer.  
        /// It can also be constructed in code.
        /// </summary>
        public PGridAccessColumn() {
        }

        /// <summary>
        /// This property is automatically set when the parent grid is bound to a collection object.
        /// It holds the layout for that collection object's Class, which is used to find the CollectionPane
        /// when a suitable child collection is displayed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Layout DisplayLayout {
            get { return displayLayout; }
            set { displayLayout = value; }
        }

        /// <summary>
        /// This property holds the name of the collection pane to be used when a desired child collection
        /// is to be displayed.  It should be the name of a pane within the Layout for the target Class, but
        /// can be omitted, in which case the default pane for the target Class will be used instead.
        /// </summary>
        [Category("Behavior"), Description("The name of the pane in which the bound object is displayed."), DefaultValue(null)]
        public string PaneName {
            get { return paneName; }
            set { paneName = value; }
        }

        /// <summary>
        /// This property can be used to supply an alternative image for this column's cells.  It must appear
        /// as a key within the collection Ixdevex.UI.Desktop.PWindow.StandardImageList.
        /// </summary>
        [Description("The key of the desired image to show in each cell.  This key indexes PWindow.StandardImageList."), Category("Appearance"), DefaultValue(null)]
        public string ImageKey {
            get { return imageKey; }
            set {
                imageKey = value;
                if (String.IsNullOrEmpty(imageKey)) Image = null;
                else Image = PWindow.StandardImageList.Images[imageKey];
            }
        }

        /// <summary>
        /// This property gets or sets the name of the child collection to be displayed when this column is clicked.
        /// </summary>
        [Description("The name of the child collection which will be displayed when this column is clicked."), Category("Data")]
        public string DataPropertyName {
            get { return dataPropertyName; }
            set { dataPropertyName = value; }
        }

        /// <summary>
        /// This method is called by Ixdevex upon creation of this column.  This ensures that the button and
        /// its ContentClick handler are bound to the correct PGrid.
        /// </summary>
        /// <param name="pGrid">The PGrid that is hosting this column.</param>
        public void SetBindings(PGrid pGrid) {
            columnMember = ((IClassified)pGrid.BoundCollection).Class.FindMember(0, dataPropertyName);   // misses if there are multiple static properties or slots of the same name, but ensures that we get an IIxdevexList
            if (!handlerBound) {
                pGrid.CellContentClick += new DataGridViewCellEventHandler(ixdevexGrid_CellContentClick);
                handlerBound = true;
            }
            if(Image == null) Image = PWindow.StandardImageList.Images["Show"];
        }

        /// <summary>
        /// Upon a single click inside a cell, try to descend to the appropriate child collection; ignore all
        /// other click events.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Used to determine if the clicked column was, in fact, this AccessColumn.</param>
        private void ixdevexGrid_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            if (this.Index != e.ColumnIndex || e.RowIndex < 0) return;

            PGrid pGrid = this.DataGridView as PGrid;
            if (pGrid == null) return;

            Persistent rowObject = pGrid.GetRowObject(e.RowIndex);
            if (rowObject == null) return;
            
            IClassified childObject = (IClassified) columnMember.GetMemberValueFor(rowObject);
            PWindow pWindow = pGrid.FindForm() as PWindow;
            if (pWindow != null && pWindow.Modal) pWindow.UI.Warn("{0} cannot be shown from a modal window", childObject == null ? dataPropertyName : childObject.TitleText);
            else {
                ExecutionResultHandler erh = PWindow.FindHandler(this.DataGridView);
                if (childObject is Persistent) {
                    Operation.Show.ExecuteConcurrent(erh, (Persistent) childObject, null, displayLayout, paneName);
                } else if (childObject is IIxdevexList) {
                    Operation.Show.ExecuteConcurrent(erh, null, (IIxdevexList)childObject, displayLayout, paneName);
                }
            }
        }

        /// <summary>
        /// Provides default IPGridColumn behaviour when a cell enters edit mode.  The cell is passed in here
        /// because it may not be CurrentCell at the point where this method is being called.
        /// </summary>
        public void BeginEdit(System.Windows.Forms.DataGridViewCell cell) { }

        /// <summary>
        /// Provides default IPGridColumn behaviour when a cell exits edit mode.  The cell is passed in here
        /// because it may not be CurrentCell at the point where this method is being called.
        /// </summary>
        public void EndEdit(System.Windows.Forms.DataGridViewCell cell) { }

        /// <summary>
        /// Provides default IPGridColumn input validation.  The relevant cell is passed in here
        /// because it may not be CurrentCell at the point where this method is being called.
        /// </summary>
        public bool Validating(System.Windows.Forms.DataGridViewCell cell) {
            return true;
        }
    }
}
