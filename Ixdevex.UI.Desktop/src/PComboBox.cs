/*
 * A combo box bound by SelectedValue to one property of its container's data source, with a
 * caption beside it and a list of choices built from that property's metadata. SetBindings
 * resolves the property, adds the binding, fills the list either from a multi-value class's fixed
 * source pairs or from the objects reached by the property's from-clause path, and then reads the
 * current value into the selection. Writes back are explicit: a committed choice, a key-driven
 * index change or leaving with the empty entry selected writes the value. ReadOnly blocks those
 * writes and snaps the selection back to the bound value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    public class PComboBox : ComboBox, IPCaptionedControl
    {
        private ShouldResize shouldResize = ShouldResize.Horizontal;
        private string dataPropertyName;
        /// <summary>
        /// Only one of these lists is filled by SetBindings, depending on the property's kind, and
        /// it becomes the combo's DataSource.
        /// </summary>
        private BindingList<Persistent> persistentList;
        private BindingList<ISourcePair> multiValueList;
        private PCaption caption;
        /// <summary>
        /// Kept from the last SetBindings for the write paths below; property and binding can each
        /// be null, which turns those paths off.
        /// </summary>
        private Persistent containerDataSource;
        private Property property;
        private Binding binding;
        private bool readOnly = false;
        private LayoutStyle layoutStyle;
        private bool useAppliedStyles = true;

        public PComboBox()
        {
            caption = new PCaption(this);
        }

        [Category("Layout")]
        [Description("Indicates how this control should resize when its parent container size changes.")]
        [DefaultValue(ShouldResize.Horizontal)]
        public ShouldResize ShouldResize
        {
            get { return shouldResize; }
            set { shouldResize = value; }
        }


        [Category("Data")]
        [Description("The name of the public property bound to this control.  This should be a property of the Persistent object set into the containing IPContainer's DataSource.")]
        public string DataPropertyName
        {
            get
            {
                return this.dataPropertyName;
            }
            set
            {
                this.dataPropertyName = value;
            }
        }

        #region IPCaptionedControl Members
        [Category("Appearance")]
        [Description("The position of the caption text alongside the combo box.")]
        public CaptionPosition CaptionPosition
        {
            get { return caption.CaptionPosition; }
            set { caption.CaptionPosition = value; }
        }

        [Category("Appearance")]
        [Description("The distance between the caption text label and the combo box.")]
        public int CaptionDistance
        {
            get { return caption.CaptionDistance; }
            set { caption.CaptionDistance = value; }
        }

        [Category("Appearance"), Description("The caption text to show alongside the combo box.")]
        public string CaptionText
        {
            get { return caption.Text; }
            set
            {
                caption.Text = value;
            }
        }

        [Category("Appearance"), Description("The font of the caption text to show alongside the combo box.")]
        public Font CaptionFont
        {
            get
            {
                return caption.Font;
            }
            set { caption.Font = value; }
        }

        [Category("Appearance"), Description("The colour of the caption text to show alongside the combo box.")]
        public Color CaptionForeColor
        {
            get { return caption.ForeColor; }
            set
            {
                caption.ForeColor = value;
            }
        }
        [Category("Behavior"), DefaultValue(false), Description("Indicates whether the user can change the value of this control")]
        public bool ReadOnly
        {
            get { return readOnly; }
            // ReadOnly does not disable the control: the user can still open the list, but no
            // choice is written and OnSelectedValueChanged restores the bound value.
            set { readOnly = value; }
        }




        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle CaptionBounds
        {
            get { return caption.Bounds; }
        }
        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new object DataSource
        {//DataBinding does not cover datasource
            get { return base.DataSource; }
            internal set { base.DataSource = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string DisplayMember
        {//DataBinding does not cover lookupdisplaymember
            get { return base.DisplayMember; }
            internal set { base.DisplayMember = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new string ValueMember
        {//DataBinding does not cover lookupvaluemember
            get { return base.ValueMember; }
            internal set { base.ValueMember = value; }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ObjectCollection Items
        {//DataBinding does not cover items
            get { return base.Items; }
        }



        #region IPControl Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int AttachedControlWidth
        {
            // No attached button, so no extra width is reported.
            get { return 0; }
        }

        #endregion

        #region IPControl Members


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LayoutStyle LayoutStyle
        {
            get
            {
                return (layoutStyle != null ? layoutStyle : PWindow.FindEffectiveStyle(this));
            }
            set { layoutStyle = value; ApplyLayoutStyle(); }
        }


        [Category("Layout"), Description("Indicates whether layout styles should be applied to this control at run time."),
        DefaultValue(true)]
        public bool UseAppliedStyles
        {
            get { return useAppliedStyles; }
            set { useAppliedStyles = value; }
        }

        public void ApplyLayoutStyle()
        {
            if (!useAppliedStyles)
                return;

            LayoutStyle layoutStyle = LayoutStyle;
            if (layoutStyle == null)
                return;

            TextStyle fieldTextStyle = layoutStyle.DataTextStyle;

            Margin = DesktopUserInterface.ControlMargin(CaptionPosition, layoutStyle);

            FlatStyle = DesktopUserInterface.ToFlatStyle(layoutStyle.ComboBoxFlatStyle);
            DropDownStyle = ComboBoxStyle.DropDown;
            // The style ends as DropDownList, so no text can be typed and only listed entries can
            // be chosen.
            DropDownStyle = ComboBoxStyle.DropDownList;
            // Field font and colours come from DataTextStyle; the caption below takes
            // FormTextStyle instead.
            Font = (Font)fieldTextStyle.Font;
            BackColor = (Color)fieldTextStyle.BackgroundColour;
            ForeColor = (Color)fieldTextStyle.ForegroundColour;

            fieldTextStyle = layoutStyle.FormTextStyle;
            CaptionFont = (Font)fieldTextStyle.Font;
            CaptionForeColor = (Color)fieldTextStyle.ForegroundColour;
            CaptionDistance = layoutStyle.DefaultCaptionDistance;
        }

        #endregion
        #region IPControl Members

        public void SetBindings(IPContainer pc)
        {
            if (string.IsNullOrEmpty(dataPropertyName) || pc == null)
                return;

            // Reset on each call so a property resolved by an earlier call is not reused.
            property = null;
            containerDataSource = pc.DataSource as Persistent;

            // A name with a slash is treated as a full path and resolved through MetaReference
            // without the data source's class; a plain name is looked up on the class of a
            // Persistent data source.
            if (dataPropertyName.Contains("/"))
                property = (Property)MetaReference.DeReferenceNames(dataPropertyName);
            else if (containerDataSource != null && containerDataSource.Class != null)
                property = (Property)containerDataSource.Class.FindMember(0, dataPropertyName);

            // A Persistent with a resolved property is bound by the property's own name; otherwise
            // a non-Persistent source, or a Persistent whose class is null, is bound by the raw
            // name, and in any other case no new binding is added.
            if (property != null && containerDataSource != null)
            {
                DataBindings.Clear();
                binding = DataBindings.Add("SelectedValue", containerDataSource, property.Name);
            }
            else if (pc.DataSource != null && (containerDataSource == null || containerDataSource.Class == null))
            {
                DataBindings.Clear();
                binding = DataBindings.Add("SelectedValue", pc.DataSource, dataPropertyName);  // extended data objects only
            }

            if (property != null)
            {
                DataClass multiValueClass = property.MemberClass as DataClass;
                if (multiValueClass != null && multiValueClass.IsMultiValue)
                {
                    // The multi-value type must expose a public static field named sourcePairs
                    // holding the choices; each entry shows its text and stores its
                    // multiValueOrdinal.
                    ISourcePair[] array = (ISourcePair[])multiValueClass.TargetType.GetField("sourcePairs").GetValue(null);
                    multiValueList = new BindingList<ISourcePair>(array);
                    this.DataSource = multiValueList;
                    this.DisplayMember = "text";
                    this.ValueMember = "multiValueOrdinal";
                }
                else if (property.FromClauseAccessString != string.Empty)
                {
                    IIxdevexList values = (IIxdevexList)Persistent.TraverseFrom(containerDataSource, property.FromClauseAccessString);

                    persistentList = new BindingList<Persistent>();
                    // The class's empty object goes first in this branch, so the list has an entry
                    // for no selection even when the traversal returns null.
                    persistentList.Add(property.MemberObjectClass.EmptyObject);

                    if (values != null)
                    {
                        foreach (Persistent value in values)
                            persistentList.Add(value);
                    }

                    this.DataSource = persistentList;
                    this.DisplayMember = "NominativeText";
                    // Each entry's ThisObj is the value, and the Leave handler reads SelectedValue
                    // as a Persistent.
                    this.ValueMember = "ThisObj";
                    // Removing before adding keeps a single Leave handler however many times
                    // SetBindings runs.
                    this.Leave -= new EventHandler(IxdevexComboBox_Leave);
                    this.Leave += new EventHandler(IxdevexComboBox_Leave);
                }
                if (binding != null)
                    binding.ReadValue();
            }
            if (binding != null)
                binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;  // a choice writes it; Mono's binding writes an unchanged value too
        }

        private void IxdevexComboBox_Leave(object sender, EventArgs e)
        {
            Persistent persistent = this.SelectedValue as Persistent;
            // Leaving with the empty entry, or nothing, selected sets the property to null.
            if (Persistent.IsEmptyOrNull(persistent) && property != null && containerDataSource != null)
                property.SetMemberValueFor(containerDataSource, null);
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            // SelectionChangeCommitted is raised for a choice made by the user, not for
            // programmatic changes, so reading values in does not write them back.
            if (!readOnly && binding != null) binding.WriteValue();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The index is captured before the base handling so only a key that actually moves the
            // selection writes.
            int before = SelectedIndex;
            base.OnKeyDown(e);
            if (SelectedIndex != before && !readOnly && binding != null) binding.WriteValue();  // Mono commits no choice made with the keys
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            // ValueMember is set only when one of the list branches ran, so a combo without a list
            // is not re-read; the re-read undoes any selection the user made.
            if (readOnly && binding != null && !string.IsNullOrEmpty(ValueMember)) binding.ReadValue();
        }

        #endregion
    }
}
