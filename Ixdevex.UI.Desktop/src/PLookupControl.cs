using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// A user-interface component for looking up objects and selecting one or more of them.
    /// 
    /// <para>This component is designed for use either as an embedded component
    /// in a Layout or as a 'stand-in' for the default Search Layout in a Window.</para>.
    /// </summary>
    public partial class PLookupControl : PContainer {

        /// <summary>
        /// The method used for searching on the collection.
        /// </summary>
        private MethodInfo searchMethod;
        /// <summary>
        /// Descriptor for the collection being searched. 
        /// (this is the reference value passed into the Lookup window).
        /// </summary>
        private IIxdevexList manyCollection;
        /// <summary>
        /// The object that owns the collection.
        /// </summary>
        private Ixdevex.Persistent collectionParent;

        private bool setAutoHeaders;
        private bool selectMultiple;
        private bool allowNew;
        private bool collectionIsAssociated;
        private bool collectionIsDiverse;
        private string columnHeaders;
        /// <summary>
        /// When not selectMultiple, the object selected by the user
        /// </summary>
        private Ixdevex.Persistent selectedObject;
        private string operationName;
        /// <summary>
        /// The name of the pane in which the operation's affect is to be displayed; 
        /// used when the operation is Show.
        /// </summary>
        private string paneName;
        /// <summary>
        /// The name of the layout with which the operation's affect is to be displayed; 
        /// used when the operation is Show.
        /// </summary>
        private string displayLayoutName;
        /// <summary>
        /// Backing variable for the SearchClass property.
        /// </summary>
        private string searchClassName;
        /// <summary>
        /// The subclass whose search method we are using, if any.
        /// 
        /// <para>The user searching can constrain the search to a subclass.
        /// We do not actually implement constraining the search within this
        /// control; we instead use an alternative search method with an extra argument.</para>
        /// </summary>
        private ObjectClass searchClass;
        private LinkageEventHandler collectionChanged;

        /// <summary>
        /// Constructor for blank lookup control.
        /// </summary>
        public PLookupControl() {
            InitializeComponent();
        }

        private event CancelEventHandler ObjectsSelectedEvent;

        /// <summary>
        /// Event that fires after the user has made a choice (or choices) in the grid,
        /// before executing the selected operation.
        /// </summary>
        public event CancelEventHandler ObjectsSelected {
            add { ObjectsSelectedEvent += value; }
            remove { ObjectsSelectedEvent -= value; }
        }

        /// <summary>
        /// Called after the user has made a choice (or choices) in the grid,
        /// before executing the selected operation.
        /// </summary>
        /// <param name="e"></param>
        protected void OnObjectsSelected(CancelEventArgs e) {
            if (ObjectsSelectedEvent != null) {
                ObjectsSelectedEvent(this, e);
            }
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            SetButtonVisibility();
        }

        /// <summary>
        /// When not selectMultiple, the object selected by the user;
        /// 
        /// <para>if this control is in a 'modal' selection window, it can be accessed by the user
        /// after the selection window is closed; if this control performs some other action when an object
        /// is selected, this value is the selected object the operation acted on; 
        /// in either case the value may be null if no object has been selected (or found).</para>
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Persistent SelectedObject {
            get { return selectedObject; }
        }

        /// <summary>
        /// Get or set a comma-separated list of column headers to use for the grid.
        /// </summary>
        [Category("Appearance"), Description("A comma-separated list of column headers for the ChoiceGrid in this lookup control."), DefaultValue(null)]
        public string ColumnHeaders {
            get { return columnHeaders; }
            set {
                columnHeaders = value;
                choiceGrid.ClearHeaders();
                if (!string.IsNullOrEmpty(columnHeaders)) {
                    SetAutoHeaders = false;
                    string[] headers = columnHeaders.Split(',');
                    for (int i = 0; i < headers.Length; i++) choiceGrid.SetHeader(i, headers[i]);
                }
            }
        }

        /// <summary>
        /// Determines whether the column headers in the grid are set automatically
        /// from the members of the searched class.
        /// </summary>
        [Category("Appearance"), DefaultValue(false), Description("Determines whether the column headers in the Choice Grid are set automatically.")]
        public bool SetAutoHeaders {
            get { return setAutoHeaders; }
            set {
                setAutoHeaders = value;
                if (setAutoHeaders || string.IsNullOrEmpty(columnHeaders)) choiceGrid.ClearHeaders();
                if (setAutoHeaders && manyCollection != null) {
                    ColumnHeaders = null;
                    int pos = 0;
                    IList<Member> members = searchClass.FindDiscriminativeMembers();
                    foreach (Member member in members) {
                        if (member.IsDataMember) {
                            string header = Utl.TitleCase(member.FriendlyName);
                            ObjectClass ooc = member.ParentObjectClass;
                            if (ooc != manyCollection.Class) header = Utl.TitleCase(((PersistentClass)ooc).FriendlyName) + ' ' + header;
                            choiceGrid.SetHeader(pos++, header);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Image key to use when drawing the items which are 'selected' in the SelectMultiple case.
        /// </summary>
        [Description("The key of the image which will appear in the Select column of the Choice grid."), Category("Appearance"), DefaultValue(null)]
        public string SelectImageKey {
            get { return choiceGrid.SelectImageKey; }
            set { choiceGrid.SelectImageKey = value; }
        }

        /// <summary>
        /// Determines whether the user can see/edit multiple choices or individual members of
        /// the many collection.
        /// </summary>
        [Category("Behavior"), Description("Determines whether the user can select a single choice or multiple choices from the grid."), DefaultValue(false)]
        public bool SelectMultiple {
            get { return selectMultiple; }
            set {
                selectMultiple = value;
                choiceGrid.SelectedVisible = selectMultiple;
                choiceGrid.SelectVisible = !selectMultiple;
                SetButtonVisibility();
            }
        }

        /// <summary>
        /// Determines whether the user can create/add objects to the many collection.
        /// </summary>
        [Description("Determines whether the user can create a new object in the many collection as well as selecting one (or more)."), DefaultValue(false), Category("Behavior")]
        public bool AllowNew {
            get { return allowNew; }
            set { allowNew = value; SetButtonVisibility(); }
        }

        /// <summary>
        /// When the selectMultiple property is false, the name of the operation that 
        /// should be performed on the selected item.
        /// </summary>
        [Description("The fully qualified case sensitive name of the operation to execute when a choice is selected."), DefaultValue(null), Category("Behavior")]
        public string OperationName {
            get { return operationName; }
            set {
                operationName = value;
                string displayName;
                if (string.IsNullOrEmpty(operationName)) displayName = "Select";
                else {
                    int index = operationName.LastIndexOf('.');
                    displayName = index < 0 ? operationName : operationName.Substring(index + 1);
                }
                this.btnSelect.Text = displayName;
                this.choiceGrid.SetSelectOperation(displayName);
            }
        }

        [Description("The name of the pane in which the selected object(s) is(are) displayed."), DefaultValue(null), Category("Behavior")]
        public string PaneName {
            get { return paneName; }
            set { paneName = value; }
        }

        [Description("The name of the Layout with which the selected object(s) is(are) displayed."), DefaultValue(null), Category("Behavior")]
        public string DisplayLayoutName {
            get { return displayLayoutName; }
            set { displayLayoutName = value; }
        }

        /// <summary>
        /// The fully qualified name of the subclass whose search method we are using to search on, if any.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SearchClassName {
            get { return searchClassName; }
            set { searchClassName = value; }
        }

        public override void ApplyLayoutStyle() {
            base.ApplyLayoutStyle();
            LayoutStyle style = LayoutStyle;
            if (style == null) return;
            TextStyle text = style.FormTextStyle;
            DesktopUserInterface.ApplyToButtonBase(btnSearch, style);
            DesktopUserInterface.ApplyToButtonBase(btnSelect, style);
            DesktopUserInterface.ApplyToButtonBase(btnCheckAll, style);
            DesktopUserInterface.ApplyToButtonBase(btnReset, style);
            DesktopUserInterface.ApplyToButtonBase(btnNew, style);
            lookupButtonPanel.Height = btnSearch.Height +
                                       btnSearch.Margin.Top + btnSearch.Margin.Bottom;
            SetButtonVisibility();
        }
        
        /// <summary>
        /// Set the visibility of the multi-row and single-row buttons based on selectMultiple and allowNew.
        /// </summary>
        private void SetButtonVisibility() {
            if (Parent == null) return;
            btnSelect.Visible = selectMultiple;
            btnCheckAll.Visible = selectMultiple;
            btnNew.Visible = allowNew && !selectMultiple && !collectionIsAssociated;
        }

        ///<summary>
        /// Called to set up the data source and search method for this control, 
        /// then pass the remaining services on to the parent container.
        /// 
        /// <para>If pContainer is null then the Data Source already provides enough
        /// information to set up the search method; otherwise if the DataPropertyName is set
        /// on this control, it gets the collection of lookup values and redirects
        /// the search to it.</para>
        /// </summary>
        public override void SetBindings(IPContainer pContainer) {
            if (manyCollection != null && collectionChanged != null) manyCollection.Changed -= collectionChanged;
            bool redirectBindings = pContainer != null;
            if (redirectBindings) {
                if (string.IsNullOrEmpty(DataPropertyName)) {
                    manyCollection = pContainer.DataSource as IIxdevexList;
                }
                else {
                    manyCollection = pContainer.DataSource.GetType().GetProperty(DataPropertyName).
                                        GetValue(pContainer.DataSource, null) as IIxdevexList;
                }
            }
            else {
                manyCollection = DataSource as IIxdevexList;
            }
            foreach (Control ctl in contentPanel.Controls) {
                if (ctl is PComboBox) ((PComboBox) ctl).SetBindings(this);
            }
            if (manyCollection != null) {
                collectionParent = manyCollection.Parent;
                collectionIsAssociated = manyCollection.Flags.AllSet(FlagSet.Associated);
                collectionIsDiverse = manyCollection.Flags.AllSet(FlagSet.Diverse);
                ObjectClass ooc = collectionParent.Class;
                Member member = ooc.FindMember(manyCollection.Slot);
                searchMethod = ((PersistentClass)ooc).TargetType.GetMethod(member.Name + "Like");
                if (searchClass == null && !string.IsNullOrEmpty(searchClassName)) 
                    searchClass = The.Environment.FindClass(searchClassName) as ObjectClass;
                if (searchClass == null) searchClass = manyCollection.Class;
                SetAutoHeaders = setAutoHeaders;
            }
            if (searchMethod == null) throw new ArgumentException("DataSource is not set to a searchable 'many' collection");
            SetTitle("Lookup in ", manyCollection);
            if (!selectMultiple) {
                choiceGrid.ChoiceSelected -= choiceGrid_ChoiceSelected;
                choiceGrid.ChoiceSelected += choiceGrid_ChoiceSelected;
            }
            if (manyCollection != null) {
                collectionChanged = ManyCollection_Changed;
                manyCollection.Changed += collectionChanged;
            }
        }

        /// <summary>
        /// When an object is excluded from the manyCollection,
        /// remove the corresponding choice from the grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ManyCollection_Changed(object sender, LinkageEventArgs args) {
            if (args.Reason == LinkageEventArgs.EventReason.LinkDeletion) {
                Persistent p = args.Containee;
                IndexedList<Ixdevex.Choice> il = choiceGrid.DataSource as IndexedList<Ixdevex.Choice>;
                if (il != null) {
                    foreach (Ixdevex.Choice c in il) {
                        if (c.Target != null && c.Target.ToReference().Equals(p.ToReference())) {
                            il.Exclude(c, true);
                            break;
                        }
                    }
                }
            }
        }

        public override void ApplyProperties(ContainerProperties properties) {
            base.ApplyProperties(properties);
            AllowNew = properties.AllowNew;
            SelectMultiple = properties.SelectMultiple;
            OperationName = properties.OperationName;
        }

        /// <summary>
        /// Invoke the search and possibly filtering of results when the user clicks search.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e) {
            List<object> arglist = new List<object>();
            Member[] multiValueMembers = new Member[contentPanel.Controls.Count];
            int mVM = 0;
            foreach (Control ctl in contentPanel.Controls) {
                IPControl pCtl = ctl as IPControl;
                if (pCtl == null) continue;     // process controls only
                Member member = null;
                string propertyName = pCtl.DataPropertyName;
                if (propertyName != null) {
                    try {
                        member = (Member) MetaReference.DeReferenceNames(propertyName);
                    }
                    catch (IxdevexDeReferenceException) {}       // leave member as null
                }
                if (member == null) continue;
                PComboBox cb = pCtl as PComboBox;
                if (cb != null) {
                    if (member.IsObjectMember) {
                        Persistent obj = cb.SelectedValue as Persistent;
                        if (!Persistent.IsEmptyOrNull(obj)) {
                            arglist.Add(member);
                            arglist.Add(cb.SelectedValue);
                        }
                    } else {
                        multiValueMembers[mVM] = member;
                        IMultiValue m = cb.SelectedValue as IMultiValue;
                        int mOrd = m == null ? 0 : m.Ordinal;
                        if (mOrd > 0) {
                            arglist.Add(member);
                            arglist.Add(mOrd);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(ctl.Text)) {
                    arglist.Add(member);
                    arglist.Add(ctl.Text);
                }
                mVM++;
            }
            object[] args = arglist.ToArray();
            Ixdevex.IndexedList<Ixdevex.Choice> results = new IndexedList<Choice>();
            if (collectionIsDiverse) 
                results = (IndexedList<Choice>) searchMethod.Invoke(collectionParent, new object[] {searchClass, args});
            else 
                results = (IndexedList<Choice>) searchMethod.Invoke(collectionParent, new object[] {args});
            for (int i = 0; i < multiValueMembers.Length; i++) {
                Member member = multiValueMembers[i];
                if (member != null) {
                    DataClass mvClass = (DataClass)member.MemberClass;
                    foreach (Choice c in results) {
                        c.SetMultiValueText(mvClass, i + 1);
                    }
                }
            }
            choiceGrid.DataSource = results;
            if (selectMultiple) {
                btnSelect.Enabled = true;
                btnCheckAll.Enabled = true;
            }
        }

        /// <summary>
        /// Reset on the associated collection and clear the grid.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e) {
            foreach (Control ctl in contentPanel.Controls) {
                if (ctl is IPControl) ctl.Text = string.Empty;
            }
            choiceGrid.DataSource = Choice.Collection();
            selectedObject = null;
            manyCollection.Clear();
            if (selectMultiple) {
                btnSelect.Enabled = false;
                btnCheckAll.Enabled = false;
            }
        }

        private void btnNew_Click(object sender, EventArgs e) {
            manyCollection.Clear();
            Operation.NewOp.Execute(new ExecutionResultHandler(HandleNewResult),
                null, manyCollection);
        }

        private void HandleNewResult(ExecutionResult result) {
            if (result.IsException) UI.ReportError("A problem occurred while creating new object", result.DetailMessage);
            else {
                IReference r = (IReference) result.Result;
                if (r != null) {
                    selectedObject = r.DeReference(null);
                    ExecuteSelected();
                }
            }
        }

        private void btnCheckAll_Click(object sender, EventArgs e) {
            Choice.SelectAll((IIxdevexList) choiceGrid.DataSource);
            choiceGrid.RefreshFromDataSource();
        }

        /// <summary>
        /// Handle the Select button being clicked,
        /// after a true multi-row select.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e) {
            manyCollection.Clear();
            foreach (Choice ch in choiceGrid.SelectedChoices()) {
                manyCollection.Include(ch.Target, false);
            }
            ExecuteSelected();
        }

        /// <summary>
        /// Handle the user selecting a line in the grid 
        /// (when not selectMultiple; when multiple see btnSelect_Click method).
        /// </summary>
        private void choiceGrid_ChoiceSelected(object sender, PersistentEventArgs args) {
            selectedObject = ((Choice) args.Target).Target;
            manyCollection.Clear();
            manyCollection.Include(selectedObject, false);
            ExecuteSelected();
        }
        
        /// <summary>
        /// After an object is selected, do the operation activity,
        /// either execute the selected operation, or if there is no associated
        /// operation, run the default handler for this lookup control.
        /// </summary>
        private void ExecuteSelected() {
            CancelEventArgs nArgs = new CancelEventArgs(false);
            OnObjectsSelected(nArgs);
            if (nArgs.Cancel) return;
            if (string.IsNullOrEmpty(operationName)) {
                Form form = FindForm();
                if (form.Modal) {
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                }
            }
            else {
                bool dispatch = operationName == "Show";
                Operation op;
                Layout layout = null;
                if (dispatch) {
                    if (!string.IsNullOrEmpty(displayLayoutName)) layout = manyCollection.Class.Layouts[Ixdevex.Layout.NameKey, displayLayoutName];
                    op = Operation.Show;
                }
                else op = Operation.FindOperation(operationName);
                if (op == null) throw new InvalidOperationException("Operation not defined:" + operationName);
                ExecutionResultHandler handler = PWindow.FindHandler(this);
                foreach (Persistent target in manyCollection) {
                    if (dispatch) 
                        op.Execute(handler, target, null, new object[] {layout, paneName});
                    else if (op.Collective) 
                        op.Execute(handler, target, manyCollection);
                    else op.Execute(handler, target, null);
                }
            }
        }
    }
}
