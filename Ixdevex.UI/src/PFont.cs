using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Ixdevex.UI
{
    #region PFontStyle

    /// <summary>
    /// Style of a PFont.
    /// </summary>
    public enum PFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }
    #endregion

    /// <summary>
    /// Font with platform independency.
    /// </summary>
    public struct PFont
    {
        /// <summary>
        /// Create with system font.
        /// </summary>
        private PFont(Font systemFont)
        {
            this.systemFont = systemFont;
        }
        /// <summary>
        /// Create from a base font with a different style.
        /// </summary>
        public PFont(PFont baseFont, PFontStyle style)
        {
            systemFont = new Font(baseFont.systemFont, ToFontStyle(style));
        }
        /// <summary>
        /// Create from a font data string. This is the string that can be obtained from
        /// the ToString method.
        /// </summary>
        public PFont(string fontData)
        {
            if (String.IsNullOrEmpty(fontData))
                systemFont = null;
            else
            {
                var split = fontData.Split(';');
                var unit = (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), split[2], true);
                var pStyle = (PFontStyle)Enum.Parse(typeof(PFontStyle), split[3], true);
                systemFont = new Font(split[0], float.Parse(split[1]), ToFontStyle(pStyle), unit);
            }
        }
        /// <summary>
        /// Returns a string that reperesents this PFont. It can be used to create
        /// a new PFont.
        /// </summary>
        public override string ToString()
        {
            return systemFont == null ? String.Empty : String.Format
            (
                "{0};{1};{2};{3}",
                systemFont.FontFamily.Name,
                systemFont.Size,
                systemFont.Unit,
                ToPFontStyle(systemFont.Style)
            );
        }
        /// <summary>
        /// Convert PFontStyle to FontStyle.
        /// </summary>
        private static FontStyle ToFontStyle(PFontStyle style)
        {
            switch (style)
            {
                case PFontStyle.Regular: return FontStyle.Regular;
                case PFontStyle.Bold: return FontStyle.Bold;
                case PFontStyle.Italic: return FontStyle.Italic;
                case PFontStyle.BoldItalic: return FontStyle.Bold | FontStyle.Italic;
            }
            return FontStyle.Regular;
        }
        /// <summary>
        /// Convert FontStyle to PFontStyle.
        /// </summary>
        private static PFontStyle ToPFontStyle(FontStyle style)
        {
            switch (style)
            {
                case FontStyle.Regular: return PFontStyle.Regular;
                case FontStyle.Bold: return PFontStyle.Bold;
                case FontStyle.Italic: return PFontStyle.Italic;
                case FontStyle.Bold | FontStyle.Italic: return PFontStyle.BoldItalic;
            }
            return PFontStyle.Regular;
        }
        /// <summary>
        /// The height of this PFont in pixels.
        /// </summary>
        public int Height
        {
            get { return systemFont == null ? 0 : systemFont.Height; }
        }
        /// <summary>
        /// The height of this PFont in pixels.
        /// </summary>
        public float GetHeight()
        {
            return systemFont == null ? 0 : systemFont.GetHeight();
        }
        /// <summary>
        /// The height of one line of text in the font.
        /// </summary>
        public int TextLineHeight()
        {
            var height = systemFont.Height;
            int space = Math.Max(4, (int)(height * 0.2f));
            return height + space;
        }
        /// <summary>
        /// Measure a string in the font.
        /// </summary>
        public int MeasuredWidth(string toMeasure)
        {
            return TextRenderer.MeasureText(toMeasure, systemFont).Width;
        }
        /// <summary>
        /// Measure the height of a string in this font.
        /// </summary>
        public int MeasuredHeight()
        {
            return TextRenderer.MeasureText("Xy", systemFont).Height;
        }
        /// <summary>
        /// The family name of this font.
        /// </summary>
        public string FontFamilyName { get { return systemFont == null ? String.Empty : systemFont.FontFamily.Name; } }
        /// <summary>
        /// The size of this font in points.
        /// </summary>
        public float FontSize { get { return systemFont == null ? 0f : systemFont.SizeInPoints; } }
        /// <summary>
        /// An expression for the FontStyle of this font.
        /// </summary>
        public string FontStyleExpression { get { return systemFont == null ? String.Empty : systemFont.Style.ToString().Replace(", ", " | System.Drawing.FontStyle."); } }
        /// <summary>
        /// An enumeration of this font, family name, size in points and style.
        /// </summary>
        public string FontText
        {
            get
            {
                return systemFont == null ? String.Empty : String.Format
                (
                    "{0}, {1} {2}, {3}",
                    systemFont.FontFamily.Name,
                    systemFont.Size,
                    systemFont.Unit,
                    ToPFontStyle(systemFont.Style)
                );
            }
        }
        /// <summary>
        /// The height of the DefaultFont of a Control.
        /// </summary>
        public static float DefaultFontHeight { get { return Control.DefaultFont.GetHeight(); } }

        /// <summary>
        /// Represents an empty PFont.
        /// </summary>
        public static readonly PFont Empty = new PFont((Font)null);

        /// <summary>
        /// Returns true if this is an empty PFont.
        /// </summary>
        public bool IsEmpty { get { return systemFont == null; } }

        /// <summary>
        /// Implicit conversion to system Font.
        /// </summary>
        public static implicit operator Font(PFont font)
        {
            return font.systemFont;
        }
        /// <summary>
        /// Implicit conversion from system Font.
        /// </summary>
        public static implicit operator PFont(Font font)
        {
            return new PFont(font);
        }
        private Font systemFont;
    }
}
