namespace Ixdevex.UI.Desktop
{
  partial class ChoiceGrid
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle gridCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
      this.ixdevexGrid = new PGrid();
      this.imgColSelect = new System.Windows.Forms.DataGridViewImageColumn();
      this.chkColSelected = new PGridCheckBoxColumn();
      this.txtColValue1 = new PGridTextBoxColumn();
      this.txtColValue2 = new PGridTextBoxColumn();
      this.txtColValue3 = new PGridTextBoxColumn();
      this.txtColValue4 = new PGridTextBoxColumn();
      this.txtColValue5 = new PGridTextBoxColumn();
      this.txtColValue6 = new PGridTextBoxColumn();
      this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
      this.SuspendLayout();
      // 
      // contentPanel
      // 
      this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
      this.contentPanel.Controls.Add(this.ixdevexGrid);
      this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.contentPanel.Location = new System.Drawing.Point(0, 0);
      this.contentPanel.Size = new System.Drawing.Size(600, 200);
      // 
      // titleLabel
      // 
      this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.titleLabel.Size = new System.Drawing.Size(600, 0);
      // 
      // ixdevexGrid
      // 
      this.ixdevexGrid.AllowUserToAddRows = false;
      this.ixdevexGrid.AllowUserToDeleteRows = false;
      this.ixdevexGrid.AutoGenerateColumns = false;
      this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.imgColSelect,
        this.chkColSelected,
        this.txtColValue1,
        this.txtColValue2,
        this.txtColValue3,
        this.txtColValue4,
        this.txtColValue5,
        this.txtColValue6});
      this.ixdevexGrid.DataPropertyName = null;
      this.ixdevexGrid.DataSource = this.bindingSource;
      gridCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      gridCellStyle.BackColor = System.Drawing.SystemColors.Window;
      gridCellStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      gridCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      gridCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      gridCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      gridCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.ixdevexGrid.DefaultCellStyle = gridCellStyle;
      this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
      this.ixdevexGrid.Name = "ixdevexGrid";
      this.ixdevexGrid.RowHeadersWidth = 25;
      this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.ixdevexGrid.Size = new System.Drawing.Size(600, 200);
      this.ixdevexGrid.TabIndex = 0;
      this.ixdevexGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ixdevexGrid_CellContentClick);
      // 
      // imgColSelect
      // 
      this.imgColSelect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
      this.imgColSelect.HeaderText = "Select";
      this.imgColSelect.Name = "imgColSelect";
      this.imgColSelect.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.imgColSelect.Width = 43;
      // 
      // chkColSelected
      // 
      this.chkColSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
      this.chkColSelected.DataPropertyName = "Selected";
      this.chkColSelected.HeaderText = "Selected";
      this.chkColSelected.Name = "chkColSelected";
      this.chkColSelected.Visible = false;
      this.chkColSelected.Width = 55;
      // 
      // txtColValue1
      // 
      this.txtColValue1.DataPropertyName = "Value1";
      this.txtColValue1.FillWeight = 32F;
      this.txtColValue1.HeaderText = "Value1";
      this.txtColValue1.MaxInputLength = 1000;
      this.txtColValue1.Name = "txtColValue1";
      this.txtColValue1.ReadOnly = true;
      this.txtColValue1.Visible = false;
      // 
      // txtColValue2
      // 
      this.txtColValue2.DataPropertyName = "Value2";
      this.txtColValue2.FillWeight = 32F;
      this.txtColValue2.HeaderText = "Value2";
      this.txtColValue2.MaxInputLength = 1000;
      this.txtColValue2.Name = "txtColValue2";
      this.txtColValue2.ReadOnly = true;
      this.txtColValue2.Visible = false;
      // 
      // txtColValue3
      // 
      this.txtColValue3.DataPropertyName = "Value3";
      this.txtColValue3.FillWeight = 32F;
      this.txtColValue3.HeaderText = "Value3";
      this.txtColValue3.MaxInputLength = 1000;
      this.txtColValue3.Name = "txtColValue3";
      this.txtColValue3.ReadOnly = true;
      this.txtColValue3.Visible = false;
      // 
      // txtColValue4
      // 
      this.txtColValue4.DataPropertyName = "Value4";
      this.txtColValue4.FillWeight = 32F;
      this.txtColValue4.HeaderText = "Value4";
      this.txtColValue4.MaxInputLength = 1000;
      this.txtColValue4.Name = "txtColValue4";
      this.txtColValue4.ReadOnly = true;
      this.txtColValue4.Visible = false;
      // 
      // txtColValue5
      // 
      this.txtColValue5.DataPropertyName = "Value5";
      this.txtColValue5.FillWeight = 32F;
      this.txtColValue5.HeaderText = "Value5";
      this.txtColValue5.MaxInputLength = 1000;
      this.txtColValue5.Name = "txtColValue5";
      this.txtColValue5.ReadOnly = true;
      this.txtColValue5.Visible = false;
      // 
      // txtColValue6
      // 
      this.txtColValue6.DataPropertyName = "Value6";
      this.txtColValue6.FillWeight = 32F;
      this.txtColValue6.HeaderText = "Value6";
      this.txtColValue6.MaxInputLength = 1000;
      this.txtColValue6.Name = "txtColValue6";
      this.txtColValue6.ReadOnly = true;
      this.txtColValue6.Visible = false;
      // 
      // bindingSource
      // 
      this.bindingSource.DataSource = typeof(Choice);
      // 
      // ChoiceGrid
      // 
      this.Name = "ChoiceGrid";
      this.Size = new System.Drawing.Size(600, 200);
      this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.BorderType = new BorderType(1);
      this.Controls.SetChildIndex(this.titleLabel, 0);
      this.Controls.SetChildIndex(this.contentPanel, 0);
      ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.BindingSource bindingSource;
    private PGrid ixdevexGrid;
    private System.Windows.Forms.DataGridViewImageColumn imgColSelect;
    private PGridCheckBoxColumn chkColSelected;
    private PGridTextBoxColumn txtColValue1;
    private PGridTextBoxColumn txtColValue2;
    private PGridTextBoxColumn txtColValue3;
    private PGridTextBoxColumn txtColValue4;
    private PGridTextBoxColumn txtColValue5;
    private PGridTextBoxColumn txtColValue6;
  }
}
