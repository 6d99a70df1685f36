/*
 * Lets a user pick stored objects of a required class by browsing a tree whose root is set through
 * DataSource. Setting DataSource first walks the class graph to find classes that can never lead
 * to a matching class, hides those classes from the tree, and then acts as if the first node had
 * been clicked. Clicking a node either lists its objects directly or, for a list flagged
 * MultipleMany, swaps in a PDiverseLookup. Chosen objects collect in selectedObjects. In single
 * mode the list box selection replaces that list, and a pick made in the lookup closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Ixdevex.UI.Desktop
{
    public partial class ObjectSelectionBox : PContainer
    {

        ObjectClass requiredClass;
        bool selectDiverse;
        bool selectMultiple;
        /// <summary>
        /// Shared result list; in multiple mode it is also the DataSource of selectedObjectsBox, so
        /// that box is rebound after every change.
        /// </summary>
        List<Persistent> selectedObjects;

        IClassified selectionRoot;
        /// <summary>
        /// Classes from which no satisfying class can be reached through object members; rebuilt on
        /// each DataSource set and handed to the tree view.
        /// </summary>
        List<ObjectClass> ignoreClasses;

        PDiverseLookup manySelector;
        /// <summary>
        /// One delegate instance, so the same handler can be detached from a lookup before that
        /// lookup is disposed.
        /// </summary>
        EventHandler selectionHandler;

        /// <summary>
        /// Last clicked node; ObjectsSelected refreshes its children when the lookup returned
        /// objects of a class other than the required one.
        /// </summary>
        PTreeNode currentNode;
        
        public ObjectSelectionBox()
        {
            InitializeComponent();
            selectionHandler = new EventHandler(ObjectsSelected);
        }

        internal ObjectSelectionBox(ObjectClass requiredClass, bool selectDiverse, bool selectMultiple)
            : this()
        {
            this.requiredClass = requiredClass;
            this.selectDiverse = selectDiverse;
            this.selectMultiple = selectMultiple;

            this.selectedObjects = new List<Persistent>();

            // Multiple mode shows the lower selected list; single mode hides it and the buttons,
            // and the list box selection becomes the whole result.
            if (selectMultiple)
            {
                this.selectedObjectsBox.DataSource = this.selectedObjects;
            }
            else
            {
                this.innerSplit.Panel2Collapsed = true;
                this.selectedObjectsBox.Visible = false;
                this.buttonPanel.Visible = false;

                this.selectableObjectsBox.SelectedIndexChanged += new EventHandler(this.selectableObjectsBox_SelectedIndexChanged);
            }
        }

        void selectableObjectsBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedObjects.Clear();
            // Replaces the single entry; the list is left empty when nothing is selected or the
            // item is not Persistent.
            Persistent selected = selectableObjectsBox.SelectedItem as Persistent;
            if (selected != null)
                selectedObjects.Add(selected);
        }

        public override void ApplyLayoutStyle()
        {
            LayoutStyle style = LayoutStyle;
            TextStyle dataTextStyle = style.DataTextStyle;
            TextStyle formTextStyle = style.FormTextStyle;
            
            pTreeView.LayoutStyle = style;

            selectableObjectsBox.BackColor = dataTextStyle.BackgroundColour;
            selectableObjectsBox.ForeColor = dataTextStyle.ForegroundColour;
            selectableObjectsBox.Font = dataTextStyle.Font;

            selectedObjectsBox.BackColor = dataTextStyle.BackgroundColour;
            selectedObjectsBox.ForeColor = dataTextStyle.ForegroundColour;
            selectedObjectsBox.Font = dataTextStyle.Font;

            DesktopUserInterface.ApplyToButtonBase(selectButton, style);
            DesktopUserInterface.ApplyToButtonBase(removeButton, style);

            int vSeparation = style.ControlVerticalSeparation;
            buttonPanel.Height = selectButton.Height + vSeparation;
            // Centres the buttons vertically: with a separation of 8, the panel is the button
            // height plus 8 and each button sits 4 from the top.
            int top = vSeparation / 2;
            selectButton.Top = top;
            removeButton.Top = top;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IClassified SelectionRoot
        {
            get { return selectionRoot; }
        }


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObjectClass RequiredClass
        {
            get { return requiredClass;}
            set { requiredClass = value; }
        }

        [DefaultValue(false), Description("Determines whether more than one object can be selected."), Category("Behavior")]
        public bool SelectMultiple
        {
            get { return selectMultiple; }
            set { selectMultiple = value; }
        }

        [Category("Behavior"), Description("Determines whether selected objects can be of a class derived from the RequiredClass."), DefaultValue(false)]
        public bool SelectDiverse
        {
            get { return selectDiverse; }
            set { selectDiverse = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Persistent> SelectedObjects
        {
            get { return selectedObjects; }
        }

        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override IClassified DataSource
        {
            get
            {
                return selectionRoot;
                
            }
            set
            {
                selectionRoot = value;

                // Order matters: the ignore list must reach the tree view before base.DataSource
                // is set, and Nodes[0] must exist afterwards.
                Customise();

                base.DataSource = value;

                NodeClicked((PTreeNode)pTreeView.Nodes[0]);
            }
        }

        private void Customise()
        {
            ignoreClasses = new List<ObjectClass>();
            // Holds the classes on the current recursion path, so a cycle in the member graph
            // stops instead of recursing forever.
            Stack<ObjectClass> tested = new Stack<ObjectClass>();
            
            FindIgnoresUnder(selectionRoot.Class, ignoreClasses, tested);

            pTreeView.IgnoreClasses = ignoreClasses;

            selectableObjectsBox.SelectionMode = selectMultiple ? SelectionMode.MultiExtended : SelectionMode.One;
        }

        /// <summary>
        /// Returns true when neither objectClass nor any class reachable through its own or
        /// inherited object members satisfies the requirements, and records each such class in
        /// ignores; a class already on the path counts as contributing nothing.
        /// </summary>
        private bool FindIgnoresUnder(ObjectClass objectClass, List<ObjectClass> ignores, Stack<ObjectClass> tested)
        {
            bool allIgnores = true;

            tested.Push(objectClass);

            if (SatisfiesRequirements(objectClass))
                allIgnores = false;

            // Walks up the base chain and stops at the root class, so the root class's own members
            // are never examined.
            for (ObjectClass currentClass = objectClass; !currentClass.IsRootClass; currentClass = currentClass.BaseObjectClass)
                foreach (Member member in currentClass.Members)
                    if (member.IsObjectMember && !member.IsAssociated && !member.IsCalculated)
                        if (!(tested.Contains(member.MemberObjectClass)) && !FindIgnoresUnder(member.MemberObjectClass, ignores, tested))
                            allIgnores = false;

            // The same class can be reached along several paths, so it is added only once.
            if (allIgnores && !ignores.Contains(objectClass))
                ignores.Add(objectClass);

            // Popping keeps tested equal to the current path, so a class reached again through
            // another branch is tested again.
            tested.Pop();

            return allIgnores;
        }

        private bool SatisfiesRequirements(ObjectClass objectClass)
        {
            // An exact class match always counts; a derived class counts only when selectDiverse
            // is set.
            return ReferenceEquals(requiredClass, objectClass) || (selectDiverse && objectClass.IsTypeOf(requiredClass));
        }

        private void pTreeView_NodeTextClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            NodeClicked((PTreeNode)e.Node);
        }

        private void NodeClicked(PTreeNode node)
        {
            currentNode = node;

            IClassified data = node.BoundItem;

            IIxdevexList list = data as IIxdevexList;
            bool isRequiredClass;
            
            // A list node qualifies when its class satisfies the requirements or it carries the
            // MultipleMany flag; any other node leaves the right side unchanged and only updates
            // removeButton.
            if (list != null && (SatisfiesRequirements(data.Class) || list.Flags.AllSet(FlagSet.MultipleMany)))
            {
                if(list.Flags.AllClear(FlagSet.MultipleMany))
                {
                    SetManySelector(false);
                    
                    selectableObjectsBox.DataSource = data;

                    // Select is enabled only when the list has items.
                    selectButton.Enabled = list.Count > 0;                        
                }
                else
                {
                    SetManySelector(true);
                    
                    selectableObjectsBox.DataSource = null;

                    // When the list's class is not the required class, the lookup always allows
                    // multiple and diverse picks; for example, with selectMultiple false and a
                    // different class, SelectMultiple becomes true, and ObjectsSelected then
                    // refreshes the node instead of adding the picks.
                    isRequiredClass = ReferenceEquals(((IClassified)list).Class, requiredClass);

                    manySelector.SelectMultiple = this.selectMultiple || !isRequiredClass;
                    manySelector.SelectDiverse = this.selectDiverse || !isRequiredClass;

                    manySelector.DataSource = list;

                    manySelector.Select();

                    // Picks from the lookup arrive through its ObjectsSelected event, not through
                    // the Select button.
                    selectButton.Enabled = false;
                }


            }
            removeButton.Enabled = selectedObjects.Count > 0;
        }

        private void SetManySelector(bool show)
        {
            Control panel = innerSplit.Panel1;

            panel.SuspendLayout();

            selectableObjectsBox.Visible = !show;
            // The button panel is shown only in multiple mode, even when the plain list box is
            // visible.
            buttonPanel.Visible = !show && selectMultiple;
            selectableObjectsLabel.Visible = !show;

            // Any existing lookup is detached and disposed before a new one is made, so at most
            // one lives in the panel and a discarded one cannot raise the handler.
            if (manySelector != null && panel.Controls.Contains(manySelector))
            {
                panel.Controls.Remove(manySelector);
                manySelector.ObjectsSelected -= selectionHandler;
                manySelector.Dispose();
                manySelector = null;
            }

            if (show)
            {
                manySelector = new PDiverseLookup();
                manySelector.Dock = DockStyle.Fill;
                manySelector.ObjectsSelected += selectionHandler;
                panel.Controls.Add(manySelector);
            }

            panel.ResumeLayout();
        }

        private void ObjectsSelected(Object sender, EventArgs e)
        {
            // Picks of the required class are added without duplicates; picks of any other class
            // instead rebuild the clicked node's children and expand it.
            if (ReferenceEquals(manySelector.DataSource.Class, RequiredClass))
            {
                foreach (Persistent p in (IIxdevexList)manySelector.DataSource)
                    if (!selectedObjects.Contains(p))
                        selectedObjects.Add(p);
            }
            else
            {
                currentNode.Collapse(false);
                currentNode.CheckChildNodes();
                currentNode.Expand();
            }

            SetManySelector(false);
            removeButton.Enabled = selectedObjects.Count > 0;

            // Single mode closes the hosting DialogContainer with OK once a pick was added;
            // multiple mode rebinds the list box instead.
            if (!selectMultiple)
            {
                DialogContainer form = this.FindForm() as DialogContainer;
                if (form != null && selectedObjects.Count > 0) form.SetDialogResult(form.AcceptButton, ModalResult.Positive);
            }
            else
            {
                // Setting DataSource to null first forces the ListBox to reread the list, because
                // List<T> raises no change notifications.
                selectedObjectsBox.DataSource = null;
                selectedObjectsBox.DataSource = selectedObjects;
            }
        }

        private void selectButton_Click(object sender, EventArgs e)
        {
            selectedObjectsBox.DataSource = null;

            // Items already present are skipped, so repeated clicks never duplicate entries.
            foreach (Persistent p in selectableObjectsBox.SelectedItems)
                if (!selectedObjects.Contains(p))
                    selectedObjects.Add(p);

            selectedObjectsBox.DataSource = null;
            selectedObjectsBox.DataSource = selectedObjects;

            removeButton.Enabled = selectedObjects.Count > 0;
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Only selectedObjects is changed during the loop; the box is rebound afterwards so
            // its SelectedItems collection is not disturbed mid-iteration.
            foreach (Persistent p in selectedObjectsBox.SelectedItems)
                selectedObjects.Remove(p);

            selectedObjectsBox.DataSource = null;
            selectedObjectsBox.DataSource = selectedObjects;
            removeButton.Enabled = selectedObjects.Count > 0;
        }
    }
}
