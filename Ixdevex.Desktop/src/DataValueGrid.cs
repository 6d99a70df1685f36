/*
 * A read-only grid of the DataValue rows of a data class (DataClassForm, "DataValues"): ordinal,
 * textual value and friendly value. Data values come from the definitions, so there is no Show
 * column and nothing is edited here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class DataValueGrid : PContainer
    {
        private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
        /// <summary>
        /// Only the DataValue type is set as the source, not a list of rows. The columns bind by
        /// property name, and the grid shows no rows until a DataValue list is assigned.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn numColOrdinal;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColTextualValue;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColFriendlyValue;
        private System.ComponentModel.IContainer components = null;

        public DataValueGrid()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// In Fill mode, the weights 80:224:224 give the ordinal column 80/528 ≈ 15% of the grid
        /// width.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.numColOrdinal = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColTextualValue = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColFriendlyValue = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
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
            this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numColOrdinal,
            this.txtColTextualValue,
            this.txtColFriendlyValue});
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
            this.bindingSource.DataSource = typeof(DataValue);
            // 
            // numColOrdinal
            // 
            this.numColOrdinal.DataPropertyName = "Ordinal";
            dataGridViewCellStyle2.Format = "G";
            this.numColOrdinal.DefaultCellStyle = dataGridViewCellStyle2;
            this.numColOrdinal.FillWeight = 80F;
            this.numColOrdinal.HeaderText = "Ordinal";
            this.numColOrdinal.Name = "numColOrdinal";
            this.numColOrdinal.ReadOnly = true;
            // 
            // txtColTextualValue
            // 
            this.txtColTextualValue.DataPropertyName = "TextualValue";
            this.txtColTextualValue.FillWeight = 224F;
            this.txtColTextualValue.HeaderText = "Value";
            this.txtColTextualValue.MaxInputLength = 100;
            this.txtColTextualValue.Name = "txtColTextualValue";
            this.txtColTextualValue.ReadOnly = true;
            // 
            // txtColFriendlyValue
            // 
            this.txtColFriendlyValue.DataPropertyName = "FriendlyValue";
            this.txtColFriendlyValue.FillWeight = 224F;
            this.txtColFriendlyValue.HeaderText = "Friendly Value";
            this.txtColFriendlyValue.MaxInputLength = 100;
            this.txtColFriendlyValue.Name = "txtColFriendlyValue";
            this.txtColFriendlyValue.ReadOnly = true;
            // 
            // DataValueGrid
            // 
            this.Name = "DataValueGrid";
            this.Size = new System.Drawing.Size(600, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
