/*
 * Defines a desktop panel that edits control properties in a grid, plus the rules that decide
 * whether service and collection commands are shown, enabled or hidden. The grid binds its columns
 * through a BindingSource typed to ControlProperty, so each row edits one property object. Every
 * presence method takes the same session, target and collection arguments and returns an
 * OperationPresence. Most collection presences first ask the matching StandardOperations method
 * and only narrow its answer. The shared IsSystemMaintained check hides commands for built-in
 * model types.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceProcess;
using Ixdevex;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop {
	
	public class ControlPropertyGrid : global::Ixdevex.UI.Desktop.PContainer {
		private global::Ixdevex.UI.Desktop.PGrid ixdevexGrid;
		private System.Windows.Forms.BindingSource bindingSource;
		private global::Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
		private global::Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
		private global::Ixdevex.UI.Desktop.PGridCheckBoxColumn chkColLanguageDependent;
		private global::Ixdevex.UI.Desktop.PGridCheckBoxColumn chkColEventHandler;
		private global::Ixdevex.UI.Desktop.PGridCheckBoxColumn chkColIsCellStyle;
		private global::Ixdevex.UI.Desktop.PGridAccessColumn gacColStyleControlProperties;
		private global::Ixdevex.UI.Desktop.PGridTextBoxColumn txtColPropertyExpression;
		/// <summary>
		/// Owns the BindingSource, which is created with this container, so disposing the container
		/// also disposes the binding source.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		
		// Constructor
		public ControlPropertyGrid() : 
				base() {
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}
		
		// Cleanup any resources being used
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Layout is suspended and both ISupportInitialize objects enter BeginInit before any
		/// property is set, so the grid and binding source see the full setup only once EndInit and
		/// ResumeLayout run at the end.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.ixdevexGrid = new global::Ixdevex.UI.Desktop.PGrid();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.opColShow = new global::Ixdevex.UI.Desktop.PGridOperationColumn();
			this.txtColName = new global::Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.chkColLanguageDependent = new global::Ixdevex.UI.Desktop.PGridCheckBoxColumn();
			this.chkColEventHandler = new global::Ixdevex.UI.Desktop.PGridCheckBoxColumn();
			this.chkColIsCellStyle = new global::Ixdevex.UI.Desktop.PGridCheckBoxColumn();
			this.gacColStyleControlProperties = new global::Ixdevex.UI.Desktop.PGridAccessColumn();
			this.txtColPropertyExpression = new global::Ixdevex.UI.Desktop.PGridTextBoxColumn();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.ixdevexGrid);
			this.contentPanel.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// ixdevexGrid
			// 
			this.ixdevexGrid.AllowUserToAddRows = false;
			this.ixdevexGrid.AllowUserToDeleteRows = false;
			this.ixdevexGrid.AutoGenerateColumns = false;
			this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ixdevexGrid.DataPropertyName = null;
			this.ixdevexGrid.DataSource = this.bindingSource;
			dataGridViewCellStyle1
				.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 8.25F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle1;
			this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
			this.ixdevexGrid.Name = "ixdevexGrid";
			this.ixdevexGrid.RowHeadersWidth = 25;
			this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ixdevexGrid.Size = new System.Drawing.Size(600, 182);
			this.ixdevexGrid.TabIndex = 0;
			this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.ixdevexGrid.Columns.AddRange(
				new System.Windows.Forms.DataGridViewColumn[] {
					this.opColShow,
					this.txtColName,
					this.chkColLanguageDependent,
					this.chkColEventHandler,
					this.chkColIsCellStyle,
					this.gacColStyleControlProperties,
					this.txtColPropertyExpression
				}
			);
			// 
			// opColShow
			// 
			this.opColShow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.opColShow.HeaderText = "Show";
			this.opColShow.Name = "opColShow";
			this.opColShow.OperationName = "Ixdevex.Persistent.Object.Show";
			// 
			// txtColName
			// 
			this.txtColName.DataPropertyName = "Name";
			this.txtColName.FillWeight = 112F;
			this.txtColName.HeaderText = "Name";
			this.txtColName.MaxInputLength = 100;
			this.txtColName.Name = "txtColName";
			this.txtColName.ReadOnly = false;
			// 
			// chkColLanguageDependent
			// 
			this.chkColLanguageDependent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.chkColLanguageDependent.DataPropertyName = "LanguageDependent";
			this.chkColLanguageDependent.HeaderText = "Lang. Dep.";
			this.chkColLanguageDependent.Name = "chkColLanguageDependent";
			this.chkColLanguageDependent.ReadOnly = false;
			this.chkColLanguageDependent.Width = 66;
			// 
			// chkColEventHandler
			// 
			this.chkColEventHandler.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.chkColEventHandler.DataPropertyName = "EventHandler";
			this.chkColEventHandler.HeaderText = "Event";
			this.chkColEventHandler.Name = "chkColEventHandler";
			this.chkColEventHandler.ReadOnly = false;
			this.chkColEventHandler.Width = 41;
			// 
			// chkColIsCellStyle
			// 
			this.chkColIsCellStyle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.chkColIsCellStyle.DataPropertyName = "IsCellStyle";
			this.chkColIsCellStyle.HeaderText = "Cell Style";
			this.chkColIsCellStyle.Name = "chkColIsCellStyle";
			this.chkColIsCellStyle.ReadOnly = false;
			this.chkColIsCellStyle.Width = 56;
			// 
			// gacColStyleControlProperties
			// 
			this.gacColStyleControlProperties.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.gacColStyleControlProperties.DataPropertyName = "StyleControlProperties";
			this.gacColStyleControlProperties.DisplayLayout = null;
			this.gacColStyleControlProperties.HeaderText = "Style Props.";
			this.gacColStyleControlProperties.ImageKey = null;
			this.gacColStyleControlProperties.Name = "gacColStyleControlProperties";
			this.gacColStyleControlProperties.PaneName = null;
			this.gacColStyleControlProperties.Width = 69;
			// 
			// txtColPropertyExpression
			// 
			this.txtColPropertyExpression.DataPropertyName = "PropertyExpression";
			this.txtColPropertyExpression.FillWeight = 224F;
			this.txtColPropertyExpression.HeaderText = "Property Expression";
			this.txtColPropertyExpression.MaxInputLength = 5000;
			this.txtColPropertyExpression.Name = "txtColPropertyExpression";
			this.txtColPropertyExpression.ReadOnly = false;
			// 
			// bindingSource
			// 
			this.bindingSource.DataSource = typeof(global::Ixdevex.ControlProperty);
			// 
			// ControlPropertyGrid
			// 
			this.Name = "ControlPropertyGrid";
			this.Size = new System.Drawing.Size(600, 200);
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.BorderType = global::Ixdevex.BorderType.Single;
			this.TitleVisibility = global::Ixdevex.TitleVisibility.AlwaysVisible;
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
	}
}

namespace Ixdevex.Desktop {
	
	/// <summary>
	/// Both methods gate service commands on the selected Server's ServiceControllerStatus, and
	/// give a reason when the command is disabled.
	/// </summary>
	public static class ServiceOperations {
		
		// Operation method presences
		public static global::Ixdevex.OperationPresence StartServicePresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			global::Ixdevex.Server _server = target as global::Ixdevex.Server;
			string _error = null;
			if ((_server == null)) {
				_error = "Disabled as no server is selected";
			}
			else {
				// Start needs exactly Stopped, so a transitional state such as StartPending or
				// StopPending leaves the command disabled.
				if ((_server.ServiceControllerStatus != System.ServiceProcess.ServiceControllerStatus.Stopped)) {
					_error = "Disabled as the server is not in the stopped state";
				}
			}
			// A null error means every check passed, and the enabled presence carries the tooltip
			// text instead.
			if ((_error == null)) {
				return global::Ixdevex.OperationPresence.Enabled("Start the Ixdevex service on this server");
			}
			else {
				return global::Ixdevex.OperationPresence.Disabled(_error);
			}
		}
		public static global::Ixdevex.OperationPresence StopServicePresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			global::Ixdevex.Server _server = target as global::Ixdevex.Server;
			string _error = null;
			if ((_server == null)) {
				_error = "Disabled as no server is selected";
			}
			else {
				// Stop needs exactly Running, so Paused or any pending state disables it.
				if ((_server.ServiceControllerStatus != System.ServiceProcess.ServiceControllerStatus.Running)) {
					_error = "Disabled as the server is not in the running state";
				}
			}
			if ((_error == null)) {
				return global::Ixdevex.OperationPresence.Enabled("Stop the Ixdevex service on this server");
			}
			else {
				return global::Ixdevex.OperationPresence.Disabled(_error);
			}
		}
	}
	
	// Collection operations
	public static class CollectionOperations {
		
		// System maintained types
		private static System.Type[] systemMaintained = new System.Type[] {
				typeof(global::Ixdevex.EntryPoint),
				typeof(global::Ixdevex.TargetLanguage),
				typeof(global::Ixdevex.PersistentClass),
				typeof(global::Ixdevex.ClassCategory),
				typeof(global::Ixdevex.Module),
				typeof(global::Ixdevex.Member),
				typeof(global::Ixdevex.Operation),
				typeof(global::Ixdevex.DataValue),
				typeof(global::Ixdevex.Session),
				typeof(global::Ixdevex.ViewNode),
				typeof(global::Ixdevex.Placement),
				typeof(global::Ixdevex.Pane)};
		
		// Test if a type is system maintained
		private static bool IsSystemMaintained(System.Type targetType) {
			// IsAssignableFrom also matches subclasses, so a type derived from Member or Operation
			// counts as system maintained too.
			foreach (System.Type _type in systemMaintained) {
				if ((_type.IsAssignableFrom(targetType) == true)) {
					return true;
				}
			}
			return false;
		}
		
		// Operation method presences
		public static global::Ixdevex.OperationPresence DeletePresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			// A Choice is replaced by the object it wraps, so the checks below judge the real item
			// rather than the wrapper.
			if ((target is global::Ixdevex.Choice)) {
				target = (target as global::Ixdevex.Choice).Target;
			}
			// The standard answer is the baseline, and an already invisible result is returned as
			// it is.
			global::Ixdevex.OperationPresence _presence = global::Ixdevex.StandardOperations.DeletePresence(session, target, collection);
			if ((_presence.IsVisible == false)) {
				return _presence;
			}
			// System-maintained objects are always hidden, and layouts are hidden outside the
			// add-in context.
			if (((target != null 
						&& (IsSystemMaintained(target.GetType()) == true)) 
						|| ((target is global::Ixdevex.Layout) 
						&& (global::Ixdevex.ExecutionContext.IsAddIn == false)))) {
				return global::Ixdevex.OperationPresence.Invisible;
			}
			if ((target == global::Ixdevex.The.Domain.IxdevexPackage)) {
				return global::Ixdevex.OperationPresence.Disabled("Disabled - you cannot delete the Ixdevex package");
			}
			// The enum is compared by its number: Stopped is 1, so Running (4) or Paused (7)
			// disables deletion, while Stopped or any lower value lets the standard answer
			// through.
			if (((target is global::Ixdevex.Server) 
						&& ((int)(System.ServiceProcess.ServiceControllerStatus)((target as global::Ixdevex.Server).ServiceControllerStatus) > (int)(System.ServiceProcess.ServiceControllerStatus.Stopped)))) {
				return global::Ixdevex.OperationPresence.Disabled("Disabled - you cannot delete a server unless it is stopped or unavailable");
			}
			return _presence;
		}
		public static global::Ixdevex.OperationPresence RemovePresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			return global::Ixdevex.StandardOperations.RemovePresence(session, target, collection);
		}
		public static global::Ixdevex.OperationPresence RefreshAllPresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			return global::Ixdevex.StandardOperations.RefreshAllPresence(session, target, collection);
		}
		public static global::Ixdevex.OperationPresence NewPresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			global::Ixdevex.OperationPresence _presence = global::Ixdevex.StandardOperations.NewPresence(session, target, collection);
			if ((_presence.IsVisible == false)) {
				return _presence;
			}
			// The collection's class decides the type of the new item, and this direct cast throws
			// if Class is not a PersistentClass.
			System.Type _type = ((global::Ixdevex.PersistentClass)(collection.Class)).TargetType;
			// Workspace is hidden here for New but is not in the system-maintained list, so Delete
			// and Insert treat it normally.
			if (((IsSystemMaintained(_type) == true) 
						|| _type == typeof(global::Ixdevex.Workspace))) {
				return global::Ixdevex.OperationPresence.Invisible;
			}
			// Packages and layouts can only be created in the add-in context, and inside the
			// system environment only while Ixdevex itself is in development.
			if ((_type == typeof(global::Ixdevex.Package) 
						|| _type == typeof(global::Ixdevex.Layout))) {
				if ((global::Ixdevex.ExecutionContext.IsAddIn == false)) {
					return global::Ixdevex.OperationPresence.Invisible;
				}
				if (((collection.Parent.ContainingEnvironment == global::Ixdevex.The.Domain.SystemEnvironment) 
							&& (session.RunningPackage.IsIxdevexInDevelopment == false))) {
					return global::Ixdevex.OperationPresence.Disabled("Disabled - not permitted in the system environment");
				}
			}
			return _presence;
		}
		public static global::Ixdevex.OperationPresence AddPresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			return global::Ixdevex.StandardOperations.AddPresence(session, target, collection);
		}
		public static global::Ixdevex.OperationPresence MoveUpPresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			global::Ixdevex.OperationPresence _presence = global::Ixdevex.StandardOperations.MoveUpPresence(session, target, collection);
			// Move up stays visible only for a Placement or an Operation in the add-in context,
			// and every other case is hidden whatever the standard answer was. Unlike Delete, this
			// does not return early on an invisible base answer.
			if (((((target is global::Ixdevex.Placement) 
						|| (target is global::Ixdevex.Operation)) 
						&& (global::Ixdevex.ExecutionContext.IsAddIn == true)) == false)) {
				_presence = global::Ixdevex.OperationPresence.Invisible;
			}
			return _presence;
		}
		public static global::Ixdevex.OperationPresence MoveDownPresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			global::Ixdevex.OperationPresence _presence = global::Ixdevex.StandardOperations.MoveDownPresence(session, target, collection);
			// Same rule as move up, so the two commands always appear or disappear together.
			if (((((target is global::Ixdevex.Placement) 
						|| (target is global::Ixdevex.Operation)) 
						&& (global::Ixdevex.ExecutionContext.IsAddIn == true)) == false)) {
				_presence = global::Ixdevex.OperationPresence.Invisible;
			}
			return _presence;
		}
		public static global::Ixdevex.OperationPresence InsertPresence(global::Ixdevex.Session session, global::Ixdevex.Persistent target, global::Ixdevex.IIxdevexList collection) {
			global::Ixdevex.OperationPresence _presence = global::Ixdevex.StandardOperations.InsertPresence(session, target, collection);
			if ((_presence.IsVisible == false)) {
				return _presence;
			}
			// Database targets are hidden for Insert in addition to system-maintained types, and a
			// null target keeps the standard answer.
			if ((target != null 
						&& (IsSystemMaintained(target.GetType()) == true 
						|| target is global::Ixdevex.Database))) {
				return global::Ixdevex.OperationPresence.Invisible;
			}
			return _presence;
		}
	}
}
