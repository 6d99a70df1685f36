/*
 * Shows ClassCategory objects read-only in a titled grid bound through a BindingSource. Its Name
 * and Flag Set columns have equal fill weights, so they split the grid's width evenly.
 */
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class ClassCategoryGrid : PContainer
    {
        public ClassCategoryGrid()
        {
            InitializeComponent();
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Designer Code

        /// <summary>
        /// Users cannot add or delete rows, and column auto-generation is off, so only these two
        /// columns appear.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dgvcsDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.components = new System.ComponentModel.Container();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtColName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColFlagSet = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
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
            this.txtColName,
            this.txtColFlagSet});
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dgvcsDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvcsDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dgvcsDefaultCellStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvcsDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvcsDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvcsDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvcsDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ixdevexGrid.DefaultCellStyle = dgvcsDefaultCellStyle;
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
            this.bindingSource.DataSource = typeof(ClassCategory);
            // 
            // txtColName
            // 
            this.txtColName.DataPropertyName = "Name";
            this.txtColName.FillWeight = 224F;
            this.txtColName.HeaderText = "Name";
            this.txtColName.MaxInputLength = 100;
            this.txtColName.Name = "txtColName";
            this.txtColName.ReadOnly = true;
            // 
            // txtColFlagSet
            // 
            this.txtColFlagSet.DataPropertyName = "FlagSet";
            this.txtColFlagSet.FillWeight = 224F;
            this.txtColFlagSet.HeaderText = "Flag Set";
            this.txtColFlagSet.MaxInputLength = 0;
            this.txtColFlagSet.Name = "txtColFlagSet";
            this.txtColFlagSet.ReadOnly = true;
            // 
            // ClassCategoryGrid
            // 
            this.Name = "ClassCategoryGrid";
            this.Size = new System.Drawing.Size(600, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderType = BorderType.ThreeD;
            this.TitleVisibility = TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColFlagSet;
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
