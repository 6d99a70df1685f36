/*
 * A button that opens an object or collection reached through one member of its container's data
 * source. SetBindings reads that member from the container's Persistent data source and keeps the
 * value as the bound target. It enables the button only when a target was found. A click then
 * passes the target, with the optional DisplayLayout and PaneName, to Operation.Show. Layout
 * styles come from an explicitly set LayoutStyle or, failing that, from
 * PWindow.FindEffectiveStyle.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    public class PAccessButton : Button, IPControl, IStyled
    {
        string dataPropertyName;
        IClassified boundTarget;
        Layout displayLayout = null;
        string paneName = null;
        LayoutStyle layoutStyle = null;
        bool useAppliedStyles = true;
        ShouldResize shouldResize = ShouldResize.Neither;

        public PAccessButton()
          : base()
        {
            // The handler is attached once here, so every click goes through AccessButton_Click
            // and its bound-target check.
            Click += new EventHandler(AccessButton_Click);
            ImageList = PWindow.StandardImageList;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        [Category("Layout")]
        [Description(
        "Indicates whether the control resizes based on its contents."
        )]
        [DefaultValue(true)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        [Description(
        "Indicates how this control should resize when its parent container size changes."
        )]
        [Category("Layout")]
        [DefaultValue(typeof(ShouldResize), "Neither")]
        public ShouldResize ShouldResize
        {
            get { return shouldResize; }
            set { shouldResize = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public Layout DisplayLayout
        {
            get { return displayLayout; }
            set { displayLayout = value; }
        }

        [DefaultValue(null)]
        [Description(
          "The name of the pane in which the bound object is displayed.")]
        [Category("Behavior")]
        public string PaneName
        {
            get { return paneName; }
            set { paneName = value; }
        }

        [Category("Behavior")]
        [Description(
          "Whether the user is allowed to click the button.")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            // ReadOnly is only the inverse of Enabled, so SetBindings, which sets Enabled from the
            // bound target, overrides any value set here.
            get { return !this.Enabled; }
            set { this.Enabled = !value; }
        }

        [Description(
          "The name of the public property bound to this control.  This should be a property of the object set into the containing IPContainer's DataSource."
          )]
        [Category("Data")]
        public string DataPropertyName
        {
            get { return dataPropertyName; }
            set { dataPropertyName = value; }
        }
        #region IPControl Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AttachedControlWidth
        {
            get { return 0; }
        }

        #endregion

        #region IStyled Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LayoutStyle LayoutStyle
        {
            // An explicitly set style wins. With none set, the effective style is looked up
            // through PWindow on every read rather than being stored.
            get { return (layoutStyle == null) ? PWindow.FindEffectiveStyle(this) : layoutStyle; }
            set
            {
                layoutStyle = value;
                // Setting a style applies it at once, subject to UseAppliedStyles.
                ApplyLayoutStyle();
            }
        }

        [Description(
        "Indicates whether layout styles should be applied to this control at run time."
        )]
        [Category("Layout")]
        [DefaultValue(true)]
        public bool UseAppliedStyles
        {
            get { return useAppliedStyles; }
            set { useAppliedStyles = value; }
        }

        public void ApplyLayoutStyle()
        {
            // Does nothing when styles are turned off or when neither an explicit nor an effective
            // style exists.
            if (!useAppliedStyles) return;
            LayoutStyle sty = this.LayoutStyle;
            if (sty == null) return;
            DesktopUserInterface.ApplyToButtonBase(this, sty);
        }

        #endregion

        public void SetBindings(IPContainer pContainer)
        {
            // Binding happens only with a property name, a container and a Persistent data source.
            // Otherwise the earlier target, enabled state and tooltip stay as they were.
            if (dataPropertyName != String.Empty && pContainer != null
              && pContainer.DataSource is Persistent)
            {
                Persistent container = pContainer.DataSource as Persistent;
                Member aMember = container.Class.FindMember(0, dataPropertyName);
                // The target is null when the class has no such member or its value is not
                // IClassified. That disables the button and selects the explanatory tooltip.
                boundTarget = aMember == null ? null
                  : aMember.GetMemberValueFor(container) as IClassified;
                Enabled = boundTarget == null ? false : true;
                string balloon = boundTarget == null
                  ? "No object is linked to this button"
                  : "Click to display the object or collection";
                pContainer.ToolTip.SetToolTip(this, balloon);
            }
        }



        private void AccessButton_Click(object sender, EventArgs e)
        {
            if (boundTarget == null) return;
            PWindow thisWindow = this.FindForm() as PWindow;
            // Showing from a modal window is refused with a warning naming the target.
            if (thisWindow != null && thisWindow.Modal)
            {
                thisWindow.UI.Warn("{0} cannot be shown from a modal window"
                  , boundTarget.TitleText);
                return;
            }
            ExecutionResultHandler resultHandler = PWindow.FindHandler(this);
            // A Persistent target is shown as an object and an IIxdevexList as a list. An
            // IClassified target of any other kind does nothing.
            if (boundTarget is Persistent)
              Operation.Show.Execute(resultHandler, boundTarget as Persistent
                , null, displayLayout, paneName);
            else if (boundTarget is IIxdevexList)
              Operation.Show.Execute(resultHandler, null 
                , boundTarget as IIxdevexList, displayLayout, paneName);
        }
    }

}
