/*
 * Designer-built panel that lists TargetLanguage records through a BindingSource typed to
 * TargetLanguage. It shows a Show operation column, read-only Name and code and project file
 * extension text columns, and an access column for CodeSnippets. The user can neither add nor
 * delete rows, and only the three text columns share the remaining width by equal fill weight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class TargetLanguageGrid : global::Ixdevex.UI.Desktop.PContainer
    {
        private IContainer components = null;

        public TargetLanguageGrid()
        {
            this.InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private global::Ixdevex.UI.Desktop.PGrid ixdevexGrid;
		private System.Windows.Forms.BindingSource bindingSource;
        private global::Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
        private global::Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
        private global::Ixdevex.UI.Desktop.PGridTextBoxColumn txtColCodeFileExtension;
        private global::Ixdevex.UI.Desktop.PGridTextBoxColumn txtColProjectFileExtension;
        private global::Ixdevex.UI.Desktop.PGridAccessColumn gacColCodeSnippets;

        /// <summary>
        /// The snippets column image is read from this control's resources under the key
        /// "gacColCodeSnippets.Image", so that entry must exist or the lookup yields no image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TargetLanguageGrid));
            this.ixdevexGrid = new global::Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.opColShow = new global::Ixdevex.UI.Desktop.PGridOperationColumn();
            this.txtColName = new global::Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColCodeFileExtension = new global::Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColProjectFileExtension = new global::Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.gacColCodeSnippets = new global::Ixdevex.UI.Desktop.PGridAccessColumn();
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
            this.txtColName,
            this.txtColCodeFileExtension,
            this.txtColProjectFileExtension,
            this.gacColCodeSnippets});
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle7;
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
            this.bindingSource.DataSource = typeof(TargetLanguage);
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
            // txtColName
            // 
            this.txtColName.DataPropertyName = "Name";
            this.txtColName.FillWeight = 224F;
            this.txtColName.HeaderText = "Name";
            this.txtColName.MaxInputLength = 100;
            this.txtColName.Name = "txtColName";
            this.txtColName.ReadOnly = true;
            // 
            // txtColCodeFileExtension
            // 
            this.txtColCodeFileExtension.DataPropertyName = "CodeFileExtension";
            this.txtColCodeFileExtension.FillWeight = 224F;
            this.txtColCodeFileExtension.HeaderText = "Code File Extension";
            this.txtColCodeFileExtension.MaxInputLength = 100;
            this.txtColCodeFileExtension.Name = "txtColCodeFileExtension";
            this.txtColCodeFileExtension.ReadOnly = true;
            // 
            // txtColProjectFileExtension
            // 
            this.txtColProjectFileExtension.DataPropertyName = "ProjectFileExtension";
            this.txtColProjectFileExtension.FillWeight = 224F;
            this.txtColProjectFileExtension.HeaderText = "Project File Extension";
            this.txtColProjectFileExtension.MaxInputLength = 100;
            this.txtColProjectFileExtension.Name = "txtColProjectFileExtension";
            this.txtColProjectFileExtension.ReadOnly = true;
            // 
            // gacColCodeSnippets
            // 
            this.gacColCodeSnippets.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gacColCodeSnippets.DataPropertyName = "CodeSnippets";
            this.gacColCodeSnippets.DisplayLayout = null;
            this.gacColCodeSnippets.HeaderText = "Code Snippets";
            this.gacColCodeSnippets.Image = ((System.Drawing.Image)(resources.GetObject("gacColCodeSnippets.Image")));
            this.gacColCodeSnippets.ImageKey = "Show";
            this.gacColCodeSnippets.Name = "gacColCodeSnippets";
            this.gacColCodeSnippets.PaneName = null;
            this.gacColCodeSnippets.Width = 82;
            // 
            // TargetLanguageGrid
            // 
            this.Name = "TargetLanguageGrid";
            this.Size = new System.Drawing.Size(600, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderType = global::Ixdevex.BorderType.Single;
            this.TitleVisibility = global::Ixdevex.TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
