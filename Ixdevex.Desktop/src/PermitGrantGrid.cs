/*
 * Lists PermitGrant objects in a titled container. Its grid, bound through a BindingSource, puts
 * Delete and Remove operation columns before the permit, granted, expires, maximum session count
 * and target columns. InitializeComponent, run by the constructor, builds and wires it all, and
 * Dispose releases the components container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;


namespace Ixdevex.Desktop
{
  public class PermitGrantGrid : PContainer
  {
    //**********  DESIGNER ATTRIBUTES  **********//

    #region Designer Attributes

    private PGrid ixdevexGrid;
    private BindingSource bindingSource;
    private PGridOperationColumn opColDelete;
    private PGridOperationColumn opColRemove;
    private PGridTextBoxColumn nomColPermit;
    private PGridTextBoxColumn datColGranted;
    /// <summary>
    /// Expires and MaximumSessionCount are the only text columns not set ReadOnly here, so their
    /// cells keep the column's default setting.
    /// </summary>
    private PGridTextBoxColumn datColExpires;
    private PGridTextBoxColumn numColMaximumSessionCount;
    private PGridTextBoxColumn nomColTarget;
    private IContainer components = null;

  #endregion


    //**********  CONSTRUCTION  **********//

    #region Construction

    public PermitGrantGrid()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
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
      DataGridViewCellStyle grantedCellStyle = new DataGridViewCellStyle();
      DataGridViewCellStyle expiresCellStyle = new DataGridViewCellStyle();
      DataGridViewCellStyle sessionCountCellStyle = new DataGridViewCellStyle();
      ixdevexGrid = new PGrid();
      bindingSource = new BindingSource(components);
      opColDelete = new PGridOperationColumn();
      opColRemove = new PGridOperationColumn();
      nomColPermit = new PGridTextBoxColumn();
      datColGranted = new PGridTextBoxColumn();
      datColExpires = new PGridTextBoxColumn();
      numColMaximumSessionCount = new PGridTextBoxColumn();
      nomColTarget = new PGridTextBoxColumn();
      contentPanel.SuspendLayout();
      ((ISupportInitialize)ixdevexGrid).BeginInit();
      ((ISupportInitialize)bindingSource).BeginInit();
      SuspendLayout();
      //
      // contentPanel
      //
      contentPanel.Controls.Add(ixdevexGrid);
      contentPanel.Location = new Point(0, 18);
      contentPanel.Size = new Size(528, 218);
      //
      // titleLabel
      //
      titleLabel.BackColor = SystemColors.GradientActiveCaption;
      titleLabel.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      titleLabel.ForeColor = SystemColors.ControlText;
      titleLabel.Size = new Size(528, 18);
      //
      // ixdevexGrid
      //
      ixdevexGrid.AllowUserToAddRows = false;
      ixdevexGrid.AllowUserToDeleteRows = false;
      ixdevexGrid.AutoGenerateColumns = false;
      ixdevexGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      ixdevexGrid.BorderStyle = BorderStyle.None;
      ixdevexGrid.Columns.AddRange(new DataGridViewColumn[] {
        opColDelete,
        opColRemove,
        nomColPermit,
        datColGranted,
        datColExpires,
        numColMaximumSessionCount,
        nomColTarget });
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
      ixdevexGrid.Size = new Size(528, 218);
      ixdevexGrid.TabIndex = 0;
      //
      // bindingSource
      //
      bindingSource.DataSource = typeof(PermitGrant);
      //
      // opColDelete
      //
      opColDelete.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
      opColDelete.HeaderText = "Delete";
      opColDelete.Name = "opColDelete";
      opColDelete.OperationName = "Ixdevex.Persistent.Collection.Delete";
      opColDelete.Parameters = null;
      opColDelete.Width = 44;
      //
      // opColRemove
      //
      opColRemove.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
      opColRemove.HeaderText = "Remove";
      opColRemove.Name = "opColRemove";
      opColRemove.OperationName = "Ixdevex.Persistent.Collection.Remove";
      opColRemove.Parameters = null;
      opColRemove.Width = 53;
      //
      // nomColPermit
      //
      nomColPermit.DataPropertyName = "Permit";
      nomColPermit.FillWeight = 224F;
      nomColPermit.HeaderText = "Permit";
      nomColPermit.Name = "nomColPermit";
      nomColPermit.ReadOnly = true;
      //
      // datColGranted
      //
      datColGranted.DataPropertyName = "Granted";
      grantedCellStyle.Format = "g";
      datColGranted.DefaultCellStyle = grantedCellStyle;
      datColGranted.FillWeight = 128F;
      datColGranted.HeaderText = "Granted";
      datColGranted.Name = "datColGranted";
      datColGranted.ReadOnly = true;
      //
      // datColExpires
      //
      datColExpires.DataPropertyName = "Expires";
      expiresCellStyle.Format = "g";
      datColExpires.DefaultCellStyle = expiresCellStyle;
      datColExpires.FillWeight = 128F;
      datColExpires.HeaderText = "Expires";
      datColExpires.Name = "datColExpires";
      //
      // numColMaximumSessionCount
      //
      numColMaximumSessionCount.DataPropertyName = "MaximumSessionCount";
      sessionCountCellStyle.Format = "G";
      numColMaximumSessionCount.DefaultCellStyle = sessionCountCellStyle;
      numColMaximumSessionCount.FillWeight = 128F;
      numColMaximumSessionCount.HeaderText = "Maximum Session Count";
      numColMaximumSessionCount.Name = "numColMaximumSessionCount";
      //
      // nomColTarget
      //
      nomColTarget.DataPropertyName = "Target";
      nomColTarget.FillWeight = 224F;
      nomColTarget.HeaderText = "Target";
      nomColTarget.Name = "nomColTarget";
      nomColTarget.ReadOnly = true;
      //
      // PermitGrantGrid
      //
      Name = "PermitGrantGrid";
      Size = new Size(528, 236);
      TitleBackColor = SystemColors.GradientActiveCaption;
      TitleFont = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      BorderType = BorderType.None;
      TitleVisibility = TitleVisibility.AlwaysVisible;
      contentPanel.ResumeLayout(false);
      contentPanel.PerformLayout();
      ((ISupportInitialize)ixdevexGrid).EndInit();
      ((ISupportInitialize)bindingSource).EndInit();
      ResumeLayout(false);
    }

  #endregion
  }
}
