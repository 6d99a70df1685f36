/*
 * A bordered panel with a title bar that holds a read-only grid of Implementation rows: a Show
 * operation column, then module type, type name, name prefix and a control-properties access
 * column. The BindingSource is given only the Implementation type, so the grid shows its columns
 * but no rows until a list is supplied.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    /// <summary>
    /// Relies on PContainer's contentPanel and titleLabel. InitializeComponent stacks an 18-pixel
    /// title over a 182-pixel content panel to fill the 600 by 200 control.
    /// </summary>
    public class ImplementationGrid : PContainer
    {
        /// <summary>
        /// AutoGenerateColumns is off, so only the five columns added in InitializeComponent
        /// appear, and users can neither add nor delete rows.
        /// </summary>
        private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
        /// <summary>
        /// The components container owns this, so Dispose releases it along with the control.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
        /// <summary>
        /// The three fill columns all weigh 224, so they split the leftover width equally, while
        /// Show and Control Properties size themselves to their headers.
        /// </summary>
        private Ixdevex.UI.Desktop.PGridComboBoxColumn cboColModuleType;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColTypeName;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColNamePrefix;
        /// <summary>
        /// Binds ControlProperties and draws the image read from this class's resources under
        /// gacColControlProperties.Image.
        /// </summary>
        private Ixdevex.UI.Desktop.PGridAccessColumn gacColControlProperties;
        private System.ComponentModel.IContainer components = null;

        public ImplementationGrid()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImplementationGrid));
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.cboColModuleType = new Ixdevex.UI.Desktop.PGridComboBoxColumn();
            this.txtColTypeName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColNamePrefix = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.gacColControlProperties = new Ixdevex.UI.Desktop.PGridAccessColumn();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.ixdevexGrid);
            this.contentPanel.Location = new System.Drawing.Point(0, 18);
            this.contentPanel.Size = new System.Drawing.Size(600, 182);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size = new System.Drawing.Size(600, 18);
            // 
            // ixdevexGrid
            // 
            this.ixdevexGrid.AllowUserToAddRows = false;
            this.ixdevexGrid.AllowUserToDeleteRows = false;
            this.ixdevexGrid.AutoGenerateColumns = false;
            this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.opColShow,
            this.cboColModuleType,
            this.txtColTypeName,
            this.txtColNamePrefix,
            this.gacColControlProperties});
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle;
            this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
            this.ixdevexGrid.Name = "ixdevexGrid";
            this.ixdevexGrid.RowHeadersWidth = 25;
            this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ixdevexGrid.Size = new System.Drawing.Size(600, 182);
            this.ixdevexGrid.TabIndex = 0;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Implementation);
            // 
            // opColShow
            // 
            this.opColShow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.opColShow.HeaderText = "Show";
            this.opColShow.Name = "opColShow";
            this.opColShow.OperationName = "Ixdevex.Persistent.Object.Show";
            this.opColShow.Parameters = null;
            this.opColShow.Width = 40;
            // 
            // cboColModuleType
            // 
            this.cboColModuleType.DataPropertyName = "ModuleType";
            this.cboColModuleType.FillWeight = 224F;
            this.cboColModuleType.HeaderText = "Module Type";
            this.cboColModuleType.Name = "cboColModuleType";
            this.cboColModuleType.ReadOnly = true;
            // 
            // txtColTypeName
            // 
            this.txtColTypeName.DataPropertyName = "TypeName";
            this.txtColTypeName.FillWeight = 224F;
            this.txtColTypeName.HeaderText = "Type Name";
            this.txtColTypeName.MaxInputLength = 100;
            this.txtColTypeName.Name = "txtColTypeName";
            this.txtColTypeName.ReadOnly = true;
            // 
            // txtColNamePrefix
            // 
            this.txtColNamePrefix.DataPropertyName = "NamePrefix";
            this.txtColNamePrefix.FillWeight = 224F;
            this.txtColNamePrefix.HeaderText = "Name Prefix";
            this.txtColNamePrefix.MaxInputLength = 6;
            this.txtColNamePrefix.Name = "txtColNamePrefix";
            this.txtColNamePrefix.ReadOnly = true;
            // 
            // gacColControlProperties
            // 
            this.gacColControlProperties.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gacColControlProperties.DataPropertyName = "ControlProperties";
            this.gacColControlProperties.DisplayLayout = null;
            this.gacColControlProperties.HeaderText = "Control Properties";
            this.gacColControlProperties.Image = ((System.Drawing.Image)(resources.GetObject("gacColControlProperties.Image")));
            this.gacColControlProperties.ImageKey = "Show";
            this.gacColControlProperties.Name = "gacColControlProperties";
            this.gacColControlProperties.PaneName = null;
            this.gacColControlProperties.ReadOnly = true;
            this.gacColControlProperties.Width = 96;
            // 
            // ImplementationGrid
            // 
            this.Name = "ImplementationGrid";
            this.Size = new System.Drawing.Size(600, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderType = Ixdevex.BorderType.Single;
            this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
