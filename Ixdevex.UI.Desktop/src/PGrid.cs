/*
 * Shows an IIxdevexList in a DataGridView through a BindingSource, reloads the rows when the list
 * or one of its elements changes, and marks rows that fail validation in their row headers.
 * SetBindings picks the list from the container's DataSource, either directly or through a named
 * property read by reflection, and BindToCollection then swaps the event subscriptions and lets
 * each IPGridColumn bind itself. InstanceModified and Changed events both lead to
 * RefreshFromDataSource. That call is skipped while a mouse-down is being handled, and it is
 * marshalled to the UI thread when needed. Cell edit events are passed on to IPGridColumn columns.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Ixdevex.Util;

namespace Ixdevex.UI.Desktop
{
	public class PGrid : DataGridView, IPControl, IStyled
	{
		System.ComponentModel.IContainer components;
		/// <summary>
		/// Null until the first BindToCollection. Its events are unsubscribed again on rebind and
		/// in Dispose.
		/// </summary>
		IIxdevexList boundCollection;
		ContextMenuStrip contextMenuStrip;
		string dataPropertyName;
		ShouldResize shouldResize;
		/// <summary>
		/// Set only for the length of the mouse-down handler, so that change events raised by
		/// ending an edit or moving the current cell don't reset the bindings mid-click.
		/// </summary>
		bool noRefresh;
		bool useAppliedStyles = true;
		LayoutStyle layoutStyle;
		PToolStripRenderer renderer;
		Pane containingPane;

		/// <summary>
		/// These delegates are created once in the constructor, so the same instances can later be
		/// removed with -=.
		/// </summary>
		LinkageEventHandler listChanged;
		PersistentEventHandler elementModified;
		/// <summary>
		/// Created lazily from the header style of the first failing row, with a red background,
		/// then shared by every failing row header.
		/// </summary>
		DataGridViewCellStyle errorStyle;

		public PGrid()
		{
			InitializeComponent();
			shouldResize = ShouldResize.Both;
			MouseDown += new MouseEventHandler(IxdevexGrid_MouseDown);
			renderer = new PToolStripRenderer();
			elementModified = new PersistentEventHandler(ElementModified);
			listChanged = new LinkageEventHandler(ListChanged);
			ShowRowErrors = true;
		}

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// contextMenuStrip
			this.contextMenuStrip.Name = "contextMenuStrip";
			// PGrid
			this.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.BackgroundColor = System.Drawing.SystemColors.Control;
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ContextMenuStrip = this.contextMenuStrip;
			this.RowHeadersWidth = 25;
			this.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.PersistentGrid_CellBeginEdit);
			this.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.PersistentGrid_CellEndEdit);
			this.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.PersistentGrid_CellValidating);
			this.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.PersistentGrid_DataError);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// If focus is elsewhere the grid takes it; otherwise EndEdit commits any open edit. The
		/// clicked cell then becomes current, and a click on a row header picks column 0 of that
		/// row.
		/// </summary>
		void IxdevexGrid_MouseDown(object sender, MouseEventArgs e)
		{
			noRefresh = true;
			if (!ContainsFocus)
				Select();
			else
				EndEdit();

			DataGridView.HitTestInfo hitTest = HitTest(e.X, e.Y);
			DataGridViewCell cell = null;
			if (hitTest.Type == DataGridViewHitTestType.Cell)
				cell = Rows[hitTest.RowIndex].Cells[hitTest.ColumnIndex];
			else if (hitTest.Type == DataGridViewHitTestType.RowHeader)
				cell = Rows[hitTest.RowIndex].Cells[0];

			// The assignment is skipped when the hit cell is already current.
			if (cell != null && !object.ReferenceEquals(cell, CurrentCell))
				CurrentCell = cell;

			noRefresh = false;
		}

		/// <summary>
		/// Asks the row's Persistent to Validate. A message sets ErrorText, a red header and a
		/// tooltip, while null clears all three. The new-row placeholder and an unbound grid yield
		/// no object and are left as they are.
		/// </summary>
		protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
		{
			base.OnRowValidating(e);
			Persistent obj = GetRowObject(e.RowIndex);
			if (obj != null) {
				string message = obj.Validate();
				DataGridViewRow row = Rows[e.RowIndex];
				DataGridViewCell hcell = row.HeaderCell;
				if (message != null) {
					if (errorStyle == null) {
						errorStyle = new DataGridViewCellStyle(hcell.Style);
						errorStyle.BackColor = Color.Red;
					}
					row.ErrorText = message;
					hcell.Style = errorStyle;
					hcell.ToolTipText = message;
				}
				else {
					row.ErrorText = null;
					hcell.Style = null;
					hcell.ToolTipText = null;
				}
			}
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			// DateTime.MinValue stands for "no date". Here it is shown as empty text, and
			// OnCellParsing turns empty text back into MinValue, so the value survives a round
			// trip.
			if (e.Value is DateTime && (DateTime)e.Value == DateTime.MinValue && e.DesiredType == typeof(string)) {
				e.Value = string.Empty;
				e.FormattingApplied = true;
			}
			else if (e.Value == null && Columns[e.ColumnIndex] is DataGridViewImageColumn)   // Mono draws its error image for an empty cell
				e.Value = ((DataGridViewImageColumn)Columns[e.ColumnIndex]).Image;
			base.OnCellFormatting(e);
		}

		protected override void OnCellParsing(DataGridViewCellParsingEventArgs e)
		{
			if (e.Value is string && string.IsNullOrEmpty((string)e.Value) && e.DesiredType == typeof(DateTime)) {
				e.Value = DateTime.MinValue;
				e.ParsingApplied = true;
			}
			base.OnCellParsing(e);
		}

		[DefaultValue(ShouldResize.Both),
		 Description("Indicates how this grid should resize when its parent container size changes."),
		 Category("Layout")]
		public ShouldResize ShouldResize
		{
			get { return shouldResize; }
			set { shouldResize = value; }
		}

		[Description("The name of the public property bound to this control.  This should be a property of the Persistent object set into the containing PContainer's DataSource."),
		 Category("Data")]
		public string DataPropertyName
		{
			get { return dataPropertyName; }
			set { dataPropertyName = value; }
		}

		[Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Persistent ActiveObject
		{
			// Returns null when the grid isn't bound to a BindingSource, and also when reading
			// Current throws IndexOutOfRangeException.
			get
			{
				BindingSource ds = DataSource as BindingSource;
				if (ds == null) return null;
				try {
					return ds.Current as Persistent;
				}
				catch (IndexOutOfRangeException) {
					return null;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 Browsable(false)]
		public IIxdevexList BoundCollection
		{
			get { return boundCollection; }
		}

		[Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AttachedControlWidth
		{
			get { return 0; }
		}

		DesktopUserInterface UI
		{
			get { return ((PWindow)FindForm()).UI; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 Browsable(false)]
		public LayoutStyle LayoutStyle
		{
			// Without an explicitly set style, this falls back to the effective style found by
			// PWindow.FindEffectiveStyle. Setting a style applies it at once.
			get { return (layoutStyle != null) ? layoutStyle : PWindow.FindEffectiveStyle(this); }
			set { layoutStyle = value; ApplyLayoutStyle(); }
		}

		[DefaultValue(true),
		 Category("Layout"),
		 Description("Indicates whether layout styles should be applied to this control at run time.")]
		public bool UseAppliedStyles
		{
			get { return useAppliedStyles; }
			set { useAppliedStyles = value; }
		}

		bool IPControl.ReadOnly {
			get { return this.ReadOnly; }
			set { this.ReadOnly = value; }
		}

		/// <summary>
		/// Does nothing if applied styles are off or no style is found. Cells take the data text
		/// style, and headers take the form text font with the title colours.
		/// </summary>
		public void ApplyLayoutStyle()
		{
			if (!useAppliedStyles) return;
			LayoutStyle style = LayoutStyle;
			if (style == null) return;
			TextStyle dtext = style.DataTextStyle;
			TextStyle ftext = style.FormTextStyle;
			TextStyle ttext = style.TitleTextStyle;
			DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
			cellStyle.Font = (Font)dtext.Font;
			cellStyle.ForeColor = (Color)dtext.ForegroundColour;
			cellStyle.BackColor = (Color)dtext.BackgroundColour;
			cellStyle.SelectionBackColor = SystemColors.Highlight;
			cellStyle.SelectionForeColor = SystemColors.HighlightText;
			DefaultCellStyle = cellStyle;
			// Operation and access columns use this centred copy. Its selection background equals
			// the normal background, so selecting their cells doesn't highlight them.
			DataGridViewCellStyle accessOpStyle = new DataGridViewCellStyle(cellStyle);
			accessOpStyle.SelectionBackColor = (Color)dtext.BackgroundColour;
			accessOpStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			cellStyle = new DataGridViewCellStyle();
			cellStyle.Font = (Font)ftext.Font;
			cellStyle.BackColor = (Color)ttext.BackgroundColour;
			cellStyle.ForeColor = (Color)ttext.ForegroundColour;
			EnableHeadersVisualStyles = style.UseGridVisualStyles;
			ColumnHeadersDefaultCellStyle = cellStyle;
			RowHeadersDefaultCellStyle = cellStyle;
			// Row and header heights are resized because the fonts may have changed.
			AutoResizeRows();
			AutoResizeColumnHeadersHeight();
			foreach (DataGridViewColumn col in Columns) {
				if (col is PGridComboBoxColumn)
					((PGridComboBoxColumn)col).FlatStyle = DesktopUserInterface.ToFlatStyle(style.ComboBoxFlatStyle);
				else if (col is PGridOperationColumn || col is PGridAccessColumn)
					col.DefaultCellStyle = accessOpStyle;
			}

			BackgroundColor = (Color)dtext.BackgroundColour;
			this.Margin = DesktopUserInterface.ControlMargin(CaptionPosition.CloseAligned, style);
			TextStyle menuTextStyle = style.MenuTextStyle;
			renderer.MenuStyle = menuTextStyle;
			contextMenuStrip.Renderer = renderer;
			contextMenuStrip.Font = (Font)menuTextStyle.Font;
		}

		/// <summary>
		/// Undoes what BindToCollection set up. The finally block makes sure base.Dispose still
		/// runs if unsubscribing throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing) {
					if (components != null) components.Dispose();
					if (boundCollection != null) {
						ObjectClass oc = boundCollection.Class;
						// ViewClass lists were never subscribed to InstanceModified, so they are
						// skipped here and in BindToCollection.
						if (!(oc is ViewClass))
							oc.InstanceModified -= elementModified;
						boundCollection.Changed -= listChanged;
						if (containingPane != null) containingPane.Visibles.Remove(boundCollection);
					}
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// With no DataPropertyName, the container's DataSource must itself be the list. Otherwise
		/// the named property is read from a Persistent DataSource. Any other result leaves the
		/// collection null, which BindToCollection ignores.
		/// </summary>
		public void SetBindings(IPContainer pContainer)
		{
			IIxdevexList collection = null;
			containingPane = pContainer.Pane;
			if (string.IsNullOrEmpty(dataPropertyName))
				collection = pContainer.DataSource as IIxdevexList;
			else {
				Persistent pdata = pContainer.DataSource as Persistent;
				if (pdata != null)
					collection = pdata.GetType().GetProperty(dataPropertyName).GetValue(pdata, null) as IIxdevexList;
			}

			BindToCollection(collection);
		}

		internal void BindToCollection(IIxdevexList collection)
		{
			// Rebinding to the same list is a no-op, which avoids a duplicate subscription.
			if (collection == null || collection == boundCollection)
				return;

			// The old BindingSource, its subscriptions and its pane entry are torn down before the
			// new ones are made.
			if (boundCollection != null) {
				((BindingSource)DataSource).Dispose();
				DataSource = null;
				if (!(boundCollection.Class is ViewClass))
					boundCollection.Class.InstanceModified -= elementModified;
				boundCollection.Changed -= listChanged;

				if (containingPane != null) containingPane.Visibles.Remove(boundCollection);
				boundCollection = null;
			}

			boundCollection = collection;
			// Passing components ties the BindingSource to the grid's container. AllowNew false
			// stops rows being added through the binding.
			BindingSource dataSource = new BindingSource(components);
			dataSource.DataSource = boundCollection;
			dataSource.AllowNew = false;
			DataSource = dataSource;
			// Columns bind only after DataSource is set, because IPGridColumn.SetBindings reads
			// the list back through pGrid.DataSource.
			foreach (DataGridViewColumn c in this.Columns) {
				if (c is IPGridColumn)
					((IPGridColumn)c).SetBindings(this);
			}

			if (!(collection.Class is ViewClass))
				collection.Class.InstanceModified += elementModified;

			collection.Changed += listChanged;
			if (containingPane != null) containingPane.Visibles.Add(boundCollection);
			OperationBinder.PopulateGridMenu(contextMenuStrip, (BindingSource)DataSource);
		}

		/// <summary>
		/// Returns null when there is no BindingSource, when the source is empty, for the new-row
		/// placeholder, or when indexing throws.
		/// </summary>
		public Persistent GetRowObject(int rowIndex)
		{
			Persistent p = null;
			BindingSource src = DataSource as BindingSource;
			if (src != null && src.Count > 0 && !Rows[rowIndex].IsNewRow) {
				try { p = src[rowIndex] as Persistent; } catch { }
			}

			return p;
		}

		/// <summary>
		/// Returns false if obj isn't in the list. Otherwise it moves the position, focuses the
		/// grid and puts the current cell on the first column that isn't a PGridOperationColumn.
		/// </summary>
		public bool SetCurrent(Persistent obj)
		{
			BindingSource src = (BindingSource)DataSource;
			int pos = src.IndexOf(obj);
			bool success = pos >= 0;
			if (success) {
				src.Position = pos;
				this.Select();
				foreach (DataGridViewColumn c in this.Columns)
					if (!(c is PGridOperationColumn)) {
						CurrentCell = Rows[pos].Cells[c.Index];
						break;
					}
			}

			return success;
		}

		public void RefreshFromDataSource()
		{
			if (noRefresh)
				return;

			// ResetBindings(false) reloads values without rebuilding the schema. Calls from
			// another thread are re-run on the UI thread through Invoke.
			if (this.InvokeRequired)
				this.Invoke(new Work(RefreshFromDataSource));
			else
				((BindingSource)DataSource).ResetBindings(false);
		}

		void ElementModified(object sender, PersistentEventArgs args)
		{
			// an edit committed in this grid's own cell shows already; a reset would take the rows from under the cell it moves to
			if (!IsCurrentCellInEditMode && ((System.Collections.IList)boundCollection).Contains(args.Target))
				RefreshFromDataSource();
		}

		void ListChanged(object sender, LinkageEventArgs args)
		{
			// Changed events raised for other collections are ignored.
			if (object.ReferenceEquals(args.Collection, this.boundCollection))
				RefreshFromDataSource();
		}

		void PersistentGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			int col = e.ColumnIndex;
			int row = e.RowIndex;
			// Because this handler is attached, DataGridView doesn't show its default error
			// dialog, and the error is only logged.
			Logger.LogWarning("Data Error Row {0}, col {1} | context {2} | exception {3}", row, col, e.Context, e.Exception);
		}

		void PersistentGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			IPGridColumn gc = Columns[e.ColumnIndex] as IPGridColumn;
			if (gc != null)
				gc.BeginEdit(this[e.ColumnIndex, e.RowIndex]);
		}

		void PersistentGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			IPGridColumn gc = Columns[e.ColumnIndex] as IPGridColumn;
			if (gc != null)
				gc.EndEdit(this[e.ColumnIndex, e.RowIndex]);
		}

		void PersistentGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			IPGridColumn gc = Columns[e.ColumnIndex] as IPGridColumn;
			if (gc != null) {
				bool isValid = gc.Validating(this[e.ColumnIndex, e.RowIndex]);
				// Cancelling keeps the user in the cell until the column accepts the value.
				if (!isValid)
					e.Cancel = true;
			}
		}
	}
}
