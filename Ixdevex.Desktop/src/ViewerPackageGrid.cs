/*
 * Lists Package objects in a titled container. Its grid, bound through a BindingSource, pairs a
 * Run package operation column with a read-only Package Name column. The title uses
 * inactive-caption colours, and the content panel sits 2 pixels in from the left edge.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;


namespace Ixdevex.Desktop
{
  public class ViewerPackageGrid : PContainer
  {
    //**********  DESIGNER ATTRIBUTES  **********//

    #region Designer Attributes

    private PGrid ixdevexGrid;
    private BindingSource bindingSource;
    private PGridOperationColumn opColRunPackage;
    private PGridTextBoxColumn txtColFriendlyName;
    private IContainer components = null;

  #endregion


    //**********  CONSTRUCTION  **********//

    #region Construction

    public ViewerPackageGrid()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      // Only components is disposed here; the grid, as a child of contentPanel, is released by the
      // base control's disposal.
      if  (disposing && components != null)  components.Dispose();
      base.Dispose(disposing);
    }

  #endregion


    //**********  COMPONENT INITIALIZATION  **********//

    #region Component Initialization

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      DataGridViewCellStyle gridCellStyle = new DataGridViewCellStyle();
      ixdevexGrid = new PGrid();
      opColRunPackage = new PGridOperationColumn();
      txtColFriendlyName = new PGridTextBoxColumn();
      bindingSource = new BindingSource(components);
      contentPanel.SuspendLayout();
      ((ISupportInitialize)ixdevexGrid).BeginInit();
      ((ISupportInitialize)bindingSource).BeginInit();
      SuspendLayout();
      //
      // contentPanel
      //
      contentPanel.BackColor = SystemColors.Control;
      contentPanel.Controls.Add(ixdevexGrid);
      contentPanel.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      contentPanel.ForeColor = SystemColors.ControlText;
      contentPanel.Location = new Point(2, 22);
      contentPanel.Size = new Size(408, 158);
      //
      // titleLabel
      //
      titleLabel.BackColor = SystemColors.InactiveCaption;
      titleLabel.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      titleLabel.ForeColor = SystemColors.InactiveCaptionText;
      titleLabel.Size = new Size(408, 20);
      //
      // ixdevexGrid
      //
      ixdevexGrid.AllowUserToAddRows = false;
      ixdevexGrid.AllowUserToDeleteRows = false;
      ixdevexGrid.AutoGenerateColumns = false;
      ixdevexGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      ixdevexGrid.BackgroundColor = SystemColors.Control;
      ixdevexGrid.BorderStyle = BorderStyle.None;
      ixdevexGrid.Columns.AddRange(new DataGridViewColumn[] {
        opColRunPackage,
        txtColFriendlyName });
      ixdevexGrid.DataPropertyName = null;
      ixdevexGrid.DataSource = bindingSource;
      gridCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      gridCellStyle.BackColor = SystemColors.Window;
      gridCellStyle.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      gridCellStyle.ForeColor = SystemColors.WindowText;
      gridCellStyle.SelectionBackColor = SystemColors.Highlight;
      gridCellStyle.SelectionForeColor = SystemColors.HighlightText;
      gridCellStyle.WrapMode = DataGridViewTriState.False;
      ixdevexGrid.DefaultCellStyle = gridCellStyle;
      ixdevexGrid.Dock = DockStyle.Fill;
      ixdevexGrid.Location = new Point(0, 0);
      ixdevexGrid.Name = "ixdevexGrid";
      ixdevexGrid.RowHeadersWidth = 25;
      ixdevexGrid.ScrollBars = ScrollBars.Vertical;
      ixdevexGrid.Size = new Size(408, 158);
      ixdevexGrid.TabIndex = 0;
      //
      // opColRunPackage
      //
      opColRunPackage.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
      opColRunPackage.HeaderText = "Run package";
      opColRunPackage.Name = "opColRunPackage";
      opColRunPackage.OperationName = "Ixdevex.Package.ViewerOperations.RunPackage";
      opColRunPackage.Width = 76;
      //
      // txtColFriendlyName
      //
      txtColFriendlyName.DataPropertyName = "FriendlyName";
      txtColFriendlyName.FillWeight = 192F;
      txtColFriendlyName.HeaderText = "Package Name";
      txtColFriendlyName.MaxInputLength = 100;
      txtColFriendlyName.Name = "txtColFriendlyName";
      txtColFriendlyName.ReadOnly = true;
      //
      // bindingSource
      //
      bindingSource.DataSource = typeof(Package);
      //
      // ViewerPackageGrid
      //
      Name = "ViewerPackageGrid";
      Size = new Size(412, 182);
      TitleBackColor = SystemColors.InactiveCaption;
      TitleFont = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      TitleForeColor = SystemColors.InactiveCaptionText;
      contentPanel.ResumeLayout(false);
      ((ISupportInitialize)ixdevexGrid).EndInit();
      ((ISupportInitialize)bindingSource).EndInit();
      ResumeLayout(false);
    }

  #endregion
  }
}
