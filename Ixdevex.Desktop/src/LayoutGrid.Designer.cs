using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop {
    public class LayoutGrid : PContainer {
        private PGrid ixdevexGrid;
        private BindingSource bindingSource;
        private PGridOperationColumn opColShow;
        private PGridTextBoxColumn txtColFriendlyName;
        private PGridTextBoxColumn txtColLayoutType;
        private PGridTextBoxColumn nomColLayoutStyle;
        private PGridCheckBoxColumn chkColDefaultForType;
        private PGridCheckBoxColumn chkColUseForNew;
        private IContainer components = null;

        public LayoutGrid() {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource( this.components );
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.txtColFriendlyName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColLayoutType = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.nomColLayoutStyle = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.chkColDefaultForType = new Ixdevex.UI.Desktop.PGridCheckBoxColumn();
            this.chkColUseForNew = new Ixdevex.UI.Desktop.PGridCheckBoxColumn();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add( this.ixdevexGrid );
            this.contentPanel.Location = new System.Drawing.Point( 0, 18 );
            this.contentPanel.Size = new System.Drawing.Size( 600, 182 );
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size = new System.Drawing.Size( 600, 18 );
            // 
            // ixdevexGrid
            // 
            this.ixdevexGrid.AllowUserToAddRows = false;
            this.ixdevexGrid.AllowUserToDeleteRows = false;
            this.ixdevexGrid.AutoGenerateColumns = false;
            this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ixdevexGrid.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.opColShow,
            this.txtColFriendlyName,
            this.txtColLayoutType,
            this.nomColLayoutStyle,
            this.chkColDefaultForType,
            this.chkColUseForNew} );
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ixdevexGrid.Location = new System.Drawing.Point( 0, 0 );
            this.ixdevexGrid.Name = "ixdevexGrid";
            this.ixdevexGrid.RowHeadersWidth = 25;
            this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ixdevexGrid.Size = new System.Drawing.Size( 600, 182 );
            this.ixdevexGrid.TabIndex = 0;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof( Layout );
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
            // txtColFriendlyName
            // 
            this.txtColFriendlyName.DataPropertyName = "FriendlyName";
            this.txtColFriendlyName.FillWeight = 224F;
            this.txtColFriendlyName.HeaderText = "Friendly Name";
            this.txtColFriendlyName.MaxInputLength = 100;
            this.txtColFriendlyName.Name = "txtColFriendlyName";
            this.txtColFriendlyName.ReadOnly = true;
            // 
            // txtColLayoutType
            // 
            this.txtColLayoutType.DataPropertyName = "LayoutType";
            this.txtColLayoutType.FillWeight = 224F;
            this.txtColLayoutType.HeaderText = "Layout Type";
            this.txtColLayoutType.MaxInputLength = 0;
            this.txtColLayoutType.Name = "txtColLayoutType";
            this.txtColLayoutType.ReadOnly = true;
            // 
            // nomColLayoutStyle
            // 
            this.nomColLayoutStyle.DataPropertyName = "LayoutStyle";
            this.nomColLayoutStyle.FillWeight = 224F;
            this.nomColLayoutStyle.HeaderText = "Layout Style";
            this.nomColLayoutStyle.Name = "nomColLayoutStyle";
            this.nomColLayoutStyle.ReadOnly = true;
            // 
            // chkColDefaultForType
            // 
            this.chkColDefaultForType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.chkColDefaultForType.DataPropertyName = "DefaultForType";
            this.chkColDefaultForType.HeaderText = "Default For Type";
            this.chkColDefaultForType.Name = "chkColDefaultForType";
            this.chkColDefaultForType.ReadOnly = true;
            this.chkColDefaultForType.Width = 92;
            // 
            // chkColUseForNew
            // 
            this.chkColUseForNew.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.chkColUseForNew.DataPropertyName = "UseForNew";
            this.chkColUseForNew.HeaderText = "For New";
            this.chkColUseForNew.Name = "chkColUseForNew";
            this.chkColUseForNew.ReadOnly = true;
            this.chkColUseForNew.Width = 53;
            // 
            // LayoutGrid
            // 
            this.Name = "LayoutGrid";
            this.Size = new System.Drawing.Size( 600, 200 );
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.BorderType = Ixdevex.BorderType.ThreeD;
            this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout( false );
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout( false );
        }
    }
}
