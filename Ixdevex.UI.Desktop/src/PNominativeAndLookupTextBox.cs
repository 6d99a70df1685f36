using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// A control that can be used to show, edit or enter values of members with an
    /// object type.  This class displays a single-line (edit-box) of the nominative 
    /// label of the value using data binding.  A button is displayed within the edit
    /// box that, when clicked, will pop-up an dialog that is used to enter the nominative
    /// value, which nominates an object that the edit box value is bound to.  The dialog
    /// may be a dropdown list, a pop-up list, or any other type of picker.
    /// </summary>
    public class PNominativeAndLookupTextBox : PTextBox {
        private PAttachedButton lookupButton;
        private Layout lookupLayout;
        private IIxdevexList manyCollection;
        private IClassified fromWithinSource;
        private bool sourceNotAvailable;

		/// <summary>
		/// Initializes a new instance of the PNominativeAndLookupTextBox class.
		/// </summary>
        public PNominativeAndLookupTextBox() {
            lookupButton = new PAttachedButton(this);
            lookupButton.ImageKey = "Search";
            lookupButton.Click += new EventHandler(lookupButton_Click);
        }

		/// <summary>
		/// Gets a reference to the button used to lookup objects.
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal PAttachedButton LookupButton { get { return lookupButton; } }

		/// <summary>
		/// Gets or sets the layout to use to select (lookup) the referenced object, in 
		/// situations where the layout for selection cannot be worked out automatically.
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Layout LookupLayout { get { return lookupLayout; } set { lookupLayout = value; } }

		/// <summary>
		/// Applies the control style to this control, causing it to adjust its
		/// cosmetic properties so that they conform to the style.  Note that
		/// the font and the colours will not be set unless the UseAppliedStyle
		/// property is true.
		/// </summary>
		public override void ApplyLayoutStyle() {
            base.ApplyLayoutStyle();
            LayoutStyle style = LayoutStyle;
            if (style != null) {
                lookupButton.FlatStyle = DesktopUserInterface.ToFlatStyle(style.ButtonFlatStyle);
            }
        }

		/// <summary>
		/// Gets the width (in pixels) required by any control
		/// attached to the right end of this control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int AttachedControlWidth { get { return lookupButton.Width; } }

        private void lookupButton_Click(object sender, EventArgs e) {
            IPContainer pContainer = Parent.Parent as IPContainer;
            Persistent dataSource = pContainer == null ? null : (Persistent)pContainer.DataSource;
            if (sourceNotAvailable)
                UI.Beep();
            else {
                if (fromWithinSource == null)
                    fromWithinSource = dataSource == null ? null : dataSource.Traverse(Property.FromClauseAccessString) as IClassified;

                if (fromWithinSource == null) {
                    UI.Warn("Could not find the location to look up the {0}.", Property.MemberClass.FriendlyName);
                    sourceNotAvailable = true;
                } else {
                    string title = string.Format("Select {0} for '{1}'", Property.FriendlyName, dataSource.NominativeText);
                    object pickedValue = null;
                    if (!Property.Within) {
                        manyCollection = fromWithinSource as IIxdevexList;
                        if (manyCollection == null || manyCollection.Flags.AllClear(FlagSet.ReadOnly)) {
                            UI.Warn("The lookup location for this property is not valid.");
                            sourceNotAvailable = true;
                            return;
                        }

                        if (lookupLayout == null) {
                            ObjectClass memberClass = Property.MemberObjectClass;
                            lookupLayout = memberClass.GetDefaultLayout(LayoutType.Grid);
                            if (lookupLayout == null) {
                                UI.Warn("No lookup form could be found for {0}.", memberClass.Plural);
                                sourceNotAvailable = true;
                                return;
                            }
                        }

                        ContainerProperties marginalContainerProperties =
                            new ContainerProperties(title, true, false, null);

                        ModalResult result = UI.ShowModal(manyCollection, lookupLayout, marginalContainerProperties);

                        if (result.IsPositive) pickedValue = ((System.Collections.IList)manyCollection)[0];
                    } else {
                        List<Persistent> pickedValues =
                            UI.SelectObjects(title, Property.MemberObjectClass, fromWithinSource, true, false);
                        if (pickedValues != null && pickedValues.Count > 0)
                            pickedValue = pickedValues[0];
                    }

                    if (pickedValue != null) {
                        Property.SetMemberValueFor(dataSource, pickedValue);
                        CopyFromDataSource();
                    }
                }
            }
        }
    }
}
