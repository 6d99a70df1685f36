/*
 * A button that stays beside another control. It joins whichever parent that control moves to,
 * matches its top and height, and sits against its right edge, or its left edge when the control
 * is right to left. It moves again whenever the control moves or resizes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Ixdevex.UI.Desktop {
    class PAttachedButton : Button {

        internal const int ButtonWidth = 23;

        private Control attachedControl;
        /// <summary>
        /// This is the parent the button was last added to, kept so the button can leave it when
        /// the control changes parent. It is null until the control first has one.
        /// </summary>
        private Control attachedControlParent;

        internal PAttachedButton(Control attachedControl) {
            this.attachedControl = attachedControl;
            this.ImageList = PWindow.StandardImageList;
            this.Size = new Size(ButtonWidth, attachedControl.Height);

            attachedControl.LocationChanged += SetPositionHandler;
            attachedControl.SizeChanged += SetPositionHandler;
            attachedControl.ParentChanged += attachedControl_ParentChanged;
        }

        private void SetPositionHandler(object sender, EventArgs e) {
            SetPosition();
        }

        private void attachedControl_ParentChanged(object sender, EventArgs e) {
            if (attachedControlParent != null) {
                // Remove button from its old parent
                attachedControlParent.Controls.Remove(this);
            }

            attachedControlParent = attachedControl.Parent;
            if (attachedControlParent != null) {
                // Add the button to its new parent
                attachedControlParent.Controls.Add(this);
                SetPosition();
            }

            this.TabIndex = attachedControl.TabIndex;
        }

        private void SetPosition() {
            // Moves or resizes before the control has a parent do nothing.
            if (attachedControlParent != null) {
                this.Top = attachedControl.Top;
                this.Height = attachedControl.Height;
                if (attachedControl.RightToLeft == RightToLeft.Yes) {
                    // For example, a control at Left 100 gives the 23-wide button Left 77.
                    this.Left = attachedControl.Left - this.Width;
                }
                else {
                    this.Left = attachedControl.Right;
                }
            }
        }
    }
}
