using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class LayoutStyle : IMetaReferable
    {
        #region Internal

        // The borders and inner margins of a data box around its text, in pixels.
        private const int boxMargin = 7;

        /// <summary>
        /// The height in pixels of a data box showing the given number of lines of data text (one
        /// line when 0).
        /// </summary>
        internal int GetControlHeight(int lines)
        {
            return Math.Max(lines, 1) * DataTextStyle.TextHeight() + boxMargin;
        }

        /// <summary>
        /// The width in pixels of a data box for the given number of characters of data text: the
        /// text width scaled by BoxWidthMultiplier (a percentage; 0 means 100), plus the box
        /// margins, rounded up to a whole number of BoxWidthQuantum pixels (when not 0) so that
        /// boxes line up.
        /// </summary>
        internal int ControlWidthFor(int characters)
        {
            int multiplier = BoxWidthMultiplier > 0 ? BoxWidthMultiplier : 100;
            int width = DataTextStyle.TextWidth(characters) * multiplier / 100 + boxMargin;
            if (BoxWidthQuantum > 0)
                width = (width + BoxWidthQuantum - 1) / BoxWidthQuantum * BoxWidthQuantum;
            return width;
        }

        #endregion

        #region Public
        #endregion

        #region IMetaReferable Implementation

        public void BuildNames(List<string> names)
        {
            ((IMetaReferable)Parent).BuildNames(names);
            names.Add("L" + name);
        }

        public IMetaReferable DeReferenceSection(string nameSection)
        {
            // a layout style has no meta-referable parts
            throw new IxdevexDeReferenceException(null, "index from LayoutStyle", nameSection);
        }

        #endregion
    }
}
