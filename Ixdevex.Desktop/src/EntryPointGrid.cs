/*
 * Shows EntryPoint objects in a titled container. A grid bound through a BindingSource lists
 * friendly name, name and object class in read-only text columns, led by a Show operation column.
 * The constructor builds everything in InitializeComponent, and Dispose releases the components
 * container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;


namespace Ixdevex.Desktop
{
  public class EntryPointGrid : PContainer
  {
    //**********  DESIGNER ATTRIBUTES  **********//

    #region Designer Attributes

    private PGrid ixdevexGrid;
    /// <summary>
    /// Created with components as its container, so disposing components also disposes it.
    /// </summary>
    private BindingSource bindingSource;
    private PGridOperationColumn opColShow;
    private PGridTextBoxColumn txtColFriendlyName;
    private PGridTextBoxColumn txtColName;
    private PGridTextBoxColumn nomColObjectClass;
    private IContainer components = null;

  #endregion


    //**********  CONSTRUCTION  **********//

    #region Construction

    public EntryPointGrid()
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
      ixdevexGrid = new PGrid();
      bindingSource = new BindingSource(components);
      opColShow = new PGridOperationColumn();
      txtColFriendlyName = new PGridTextBoxColumn();
      txtColName = new PGridTextBoxColumn();
      nomColObjectClass = new PGridTextBoxColumn();
      contentPanel.SuspendLayout();
      ((ISupportInitialize)ixdevexGrid).BeginInit();
      ((ISupportInitialize)bindingSource).BeginInit();
      SuspendLayout();
      //
      // contentPanel
      //
      contentPanel.Controls.Add(ixdevexGrid);
      contentPanel.Location = new Point(0, 18);
      contentPanel.Size = new Size(600, 182);
      //
      // titleLabel
      //
      titleLabel.BackColor = SystemColors.GradientActiveCaption;
      titleLabel.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      titleLabel.ForeColor = SystemColors.ControlText;
      titleLabel.Size = new Size(600, 18);
      //
      // ixdevexGrid
      //
      ixdevexGrid.AllowUserToAddRows = false;
      ixdevexGrid.AllowUserToDeleteRows = false;
      ixdevexGrid.AutoGenerateColumns = false;
      ixdevexGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      ixdevexGrid.BorderStyle = BorderStyle.None;
      ixdevexGrid.Columns.AddRange(new DataGridViewColumn[] {
        opColShow,
        txtColFriendlyName,
        txtColName,
        nomColObjectClass });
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
      ixdevexGrid.Size = new Size(600, 182);
      ixdevexGrid.TabIndex = 0;
      //
      // bindingSource
      //
      bindingSource.DataSource = typeof(EntryPoint);
      //
      // opColShow
      //
      opColShow.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
      opColShow.HeaderText = "Show";
      opColShow.Name = "opColShow";
      opColShow.OperationName = "Ixdevex.Persistent.Object.Show";
      opColShow.Parameters = null;
      opColShow.Width = 40;
      //
      // txtColFriendlyName
      //
      txtColFriendlyName.DataPropertyName = "FriendlyName";
      txtColFriendlyName.FillWeight = 224F;
      txtColFriendlyName.HeaderText = "Friendly Name";
      txtColFriendlyName.MaxInputLength = 100;
      txtColFriendlyName.Name = "txtColFriendlyName";
      txtColFriendlyName.ReadOnly = true;
      //
      // txtColName
      //
      txtColName.DataPropertyName = "Name";
      txtColName.FillWeight = 224F;
      txtColName.HeaderText = "Name";
      txtColName.MaxInputLength = 100;
      txtColName.Name = "txtColName";
      txtColName.ReadOnly = true;
      //
      // nomColObjectClass
      //
      nomColObjectClass.DataPropertyName = "ObjectClass";
      nomColObjectClass.FillWeight = 224F;
      nomColObjectClass.HeaderText = "Object Class";
      nomColObjectClass.Name = "nomColObjectClass";
      nomColObjectClass.ReadOnly = true;
      //
      // EntryPointGrid
      //
      Name = "EntryPointGrid";
      Size = new Size(600, 200);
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
