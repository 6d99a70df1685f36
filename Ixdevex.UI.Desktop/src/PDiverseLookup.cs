/*
 * Hosts a lookup form for a collection, plus a drop-down for choosing the class to look up when
 * the collection admits several. SetBindings finds the collection, builds the class list and shows
 * the form for the collection's own class. Picking another class rebuilds the form through
 * ShowLookup. The form's ObjectsSelected event is caught and re-raised as this control's
 * ObjectsSelected when anything listens. The selection settings held here are copied into each new
 * form as it is created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    public partial class PDiverseLookup : PContainer
    {
        /// <summary>
        /// The collection being looked up, which is also the DataSource of every lookup form.
        /// </summary>
        IIxdevexList manyCollection = null;
        IndexedList<ObjectClass> diverseClasses;
        bool selectMultiple = false;
        bool selectDiverse = true;
        PLookupControl lookupControl = null;
        Label errorLabel = null;
        /// <summary>
        /// Designed height of the class panel, restored when the panel reappears after being
        /// collapsed to zero.
        /// </summary>
        int originalTopPanelHeight;
        List<ObjectClass> ignoreClasses = null;
        /// <summary>
        /// The same delegate instance is added to each new lookup form and removed from it before
        /// disposal.
        /// </summary>
        CancelEventHandler selectionHandler;
        string selectImageKey = null;
        bool allowNew = false;
        string operationName = null;

        public PDiverseLookup()
        {
            InitializeComponent();
            originalTopPanelHeight = this.classSelectionPanel.Height;
            selectionHandler = new CancelEventHandler(LookupObjectsSelected);
        }

        [Category("Behavior")]
        [Description(
          "Determines whether the user can create a new object in the many collection as well as selecting one (or more)."
          )]
        [DefaultValue(false)]
        public bool AllowNew
        {
            get { return allowNew; }
            set { this.allowNew = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ObjectClass> IgnoreClasses
        {
            get { return ignoreClasses; }
            set { ignoreClasses = value; }
        }


        [Category("Appearance")]
        [Description(
          "The key of the image which will appear in the Select column of the Choice grid."
          )]
        [DefaultValue(null)]
        public string SelectImageKey
        {
            get { return selectImageKey; }
            set { selectImageKey = value; }
        }

        [Category("Behavior")]
        [Description(
          "Determines whether the user can select a single choice or multiple choices from the grid."
          )]
        [DefaultValue(false)]
        public bool SelectMultiple
        {
            get { return selectMultiple; }
            set { selectMultiple = value; }
        }

        [Category("Behavior")]
        [Description(
          "The fully qualified case sensitive name of the operation to execute when a choice is selected."
          )]
        [DefaultValue(null)]
        public string OperationName
        {
            get { return operationName; }
            set { operationName = value; }
        }

        [Category("Behavior")]
        [Description(
          "Determines whether the user can select objects of classes derived from the class of the collection."
          )]
        [DefaultValue(true)]
        public bool SelectDiverse
        {
            get { return selectDiverse; }
            set { selectDiverse = value; }
        }

        public override void SetBindings(IPContainer pContainer)
        {
            // There are three sources. With no container, this control's own DataSource is used.
            // With no property name, the container's DataSource itself is used. Otherwise the
            // named public property is read by reflection from the container's DataSource.
            if (pContainer == null)
                manyCollection = DataSource as IIxdevexList;
            else if (DataPropertyName == null || DataPropertyName == String.Empty)
                manyCollection = pContainer.DataSource as IIxdevexList;
            else
                manyCollection =  pContainer.DataSource.GetType().GetProperty(DataPropertyName).GetValue(
                        pContainer.DataSource, null) as IIxdevexList; 

            // With no collection nothing else is updated, so any earlier lookup form stays shown.
            if (manyCollection == null) return;

            ObjectClass toLookup = manyCollection.Class;
            diverseClasses = ObjectClass.Collection();
            // The collection's own class always comes first in the list.
            diverseClasses.Add(toLookup);
            // Derived classes are offered only when the collection is flagged Diverse and
            // SelectDiverse is on. Those in IgnoreClasses are left out.
            if (manyCollection.Flags.AllSet(FlagSet.Diverse) && selectDiverse)
            {
                IndexedList<ObjectClass> dclasses = toLookup.AllDerivedClasses();
                foreach (ObjectClass dc in dclasses)
                {
                    if (ignoreClasses == null || !ignoreClasses.Contains(dc))
                        diverseClasses.Add(dc);
                }
            }
            // A single class needs no choice, so the panel is collapsed. With several, the
            // drop-down lists them with the collection's class preselected.
            if (diverseClasses.Count == 1)
            {
                // Hide the class selection panel
                this.classSelectionPanel.Height = 0;
                this.classSelectionPanel.Visible = false;
            }
            else
            {
                this.classSelectionPanel.Height = originalTopPanelHeight;
                this.classSelectionPanel.Visible = true;
                this.classSelectionBox.DataSource = diverseClasses;
                this.classSelectionBox.SelectedItem = toLookup;
            }

            SetTitle("Lookup in ", manyCollection);
            // The form for the collection's own class is shown, whatever was chosen earlier in the
            // drop-down.
            ShowLookup(toLookup);
        }

        private void ShowLookup(ObjectClass toLookup)
        {
            // A null class, for example a drop-down item that is not an ObjectClass, leaves the
            // current form in place.
            if (toLookup == null) return;

            // Find and instantiate the form to show

            Layout lookupLayout = toLookup.GetDefaultLayout(LayoutType.Lookup);
            // Layout is suspended while controls are swapped and resumed after Refit.
            SuspendLayout();
            this.contentPanel.SuspendLayout();
            Control.ControlCollection controls = this.contentPanel.Controls;
            // Tear down an existing lookup form if required
            if (lookupControl != null)
            {
                // Remove it from the display
                if (controls.Contains(lookupControl)) controls.Remove(lookupControl);
                // Detaching before Dispose stops the old form's selections from reaching this
                // control.
                lookupControl.ObjectsSelected -= selectionHandler;
                lookupControl.Dispose();
                lookupControl = null;
            }
            if (errorLabel != null)
            {
                if (controls.Contains(errorLabel)) controls.Remove(errorLabel);
                errorLabel.Dispose();
                errorLabel = null;
            }
            // Classes without a default lookup layout get a centred message in place of a form.
            if (lookupLayout == null)
            {
                errorLabel = new Label();
                errorLabel.Dock = DockStyle.Fill;
                errorLabel.Text = "No lookup form is available for "
                  + toLookup.Plural;
                errorLabel.TextAlign = ContentAlignment.MiddleCenter;
                controls.Add(errorLabel);
            }
            else
            {
                // The form type comes from the layout's desktop module and must derive from
                // PLookupControl, or the cast throws.
                lookupControl = (PLookupControl)Activator.CreateInstance(
                  lookupLayout.FormType(ModuleType.DesktopUi));

                lookupControl.Dock = DockStyle.Fill;
                // These settings are copied once, so changing them on this control takes effect
                // only when ShowLookup next runs.
                lookupControl.SelectImageKey = this.SelectImageKey;
                lookupControl.AllowNew = this.AllowNew;
                lookupControl.SelectMultiple = this.SelectMultiple;
                lookupControl.OperationName = this.OperationName;
                lookupControl.TitleVisibility = TitleVisibility.NotVisible;
                lookupControl.Padding = new Padding(0);

                // Every class in the drop-down is looked up in the same collection, and only the
                // form changes.
                lookupControl.DataSource = manyCollection;

                lookupControl.ObjectsSelected += selectionHandler;

                controls.Add(lookupControl);

                lookupControl.Select();
            }
            Refit();
            this.contentPanel.ResumeLayout();
            ResumeLayout(true);
        }

        void LookupObjectsSelected(object sender, CancelEventArgs e)
        {
            // When nothing listens here, the event is left uncancelled and carries on to the
            // operation.
            if (ObjectsSelected != null)
            {
                e.Cancel = true; // Stop the event from bubbling to the operation
                OnObjectsSelected(new EventArgs());
            }
        }

        public event EventHandler ObjectsSelected;
        protected void OnObjectsSelected(EventArgs e)
        {
            if (ObjectsSelected != null) ObjectsSelected(this, e);
        }

        private void classSelectionBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ShowLookup(classSelectionBox.SelectedItem as ObjectClass);
        }

        private void classSelectionlabel_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the label's right edge 5 pixels left of the drop-down. With the box at 221 and
            // the label 114 wide, Left becomes 102.
            classSelectionlabel.Left = classSelectionBox.Left - classSelectionlabel.Width - 5;
        }

        private void classSelectionBox_SizeChanged(object sender, EventArgs e)
        {
            // Fits the panel to the drop-down plus a 5-pixel margin: a top of 15 and a height of
            // 21 give 41.
            classSelectionPanel.Height = classSelectionBox.Top
              + classSelectionBox.Height + 5;
        }

    }
}
